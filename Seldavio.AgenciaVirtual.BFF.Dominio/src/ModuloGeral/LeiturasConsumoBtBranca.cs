/*
 * Holds peak, intermediate and off-peak readings and consumptions.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasConsumoBtBranca
    {
        /// <summary>
        /// Previous readings are double while current readings and consumptions are decimal, so any
        /// arithmetic between them needs an explicit conversion.
        /// </summary>
        public double LeituraAnteriorNaPonta { get; set; }
        public double LeituraAnteriorIntermediario { get; set; }
        public double LeituraAnteriorForaPonta { get; set; }
        public decimal LeituraAtualNaPonta { get; set; }
        public decimal LeituraAtualIntermediario { get; set; }
        public decimal LeituraAtualForaPonta { get; set; }
        public decimal ConsumoBrancaNp { get; set; }
        public decimal ConsumoBrancaIntermediario { get; set; }
        public decimal ConsumoBrancaForaPonta { get; set; }
    }
}
