using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    /// <summary>
    /// Reaches the report server, whose base URL is the UrlApiQuery setting.
    /// </summary>
    public class HttpHelperApiQuery : HttpHelperBase
    {
        public HttpHelperApiQuery(IHttpContextAccessor context, IConfiguration configuration, int codigoEmpresa, int codigoFilial)
            : base(context, configuration, codigoEmpresa, codigoFilial)
        {
        }

        /// <summary>
        /// Runs the report and returns the exported file as base64.
        /// </summary>
        public string ExecutarExportarRelatorio(ExecutarExportarRelDTO dto)
        {
            var url = MontaUrl("UrlApiQuery", "Relatorio", "ExecutarExportarRelatorio") + "?identificacao=" + dto.Identificacao;
            return PostAsync<UseHttpResponse<string>, ExecutarExportarRelDTO>(url, dto).Content;
        }
    }

    public class ExecutarExportarRelDTO
    {
        public string Identificacao { get; set; }
        public EnumTipoExportacaoModelo TipoExportacao { get; set; }
        public string NomeOrganizacao { get; set; }
        public string UrlLogotipo { get; set; }
        public List<ParametrosRelDTO> Parametros { get; set; }
        public List<ExecutarRelFiltrosSqlDTO> FiltrosSql { get; set; }
    }

    /// <summary>
    /// A value that the report's SQL reads by name.
    /// </summary>
    public class ExecutarRelFiltrosSqlDTO
    {
        public string Nome { get; set; }
        public object Valor { get; set; }
    }

    public class ParametrosRelDTO
    {
    }
}
