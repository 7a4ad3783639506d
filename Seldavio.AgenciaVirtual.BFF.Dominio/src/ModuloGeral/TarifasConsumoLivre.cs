/*
 * Holds one row of tariff values for a CodigoTabela and an EnumBandeira: four energy prices, P and
 * F demand, and two extra charges, all decimals. Unlike TarifasAzul, the energy values have no
 * Tusd or Te split.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasConsumoLivre
    {
        public int Id { get; set; }
        public int CodigoTabela { get; set; }
        public EnumBandeira Bandeira { get; set; }
        public decimal EnergiaPs { get; set; }
        public decimal EnergiaPu { get; set; }
        public decimal EnergiaFs { get; set; }
        public decimal EnergiaFu { get; set; }
        public decimal DemandaP { get; set; }
        public decimal DemandaF { get; set; }
        public decimal EncargoContaCovid { get; set; }
        public decimal EscassezHidrica { get; set; }
    }
}
