/*
 * Records a phone update as a CRM ticket. TrocarFone opens a protocol of type
 * AtualizacaoDeTelefone under the parent ticket. GerarCrmTrocaFone then posts a CrmTrocaFone
 * record with the new and previous landline and mobile numbers to the E2Comercial Salvar endpoint.
 * It fetches the stored Id and numbers back through Listar, filtered by the new ticket code.
 * TrocarFone reports failures through the Exception message of its result instead of throwing.
 * RemoverCrmTrocaFone posts a record to the matching Remover endpoint.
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
    public class AplicCrmTrocaFone : IAplicCrmTrocaFone {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmTrocaFone(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo) {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }

        /// <summary>
        /// Protocol and record creation are caught separately, so a failed save still returns the
        /// ticket code already opened. In that case CodigoSequencia, Fone and FoneCelular are left
        /// unset. A failed protocol returns before any record is attempted.
        /// </summary>
        public RetTrocarFoneDTO TrocarFone(TrocarFoneDTO dto) {
            var retorno = new RetTrocarFoneDTO();

            try {
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AtualizacaoDeTelefone, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            } catch (Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            try {
                var crmTrocaFone = this.GerarCrmTrocaFone(new GerarCrmTrocaFoneDTO {
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    Fone = dto.Fone,
                    FoneCelular = dto.FoneCelular,
                    FoneAnt = dto.FoneAnt,
                    FoneCelularAnt = dto.FoneCelularAnt,
                    CodigoUc = dto.CodigoUc
                });

                retorno.CodigoSequencia = crmTrocaFone.Id;
                // Both numbers are copied from the record as read back from Listar, not from the
                // request.
                retorno.Fone = crmTrocaFone.Fone;
                retorno.FoneCelular = crmTrocaFone.FoneCelular;
            } catch (System.Exception ex) {
                retorno.Exception = ex.Message;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// The saved record is located again by CodigoAtendimento, and the first match is returned.
        /// When Listar yields no rows, FirstOrDefault returns null, and TrocarFone's access to Id
        /// throws inside its catch, so the message ends up in Exception.
        /// </summary>
        private Dominio.Atendimentos.CrmTrocaFone GerarCrmTrocaFone(GerarCrmTrocaFoneDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmTrocaFone", "Salvar");
                                
            // New record: Id 0, analyst as a single space, status Incluso, server local time. It
            // holds current and previous values for both landline and mobile so the change can be
            // seen in one record.
            var crmTrocaFone = new Dominio.Atendimentos.CrmTrocaFone {
                Id = 0,
                UsuarioAnalise = " ",
                Status = EnumStatusAtendWeb.Incluso,
                DataHora = System.DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,                
                FoneCelularAnt = dto.FoneCelularAnt,
                FoneCelular = dto.FoneCelular,
                Fone = dto.Fone,
                FoneAnt = dto.FoneAnt,
                CodigoUc = dto.CodigoUc
            };

            var response = httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmTrocaFone>(url, crmTrocaFone);

            var url2 = httpHelper.MontaUrlE2Comercial("CrmTrocaFone", "Listar");
            // Requests just Id, Fone and FoneCelular, the three properties TrocarFone copies into
            // its result.
            var queryParams = new QueryParamsAv { Fields = new List<string> { "Id", "Fone", "FoneCelular" }, Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "CodigoAtendimento", Operator = "equal", Value = dto.CodigoAtendimento } } };
            var response2 = httpHelper.PostAsync<UseHttpResponse<List<Dominio.Atendimentos.CrmTrocaFone>>, QueryParamsAv>(url2, queryParams);
                                
            return response2.Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Posts the given entity to Remover through a newly built helper; nothing is returned or
        /// checked.
        /// </summary>
        public void RemoverCrmTrocaFone(Dominio.Atendimentos.CrmTrocaFone crmTrocaFone) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmTrocaFone", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, Dominio.Atendimentos.CrmTrocaFone>(url, crmTrocaFone);
        }
    }
}
