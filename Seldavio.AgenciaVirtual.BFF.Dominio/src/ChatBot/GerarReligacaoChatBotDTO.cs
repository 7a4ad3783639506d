/*
 * Reconnection request holding a unit code, an Urgencia text value and an observation.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class GerarReligacaoChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Urgencia { get; set; }
        public string Observacao { get; set; }
    }
}
