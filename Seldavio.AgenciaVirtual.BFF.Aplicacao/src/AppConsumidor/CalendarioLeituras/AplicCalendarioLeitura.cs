/*
 * Fetches a UC's reading calendar from the virtual agency service as a list of preformatted text
 * entries.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.CalendarioLeituras
{
    public class AplicCalendarioLeitura : IAplicCalendarioLeitura
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicCalendarioLeitura(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }
        public List<CalendarioLeituraDTO> RecuperarCalendarioLeitura(long codigoUc) {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("CalendarioLeitura", "GetCalendarioLeituraPorUc");
            // The UC code goes in the query string, so 123 becomes "?codigoUc=123"; a long needs
            // no escaping.
            var queryParam = $"?codigoUc={codigoUc}";

            // ToList builds a new list from the response's Content and throws
            // ArgumentNullException if Content is null.
            return httpHelper.GetAsync<UseHttpResponse<List<CalendarioLeituraDTO>>>(urlBase + queryParam).Content.ToList();
        }
    }
    /// <summary>
    /// All three values arrive already formatted as strings, so no date parsing happens here.
    /// </summary>
    public class CalendarioLeituraDTO {
        public string ApresentacaoStr { get; set; }
        public string LeituraStr { get; set; }
        public string CompetenciaStr { get; set; }
    }
}
