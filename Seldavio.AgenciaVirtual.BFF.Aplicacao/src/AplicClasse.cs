/*
 * Fetches the list of classes from the remote commercial service and returns it as RetClasseDTO
 * items, copying each record's Id into CodigoClasse and keeping Nome.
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
    public class AplicClasse : IAplicClasse
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicClasse(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }
        public List<RetClasseDTO> BuscarTodosClasse()
        {
            // A new helper is built on each call from the current HTTP context and the
            // configuration.
            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao);
            var url = http.MontaUrlE2Comercial("Classe", "Listar");
            // Only Id and Nome are requested and no filter is sent, so every class the service
            // lists comes back.
            var query = new QueryParamsAv()
            {
                Fields = new List<string> { "Id", "Nome" },
            };
            var response = http.PostAsync<UseHttpResponse<List<Classe>>, QueryParamsAv>(url, query);
            var result = response.Content.ToList();
            List<RetClasseDTO> classes = new List<RetClasseDTO>();
            // The mapping keeps the order the service returned, and an empty Content list gives an
            // empty result rather than null.
            foreach (var p in result)
            {
                classes.Add(new RetClasseDTO()
                {
                    CodigoClasse = p.Id,
                    Nome = p.Nome
                });
            }
            return classes;
        }
    }
}
