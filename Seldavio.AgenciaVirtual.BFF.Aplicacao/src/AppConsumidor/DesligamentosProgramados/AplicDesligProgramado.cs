/*
 * Builds the list of planned power outages shown to consumers by joining outage records with
 * consumer unit data and with the streets that share each unit's CEP. Units are picked by the
 * given code, or else by the unit codes found in the outage records, and are fetched in one query.
 * For each unit, its own outages and the streets of its CEP are then fetched in separate calls.
 * Each outage of a unit becomes one DesligProgramadoDTO with the unit's district, region and
 * street list, so a unit with no outages adds nothing.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.DesligamentosProgramados
{
    public class AplicDesligProgramado : IAplicDesligProgramado
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicVCrmSolicitacaoDeslig _aplicVCrmSolicitacaoDeslig;
        public AplicDesligProgramado(IConfiguration configuracao, IHttpContextAccessor context, IAplicVCrmSolicitacaoDeslig aplicVCrmSolicitacaoDeslig) {
            _configuracao = configuracao;
            _context = context;
            _aplicVCrmSolicitacaoDeslig = aplicVCrmSolicitacaoDeslig;
        }
        public List<DesligProgramadoDTO> RecuperarDesligProgramado(long? codigoUc)
        {

            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("Uc", "Listar");

            List<DesligProgramadoDTO> desligamentos = new List<DesligProgramadoDTO>();
            // Ruas.Nome is requested so the unit's own street can be marked among the streets of
            // its CEP.
            QueryParamsAv queryParam = new QueryParamsAv()
            {
                Fields = new List<string>()
                       {
                           "Id",
                           "Cep",
                            "Ruas.Nome",
                            "CodigoBairro",
                            "CodigoRegiao"
                        },
                Filters = new List<QueryParamsFilter>()
            };

            // Passing null returns the outages of every unit. Their unit codes are used only when
            // no unit code is given.
            var desligamentosProgramados = _aplicVCrmSolicitacaoDeslig.BuscarDesligamentosProgramados(null);

            if (codigoUc != null) {
                queryParam.Filters.Add(
                        new QueryParamsFilter()
                        {
                            Property = "Id",
                            Operator = "equal",
                            Value = codigoUc
                        }
                    );
            }
            else {
                // With no unit given, the units queried are exactly those that appear in some
                // outage record.
                var codigosUcDesligamentos = desligamentosProgramados.Select(desligamento => desligamento.CodigoUc).ToList();
                queryParam.Filters.Add(
                    new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "in",
                        Value = codigosUcDesligamentos
                    }
                   );
            }

            foreach (var uc in httpHelper.PostAsync<UseHttpResponse<List<Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Uc>>, QueryParamsAv>(urlBase, queryParam).Content.ToList())
            {
                // Outages are looked up again for each unit. Example: 3 units cost 1 unit query, 3
                // outage lookups and 3 street queries.
                var desligamentosProgramadosUc = _aplicVCrmSolicitacaoDeslig.BuscarDesligamentosProgramados(uc.Id);

                var urlRuas = httpHelper.MontaUrlE2Comercial("Ruas","Listar");
                QueryParamsAv queryParamRuas = new QueryParamsAv()
                {
                    Fields = new List<string>()
                       {
                            "Cep",
                            "Nome",
                            "Id"
                        },
                    Filters = new List<QueryParamsFilter>() {
                            new QueryParamsFilter()
                            {
                                Property = "Cep",
                                Operator = "equal",
                                Value = uc.Cep
                            }
                        }
                };

                // This lists every street sharing the unit's CEP, not only the unit's own street.
                var ruas = httpHelper.PostAsync<UseHttpResponse<List<Dominio.ModuloGeral.Ruas>>, QueryParamsAv>(urlRuas, queryParamRuas).Content.ToList();
                List<DesligProgRuasMobileDTO> desligamentosRuas = new List<DesligProgRuasMobileDTO>();

                foreach (var rua in ruas) {
                    // RuaUc uses string.Equals, which compares ordinally and is case-sensitive, so
                    // any difference in spelling or case leaves it false.
                    desligamentosRuas.Add(
                        new DesligProgRuasMobileDTO()
                        {
                            CodigoRua = rua.Id,
                            NomeRua = rua.Nome,
                            RuaUc = rua.Nome.Equals(uc.Ruas.Nome)
                        }
                        );
                }

                foreach (var desligamento in desligamentosProgramadosUc)
                {
                    // All outages of one unit share the same street list instance. Example: 2
                    // outages and 4 streets give 2 DTOs that point at one list of 4 entries.
                    desligamentos.Add(
                        new DesligProgramadoDTO()
                        {
                            DataInicio = desligamento.DataInicio,
                            DataFinal = desligamento.DataFinal,
                            CodigoBairro = uc.CodigoBairro,
                            CodigoRegiao = uc.CodigoRegiao,
                            Ruas = desligamentosRuas
                        }
                    );
                }
            } 
            return desligamentos;
        }
    }

    /// <summary>
    /// One outage period, with the region, the district and the streets of the unit's CEP.
    /// </summary>
    public class DesligProgramadoDTO {
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public List<DesligProgRuasMobileDTO> Ruas { get; set; }
    }
    public class DesligProgRuasMobileDTO {
        public int? CodigoRua { get; set; }
        public string NomeRua { get; set; }
        public bool RuaUc { get; set; }
    }

}
