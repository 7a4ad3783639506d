/*
 * Holds four Energia prices, two Demanda prices and EncargoContaCovid for one CodigoTabela and
 * Bandeira; all are plain decimals that read 0 when unset, and EncargoContaCovid shares its name
 * with a RetTarifasBandeira field.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasLivreTusd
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
    }
}
