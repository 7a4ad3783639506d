/*
 * Groups peak and off-peak previous and current readings, consumptions, demands, Ufer values and
 * the Dmcr and TusdgG maxima, all as decimals. Unlike LeiturasConsumoAtVerde, it keeps separate
 * peak and off-peak demands.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasConsumoAtAzul
    {
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal DemandaNaPonta { get; set; }
        public decimal DemandaForaPonta { get; set; }
        public decimal UferNaPonta { get; set; }
        public decimal UferForaPonta { get; set; }
        public decimal DmcrMaxima { get; set; }
        public decimal TusdgGMaxima { get; set; }
        public decimal ConsumoAtNaPonta { get; set; }
        public decimal ConsumoAtForaPonta { get; set; }
        public decimal LeituraAnteriorAtNaPonta { get; set; }
        public decimal LeituraAnteriorAtForaPonta { get; set; }
    }
}
