/*
 * Holds EnergiaTe, EnergiaTu, Energia and PercDescIrrigacaoAt for one CodigoTabela and Bandeira;
 * Energia is stored, not computed from the other two.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasIrrigacao
    {
        public int Id { get; set; }
        public int CodigoTabela { get; set; }
        public EnumBandeira Bandeira { get; set; }
        public decimal EnergiaTe { get; set; }
        public decimal EnergiaTu { get; set; }
        public decimal Energia { get; set; }
        public decimal PercDescIrrigacaoAt { get; set; }
    }
}
