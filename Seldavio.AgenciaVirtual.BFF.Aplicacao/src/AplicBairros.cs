/*
 * Lists neighbourhoods from the commercial service and reshapes each row into the display form
 * RetBairros. The parameterless lookup and the per-municipality lookup each build a QueryParamsAv
 * and pass it to the single method that picks the fields, posts the query and maps the rows, so
 * the mapping rules live in one place.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicBairros : IAplicBairros
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicBairros(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<RetBairros> BuscarBairros(QueryParamsAv queryParams)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = helper.MontaUrlE2Comercial("Bairros", "Listar");
            // Appends the five fields the mapping reads to the caller's own object, so reusing one
            // QueryParamsAv for a second call adds the same names again.
            queryParams.Fields.AddRange(new List<string>
            {
                "Id",
                "Nome",
                "CodigoRegiao",
                "Perimetro",
                "AtendServPostal"
            });
            
            return helper.PostAsync<UseHttpResponse<List<Bairros>>, QueryParamsAv>(url, queryParams).Content
                .Select(x => new RetBairros
                {
                    Id = x.Id,
                    Nome = x.Nome,
                    CodigoMunicipio = x.CodigoRegiao,
                    Perimetro = x.Perimetro == EnumPerimetro.Rural ? "Rural" : "Urbano",
                    AtendServPostal = x.AtendServPostal == "S" ? "Sim" : "Não"
                })
                .ToList();
        }

        public List<RetBairros> BuscarBairrosPorMunicipio(int codigoMunicipio)
        {
            var queryParams = new QueryParamsAv
            {
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property="CodigoRegiao", Operator="equal", Value=codigoMunicipio }
                }
            };

            return BuscarBairros(queryParams);
        }

        public List<RetBairros> BuscarBairros()
        {
            var queryParams = new QueryParamsAv();

            return BuscarBairros(queryParams);
        }
    }
}
