/*
 * Contract that takes a long unit code and returns a list of CalendarioLeituraDTO.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.CalendarioLeituras
{
    public interface IAplicCalendarioLeitura
    {
        List<CalendarioLeituraDTO> RecuperarCalendarioLeitura(long codigoUc);
    }
}
