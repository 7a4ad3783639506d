/*
 * Loads special tariff values for a consumer unit and merges them into a per-flag tariff DTO that
 * the caller owns. BuscarTarifasAtEspecial builds an E2 commercial helper on each call and posts a
 * query to the TarifasEspecial/Listar endpoint, filtered by table id and the unit's tariff code.
 * It then passes the returned rows to MontaDadosTarifasAtEspecial. That method writes each row's
 * six special values into the green, yellow or red slot of the DTO passed by ref, marks the price
 * type as Especial and returns the same DTO.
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
    public class AplicTarifasEspecial : IAplicTarifasEspecial
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicTarifasEspecial(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// uc must not be null, since its CodigoTarifa is read to build the filter. The returned
        /// object is the same instance passed in tarifasBandeiras, so the caller sees the changes
        /// through both the ref argument and the return value.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasAtEspecial(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            var _httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            var urlE2 = _httpHelperE2Comercial.MontaUrlE2Comercial("TarifasEspecial", "Listar");
            var queryParamsAv = GetQueryParamsTarifasAtEspecial(codigoTabela, uc.CodigoTarifa);
            
            // Content is copied to a list, so a null Content makes ToList throw
            // ArgumentNullException.
            var tarifasEspecial = _httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Dominio.ModuloGeral.TarifasEspecial>>, QueryParamsAv>(urlE2, queryParamsAv).Content.ToList();
            
            return MontaDadosTarifasAtEspecial(uc, tarifasEspecial, ref tarifasBandeiras);
        }
        /// <summary>
        /// Both filters use equal, so the query asks only for rows with Id equal to codigoTabela
        /// and CodigoTarifa equal to codigoTarifa. Fields names the six values that
        /// MontaDadosTarifasAtEspecial copies, Bandeira to pick the slot, and the two keys.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasAtEspecial(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>() { "Bandeira", "Id", "CodigoTarifa", "InterruptivelEspecialTusd", "IncrementalEspecialTusd",
                                              "InterruptivelEspecialTe", "IncrementalEspecialTe",
                                              "InterruptivelEspecial", "IncrementalEspecial"},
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
        /// RetTarifasBandeiraVerde, RetTarifasBandeiraAmarela and RetTarifasBandeiraVermelha must
        /// already be set on the DTO, because the code assigns into them without creating them.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasAtEspecial(Uc uc, List<TarifasEspecial> tarifasVerde, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            foreach (var item in tarifasVerde)
            {
                // Rows are applied in list order, so when two rows share a flag, the later one
                // overwrites the earlier. A row whose Bandeira matches none of the three cases is
                // skipped. For example, rows [Verde, Amarela] fill the green and yellow slots and
                // leave red as it was.
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.InterruptivelEspecialTusd = item.InterruptivelEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.IncrementalEspecialTusd = item.IncrementalEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.InterruptivelEspecialTe = item.InterruptivelEspecialTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.IncrementalEspecialTe = item.IncrementalEspecialTe;

                        tarifasBandeiras.RetTarifasBandeiraVerde.InterruptivelEspecial = item.InterruptivelEspecial;
                        tarifasBandeiras.RetTarifasBandeiraVerde.IncrementalEspecial = item.IncrementalEspecial;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.InterruptivelEspecialTusd = item.InterruptivelEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.IncrementalEspecialTusd = item.IncrementalEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.InterruptivelEspecialTe = item.InterruptivelEspecialTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.IncrementalEspecialTe = item.IncrementalEspecialTe;

                        tarifasBandeiras.RetTarifasBandeiraAmarela.InterruptivelEspecial = item.InterruptivelEspecial;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.IncrementalEspecial = item.IncrementalEspecial;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.InterruptivelEspecialTusd = item.InterruptivelEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.IncrementalEspecialTusd = item.IncrementalEspecialTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.InterruptivelEspecialTe = item.InterruptivelEspecialTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.IncrementalEspecialTe = item.IncrementalEspecialTe;

                        tarifasBandeiras.RetTarifasBandeiraVermelha.InterruptivelEspecial = item.InterruptivelEspecial;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.IncrementalEspecial = item.IncrementalEspecial;
                        break;
                }
            }

            // This is set after the loop whatever the list holds, so even an empty list marks the
            // DTO as Especial.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.Especial;

            return tarifasBandeiras;
        }
    }
}
