/*
 * Payment-link result. LinkDisponivel is computed from Link alone, is true for any non-empty text
 * including spaces, and ignores MsgErro.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class RecuperarLinkPagtoFlexpagDTO
    {
        public bool LinkDisponivel => !string.IsNullOrEmpty(Link);

        public string MsgErro { get; set; }

        public string Link { get; set; }
    }
}
