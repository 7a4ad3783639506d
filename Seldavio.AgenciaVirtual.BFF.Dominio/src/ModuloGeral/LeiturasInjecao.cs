/*
 * Holds injected-energy figures for five posts: conventional, peak, off-peak, irrigation and
 * intermediate. Each post has a previous reading, a current reading and an injected amount, all
 * decimal.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasInjecao
    {
        public decimal LeituraAnteriorGdConvencional { get; set; }
        public decimal LeituraAnteriorGdNp { get; set; }
        public decimal LeituraAnteriorGdFp { get; set; }
        public decimal LeituraAnteriorGdIrrigante { get; set; }
        public decimal LeituraAnteriorGdIntermediario { get; set; }
        public decimal LeituraAtualGdConvencional { get; set; }
        public decimal LeituraAtualGdNp { get; set; }
        public decimal LeituraAtualGdFp { get; set; }
        public decimal LeituraAtualGdIrrigante { get; set; }
        public decimal LeituraAtualGdIntermediario { get; set; }
        /// <summary>
        /// The Injetado amounts are stored, not computed, so nothing here keeps them equal to the
        /// current reading minus the previous one.
        /// </summary>
        public decimal InjetadoConvencional { get; set; }
        public decimal InjetadoNaPonta { get; set; }
        public decimal InjetadoForaPonta { get; set; }
        public decimal InjetadoIrrigante { get; set; }
        public decimal InjetadoIntermediario { get; set; }
    }
}
