/*
 * Returns nationalities from the remote Nacionalidade listing as Id and Descricao pairs.
 * BuscarNacionalidades always requests those two fields and narrows the query to one Id only when
 * the DTO carries a code. It then maps each returned record to RetNacionalidades.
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
      public class AplicNacionalidade : IAplicNacionalidade
      {
            private readonly IConfiguration _configuracao; 
            private readonly IHttpContextAccessor _context;

        public AplicNacionalidade(IConfiguration configuracao , IHttpContextAccessor context)
            {
                    _configuracao = configuracao;
                    _context = context;
            }

            public List<RetNacionalidades> BuscarNacionalidades(BuscarNacionalidadeDTO dto)
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao);
                  string url = helper.MontaUrlE2Comercial("Nacionalidade", "Listar");

                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "Descricao" },
                        Filters = new List<QueryParamsFilter>(),
                  };

                  // A null or empty code adds no filter, so the whole list is requested. Otherwise
                  // the string code is sent as an equal match on Id.
                  if(!string.IsNullOrEmpty(dto.CodigoNacionalidade))
                  {
                      filters.Filters.Add(new QueryParamsFilter()
                      {
                          Property = "Id",
                          Operator = "equal",
                          Value = dto.CodigoNacionalidade
                      });
                  }

                  var resultHttp = helper.PostAsync<UseHttpResponse<List<Nacionalidade>>, QueryParamsAv> (url, filters);

                  // The mapping keeps only Id and Descricao, in the order the service returned
                  // them.
                  return  resultHttp.Content.ToList().Select(item => {
                        return new RetNacionalidades()
                        {
                              Id = item.Id,
                              Descricao = item.Descricao,
                        };                     
                  }).ToList();
            }                                 
      }
}
