/*
 * Builds a request helper for each call from the injected configuration and HTTP context, posts a
 * field-limited query to the commercial service's DiasVenc list, and maps each returned record to
 * a RetDiasVencDTO. No state is kept between calls.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{

    /// <summary>
    /// Lists the active invoice due days.
    /// </summary>
    public class AplicDiasVenc : IAplicDiasVenc
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicDiasVenc(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<RetDiasVencDTO> BuscarDiasVencimento(CarregarInformacoesDiasVenc dto)
        {
            HttpHelperE2Comercial httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            string url = httpHelperE2Comercial.MontaUrlE2Comercial("DiasVenc", "Listar");

            QueryParamsAv consulta = new QueryParamsAv
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        // Ativo equal to S is always the first filter in the list, and the
                        // optional Id filter below is appended after it in the same list.
                        Property = "Ativo",
                        Operator = "equal",
                        Value = "S"
                    }
                },
            };

            // A positive DiaVencimento narrows the result to that single day; zero or less returns
            // every active day. An inactive or unknown day gives an empty list.
            if (dto.DiaVencimento > 0)
            {
                consulta.Filters.Add(new QueryParamsFilter
                {
                    Property = "Id",
                    Operator = "equal",
                    Value = dto.DiaVencimento
                });
            }
            // Content is read straight from the returned response wrapper, and ToList throws if
            // that list is null.
            var retList = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<DiasVenc>>, QueryParamsAv>(url, consulta).Content.ToList();

            // Only Id was requested in Fields, so each DTO carries just the record Id as the day;
            // for example, a record with Id 10 becomes DiaVencimento 10.
            return retList.Select(item => new RetDiasVencDTO
            {
                DiaVencimento = item.Id
            })
            .ToList();
        }
    }
}
