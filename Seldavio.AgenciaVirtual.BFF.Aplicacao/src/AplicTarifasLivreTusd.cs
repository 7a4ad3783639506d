/*
 * Reads free-market TUSD tariffs from the E2Comercial service and writes them into the three flag
 * sections of a result object owned by the caller. BuscarTarifasAtLivreConcessionarias builds a
 * helper and the listing URL, posts the query from GetQueryParamsTarifasAtLivreConcessionarias,
 * and passes the returned rows to MontaDadosTarifasAtLivreConcessionarias. That method copies each
 * row into the section for its flag and then stamps the price type. Apart from the injected
 * configuration and HTTP context accessor, the class keeps no state between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Fetches free-market TUSD tariff rows for one tariff table and tariff code and fills peak,
    /// off-peak, demand and Covid charge per flag.
    /// </summary>
    public class AplicTarifasLivreTusd : IAplicTarifasLivreTusd
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// Both dependencies are stored only so that a new HttpHelperE2Comercial can be built on
        /// each lookup.
        /// </summary>
        public AplicTarifasLivreTusd(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Mutates the caller's tarifasBandeiras and returns that same instance.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtLivreConcessionarias(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // A new helper is built on every call rather than being held in a field.
            var _httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            // "TarifasLivreTusd" and "Listar" choose the listing endpoint for this tariff entity.
            var urlE2 = _httpHelperE2Comercial.MontaUrlE2Comercial("TarifasLivreTusd", "Listar");
            var queryParamsAv = GetQueryParamsTarifasAtLivreConcessionarias(codigoTabela, uc.CodigoTarifa);

            // Content is copied into a new list before mapping. Enumerable.ToList throws
            // ArgumentNullException on a null source, so a response with null Content fails here
            // rather than in the mapper.
            var tarifasLivreTusd = _httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Dominio.ModuloGeral.TarifasLivreTusd>>, QueryParamsAv>(urlE2, queryParamsAv).Content.ToList();

            return MontaDadosTarifasAtLivreConcessionarias(uc, tarifasLivreTusd, ref tarifasBandeiras);
        }
        /// <summary>
        /// Builds the request body. Filters match Id against codigoTabela and CodigoTarifa against
        /// the unit's tariff code, and Fields names the properties to return.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasAtLivreConcessionarias(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>() { "Bandeira", "Id", "CodigoTarifa", "EnergiaPs", "EnergiaFs", "EnergiaPu", "EnergiaFu", "DemandaP", "DemandaF", "EncargoContaCovid" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoTabela
                    },
                    new QueryParamsFilter()
                    {
                        Property = "CodigoTarifa",
                        Operator = "equal",
                        Value = codigoTarifa
                    },
                }
            };
        }

        /// <summary>
        /// For duplicate rows of one flag, the last row in list order is kept; flags outside the
        /// three handled cases are ignored.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtLivreConcessionarias(Uc uc, List<TarifasLivreTusd> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Example: rows [Verde EnergiaPs 1.0, Amarela EnergiaPs 2.0, Verde EnergiaPs 3.0]
            // leave the green peak values at 3.0 and the yellow ones at 2.0. The red section keeps
            // whatever the caller had in it.
            foreach (var item in tarifasVerde)
            {
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdPonta = item.EnergiaPs;
                        // The applied tariff equals the TUSD value here, since this price type has
                        // no separate TE component; peak and off-peak both follow this rule.
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaForaPonta = item.EnergiaFs;
                        // Demand is copied per period here, DemandaP to peak and DemandaF to
                        // off-peak, whereas the green tariff mapping fills a single Demanda.
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaForaPonta = item.DemandaF;
                        tarifasBandeiras.RetTarifasBandeiraVerde.EncargoContaCovid = item.EncargoContaCovid;
                        break;

                    // The three cases differ only in their target section. A property added to one
                    // case must be added to all three, or the other flags keep the caller's
                    // previous value.
                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaForaPonta = item.DemandaF;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.EncargoContaCovid = item.EncargoContaCovid;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdPonta= item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaForaPonta = item.DemandaF;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.EncargoContaCovid = item.EncargoContaCovid;
                        break;
                }
            }

            // Marks every result from this path as the free market (concessionaire) price, even if no rows were
            // returned.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.LivreConcessionaria;

            // The ref argument is never reassigned, so the returned reference and the caller's
            // variable point to the same object.
            return tarifasBandeiras;
        }
    }
}
