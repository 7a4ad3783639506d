/*
 * Sends e-mail through one SmtpClient built from configuration and composes the HTML messages for
 * password reset, e-mail verification and e-mail change. The constructor reads the server address,
 * port and SSL flag once. Each send reads the sender address and password again and sets them on
 * the shared client. MontaHtmlMensagem picks texts and a route from the verification type and
 * renders either a row of code boxes or a theme-coloured link button. It then wraps that in a
 * fixed layout and hands the result to EnviarEmail as HTML.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class EmailHelper : IEmailHelper
    {
        /// <summary>
        /// Kept for reads done after construction: the sender credentials on each send and the
        /// front-end base URL on each message build.
        /// </summary>
        private IConfiguration _configuration;
        /// <summary>
        /// One client is reused by every send of this instance; its Credentials are replaced on
        /// each call to the five-argument EnviarEmail.
        /// </summary>
        private SmtpClient cliente;

        /// <summary>
        /// int.Parse and bool.Parse throw when PortaServidorEmail or UsaSSLServidorEmail is missing
        /// or malformed, so a bad configuration fails when the helper is built, not at the first
        /// send. bool.Parse accepts true or false in any letter case.
        /// </summary>
        public EmailHelper(IConfiguration configuration)
        {
            _configuration = configuration;

            string enderecoServidorEmail = _configuration.GetSection("EnderecoServidorEmail").Value;

            string portaServidorEmail = _configuration.GetSection("PortaServidorEmail").Value;

            string UsaSSLEmail = _configuration.GetSection("UsaSSLServidorEmail").Value;

            cliente = new SmtpClient(enderecoServidorEmail, int.Parse(portaServidorEmail));

            // Turned off so that the client authenticates with the NetworkCredential assigned in
            // EnviarEmail instead of the process's default credentials.
            cliente.UseDefaultCredentials = false;

            cliente.EnableSsl = bool.Parse(UsaSSLEmail);
        }

        /// <summary>
        /// Plain-text form that forwards with html set to false.
        /// </summary>
        public void EnviarEmail(string nomeRemetente, string emailDestinatario, string assunto, string mensagem)
        {
            EnviarEmail(nomeRemetente, emailDestinatario, assunto, mensagem, false);
        }

        /// <summary>
        /// Builds one message to a single recipient and sends it synchronously. The sender address
        /// and password come from EmailRemetente and SenhaEmailRemetente on every call;
        /// nomeRemetente is only the display name.
        /// </summary>
        public void EnviarEmail(string nomeRemetente, string emailDestinatario, string assunto, string mensagem, bool html)
        {
            string emailRemetente = _configuration.GetSection("EmailRemetente").Value;

            string senhaEmailRemetente = _configuration.GetSection("SenhaEmailRemetente").Value;

            // MailAddress throws FormatException for a malformed or empty address, so a bad sender
            // setting fails here before anything is sent.
            MailAddress mailAddRemetente = new MailAddress(emailRemetente, nomeRemetente);

            using MailMessage msg = new MailMessage();

            // The recipient gets the same address check, and exactly one To address is added.
            MailAddress email = new MailAddress(emailDestinatario);

            msg.To.Add(email);

            msg.Body = mensagem;

            msg.Subject = assunto;

            msg.From = mailAddRemetente;

            msg.IsBodyHtml = html;

            NetworkCredential credenciaisDeEnvio = new NetworkCredential(emailRemetente, senhaEmailRemetente);

            // Set on the shared client before each send, so the values read in this call are the
            // ones used.
            cliente.Credentials = credenciaisDeEnvio;

            try
            {
                cliente.Send(msg);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception carrying only the message. The
                // original type, such as SmtpException, and the inner exception are not kept, so
                // callers can catch only Exception.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Builds the HTML message for tipoVerificacao and sends it to email with titulo as the
        /// subject. RedefinicaoSenha shows a code taken from token as boxes; every other type shows
        /// a button linking to the front end, with token after '#'.
        /// </summary>
        public void MontaHtmlMensagem(
               string email,
               string token,
               EnumValidacaoToken tipoVerificacao,
               string tema,
               string urlLogoEmpresa,
               string nomeRemetente
           )
        {
            // Checked first because it decides which base URL the link uses below.
            var ambienteDesenvolvimento = EstaEmAmbienteDeDesenvolvimento();

            // tema goes into style and bgcolor attributes, so it is HTML-encoded once here, before
            // any use.
            tema = WebUtility.HtmlEncode(tema);

            string titulo, subtitulo, rota, dsOperacao, linkText, buttonText, operacao;

            // There are three cases: RedefinicaoSenha, VerificacaoEmail, and an else that treats
            // every other value as an e-mail change, including values not named here.
            if (tipoVerificacao == EnumValidacaoToken.RedefinicaoSenha)
            {
                rota = "recuperar-senha";
                dsOperacao = "redefinição de senha";
                linkText = "Redefinição de senha";
                buttonText = "Redefinir minha senha";
                operacao = "redefinição de senha";
                titulo = "Redefinição de Senha - Ação necessária para recuperar seu acesso ao Agência Virtual";
            }
            else if (tipoVerificacao == EnumValidacaoToken.VerificacaoEmail)
            {
                rota = "verificar-email";
                dsOperacao = "verificação de endereço de e-mail";
                linkText = "Verificação de e-mail";
                buttonText = "Verificar meu e-mail";
                operacao = "verificação de e-mail";
                titulo = "Confirme sua Conta - Ação necessária para ativar seu acesso ao Agência Virtual";
            }
            else
            {
                rota = "area-logada/meu-perfil";
                dsOperacao = "alteração de e-mail";
                linkText = "Alteração de e-mail de acesso";
                buttonText = "Confirmar alteração de e-mail";
                operacao = "alteração de e-mail";
                titulo = "Confirme sua Conta - Ação necessária para alterar seu endereço de e-mail de acesso ao Agência Virtual";
            }

            string urlFrontAgenciaVirtual, urlBase;

            string bodyMessage = string.Empty;

            string estilo = string.Empty;

            // This is a display name only, and it gets a fixed prefix; the sender address still
            // comes from EmailRemetente in EnviarEmail.
            nomeRemetente = "Agência Virtual - " + nomeRemetente;

            urlFrontAgenciaVirtual = _configuration.GetSection("UrlFrontAgenciaVirtual").Value;

            // In Development the link points to a fixed local front-end address; otherwise it uses
            // UrlFrontAgenciaVirtual, which is null if the setting is absent.
            urlBase = ambienteDesenvolvimento ? "http://localhost:5173/agenciavirtual3" : urlFrontAgenciaVirtual;

            if (tipoVerificacao == EnumValidacaoToken.RedefinicaoSenha)
            {
                // Junta os caracteres do Token de verificação para ser utilizado na caixinha de codigo
                string[] Tokens = token.Split(':');
                // The code is the third ':'-separated segment of token; later segments are
                // ignored. Example: "a:b:482913" gives "482913" and "x:y:12:z" gives "12". "a:b"
                // gives an empty code, which renders a row with no boxes.
                string codigoVerificacaoRedefinicaoSenha = Tokens.Length >= 3 ? Tokens[2] : "";
                // Makes one table cell per character of the code, each filled with the theme
                // colour; a six-character code yields six 40px cells.
                var caixinhaDesenho = string.Join("", codigoVerificacaoRedefinicaoSenha.Select(c => $@"<td style='
                                                                                       width: 40px;
                                                                                       height: 50px;
                                                                                       border-radius: 6px;
                                                                                       background-color: {tema};
                                                                                       color: #fff;
                                                                                       font-size: 24px;
                                                                                       font-family: Roboto, sans-serif;
                                                                                       font-weight: bold;
                                                                                       text-align: center;
                                                                                       vertical-align: middle;
                                                                                   '>{c}</td>"));
                estilo = @$"
                             <td align='center' style='padding: 40px 0;'>
                                   <table border='0' cellpadding='0' cellspacing='6' style='margin: 0 auto; border-collapse: separate;'>
                                        <tr>
                                            {caixinhaDesenho}
                                        </tr>
                                    </table>
                            </td>";
                subtitulo = "Use o código abaixo para concluir o processo:";
            }
            else
            {
                // The button href is urlBase/rota#token; for VerificacaoEmail with token abc it
                // ends in verificar-email#abc, so the token travels in the URL fragment.
                estilo = @$"
                             <td align='center' style='padding: 40px 0;'>
                                 <a href='{urlBase}/{rota}#{token}' target='_blank' style='display: inline-block; background-color: {tema}; color: #fff; text-decoration: none; font-size: 16px; line-height: 21px; font-family: Roboto, sans-serif; padding: 20px 0; width: 295px; border-radius: 10px;'>{buttonText}</a>
                             </td>";
                subtitulo = "Clique no botão abaixo para concluir o processo:";
            }

            // Doubled braces in this interpolated string produce literal CSS braces, and single
            // braces insert the chosen texts, estilo and tema. The footer logo falls back to a
            // fixed image when urlLogoEmpresa is null or empty.
            bodyMessage = $@"
                    <html>
                      <head>
                           <style>
                               @media (max-width: 1700px) {{
                                   h1 {{
                                       font-size: 36px; 
                                   }}
                               }} 
                               @media (max-width: 1440px) {{
                                   h1 {{
                                       font-size: 28px; 
                                   }}
                               }}
                           </style>
                       </head>
                        <body style='background-color: #f8f8f8; padding: 10px;'>
                          <table border='0' cellpadding='0' cellspacing='0' width='100%' style='max-width: 920px; margin: 0 auto; box-shadow: rgba(0, 0, 0, 0.25) 0px 14px 28px, rgba(0, 0, 0, 0.22) 0px 10px 10px; border-radius: 20px !important; background-color: #fff;'>
                            <tr>
                              <td align='center' bgcolor='{tema}' style='padding: 28px; height: 136px; border-radius: 20px 20px 0 0 !important;'>
                                <h1 style='color: #fff; font-size: 48px; line-height: 65px; font-family: Manrope, sans-serif; font-weight: bold;'>{linkText}</h1>
                              </td>
                            </tr>
                            <tr>
                              <td align='center' style='padding: 80px 20px;'>
                                <table border='0' cellpadding='0' cellspacing='0' width='100%' style='max-width: 615px; background-color: #fff;'>
                                  <tr>
                                    <td align='start' style='color: #707070; font-size: 18px; line-height: 24px; font-family: Roboto, sans-serif;'>
                                      <h3>Olá!</h3>
                                      <p>
                                        Recebemos sua solicitação para {dsOperacao}.
                                        {subtitulo}
                                      </p>
                                    </td>
                                  </tr>
                                  <tr>
                                    {estilo}
                                  </tr>
                                  <tr>
                                    <td align='start' style='color: #707070; font-size: 18px; line-height: 24px; font-family: Roboto, sans-serif;'>
                                      <p>
                                        Caso você não tenha solicitado a {operacao}, por favor ignore esta mensagem.
                                      </p>
                                    </td>
                                  </tr>
                                </table>
                              </td>
                            </tr>        
                            <tr>
                              <td align='center' bgcolor='{tema}' style='padding: 28px; height: 136px; border-radius: 0 0 20px 20px !important;'>
                                <img src='{(string.IsNullOrEmpty(urlLogoEmpresa) ? "https://www.empresa.example/img/layout/logo_rodape.png" : urlLogoEmpresa)}' alt='logo' style='min-width: 100px; max-width: 250px; height: auto; background-color: {tema}; border-radius: 10px; object-fit: scale-down;' />
                              </td>
                            </tr>
                          </table>
                        </body>
                    </html>";

            // Sent as HTML, with titulo from the chosen branch as the subject.
            EnviarEmail(nomeRemetente, email, titulo, bodyMessage, true);
        }

        /// <summary>
        /// An exact, case-sensitive match on ASPNETCORE_ENVIRONMENT; if the variable is unset or
        /// holds any other value, the method returns false.
        /// </summary>
        private bool EstaEmAmbienteDeDesenvolvimento()
        {
            return Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") == "Development";
        }
    }
}
