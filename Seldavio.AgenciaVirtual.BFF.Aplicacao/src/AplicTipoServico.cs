/*
 * Builds a query for the remote "TipoServico"/"Listar" endpoint, posts it through
 * HttpHelperE2Comercial and maps each returned TipoServico to a RetTipoServicoDTO holding only its
 * id and name. The injected configuration and HTTP context are passed to a new helper on every
 * call.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicTipoServico : IAplicTipoServico
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicTipoServico(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<RetTipoServicoDTO> BuscarTodosTipoServico()
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial("TipoServico", "Listar");
            // Asks only for Id and Nome, and adds two filters: Ativo must equal "S" and Tipo must
            // be in the set {2}.
            var consulta = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Nome"},
                Filters = new List<QueryParamsFilter>() { 
                    new QueryParamsFilter() { Property = "Ativo", Operator = "equal", Value = "S" },
                    new QueryParamsFilter()
                    {
                        Property = "Tipo",
                        Operator = "in",
                        Value = new int[] { 2 }
                    }
                }
            };
            // The response's Content is copied into a list before mapping.
            var listaRetorno = httpHelper.PostAsync<UseHttpResponse<List<TipoServico>>, QueryParamsAv>(url, consulta).Content.ToList();

            var listaRetornar = new List<RetTipoServicoDTO>();
            // Mapping keeps the order of the returned items, and an empty response gives an empty
            // list.
            foreach (var item in listaRetorno)
                listaRetornar.Add(new RetTipoServicoDTO()
                {
                    CodigoServico = item.Id,
                    Nome = item.Nome
                });

            return listaRetornar;
        }
    }
}
