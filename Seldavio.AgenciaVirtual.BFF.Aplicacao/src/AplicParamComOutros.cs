/*
 * Reads the UsaQuotas setting from the remote ParamComOutros listing. It follows the same steps as
 * the other parameter readers: it builds a helper, targets the Listar action, queries the row with
 * Id 1 for Id and UsaQuotas, posts the query and returns the first result.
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
      public class AplicParamComOutros : IAplicParamComOutros
      {
                private readonly IConfiguration _configuracao; 
                private readonly IHttpContextAccessor _context;

        public AplicParamComOutros(IConfiguration configuracao, IHttpContextAccessor context)
            {
                    _configuracao = configuracao;
                    _context = context;
            }

            public ParamComOutros BuscarParamComOutros()
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao);
                  string url = helper.MontaUrlE2Comercial("ParamComOutros", "Listar");


                  // Id 1 selects the single parameter row. Asking for only Id and UsaQuotas keeps
                  // the request to the one value this reader exposes.
                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "UsaQuotas" },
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

                  var resultHttp = helper.PostAsync<UseHttpResponse<List<ParamComOutros>>, QueryParamsAv>(url, filters);

                  // When no row with Id 1 comes back, FirstOrDefault returns null, and so does
                  // this method.
                  return resultHttp.Content.FirstOrDefault();
            }
      }
}
