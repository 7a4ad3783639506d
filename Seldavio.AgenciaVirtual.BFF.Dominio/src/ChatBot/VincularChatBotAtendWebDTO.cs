/*
 * Pairs a chatbot attendance code with a web attendance code so the two can be linked.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class VincularChatBotAtendWebDTO
    {
        public int CodigoAtendChatBot { get; set; }

        public int CodigoAtendimento { get; set; }
    }
}
