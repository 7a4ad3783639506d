/*
 * Groups history rows into five lists by channel, all with the same row type. None of the lists is
 * initialized, so each one stays null until it is assigned. The properties are plain List types,
 * not the separate List subclasses named for the same channels.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetornoDadosHistoricoGeracaoConsumoCanais
    {
        public List<RetornoDadosHistoricoGeracaoConsumo> RetornoDadosHistoricoGeracaoConsumoPonta { get; set; }
        public List<RetornoDadosHistoricoGeracaoConsumo> RetornoDadosHistoricoGeracaoConsumoForaPonta { get; set; }
        public List<RetornoDadosHistoricoGeracaoConsumo> RetornoDadosHistoricoGeracaoConsumoIrrigante { get; set; }
        public List<RetornoDadosHistoricoGeracaoConsumo> RetornoDadosHistoricoGeracaoConsumoIntermediario { get; set; }
        public List<RetornoDadosHistoricoGeracaoConsumo> RetornoDadosHistoricoGeracaoConsumoKwhNormal { get; set; }
    }
}
