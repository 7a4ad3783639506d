/*
 * Pairs a long CodigoUc with an Inscricao string, with no defaults.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AutenticarChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Inscricao { get; set; }
    }
}
