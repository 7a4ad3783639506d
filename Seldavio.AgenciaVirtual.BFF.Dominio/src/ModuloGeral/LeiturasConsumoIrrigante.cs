/*
 * Holds irrigation readings. The previous one is double; the current one and the consumption are
 * decimal.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasConsumoIrrigante
    {
        public double LeituraAnteriorIrrigante { get; set; }
        public decimal LeituraAtualIrrigante { get; set; }
        public decimal ConsumoIrrigante { get; set; }
    }
}
