/*
 * Reads the TarifaFiscal parameter from the remote ParamComOutrasTar listing. The single call asks
 * only for the row with Id 1 and returns its first match. AplicItens multiplies its per-phase item
 * rates against this value.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Nacionalidades;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
      public class AplicParamComOutrasTar : IAplicParamComOutrasTar
      {
             private readonly IConfiguration _configuracao; 
             private readonly IHttpContextAccessor _context;

        public AplicParamComOutrasTar(IConfiguration configuracao , IHttpContextAccessor context)
            {
                    _configuracao = configuracao;
                    _context = context;
            }

            public ParamComOutrasTar BuscarParamComOutrasTar()
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao);
                  string url = helper.MontaUrlE2Comercial("ParamComOutrasTar", "Listar");


                  // Id 1 picks the single parameter row, and the Fields list limits the request to
                  // Id and TarifaFiscal.
                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "TarifaFiscal"},
                        Filters = new List<QueryParamsFilter>()
                        {
                              new QueryParamsFilter()
                              {
                                    Property = "Id",
                                    Operator = "equal",
                                    Value = 1
                              }
                        }
                  };

                  var resultHttp = helper.PostAsync<UseHttpResponse<List<ParamComOutrasTar>>, QueryParamsAv>(url, filters);

                  // FirstOrDefault yields null when the service returns no row, so callers receive
                  // null rather than an exception in that case.
                  return resultHttp.Content.FirstOrDefault();
            }
      }
}
