/*
 * Lists subclasses from the E2 commercial service, optionally narrowed to one class. Each result
 * is flattened into a RetSubClasseDTO that pairs the subclass with its class id.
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
    public class AplicSubClasse : IAplicSubClasse
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicSubClasse(IConfiguration configuracao,
                              IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }
 
        public List<RetSubClasseDTO> BuscarSubClasse(CarregarInformacoesSubClasse dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial(nameof(SubClasse), "Listar");

            // Only these three columns are requested, and the mapping below reads Id, Nome and
            // Classe.Id from them.
            var consulta = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "Nome",
                    "Classe"
                }
            };

            // A zero or negative class code sends no filter, so every subclass the service returns
            // comes back.
            if(dto.CodigoClasse > 0)
            {
                consulta.Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter
                    {
                        Property = "CodigoClasse",
                        Operator = "equal",
                        Value = dto.CodigoClasse
                    }
                };
            }


            var retornoPost = httpHelper.PostAsync<UseHttpResponse<List<SubClasse>>, QueryParamsAv>(url, consulta);
            // Each row maps Classe.Id to CodigoClasse, its own Id to CodigoSubClasse and its own
            // Nome to NomeClasse; for example a row with Id 7, Nome "Rural" and Classe.Id 2
            // becomes CodigoClasse 2, CodigoSubClasse 7, NomeClasse "Rural".
            return retornoPost.Content.ToList().Select(item =>
            {
                return new RetSubClasseDTO
                {
                    CodigoClasse = item.Classe.Id,
                    CodigoSubClasse = item.Id,
                    NomeClasse = item.Nome,
                };
            }).ToList();
        }
    }
}
