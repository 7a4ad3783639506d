/*
 * Lists the active tariffs linked to classes, optionally for one class, by querying the E2
 * commercial TarifasClasse listing. Each row is flattened, together with its nested subclass,
 * class and tariff names, into a RetTarifasClasseDTO.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicTarifasClasse : IAplicTarifasClasse
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicTarifasClasse(IConfiguration configuracao,
                                      IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// A null codigoClasse returns every class. Any non-null value, zero included, adds a class
        /// filter.
        /// </summary>
        public List<RetTarifasClasseDTO> BuscarTodosTarifasClasse(int? codigoClasse)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial(nameof(TarifasClasse), "Listar");

            // Dotted field names request columns from nested related records, which the mapping
            // below reads through item.SubClasse and item.Tarifas.
            var consulta = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "CodigoTarifa",
                    "CodigoClasse",
                    "SubClasse.Classe.Nome",
                    "SubClasse.Nome",
                    "Tarifas.Nome"
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        // This filter is always sent, so tariffs whose Inativo value is not "N"
                        // never appear.
                        Property = "Tarifas.Inativo",
                        Operator = "equal",
                        Value = "N"
                    }
                },
            };

            if(codigoClasse != null)
            {
                // The class filter is added to the same Filters list, so the request carries both
                // the inactive filter and the class filter.
                consulta.Filters.Add(new QueryParamsFilter { 
                    Property = "CodigoClasse",
                    Operator = "equal",
                    Value = codigoClasse.Value
                });
            }


            var retornoPost = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<TarifasClasse>>, QueryParamsAv>(url, consulta);
            var conteudo = retornoPost.Content.ToList();


            var retorno = new List<RetTarifasClasseDTO>();
            foreach (var item in conteudo)
            {
                // CodigoSubClasse takes the row's own Id. The names come from the nested
                // SubClasse, Classe and Tarifas records, which every row must include.
                retorno.Add(new RetTarifasClasseDTO
                {
                    CodigoTarifa = item.CodigoTarifa,
                    NomeTarifa = item.Tarifas.Nome,
                    CodigoClasse = item.CodigoClasse,
                    NomeClasse = item.SubClasse.Classe.Nome,
                    CodigoSubClasse = item.Id,
                    NomeSubClasse = item.SubClasse.Nome
                });
            }
            return retorno;
        }
    }
}
