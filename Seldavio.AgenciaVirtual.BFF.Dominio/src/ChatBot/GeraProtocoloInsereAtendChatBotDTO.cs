/*
 * Carries the consumer unit code for opening a chatbot attendance protocol.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class GeraProtocoloInsereAtendChatBotDTO
    {
        public long CodigoUc { get; set; }
    }
}
