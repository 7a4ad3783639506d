
/*
 * Title and body text of the public-lighting message returned to the client.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosMsgIluminacaoPublicaDTO
    {
        public string CorpoMensagemAv { get; set; }
        public string TituloMensagemAv { get; set; }
    }
}
