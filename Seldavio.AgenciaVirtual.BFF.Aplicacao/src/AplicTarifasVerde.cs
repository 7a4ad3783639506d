/*
 * Reads HoroSazonalVerde tariffs from the E2Comercial service and fills a caller-owned result, per
 * flag, with peak and off-peak TE, TUSD and applied-tariff values plus demand.
 * BuscarTarifasAtVerdeBandeiras creates a helper, builds the URL and the query from
 * GetQueryParamsTarifasVerde, and posts it. It then hands the rows to
 * MontaDadosTarifasAtVerdeBandeiras, which writes each row into the section for its flag and
 * finally sets TipoPreco. The result object passes through unchanged in identity and is only
 * mutated.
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
    /// Fetches green tariff rows for one tariff table and tariff code and fills TE, TUSD, applied
    /// tariff and demand per flag.
    /// </summary>
    public class AplicTarifasVerde : IAplicTarifasVerde
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// The configuration and context accessor are used only to construct the per-call HTTP
        /// helper.
        /// </summary>
        public AplicTarifasVerde(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// The caller's object is filled in place and returned as the same instance.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtVerdeBandeiras(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            var _httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            var urlE2 = _httpHelperE2Comercial.MontaUrlE2Comercial("TarifasVerde", "Listar");
            // The tariff code filter comes from uc.CodigoTarifa and the table filter from
            // codigoTabela, which is compared with Id.
            var queryParamsAv = GetQueryParamsTarifasVerde(codigoTabela, uc.CodigoTarifa);

            // An empty list still reaches the mapper, which then changes nothing except TipoPreco.
            var tarifasVerde = _httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Dominio.ModuloGeral.TarifasVerde>>, QueryParamsAv>(urlE2, queryParamsAv).Content.ToList();
            
            return MontaDadosTarifasAtVerdeBandeiras(uc, tarifasVerde, ref tarifasBandeiras);
        }
        private QueryParamsAv GetQueryParamsTarifasVerde(int codigoTabela, string codigoTarifa)
        {
            // Of the names listed, the mapper reads Bandeira, EnergiaPs, EnergiaPsTe,
            // EnergiaPsTusd, EnergiaFs, EnergiaFsTe, EnergiaFsTusd and Demanda, so keep these
            // names if Fields is trimmed.
            return new QueryParamsAv
            {
                Fields = new List <string>() { "Bandeira", "Id", "CodigoTarifa", "EnergiaFs", "EnergiaFsTusd", "EnergiaFsTe", "EnergiaFu", "EnergiaFuTusd", "EnergiaFuTe", "EnergiaPs", "EnergiaPsTusd", "EnergiaPsTe", "EnergiaPu", "EnergiaPuTusd", "EnergiaPuTe", "Demanda", "LiquidaPIcmsNormal", "LiquidaPIcmsGd", "LiquidaFIcmsNormal", "LiquidaFIcmsGd", "LiquidaPAbraceIcmsNormal", "LiquidaPAbraceIcmsGd", "LiquidaFAbraceIcmsNormal", "LiquidaFAbraceIcmsGd", "LiquidaDemandaIcms", "LiquidaResIcmsGd", "LiquidaResIcmsNormal", "TusdGFioB" },
                Filters = new List <QueryParamsFilter>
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
        /// A later row with the same flag overwrites the earlier one; unrecognised flags leave the
        /// result unchanged.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtVerdeBandeiras(Uc uc, List<TarifasVerde> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
		{
            // Example: a single Amarela row with EnergiaPsTe 0.30, EnergiaPsTusd 0.20 and
            // EnergiaPs 0.55 sets the yellow peak TE, TUSD and applied tariff to 0.30, 0.20 and
            // 0.55 exactly as given. The green and red sections stay as the caller left them.
            foreach (var item in tarifasVerde)
			{
                // Each case writes the same seven properties into its own flag section. A property
                // added to only one case leaves the other flags holding the caller's previous
                // value.
                switch (item.Bandeira)
				{
                    // In every case the Ps fields feed the Ponta properties and the Fs fields feed
                    // the ForaPonta properties.
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdPonta = item.EnergiaPsTusd; 
                        // The applied tariff is taken as sent from EnergiaPs, not summed from
                        // EnergiaPsTe and EnergiaPsTusd, so the three values may differ.
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdForaPonta = item.EnergiaFsTusd; 
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaForaPonta = item.EnergiaFs;
                        // A single Demanda value is stored per flag, with no peak and off-peak
                        // split.
                        tarifasBandeiras.RetTarifasBandeiraVerde.Demanda = item.Demanda;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdPonta = item.EnergiaPsTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaPonta= item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdForaPonta = item.EnergiaFsTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.Demanda = item.Demanda;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTePonta = item.EnergiaPsTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdPonta= item.EnergiaPsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeForaPonta = item.EnergiaFsTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdForaPonta = item.EnergiaFsTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.Demanda = item.Demanda;
                        break;
                }
            }

            // Set even when no rows matched, so callers always see this price type after the call.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.HoroSazonalVerde;

            // The instance the caller passed is returned as is, and ref is never used to replace
            // it.
            return tarifasBandeiras;
        }
    }
}
