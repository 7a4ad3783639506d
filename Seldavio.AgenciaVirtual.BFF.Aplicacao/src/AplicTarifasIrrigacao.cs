/*
 * Loads irrigation tariff values for a consumer unit and merges them into a per-flag tariff DTO
 * that the caller owns. BuscarTarifasAtIrrigacao uses an E2 commercial helper built on each call
 * to post a query to the TarifasIrrigacao/Listar endpoint, filtered by table id and the unit's
 * tariff code. It then passes the rows to MontaDadosTarifasAtIrrigacao. That method copies the
 * energy values and the irrigation discount percentage into the matching flag slot and marks the
 * DTO as having the irrigation discount.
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
    public class AplicTarifasIrrigacao : IAplicTarifasIrrigacao
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicTarifasIrrigacao(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// uc must not be null, because its CodigoTarifa feeds the filter. The DTO returned is the
        /// same instance passed by ref.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtIrrigacao(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            var _httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            var urlE2 = _httpHelperE2Comercial.MontaUrlE2Comercial("TarifasIrrigacao", "Listar");
            var queryParamsAv = GetQueryParamsTarifasAtIrrigacao(codigoTabela, uc.CodigoTarifa);

            var tarifasIrrigacao = _httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Dominio.ModuloGeral.TarifasIrrigacao>>, QueryParamsAv>(urlE2, queryParamsAv).Content.ToList();

            return MontaDadosTarifasAtIrrigacao(uc, tarifasIrrigacao, ref tarifasBandeiras);
        }
        /// <summary>
        /// Both filters are equality matches: on Id for the table and on CodigoTarifa for the
        /// unit's tariff.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasAtIrrigacao(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>() { "Bandeira", "Id", "CodigoTarifa", "EnergiaTe", "EnergiaTu", "Energia", "PercDescIrrigacaoAt" },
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
        /// The three flag objects on the DTO must already exist, since values are assigned into
        /// them directly.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtIrrigacao(Uc uc, List<TarifasIrrigacao> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            foreach (var item in tarifasVerde)
            {
                // Rows are applied in list order, so a later row for the same flag wins, and a row
                // with any other Bandeira is ignored. ValorTe and ValorTusd receive EnergiaTe and
                // EnergiaTu, replacing whatever the caller had stored there.
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTu;
                        tarifasBandeiras.RetTarifasBandeiraVerde.PercDescIrrigacaoAt = item.PercDescIrrigacaoAt;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTu;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.PercDescIrrigacaoAt = item.PercDescIrrigacaoAt;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTu;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.PercDescIrrigacaoAt = item.PercDescIrrigacaoAt;
                        break;
                }
            }
            // This is set after the loop in every case, so an empty result still marks the DTO as
            // having the irrigation discount.
            tarifasBandeiras.PossuiDescIrrigante = true;

            return tarifasBandeiras;
        }
    }
}
