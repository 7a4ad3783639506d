/*
 * Records a request to receive bills by email as a CRM ticket. EnvioEmail first opens a protocol
 * of type EnvioDeFaturasPorEmail under the caller's parent ticket. GerarCrmEnvioEmail then posts a
 * CrmEnvioEmail record to the E2Comercial Salvar endpoint and reads its Id back through Listar,
 * filtered by the new ticket code. Errors inside EnvioEmail are not rethrown; only their message
 * travels back in the result DTO. RemoverCrmEnvioEmail posts a given record to the Remover
 * endpoint of the same resource.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using System.Collections.Generic;
using Seldavio.NetCore.Infra.Base.Integracao;
using System.Linq;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos {
    public class AplicCrmEnvioEmail : IAplicCrmEnvioEmail {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmEnvioEmail(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo) {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }

        /// <summary>
        /// Each step has its own try block, so the result shows how far the call got. If the
        /// protocol fails, CodigoAtendimento stays unset. If the save fails, CodigoAtendimento is
        /// kept but CodigoSequencia stays unset. In both cases only the exception's message text is
        /// kept.
        /// </summary>
        public RetEnvioEmailDTO EnvioEmail(EnvioEmailDTO dto) {
            var retorno = new RetEnvioEmailDTO();

            try {
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.EnvioDeFaturasPorEmail, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            } catch (System.Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            try {
                var crmEnvioEmail = this.GerarCrmEnvioEmail(new GerarCrmEnvioEmailDTO {
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    Requerente = dto.Requerente,
                    Observacao = dto.Observacao,
                    Fone = dto.Fone,
                    Email = dto.Email,
                    DocumentoImpresso = dto.DocumentoImpresso,
                    CodigoUc = dto.CodigoUc
                });

                retorno.CodigoSequencia = crmEnvioEmail.Id;
            } catch (System.Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            // Reached only when both steps succeeded; the early returns leave this flag at its
            // default.
            retorno.ReceberFaturaPorEmail = "S";

            return retorno;
        }

        /// <summary>
        /// The Id does not come from the Salvar call. It is taken from the first record that Listar
        /// returns for the ticket code. If Listar finds nothing, FirstOrDefault yields null,
        /// reading Id in EnvioEmail then throws, and that catch stores the message.
        /// </summary>
        private Dominio.Atendimentos.CrmEnvioEmail GerarCrmEnvioEmail(GerarCrmEnvioEmailDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmEnvioEmail", "Salvar");
                                
            // A new record: Id 0, confirmation "N", analyst set to a single space, status
            // InclusaoBff, and the server's local time as DataHora.
            var crmEnvioEmail = new Dominio.Atendimentos.CrmEnvioEmail {
                Id = 0,
                ConfirmacaoEnvioEmail = "N",
                DocumentoImpresso = dto.DocumentoImpresso,
                UsuarioAnalise = " ",
                Email = dto.Email,
                Fone = dto.Fone,
                DataHora = System.DateTime.Now,
                Requerente = dto.Requerente,
                CodigoAtendimento = dto.CodigoAtendimento,
                Observacao = dto.Observacao,
                CodigoUc = dto.CodigoUc,
                Status = EnumStatusAtendWeb.InclusaoBff
            };

            var response = httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmEnvioEmail>(url, crmEnvioEmail);

            var url2 = httpHelper.MontaUrlE2Comercial("CrmEnvioEmail", "Listar");
            // Asks only for the Id field of records whose CodigoAtendimento equals the ticket just
            // opened, so the returned entity is only relied on for Id.
            var queryParams = new QueryParamsAv { Fields = new List<string> { "Id" }, Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "CodigoAtendimento", Operator = "equal", Value = dto.CodigoAtendimento } } };
            var response2 = httpHelper.PostAsync<UseHttpResponse<List<Dominio.Atendimentos.CrmEnvioEmail>>, QueryParamsAv>(url2, queryParams);
                                
            return response2.Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Sends the entity as given to the Remover endpoint. A fresh helper is built with the same
        /// arguments as in GerarCrmEnvioEmail.
        /// </summary>
        public void RemoverCrmEnvioEmail(Dominio.Atendimentos.CrmEnvioEmail crmEnvioEmail) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmEnvioEmail", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmEnvioEmail>(url, crmEnvioEmail);
        }
    }
}
