/*
 * Reads the PcDiferenteSocioNSocio setting from the remote ParamComTributos listing. A helper
 * built from the current HTTP context and configuration targets the Listar action, and the query
 * asks for the row with Id 1. The first returned record is handed back as it is.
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
      public class AplicParamComTributos : IAplicParamComTributos
      {
        private readonly IConfiguration _configuracao; 
        private readonly IHttpContextAccessor _context;

        public AplicParamComTributos(IConfiguration configuracao, IHttpContextAccessor context)
            {
                    _configuracao = configuracao;
                    _context = context;
            }

            public ParamComTributos BuscarParamComTributos()
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao);
                  string url = helper.MontaUrlE2Comercial("ParamComTributos", "Listar");


                  // Id 1 picks the single parameter row, and the Fields list limits the request to
                  // Id and PcDiferenteSocioNSocio.
                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "PcDiferenteSocioNSocio" },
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

                  var resultHttp = helper.PostAsync<UseHttpResponse<List<ParamComTributos>>, QueryParamsAv>(url, filters);

                  // An empty response gives null through FirstOrDefault, which the caller must
                  // handle.
                  return resultHttp.Content.FirstOrDefault();
            }
      }
}
