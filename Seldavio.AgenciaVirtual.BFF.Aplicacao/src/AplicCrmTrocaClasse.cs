/*
 * Records a customer's request to change tariff class and subclass in two remote steps. It first
 * opens an attendance protocol of the class-change type under the parent attendance, then saves a
 * pending change record tied to that attendance and reads it back to learn its stored Id. Both
 * remote calls go through HttpHelperE2Comercial URLs built from a controller name and an action.
 * Failures are reported as text in the returned DTO instead of being thrown. The class keeps only
 * injected services, so calls share no state.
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
    public class AplicCrmTrocaClasse : IAplicCrmTrocaClasse
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmTrocaClasse(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }


        public RetTrocarClasseDTO TrocarClasse(TrocarClasseDTO dto)
        {
            var retorno = new RetTrocarClasseDTO();
            
            // The protocol has to exist first, because its Id becomes the record's
            // CodigoAtendimento and the key used to find the record afterwards. If opening it
            // fails, only Exception is set on the returned DTO.
            try
            {
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AlteracaoClasse, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            }
            catch (Exception ex)
            {
                retorno.Exception = ex.Message;
                return retorno;
            }

            // If this step fails, the returned DTO already carries CodigoAtendimento next to
            // Exception, so a caller can tell which step broke.
            try
            {
                var crmTrocaClasse = GerarCrmTrocaClasse(new GerarCrmTrocaClasseDTO
                {
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    Fone = dto.Fone,
                    CodigoSubClasse = dto.CodigoSubClasse,
                    CodigoClasse = dto.CodigoClasse,
                    CodigoSubClasseAnt = dto.CodigoSubClasseAnt,
                    CodigoClasseAnt = dto.CodigoClasseAnt,
                    CodigoUc = dto.CodigoUc
                });
                // When the lookup finds no row, GerarCrmTrocaClasse returns null and this read
                // throws, so that case also ends as an Exception message.
                retorno.CodigoSequencia = crmTrocaClasse.Id;
                retorno.CodigoSubClasse = crmTrocaClasse.CodigoSubClasse;
                retorno.CodigoClasse = crmTrocaClasse.CodigoClasse;
            }
            catch (Exception ex2)
            {
                retorno.Exception = ex2.Message;
                return retorno;
            }

            return retorno;
        }

        private CrmTrocaClasse GerarCrmTrocaClasse(GerarCrmTrocaClasseDTO dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaClasse", "Salvar");

            // The record is sent with Id 0, Pending status and the server's local time. The
            // previous class and subclass are stored next to the new ones.
            var crmTrocaClasse = new CrmTrocaClasse
            {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                CodigoSubClasse = dto.CodigoSubClasse,
                CodigoClasse = dto.CodigoClasse,
                CodigoSubClasseAnt = dto.CodigoSubClasseAnt,
                CodigoClasseAnt = dto.CodigoClasseAnt,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                Status = EnumStatusAtendWeb.Pendente
            };

            // The save response is not inspected. The stored Id comes from the query that follows.
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaClasse>(urlBase, crmTrocaClasse);



            var urlBase2 = httpHelper.MontaUrlE2Comercial("CrmTrocaClasse", "Listar");
            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "CodigoSubClasse", "CodigoClasse" },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter
                    {
                        // The attendance was opened just for this change, so filtering on its Id
                        // finds the saved row. Only the three fields that TrocarClasse copies back
                        // are requested, and FirstOrDefault yields null when nothing matches.
                        Property = "CodigoAtendimento", Operator ="equal", Value = dto.CodigoAtendimento
                    }
                }
            };
            return httpHelper.PostAsync<UseHttpResponse<List<CrmTrocaClasse>>, QueryParamsAv>(urlBase2, paramsAv).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Posts the given record to the Remover action of the same controller, using a fresh
        /// helper, and discards the response.
        /// </summary>
        public void RemoverCrmTrocaClasse(CrmTrocaClasse crmTrocaClasse)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaClasse", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaClasse>(urlBase, crmTrocaClasse);
        }
    }
}
