/*
 * Carries the code of one invoice returned to the chatbot.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class CodigoUltimaFaturaDTO
    {
        public int CodigoFatura { get; set; }
    }
}
