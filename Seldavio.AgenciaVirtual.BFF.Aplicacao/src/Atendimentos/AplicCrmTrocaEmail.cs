/*
 * Records a customer's email change as a CRM ticket. TrocarEmail opens a protocol of type
 * AlteracaoDeEmail under the parent ticket. GerarCrmTrocaEmail then posts a CrmTrocaEmail record
 * holding the new and previous address to the E2Comercial Salvar endpoint. It reads the saved Id
 * and Email back through Listar by ticket code. Exceptions in TrocarEmail are turned into a
 * message on the result DTO instead of being rethrown. RemoverCrmTrocaEmail posts a record to the
 * matching Remover endpoint.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using System.Linq;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos {
    public class AplicCrmTrocaEmail : IAplicCrmTrocaEmail {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmTrocaEmail(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo) {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }

        /// <summary>
        /// The two steps are guarded separately. A protocol failure returns with no
        /// CodigoAtendimento. A save or read-back failure returns with CodigoAtendimento set but no
        /// CodigoSequencia or Email. Either way Exception holds only the message.
        /// </summary>
        public RetTrocarEmailDTO TrocarEmail(TrocarEmailDTO dto) {
            var retorno = new RetTrocarEmailDTO();

            try {
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AlteracaoDeEmail, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            } catch (Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            try {
                var crmTrocaEmail = this.GerarCrmTrocaEmail(new GerarCrmTrocaEmailDTO {
                    Fone = dto.Fone,
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    Email = dto.Email,
                    EmailAnt = dto.EmailAnt,
                    CodigoUc = dto.CodigoUc
                });
                retorno.CodigoSequencia = crmTrocaEmail.Id;
                // The email comes from the stored record as read back, not from the request DTO.
                retorno.Email = crmTrocaEmail.Email;
            } catch (System.Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Id and Email are not taken from the Salvar response. They come from the first Listar
        /// match on CodigoAtendimento. An empty list gives null, and the caller's read of Id then
        /// throws inside its catch.
        /// </summary>
        private Dominio.Atendimentos.CrmTrocaEmail GerarCrmTrocaEmail(GerarCrmTrocaEmailDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmTrocaEmail", "Salvar");
                                
            // New record with Id 0, analyst set to a single space, status Incluso, and the
            // server's local time; both the new and the previous email are stored.
            var crmTrocaEmail = new Dominio.Atendimentos.CrmTrocaEmail {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                DataHora = System.DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                Email = dto.Email,
                EmailAnt = dto.EmailAnt,
                CodigoUc = dto.CodigoUc,
                Status = EnumStatusAtendWeb.Incluso
            };

            var response = httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmTrocaEmail>(url, crmTrocaEmail);

            var url2 = httpHelper.MontaUrlE2Comercial("CrmTrocaEmail", "Listar");
            // Only Id and Email are requested, matching the two properties TrocarEmail reads from
            // the result.
            var queryParams = new QueryParamsAv { Fields = new List<string> { "Id", "Email" }, Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "CodigoAtendimento", Operator = "equal", Value = dto.CodigoAtendimento } } };
            var response2 = httpHelper.PostAsync<UseHttpResponse<List<Dominio.Atendimentos.CrmTrocaEmail>>, QueryParamsAv>(url2, queryParams);
                                
            return response2.Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Posts the entity unchanged to the Remover endpoint, using a new helper built the same
        /// way as for saving.
        /// </summary>
        public void RemoverCrmTrocaEmail(Dominio.Atendimentos.CrmTrocaEmail crmTrocaEmail) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmTrocaEmail", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmTrocaEmail>(url, crmTrocaEmail);
        }
    }
}
