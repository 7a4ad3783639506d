/*
 * Fetches the privacy-policy URL with a GET on the RecuperarUrlPoliticaPrivacidade action of the
 * ParamCrm controller. It uses the AgenciaVirtual helper instead of the Comercial one used by the
 * neighbouring readers.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;


namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
      public class AplicPoliticaPrivacidade : IAplicPoliticaPrivacidade
      {
            private readonly IConfiguration _configuracao; 
            private readonly IHttpContextAccessor _context;

            public AplicPoliticaPrivacidade(IConfiguration configuracao , IHttpContextAccessor context)
            {
                  _configuracao = configuracao;
                  _context = context;
            }

            public string RecuperarUrlPoliticaPrivacidade()
            {
                  HttpHelperE2AgenciaVirtual helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                  
                  string url = helper.MontaUrlE2AgenciaVirtual("ParamCrm", "RecuperarUrlPoliticaPrivacidade");

                  // No query or body is sent, and the string Content of the response is returned
                  // directly.
                  return helper.GetAsync<UseHttpResponse<string>>(url).Content;
            }
      }
}
