/*
 * Public-lighting service report from the chatbot: unit code, phone and a free-text observation.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class InformarServicoIluminacaoPublicaChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string Observacao { get; set; }
    }
}
