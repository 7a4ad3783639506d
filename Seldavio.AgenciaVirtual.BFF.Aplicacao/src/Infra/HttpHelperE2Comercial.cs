using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    /// <summary>
    /// Reaches E2 Comercial, the commercial back office, whose base URL is the UrlE2Comercial setting. The two codes, when given, are the company
    /// and the branch of the request.
    /// </summary>
    public class HttpHelperE2Comercial : HttpHelperBase
    {
        public HttpHelperE2Comercial(IHttpContextAccessor context, IConfiguration configuration)
            : base(context, configuration, null, null)
        {
        }

        public HttpHelperE2Comercial(IHttpContextAccessor context, IConfiguration configuration, int codigoEmpresa, int codigoFilial)
            : base(context, configuration, codigoEmpresa, codigoFilial)
        {
        }

        public string MontaUrlE2Comercial(string controller, string action)
        {
            return MontaUrl("UrlE2Comercial", controller, action);
        }
    }
}
