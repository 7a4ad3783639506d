/*
 * Reads the social-network links held in the CRM parameters of the virtual-agency backend.
 * RecuperarLinksRedeSocial sends a GET with no query string and returns the Content of the wrapped
 * response as a RetLinkRedeSolcial.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.ParamCrmApp
{
    public class AplicParamCrmApp : IAplicParamCrmApp
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicParamCrmApp(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public RetLinkRedeSolcial RecuperarLinksRedeSocial()
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var baseUrl = httpHelper.MontaUrlE2AgenciaVirtual("ParamCrm", "RecuperarLinksRedeSocial");           

            var retorno = httpHelper.GetAsync<UseHttpResponse<RetLinkRedeSolcial>>(baseUrl);

            // Exceptions from the request are not caught here and reach the caller.
            return retorno.Content;
        }
    }

    /// <summary>
    /// Deserialization target for the response; the five URLs are passed through as text, with no
    /// checks here.
    /// </summary>
    public class RetLinkRedeSolcial
    {       
        public string UrlInstagram { get; set; }
        public string UrlFacebook { get; set; }
        public string UrlTwitter { get; set; }
        public string UrlLinkedin { get; set; }
        public string UrlCadastro { get; set; }
    }

}
