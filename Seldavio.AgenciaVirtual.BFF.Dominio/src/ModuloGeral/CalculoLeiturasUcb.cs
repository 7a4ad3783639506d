/*
 * Holds a single integer kWh figure and has no logic of its own.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class CalculoLeiturasUcb
    {
        public int KwhRealConvencional { get; set; }
    }
}
