/*
 * Lists the streets of one region and neighbourhood from the commercial service and reshapes each
 * into a `RetRuasDTO`. One POST carries the field list and two equality filters built from the
 * incoming `dto`. The returned `Ruas` are then mapped member by member, renaming region,
 * neighbourhood and street values into the DTO's `Codigo…`/`…Rua` names.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using System.Web;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicRuas : IAplicRuas
    {

        private readonly IConfiguration _configuracao;

        private readonly IHttpContextAccessor _context;
        
        public AplicRuas(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;

            _context = context;

        }

        /// <summary>
        /// Each of the two codes in `dto` is sent as an `equal` filter. The result is an empty list
        /// when the service finds no streets.
        /// </summary>
        public List<RetRuasDTO> BuscarRuas(CarregarInformacoesRuas dto)
        {

            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            string url = helper.MontaUrlE2Comercial("Ruas", "Listar");

            var paramsOrm = new QueryParamsAv
            {
                Fields = new List<string>() { "Regiao.Id", "Bairros.Id", "Id", "Tipo", "Nome", "Cep" },
                Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter
                        {
                            // The filters are given as `CodigoRegiao` and `CodigoBairro`, while
                            // the nested ids are requested as `Regiao.Id` and `Bairros.Id`. Both
                            // spellings are kept as the service expects them.
                            Property = "CodigoRegiao",
                            Operator = "equal",
                            Value = dto.CodigoRegiao
                        },
                        new QueryParamsFilter
                        {
                            Property = "CodigoBairro"  ,
                            Operator = "equal",
                            Value = dto.CodigoBairro
                        }
                    }
            };

            // The mapping dereferences `item.Regiao` and `item.Bairros`. Those nested objects must
            // come back populated for every item, which is why their ids are listed among the
            // requested fields.
            return helper.PostAsync<UseHttpResponse<List<Ruas>>, QueryParamsAv>(url, paramsOrm).Content.ToList().Select(item => new RetRuasDTO
            {
                CodigoMunicipio = item.Regiao.Id,
                CodigoBairro = item.Bairros.Id,
                CodigoRua = item.Id,
                TipoRua = item.Tipo,
                NomeRua = item.Nome,
                CepRua = item.Cep

            }).ToList();
        }
    }
}
