/*
 * Fetches billing closing records from a remote service and returns the one with the highest Id.
 * The public method builds the service URL, posts the query built by the private method, sorts the
 * list in the reply and picks one entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicFechamentoFaturamento : IAplicFechamentoFaturamento
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicFechamentoFaturamento(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }


        /// <summary>
        /// Yields null when the reply holds an empty list; for records with Ids 3, 7 and 5, the
        /// record with Id 7 is returned.
        /// </summary>
        public FechamentoFaturamento BuscarFechamentoFaturamento()
        {
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelperE2Comercial.MontaUrlE2Comercial("FechamentoFaturamento", "Listar");
            var queryParamsAv = GetQueryParamsFechamentoFaturamento();
            var fechamentos = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<FechamentoFaturamento>>, QueryParamsAv>(url, queryParamsAv).Content.ToList().OrderByDescending(x => x.Id);
            return fechamentos.FirstOrDefault();
        }

        /// <summary>
        /// Names the four fields requested from the service; Id is among them because the caller
        /// orders the results by it.
        /// </summary>
        private QueryParamsAv GetQueryParamsFechamentoFaturamento()
        {
            return new QueryParamsAv()
            {
                Fields = new List<string>() { "Bandeira", "Id", "InicioVigencia", "BandeiraPatamar" }
            };
        }
    }
}
