/*
 * E-mail contract: sending, with an optional html flag, and MontaHtmlMensagem, which takes a
 * token, its EnumValidacaoToken purpose, a theme and company branding.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public interface IEmailHelper
    {
        void EnviarEmail(string nomeRemetente, string emailDestinatario, string assunto, string mensagem);
        void EnviarEmail(string nomeRemetente, string emailDestinatario, string assunto, string mensagem, bool html);
        void MontaHtmlMensagem(string email, string token, EnumValidacaoToken tipoVerificacao, string tema, string urlLogoEmpresa, string nomeEmpresa);
    }
}
