/*
 * Builds and sends Agência Virtual e-mails through the E2Comercial "UseHelperMensageria"
 * endpoints. MontaHtmlMensagemMensageria picks labels by EnumValidacaoToken. It then builds an
 * HTML body that shows either a code taken from the token or a link carrying the token, and hands
 * it to EnviarEmailMensageria. EnviarEmailMensageria first calls RecuperarTokenMensageria and then
 * posts a GerarEmailSeldavioDto to RegistrarEmail. Settings come from the configuration keys
 * UrlMensageria, EmailRemetente and UrlFrontAgenciaVirtual, and failures are rethrown as plain
 * Exception with a Portuguese message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.E2.Com.Aplicacao;
using Seldavio.Mensageria.Integracao;
using Seldavio.Mensageria.Integracao.DTOs;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Aplicacao.Infra
{
    public class HelperMensageria
    {
        readonly IConfiguration _configuration;
        private readonly IHttpContextAccessor _context;

        public HelperMensageria(IConfiguration configuration,
                                IHttpContextAccessor context)
        {
            _configuration = configuration;
            _context = context;
        }

        /// <summary>
        /// Registers a single-recipient e-mail. The recipient name is always "Usuario agência", the
        /// sender address comes from the EmailRemetente setting, and the sender name sent is a
        /// single space.
        /// </summary>
        public void EnviarEmailMensageria(string nomeRemetente, string emailDestinatario, string assunto, string mensagem, bool html)
        {
            try
            {
                // Runs before the e-mail is built, so a failing token endpoint stops the send
                // before RegistrarEmail is called. The returned token is not passed to the
                // registration request.
                RecuperarTokenMensageria();

                string urlMensageria = _configuration.GetSection("UrlMensageria").Value;
                string emailRemetenteSistema = _configuration.GetSection("EmailRemetente").Value;

                MensageriaClient mensageriaClient = new MensageriaClient(urlMensageria);

                List<GerarEmailSeldavioDestinatarioDto> emailPara = new List<GerarEmailSeldavioDestinatarioDto>();
                emailPara.Add(new GerarEmailSeldavioDestinatarioDto(emailDestinatario, "Usuario agência"));

                // CodigoOrigem is fixed at 0 and Origem at AtendimentoAgenciaG2 for every e-mail
                // sent here; the attachment and template lists keep the empty lists created by the
                // DTO constructor.
                var email = new GerarEmailSeldavioDto()
                {
                    Assunto = assunto,
                    Corpo = mensagem,
                    EmailRemetente = emailRemetenteSistema,
                    NomeRemetente = " ",
                    CodigoOrigem = 0,
                    Origem = EnumOrigemProcesso.AtendimentoAgenciaG2,
                    Para = emailPara,
                };

                var httpHelper = new HttpHelperE2Comercial(_context, _configuration);
                var propertyNameController = "UseHelperMensageria";
                var propertyNameAction = "RegistrarEmail";
                var urlConcatenada = httpHelper.MontaUrlE2Comercial(propertyNameController, propertyNameAction);

                // The returned list is not inspected, so success is judged only by the absence of
                // an exception.
                var retorno = httpHelper.PostAsync<UseHttpResponse<List<string>>, GerarEmailSeldavioDto>(urlConcatenada, email).Content;
            }
            catch (Exception e)
            {
                // The wrapped message joins the original message, the full inner exception text
                // and the stack trace. The new Exception sets no InnerException, so callers see
                // only the text and never the original exception type. A token failure, for
                // example, surfaces as "Não foi possível gerar e-mail. Erro ao recuperar o token
                // da mensageria. " followed by the stack trace.
                var erro = e.Message;
                if (e.InnerException != null)
                {
                    erro += "\nMais detalhes: " + e.InnerException?.ToString();
                }
                throw new Exception("Não foi possível gerar e-mail. " + erro + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Posts a null body to the "RecuperarTokenMesageria" action and returns the response
        /// content as the token. Any exception is replaced by a fixed message, and the original
        /// error is dropped.
        /// </summary>
        public string RecuperarTokenMensageria()
        {
            try
            {
                var httpHelper = new HttpHelperE2Comercial(_context, _configuration);
                var propertyNameController = "UseHelperMensageria";
                var propertyNameAction = "RecuperarTokenMesageria";
                var urlConcatenada = httpHelper.MontaUrlE2Comercial(propertyNameController, propertyNameAction);
                var retorno = httpHelper.PostAsync<UseHttpResponse<string>, object>(urlConcatenada, null);

                return retorno.Content;
            }
            catch (Exception)
            {
                throw new Exception("Erro ao recuperar o token da mensageria.");
            }
        }

        /// <summary>
        /// When the request has no CodigoContaEmailRemetente, fills the sender id, address and name
        /// from the first e-mail account returned for the token. If there are no accounts, those
        /// fields stay unchanged. CodigoSistema is set to 530 in every case.
        /// </summary>
        void SetaDadosDoEmitenteSistema(string token, EnviarEmailDTO procGerarEmail)
        {
            MensageriaClient mensageriaClient = new MensageriaClient(_configuration.GetSection("UrlMensageria").Value);

            if (procGerarEmail.CodigoContaEmailRemetente == null)
            {
                var contaEmailBd = mensageriaClient.RecuperarContasEmailsUsuario(token).FirstOrDefault();

                if (contaEmailBd != null)
                {
                    procGerarEmail.CodigoContaEmailRemetente = contaEmailBd.Id;
                    procGerarEmail.EmailRemetente = contaEmailBd.Email;
                    procGerarEmail.NomeRemetente = contaEmailBd.Nome;
                }
            }

            procGerarEmail.CodigoSistema = 530;
        }

        /// <summary>
        /// The email parameter is the recipient, and token is either embedded in a link or parsed
        /// for a code. Tema is a CSS colour inserted into several style attributes, urlLogoEmpresa
        /// falls back to a fixed image when null or empty, and nomeRemetente gets an "Agência
        /// Virtual - " prefix.
        /// </summary>
        public void MontaHtmlMensagemMensageria(string email, string token, EnumValidacaoToken tipoVerificacao, string tema, string urlLogoEmpresa, string nomeRemetente)
        {
            bool isDevelopment = EstaEmAmbienteDeDesenvolvimento();

            string templateLabelRecuperarSenha;
            string templateLabelVerificarEmail;
            string templateLabelRecuperarSenhaTip;
            string templateLabelVerificarEmailTip;
            string templateLabelVerificarEmailPerfilTip;
            string templateLabelEmailAssunto;

            // Each branch sets all six labels, so every variable is assigned before use.
            // templateLabelRecuperarSenha is the front-end path placed in the link, and the other
            // five are the texts for the subject, heading, body and button.
            if (tipoVerificacao == EnumValidacaoToken.RedefinicaoSenha)
            {
                templateLabelRecuperarSenha = "recuperar-senha";
                templateLabelVerificarEmailTip = "redefinição de senha";
                templateLabelVerificarEmailPerfilTip = "redefinição de senha";
                templateLabelEmailAssunto = "Redefinição de Senha - Ação necessária para recuperar seu acesso ao Agência Virtual";
                templateLabelRecuperarSenhaTip = "Redefinição de senha";
                templateLabelVerificarEmail = "Redefinir minha senha";
            }
            else if (tipoVerificacao == EnumValidacaoToken.VerificacaoEmail)
            {
                templateLabelRecuperarSenha = "verificar-email";
                templateLabelVerificarEmailTip = "verificação de endereço de e-mail";
                templateLabelVerificarEmailPerfilTip = "verificação de e-mail";
                templateLabelEmailAssunto = "Confirme sua Conta - Ação necessária para ativar seu acesso ao Agência Virtual";
                templateLabelRecuperarSenhaTip = "Verificação de e-mail";
                templateLabelVerificarEmail = "Verificar meu e-mail";
            }
            else
            {
                // Any value other than RedefinicaoSenha or VerificacaoEmail falls here and links to
                // the profile page.
                templateLabelRecuperarSenha = "area-logada/meu-perfil";
                templateLabelVerificarEmailTip = "alteração de e-mail";
                templateLabelVerificarEmailPerfilTip = "alteração de e-mail";
                templateLabelEmailAssunto = "Confirme sua Conta - Ação necessária para alterar seu endereço de e-mail de acesso ao Agência Virtual";
                templateLabelRecuperarSenhaTip = "Alteração de e-mail de acesso";
                templateLabelVerificarEmail = "Confirmar alteração de e-mail";
            }

            string htmlBody;
            string templateLabelTextoAcao = string.Empty;
            string templateLabelBotao = string.Empty;
            nomeRemetente = "Agência Virtual - " + nomeRemetente;

            string urlFrontAgenciaVirtual = _configuration.GetSection("UrlFrontAgenciaVirtual").Value;

            // Outside Development the front-end base comes from the UrlFrontAgenciaVirtual
            // setting. If that setting is missing, the value is null, interpolation renders it as
            // empty, and the link starts with "/".
            string baseUrl = isDevelopment ? "http://localhost:5173/agenciavirtual3" : urlFrontAgenciaVirtual;
            
            if (tipoVerificacao == EnumValidacaoToken.RedefinicaoSenha)
            {
                // Only RedefinicaoSenha shows a code instead of a link. The code is the third
                // colon-separated part of the token, so "a:b:123456" yields six cells showing 1 to
                // 6. A token with fewer than three parts gives an empty code and an empty row.
                string[] partes = token.Split(':');
                string codigoVerificacao = partes.Length >= 3 ? partes[2] : "";

                // Builds one table cell per character of the code, each filled with the tema
                // colour.
                var verificacaoHtml = string.Join("", codigoVerificacao.Select(c => $@"<td style='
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

                templateLabelBotao = $@"
                             <td align='center' style='padding: 40px 0;'>
                                   <table border='0' cellpadding='0' cellspacing='6' style='margin: 0 auto; border-collapse: separate;'>
                                        <tr>
                                            {verificacaoHtml}
                                        </tr>
                                    </table>
                            </td>";
                templateLabelTextoAcao = "Use o código abaixo para concluir o processo:";
            }
            else
            {
                // The link has the form "{baseUrl}/{path}#{token}", with the token placed in the
                // URL fragment after the label-selected path.
                templateLabelBotao = $@"
                             <td align='center' style='padding: 40px 0;'>
                                 <a href='{baseUrl}/{templateLabelRecuperarSenha}#{token}' target='_blank' style='display: inline-block; background-color: {tema}; color: #fff; text-decoration: none; font-size: 16px; line-height: 21px; font-family: Roboto, sans-serif; padding: 20px 0; width: 295px; border-radius: 10px;'>{templateLabelVerificarEmail}</a>
                             </td>";
                templateLabelTextoAcao = "Clique no botão abaixo para concluir o processo:";
            }

            // In this verbatim interpolated string, doubled braces produce literal CSS braces. The
            // heading uses templateLabelRecuperarSenhaTip, the body text combines
            // templateLabelVerificarEmailTip with the action text, and the header and footer cells
            // take the tema colour.
            htmlBody = $@"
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
                                <h1 style='color: #fff; font-size: 48px; line-height: 65px; font-family: Manrope, sans-serif; font-weight: bold;'>{templateLabelRecuperarSenhaTip}</h1>
                              </td>
                            </tr>
                            <tr>
                              <td align='center' style='padding: 80px 20px;'>
                                <table border='0' cellpadding='0' cellspacing='0' width='100%' style='max-width: 615px; background-color: #fff;'>
                                  <tr>
                                    <td align='start' style='color: #707070; font-size: 18px; line-height: 24px; font-family: Roboto, sans-serif;'>
                                      <h3>Olá!</h3>
                                      <p>
                                        Recebemos sua solicitação para {templateLabelVerificarEmailTip}.
                                        {templateLabelTextoAcao}
                                      </p>
                                    </td>
                                  </tr>
                                  <tr>
                                    {templateLabelBotao}
                                  </tr>
                                  <tr>
                                    <td align='start' style='color: #707070; font-size: 18px; line-height: 24px; font-family: Roboto, sans-serif;'>
                                      <p>
                                        Caso você não tenha solicitado a {templateLabelVerificarEmailPerfilTip}, por favor ignore esta mensagem.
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

            // Sent with the html flag set to true, with the subject chosen by tipoVerificacao.
            EnviarEmailMensageria(nomeRemetente, email, templateLabelEmailAssunto, htmlBody, true);
        }
        /// <summary>
        /// Exact, case-sensitive match on ASPNETCORE_ENVIRONMENT; an unset variable yields false.
        /// </summary>
        private bool EstaEmAmbienteDeDesenvolvimento()
        {
            var ambiente = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT");
            return ambiente == "Development";
        }
    }
}
