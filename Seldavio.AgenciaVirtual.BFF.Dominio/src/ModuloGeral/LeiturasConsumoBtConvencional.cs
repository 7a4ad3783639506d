/*
 * The previous reading is double and the current reading and consumption are decimal, so mixing
 * them needs a cast.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LeiturasConsumoBtConvencional
    {
        public double LeituraAnteriorConvencional { get; set; }
        public decimal LeituraAtualConvencional { get; set; }
        public decimal ConsumoConvencional { get; set; }
    }
}
