/*
 * Second-copy data for the chatbot: the Barra text and an invoice link.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosSegundaViaChatBotDTO
    {
        public string Barra { get; set; }
        public string LinkFatura { get; set; }
    }
}
