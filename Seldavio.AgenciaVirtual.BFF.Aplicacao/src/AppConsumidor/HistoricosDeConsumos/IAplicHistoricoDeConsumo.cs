/*
 * Contract that maps qtdAnos, a long unit code and an int consumer code to a list of
 * HistoricoConsumoAnoDTO.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.HistoricosDeConsumos
{
    public interface IAplicHistoricoDeConsumo
    {
        List<HistoricoConsumoAnoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor);
    }
}
