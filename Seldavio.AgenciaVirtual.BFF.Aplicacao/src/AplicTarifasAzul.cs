/*
 * Fetches the blue time-of-use tariff rows for one tariff table and the unit's tariff code from
 * the E2 commercial service. It copies them into a caller-supplied RetTarifasBandeirasDTO, with
 * one section for each tariff flag (verde, amarela, vermelha). BuscarTarifasAtAzulBandeiras builds
 * the query through GetQueryParamsTarifasAzul, posts it, and hands the rows to
 * MontaDadosTarifasAtAzulBandeiras, which fills the sections and sets the price type. The DTO is
 * changed in place and the same instance is returned.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicTarifasAzul : IAplicTarifasAzul
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicTarifasAzul(IConfiguration configuracao,
                                      IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// The caller must pass a tarifasBandeiras whose three flag sections already exist. The
        /// object is never replaced, so the ref argument and the return value are the same
        /// instance.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtAzulBandeiras(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial(nameof(TarifasAzul), "Listar");
            // The unit's CodigoTarifa is the second key; codigoTabela is matched against the row's
            // Id field.
            var consulta = GetQueryParamsTarifasAzul(codigoTabela, uc.CodigoTarifa);

            var retornoPost = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<TarifasAzul>>, QueryParamsAv>(url, consulta);
            var tarifasAzul = retornoPost.Content.ToList();
            return MontaDadosTarifasAtAzulBandeiras(uc, tarifasAzul, ref tarifasBandeiras);
        }

        /// <summary>
        /// Builds a query that asks for these columns and carries two equality filters, one on Id
        /// and one on CodigoTarifa, sent together in the same request.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasAzul(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Bandeira",
                    "Id",
                    "CodigoTarifa",
                    "EnergiaFs",
                    "EnergiaFsTusd",
                    "EnergiaFsTe",
                    "EnergiaFu",
                    "EnergiaFuTusd",
                    "EnergiaFuTe",
                    "EnergiaPs",
                    "EnergiaPsTusd",
                    "EnergiaPsTe",
                    "EnergiaPu",
                    "EnergiaPuTusd",
                    "EnergiaPuTe",
                    "DemandaP",
                    "DemandaF",
                    "LiquidaPIcmsNormal",
                    "LiquidaPIcmsGd",
                    "LiquidaFIcmsNormal",
                    "LiquidaFIcmsGd",
                    "LiquidaPAbraceIcmsNormal",
                    "LiquidaPAbraceIcmsGd",
                    "LiquidaFAbraceIcmsNormal",
                    "LiquidaFAbraceIcmsGd",
                    "LiquidaDemandaIcms",
                    "LiquidaResIcmsGd",
                    "LiquidaResIcmsNormal",
                    "TusdGFioB"
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoTabela
                    },
                    new QueryParamsFilter{
                        Property = "CodigoTarifa",
                        Operator = "equal",
                        Value = codigoTarifa
                    }
                },
            };
        }

        /// <summary>
        /// Each row goes to the section for its Bandeira. Ponta values come from the Ps columns:
        /// EnergiaPsTe to ValorTePonta, EnergiaPsTusd to ValorTusdPonta and EnergiaPs to
        /// TarifaAplicadaPonta. Fora-ponta values come from the Fs columns, and DemandaP and
        /// DemandaF go to the two demand fields. If two rows share a flag, the later one wins. A
        /// flag with no row leaves its section as it came in. tarifasVerde receives the rows of
        /// every flag.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtAzulBandeiras(Uc uc,List<TarifasAzul> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            foreach (var item in tarifasVerde)
            {
                switch (item.Bandeira)
                {
                    // Example: a row with Bandeira Verde, EnergiaPsTe 0.31 and DemandaP 18.5 sets
                    // RetTarifasBandeiraVerde.ValorTePonta to 0.31 and DemandaPonta to 18.5.
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdPonta = item.EnergiaPsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdForaPonta = item.EnergiaFsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaForaPonta = item.DemandaF;
                        break;
                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdPonta = item.EnergiaPsTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdForaPonta = item.EnergiaFsTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaForaPonta = item.DemandaF;
                        break;
                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdPonta = item.EnergiaPsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdForaPonta = item.EnergiaFsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaForaPonta = item.DemandaF;
                        break;
                    // Rows with any other flag value are skipped without error.
                    default:
                        break;
                }

               
            }
            // The price type is set after the loop, so it is HoroSazonalAzul even when the service
            // returned no rows.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.HoroSazonalAzul;
            return tarifasBandeiras;
        }
    }
}
