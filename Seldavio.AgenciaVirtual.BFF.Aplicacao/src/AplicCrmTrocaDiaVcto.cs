/*
 * Records a request to change the due day of a consumer unit's bill. It opens an attendance
 * protocol of the due-day type under the parent attendance, saves a pending change record linked
 * to that protocol, and queries it back by the protocol Id. Errors from either step come back as
 * Exception text in the result DTO rather than as thrown exceptions. The remote endpoints are
 * reached through HttpHelperE2Comercial, built per call from the request context accessor and
 * configuration.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmTrocaDiaVcto : IAplicCrmTrocaDiaVcto
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmTrocaDiaVcto(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }


        public RetTrocarDiaVctoDTO TrocarDiaVcto(TrocarDiaVctoDTO dto)
        {
            var retorno = new RetTrocarDiaVctoDTO();

            try
            {
                // The new attendance Id is needed by the second step as the record's link and
                // lookup key. A failure here returns early with CodigoAtendimento left at its
                // default.
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AlteracaoDiaVencimento, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            }
            catch (Exception ex)
            {
                retorno.Exception = ex.Message;
                return retorno;
            }

            try
            {
                var crmTrocaDiaVcto = GerarCrmTrocaDiaVcto(new GerarCrmTrocaDiaVctoDTO
                {
                    Fone = dto.Fone,
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    CodigoDiaVencto = dto.CodigoDiaVencto,
                    CodigoDiaVenctoAnt = dto.CodigoDiaVenctoAnt,
                    CodigoUc = dto.CodigoUc
                });
                // A null result from GerarCrmTrocaDiaVcto, when the query returns no row, throws
                // here and is reported through the catch below like any other failure.
                retorno.CodigoSequencia = crmTrocaDiaVcto.Id;
                retorno.CodigoDiaVencto = crmTrocaDiaVcto.CodigoDiaVencto;
            }
            catch (Exception ex2)
            {
                retorno.Exception = ex2.Message;
                return retorno;
            }

            return retorno;
        }

        private CrmTrocaDiaVcto GerarCrmTrocaDiaVcto(GerarCrmTrocaDiaVctoDTO dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaDiaVcto", "Salvar");

            // Both the requested due day and the previous one are stored, with Id 0, Pending
            // status and local DateTime.Now.
            var crmTrocaDiaVcto = new CrmTrocaDiaVcto
            {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                Status = EnumStatusAtendWeb.Pendente,
                CodigoAtendimento = dto.CodigoAtendimento,
                CodigoDiaVencto = dto.CodigoDiaVencto,
                CodigoDiaVenctoAnt = dto.CodigoDiaVenctoAnt,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                DataHora = DateTime.Now
            };

            // The outcome of the save is not read. The stored Id is taken from the listing below.
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaDiaVcto>(urlBase, crmTrocaDiaVcto);



            var urlBase2 = httpHelper.MontaUrlE2Comercial("CrmTrocaDiaVcto", "Listar");
            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "CodigoDiaVencto" },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter
                    {
                        // Only Id and CodigoDiaVencto are requested, which are the two values
                        // TrocarDiaVcto returns. The first row matching the attendance Id is
                        // taken, or null if none matches.
                        Property = "CodigoAtendimento", Operator ="equal", Value = dto.CodigoAtendimento
                    }
                }
            };
            return httpHelper.PostAsync<UseHttpResponse<List<CrmTrocaDiaVcto>>, QueryParamsAv>(urlBase2, paramsAv).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Posts the given record to the Remover action and discards the response.
        /// </summary>
        public void RemoverCrmTrocaDiaVcto(CrmTrocaDiaVcto crmTrocaDiaVcto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaDiaVcto", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaDiaVcto>(urlBase, crmTrocaDiaVcto);
        }
    }
}
