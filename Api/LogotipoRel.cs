/*
 * Reads the report logo address from configuration on every call instead of keeping a copy of it.
 */
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Api
{
    /// <summary>
    /// Logo placed on generated reports, from the UrlLogotipoRel setting.
    /// </summary>
    public class LogotipoRel : ILogotipoRel
    {
        private readonly IConfiguration _configuration;

        public LogotipoRel(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public string TrazUrlLogotipo()
        {
            // A missing UrlLogotipoRel key gives null here rather than an exception.
            return _configuration.GetSection("UrlLogotipoRel").Value;
        }
    }
}
