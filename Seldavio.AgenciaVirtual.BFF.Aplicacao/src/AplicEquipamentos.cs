/*
 * Lists equipment from a remote commercial service and maps it to DTOs. BuscarEquipamentos builds
 * the "Equipamentos/Listar" URL and a query that asks for a fixed set of fields. It adds an
 * equality filter for each argument that has a value, POSTs the query, and projects each returned
 * item into a RetEquipamentosDTO.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicEquipamentos : IAplicEquipamentos
    {        
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicEquipamentos(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Both arguments are optional. With neither set, no filter is sent and the service decides
        /// the result set. With both set, for example 5 and 2, two filters are sent: Id equal 5 and
        /// CodigoGrupoEquipamento equal 2.
        /// </summary>
        public List<RetEquipamentosDTO> BuscarEquipamentos(int? codigoEquipamento, int? codigoGrupoEquipamento)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial("Equipamentos", "Listar");

            // The field list must include GrupoEquipamentos.Nome, because the mapping below reads
            // item.GrupoEquipamentos.Nome.
            var queryParams = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "CodigoGrupoEquipamento",
                    "Nome",
                    "Watts",
                    "Id",
                    "GrupoEquipamentos.Nome"
                }
            };

            if (codigoEquipamento.HasValue)
            {
                queryParams.Filters.Add(new QueryParamsFilter
                {
                    Property = "Id",
                    Operator = "equal",
                    Value = codigoEquipamento
                });
            }

            if (codigoGrupoEquipamento.HasValue)
            {
                queryParams.Filters.Add(new QueryParamsFilter
                {
                    Property = "CodigoGrupoEquipamento",
                    Operator = "equal",
                    Value = codigoGrupoEquipamento
                });
            }

            // The projection requires Content to be non-null and requires each item's
            // GrupoEquipamentos to be non-null, since its Nome is read without a check.
            return httpHelper.PostAsync<UseHttpResponse<List<Equipamentos>>, QueryParamsAv>(url, queryParams)
                .Content.ToList()
                .Select(item => new RetEquipamentosDTO
                {
                    CodigoEquipamento = item.Id,
                    CodigoGrupoEquipamento = item.CodigoGrupoEquipamento,
                    NomeEquipamento = item.Nome,
                    NomeGrupoEquipamento = item.GrupoEquipamentos.Nome,
                    PotenciaWatts = item.Watts
                }).ToList();
        }
    }
}
