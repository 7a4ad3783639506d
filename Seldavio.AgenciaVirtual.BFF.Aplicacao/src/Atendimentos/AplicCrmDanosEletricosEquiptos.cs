/*
 * Saves and removes CrmDanosEletricosEquiptos records through HTTP calls built by
 * HttpHelperE2Comercial. Each public method creates its own helper from the injected configuration
 * and HTTP context accessor, so no state is shared between calls. Saving posts the record to
 * Salvar and then reads it back with a Listar query. Removal lists records by Id and posts each
 * match to Remover.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos
{
    public class AplicCrmDanosEletricosEquiptos : IAplicCrmDanosEletricosEquiptos
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicCrmDanosEletricosEquiptos(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Copies the DTO field by field into a new entity and posts it to Salvar. It then queries
        /// Listar for rows matching both the DTO's Id and its CodigoEquipamento, and returns the
        /// first one found, or null when the list comes back empty.
        /// </summary>
        public CrmDanosEletricosEquiptos SalvarCrmDanosEletricosEquiptos(SalvarCrmDanosEletricosEquiptosDTO dto)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            var url = helper.MontaUrlE2Comercial("CrmDanosEletricosEquiptos", "Salvar");

            var crmDanosEletricosEquiptos = new CrmDanosEletricosEquiptos()
            {
                Id = dto.Id,
                NumeroSerie = dto.NumeroSerie,
                Ano = dto.Ano,
                Modelo = dto.Modelo,
                Marca = dto.Marca,
                Qtde = dto.Qtde,
                Descricao = dto.Descricao,
                CodigoEquipamento = dto.CodigoEquipamento,
                AcondiMedico = dto.AcondiMedico,
                ProblemaApresentado = dto.ProblemaApresentado
            };

            // The Salvar response is discarded; the value returned to the caller comes only from
            // the Listar query below.
            helper.PostAsync<UseHttpResponse<object>, CrmDanosEletricosEquiptos>(url, crmDanosEletricosEquiptos);

            var urlListar = helper.MontaUrlE2Comercial("CrmDanosEletricosEquiptos", "Listar");

            // Fields requests only Id and CodigoEquipamento, and both filters reuse the values the
            // DTO just sent to Salvar.
            var query = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string>()
                {
                    "Id",
                    "CodigoEquipamento"
                },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>()
                {
                    new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = dto.Id
                    },
                    new QueryParamsFilter()
                    {
                        Property = "CodigoEquipamento",
                        Operator = "equal",
                        Value = dto.CodigoEquipamento
                    }
                }
            };
           
            var danosEletricosEquiptos = helper.PostAsync<UseHttpResponse<System.Collections.Generic.List<CrmDanosEletricosEquiptos>>, QueryParamsAv>(urlListar, query).Content.ToList();

            // Null when the query returns no rows.
            return danosEletricosEquiptos.FirstOrDefault();
        }

        /// <summary>
        /// Looks rows up by Id alone, then sends each returned entity, as received, to Remover. An
        /// Id with no match makes no Remover call and raises nothing here.
        /// </summary>
        public void RemoverCrmDanosEletricosEquiptosPorId(int id)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            var urlListar = helper.MontaUrlE2Comercial("CrmDanosEletricosEquiptos", "Listar");

            var query = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string>()
                {
                    "Id",
                    "CodigoEquipamento"
                },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>()
                {
                    new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = id
                    }
                }
            };

            var danosEletricosEquiptos = helper.PostAsync<UseHttpResponse<System.Collections.Generic.List<CrmDanosEletricosEquiptos>>, QueryParamsAv>(urlListar, query).Content.ToList();

            foreach (var item in danosEletricosEquiptos)
            {
                // The Remover URL is rebuilt for each item, and each matched row gets its own
                // POST.
                var urlRemover = helper.MontaUrlE2Comercial("CrmDanosEletricosEquiptos", "Remover");
                helper.PostAsync<UseHttpResponse<object>, CrmDanosEletricosEquiptos>(urlRemover, item);
            }
        }
    }
}
