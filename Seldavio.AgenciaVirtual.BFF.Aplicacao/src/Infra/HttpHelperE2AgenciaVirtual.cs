using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    /// <summary>
    /// Reaches the portal's back-office API (E2 Agência Virtual), whose base URL is the UrlE2AgenciaVirtual setting. The two codes, when given, are the company
    /// and the branch of the request.
    /// </summary>
    public class HttpHelperE2AgenciaVirtual : HttpHelperBase
    {
        public HttpHelperE2AgenciaVirtual(IHttpContextAccessor context, IConfiguration configuration)
            : base(context, configuration, null, null)
        {
        }

        public HttpHelperE2AgenciaVirtual(IHttpContextAccessor context, IConfiguration configuration, int codigoEmpresa, int codigoFilial)
            : base(context, configuration, codigoEmpresa, codigoFilial)
        {
        }

        public string MontaUrlE2AgenciaVirtual(string controller, string action)
        {
            return MontaUrl("UrlE2AgenciaVirtual", controller, action);
        }
    }
}
