/*
 * Fetches free-market (consumo livre) tariff rows for one tariff table and the unit's tariff code
 * from the E2 commercial service. It copies them into a caller-supplied RetTarifasBandeirasDTO,
 * with one section for each tariff flag. BuscarTarifasAtConsumoLivre builds the query, posts it
 * and passes the rows to MontaDadosTarifasAtConsumoLivre, which fills the sections and sets the
 * price type to Livre. The DTO is changed in place and the same instance is returned.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicTarifasConsumoLivre : IAplicTarifasConsumoLivre
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicTarifasConsumoLivre(IConfiguration configuracao,
                                      IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Requires a tarifasBandeiras whose three flag sections already exist. The object is never
        /// reassigned, so the ref argument and the result are the same instance.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtConsumoLivre(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = httpHelper.MontaUrlE2Comercial(nameof(TarifasConsumoLivre), "Listar");
            var consulta = GetQueryParamsTarifasAtConsumoLivre(codigoTabela, uc.CodigoTarifa);

            var retornoPost = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<TarifasConsumoLivre>>, QueryParamsAv>(url, consulta);
            var tarifasConsumoLivre = retornoPost.Content.ToList();
            return MontaDadosTarifasAtConsumoLivre(uc, tarifasConsumoLivre, ref tarifasBandeiras);
        }

        /// <summary>
        /// Built the same way as the blue-tariff query, but with a shorter column list that adds
        /// the EncargoContaCovid and EscassezHidrica charges. codigoTabela matches the row's Id and
        /// codigoTarifa matches its CodigoTarifa.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasAtConsumoLivre(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Bandeira",
                    "Id",
                    "CodigoTarifa",
                    "EnergiaPs",
                    "EnergiaFs",
                    "EnergiaPu",
                    "EnergiaFu",
                    "DemandaP",
                    "DemandaF",
                    "EncargoContaCovid",
                    "EscassezHidrica"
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
        /// Each row goes to the section for its Bandeira. A row's single energy value fills both
        /// the TUSD field and the applied-tariff field. The TE fields are not written, so they keep
        /// whatever the caller put in them. Later rows with the same flag overwrite earlier ones,
        /// and a flag with no row is left untouched.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtConsumoLivre(Uc uc, List<TarifasConsumoLivre> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            foreach (var item in tarifasVerde)
            {
                switch (item.Bandeira)
                {
                    // Example: a Verde row with EnergiaPs 0.42 and EnergiaFs 0.27 sets
                    // ValorTusdPonta and TarifaAplicadaPonta to 0.42, and ValorTusdForaPonta and
                    // TarifaAplicadaForaPonta to 0.27.
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVerde.DemandaForaPonta = item.DemandaF;
                        // The two extra charges are copied for each flag, alongside the demand
                        // values.
                        tarifasBandeiras.RetTarifasBandeiraVerde.EncargoContaCovid = item.EncargoContaCovid;
                        tarifasBandeiras.RetTarifasBandeiraVerde.EscassezHidrica = item.EscassezHidrica;
                        break;
                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.DemandaForaPonta = item.DemandaF;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.EncargoContaCovid = item.EncargoContaCovid;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.EscassezHidrica = item.EscassezHidrica;
                        break;
                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaPonta = item.EnergiaPs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaForaPonta = item.EnergiaFs;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaPonta = item.DemandaP;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.DemandaForaPonta = item.DemandaF;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.EncargoContaCovid = item.EncargoContaCovid;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.EscassezHidrica = item.EscassezHidrica;
                        break;
                    // Any other flag value is ignored.
                    default:
                        break;
                }


            }
            // The price type is set after the loop, so an empty result still marks the DTO as
            // Livre pricing.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.Livre;
            return tarifasBandeiras;
        }
    }
}
