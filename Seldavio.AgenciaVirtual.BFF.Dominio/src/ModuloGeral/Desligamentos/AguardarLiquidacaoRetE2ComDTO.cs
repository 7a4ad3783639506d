/*
 * Carries a single process code, CodigoProcesso, and nothing else.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos
{
    public class AguardarLiquidacaoRetE2ComDTO
    {
        public int CodigoProcesso { get; set; }
    }
}
