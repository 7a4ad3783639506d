/*
 * Fetches a URL string from a remote service. It builds the endpoint address for the "ParamCrm"
 * controller's "RecuperarUrlEntendaSuaConta" action through a helper bound to the current HTTP
 * context and configuration, sends a GET, and returns the response content.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicEntendaSuaConta : IAplicEntendaSuaConta
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUc _aplicUc;

        public AplicEntendaSuaConta(IConfiguration configuracao, IHttpContextAccessor context, IAplicUc aplicUc)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUc = aplicUc;
        }
        
        public string RecuperarUrlEntendaSuaConta()
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("ParamCrm", "RecuperarUrlEntendaSuaConta");
            // The wrapped response's Content is returned as it arrives, with no checks or
            // transformation.
            return httpHelper.GetAsync<UseHttpResponse<string>>(url).Content;
        }
    }
}
