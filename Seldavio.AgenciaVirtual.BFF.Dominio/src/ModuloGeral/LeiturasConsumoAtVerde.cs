/*
 * Holds peak and off-peak readings and consumptions, Ufer values and maxima as decimals. It has a
 * single DemandaMaxima where LeiturasConsumoAtAzul splits demand into peak and off-peak.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasConsumoAtVerde
    {
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal DemandaMaxima { get; set; }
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
