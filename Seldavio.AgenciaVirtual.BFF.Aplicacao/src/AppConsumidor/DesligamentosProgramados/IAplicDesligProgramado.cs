/*
 * Contract returning a list of DesligProgramadoDTO; its unit code parameter is nullable, so null
 * is an allowed argument.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.DesligamentosProgramados
{
    public interface IAplicDesligProgramado
    {
        List<DesligProgramadoDTO> RecuperarDesligProgramado(long? codigoUc);
    }
}
