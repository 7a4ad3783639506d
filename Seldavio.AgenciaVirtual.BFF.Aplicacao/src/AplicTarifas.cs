/*
 * Fetches the list of tariffs from the E2 commercial service. Each call builds a new
 * HttpHelperE2Comercial from the injected configuration and HTTP context accessor, resolves the
 * Tarifas/Listar endpoint, and posts a query for the Id and Nome of rows whose Inativo equals N.
 * It returns the response content as a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicTarifas : IAplicTarifas
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicTarifas(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }
        public List<TarifasDTO> BuscarTodosTarifas()
        {
            var _httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            var urlE2 = _httpHelperE2Comercial.MontaUrlE2Comercial("Tarifas", "Listar");
            var queryParamsAv = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Nome" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter()
                    {
                        // The filter sent asks only for rows whose Inativo property is the string
                        // N.
                        Property = "Inativo",
                        Operator = "equal",
                        Value = "N"
                    }
                }
            };

            // Content is copied with ToList, so a null Content makes ToList throw
            // ArgumentNullException.
            return _httpHelperE2Comercial.PostAsync<UseHttpResponse<List<TarifasDTO>>, QueryParamsAv>(urlE2, queryParamsAv).Content.ToList();
        }
    }
}
