/*
 * Carries only a CodigoUc, a long, as its sole settable property.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RecuperarRetornoAfericaoDTO
    {
        public long CodigoUc { get; set; }
    }
}
