/*
 * Carries the unit code whose Flexpag payment link is requested.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class RecuperarLinkPagtoFlexpagChatBotDTO
    {
        public long CodigoUc { get; set; }
    }
}
