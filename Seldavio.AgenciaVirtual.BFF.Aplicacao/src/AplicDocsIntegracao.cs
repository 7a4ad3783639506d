/*
 * Returns the active consumer-document configurations from the commercial service that apply to a
 * given region and neighborhood. It queries every active entry of the DocConsumidor integration
 * code, with its document classification and neighborhood links. It then keeps the entries that
 * either don't depend on neighborhood or are linked to the exact region and neighborhood pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicDocsIntegracao : IAplicDocsIntegracao
    {
        private readonly IHttpContextAccessor _context;
        private readonly IConfiguration _configuracao;

        public AplicDocsIntegracao(IHttpContextAccessor context, IConfiguration configuracao)
        {
            _context = context;
            _configuracao = configuracao;
        }

        public List<DocsIntegracao> ListarDocsIntegracaoFornec(int codigoRegiao, int codigoBairro)
        {
            HttpHelperE2Comercial httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            string url = httpHelperE2Comercial.MontaUrlE2Comercial("ConfigDocsIntegracao", "Listar");

            // Both filters are joined with And, so an entry must be active ("S") and belong to
            // DocConsumidor. The includes bring in ClassificacaoDoc and ConfigDocsIntBairros, and
            // the loop below needs the latter.
            QueryParamsAv consulta = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "CodigoCodIntegracao", "Id", "Descricao", "CodigoClassDoc", "ClassificacaoDoc.Nome", "Obrigatorio", "ObrigatoriedadeBairros", "Ativo", "ConfigDocsIntBairros"
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        Property = "Ativo",
                        Operator = "in",
                        Value = new List<string>{"S"},
                        And = true,
                    },
                    new QueryParamsFilter{
                        Property = "CodigoCodIntegracao",
                        Operator = "in",
                        Value = new List<int>{(int)EnumCodigoIntegracao.DocConsumidor},
                        And = true,
                    }
                },
                Includes = new List<string>
                {
                    "ClassificacaoDoc",
                    "ConfigDocsIntBairros"
                }
            };

            var retList = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<DocsIntegracao>>, QueryParamsAv>(url, consulta).Content.ToList();

            var docsIntegracaoAplicaveis = new List<DocsIntegracao>();

            // Example: for region 3 and neighborhood 10, an entry that depends on neighborhood is
            // kept when one of its links is (3, 10), and dropped if its links are only (3, 11) or
            // (4, 10). Entries whose ObrigatoriedadeBairros is Nao are kept regardless.
            foreach (var e in retList)
            {
                //Verifica se docInt é comum os dois usuarios
                if (e.ObrigatoriedadeBairros.Equals(EnumeradoresHelper.EnumSimNao.Nao))
                {
                    docsIntegracaoAplicaveis.Add(e);
                }
                //Se nao for, verifica se tem algum bairro e regiao vinculado ao consumidor que esta tentando salvar
                else if (e.ConfigDocsIntBairros.ToList().Where(x=> x.CodigoRegiao.Equals(codigoRegiao) && x.CodigoBairro.Equals(codigoBairro)).ToList().Count() > 0)
                {
                    docsIntegracaoAplicaveis.Add(e);
                }
            }

            // Order follows the service's response; an empty list means no document applies.
            return docsIntegracaoAplicaveis;
        }
    }
}
