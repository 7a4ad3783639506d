using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.Enums;
using Seldavio.AgenciaVirtual.BFF.Dominio.Extensions;
using Seldavio.AgenciaVirtual.BFF.Dominio.Iservice.IRepository.IReadValueObject;
using Seldavio.AgenciaVirtual.BFF.Dominio.Iservice.IRepository;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.DesligamentosProgramados
{
    public interface IAplicDesligProgramado
    {
        /// <summary>
        /// The unit code is nullable, so callers may request planned outages without a specific
        /// unit.
        /// </summary>
        List<DesligProgramadoDTO> RecuperarDesligProgramado(long? codigoUc);
    }
}
