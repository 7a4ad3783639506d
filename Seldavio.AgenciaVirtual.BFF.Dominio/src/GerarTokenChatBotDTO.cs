/*
 * Carries CodigoUc, CodigoConsumidor and Inscricao, plus two distinct protocol numbers, Protocolo
 * and ProtocoloChatBot.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class GerarTokenChatBotDTO
    {
        public long CodigoUc { get; set; }

        public int CodigoConsumidor { get; set; }
        public int Protocolo { get; set; }
        public int ProtocoloChatBot { get; set; }
        public string Inscricao { get; set; }
    }
}
