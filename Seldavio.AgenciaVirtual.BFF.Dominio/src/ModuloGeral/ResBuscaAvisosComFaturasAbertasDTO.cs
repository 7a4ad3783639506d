/*
 * Carries only a long CodigoUc, with no validation or logic.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ResBuscaAvisosComFaturasAbertasDTO
    {
        public long CodigoUc { get; set; }
    }
}
