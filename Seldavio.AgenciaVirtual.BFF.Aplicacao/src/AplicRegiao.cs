/*
 * Fetches every region from the commercial service and returns the list as it arrives. A single
 * request is built with three fields and one filter, and only the response's `Content` is handed
 * back, with no mapping or checks.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using System.Web;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;


namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicRegiao : IAplicRegiao
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicRegiao(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<Regiao> BuscarTodosMunicipios()
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            string url = helper.MontaUrlE2Comercial("Regiao", "Listar");

            var paramsOrm = new QueryParamsAv
            {
                Fields = new List<string>() { "Id", "Nome", "Uf" },
                Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter
                        {
                            // With `greater` and 0, only regions whose `Id` is above zero are
                            // requested. Rows with `Id` 0 or below are left out.
                            Property = "Id",
                            Operator = "greater",
                            Value = 0
                        }
                    }
            };

            // Only `Content` of the wrapped response is returned, so the caller receives the bare
            // list of `Regiao`.
            return helper.PostAsync<UseHttpResponse<List<Regiao>>, QueryParamsAv>(url, paramsOrm).Content;
        }
    }
}
