using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    /// <summary>
    /// Reaches Painel NF3e, which holds the authorised NF3e documents, whose base URL is the UrlPainelNF3e setting. The two codes are the company
    /// and the branch of the request.
    /// </summary>
    public class HttpHelperPainelNF3e : HttpHelperBase
    {
        public HttpHelperPainelNF3e(IHttpContextAccessor context, IConfiguration configuration, int codigoEmpresa, int codigoFilial)
            : base(context, configuration, codigoEmpresa, codigoFilial)
        {
        }

        public string MontaUrlPainelNF3e(string controller, string action)
        {
            return MontaUrl("UrlPainelNF3e", controller, action);
        }
    }
}
