using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.Enums;
using Seldavio.AgenciaVirtual.BFF.Dominio.Extensions;
using Seldavio.AgenciaVirtual.BFF.Dominio.Iservice.IRepository.IReadValueObject;
using Seldavio.AgenciaVirtual.BFF.Dominio.ValueObject;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.CalendarioLeituras
{
    public interface IAplicCalendarioLeitura
    {
        /// <summary>
        /// Reading calendar for one consumer unit; an empty list means no scheduled readings were
        /// found.
        /// </summary>
        List<CalendarioLeituraDTO> RecuperarCalendarioLeitura(long codigoUc);
    }
}
