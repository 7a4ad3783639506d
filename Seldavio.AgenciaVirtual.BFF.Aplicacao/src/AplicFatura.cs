/*
 * Fetches invoice data for a consumer unit from two remote back ends and reshapes it into DTOs for
 * web and mobile screens. Each method builds its own HTTP helper from the injected configuration
 * and HTTP context accessor, and builds a URL from a controller/action pair. It then either
 * appends query-string values for a GET or posts a QueryParamsAv body that names the fields to
 * return and the filters to apply. Several methods first look up the signed-in user's consumer
 * code and send it as an extra filter. The mobile methods combine others here:
 * RecuperarFaturasPorAnoMobile calls RecuperarFaturasPorAno once per year, and
 * RecuperarFaturasAbertasMobile calls RecuperarOutrasFaturasAbertas, so energy invoices and
 * "other" invoices end up in one list. No state is shared between calls beyond the injected
 * dependencies.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicFatura : IAplicFatura
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// Source of the current user's consumer code, read through BuscarCodigoConsumidorUsuario
        /// before the filters are built in most of the per-user queries below.
        /// </summary>
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicEmpresa _aplicEmpresa;
        private readonly ILogotipoRel _logotipoRel;

        public AplicFatura(IConfiguration configuracao, IHttpContextAccessor context, IAplicConsumidor aplicConsumidor, IAplicEmpresa aplicEmpresa, ILogotipoRel logotipoRel)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicConsumidor = aplicConsumidor;
            _aplicEmpresa = aplicEmpresa;
            _logotipoRel = logotipoRel;
        }

        /// <summary>
        /// Sends a GET to Uc/RecuperarFaturasPorAno with the unit, the caller's consumer code and
        /// the year, so the result is limited to invoices of that year linked to the signed-in
        /// consumer. It returns a new list built from the response Content, so Content must not be
        /// null.
        /// </summary>
        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(RecuperarFaturasPorAnoDTO dto)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarFaturasPorAno");

            int consumidorId = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            // The query string is built by plain concatenation with each value's default text
            // form. For example, unit 123, consumer 45 and year 2021 give
            // ?codigoUc=123&codigoConsumidor=45&ano=2021.
            var endpointComQueryParamsFiltros = "?codigoUc=" + dto.CodigoUc + "&codigoConsumidor=" + consumidorId + "&ano=" + dto.Ano;

            var resp = httpHelper.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<DadosRecuperarFaturasPorAnoDTO>>>(urlApi + endpointComQueryParamsFiltros);

            return resp.Content.ToList();
        }

        /// <summary>
        /// Asks Uc/RecuperarAnosComFatura for the years in which the unit has invoices and wraps
        /// the returned integers in a ListaAnosDTO. Only codigoUc is sent to the back end.
        /// </summary>
        public ListaAnosDTO RecuperarAnosComFatura(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarAnosComFatura");

            _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            var endpointComQueryParamsFiltros = "?codigoUc=" + codigoUc;

            var resp = httpHelper.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<int>>>(urlApi + endpointComQueryParamsFiltros);

            ListaAnosDTO dto = new ListaAnosDTO();
            dto.Anos = resp.Content.ToList();
            return dto;
        }

        /// <summary>
        /// Calls the same Uc/RecuperarFaturasPorAno action as RecuperarFaturasPorAno but sends no
        /// ano parameter. The returned range is therefore whatever that action yields without a
        /// year, because no date limit is applied here.
        /// </summary>
        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarHistoricoFaturaConsumo60Meses(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarFaturasPorAno");

            int consumidorId = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            var endpointComQueryParamsFiltros = "?codigoUc=" + codigoUc + "&codigoConsumidor=" + consumidorId;

            var resp = httpHelper.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<DadosRecuperarFaturasPorAnoDTO>>>(urlApi + endpointComQueryParamsFiltros);

            return resp.Content.ToList();
        }

        /// <summary>
        /// Posts to Fatura/Listar in the commercial back end, filtering only by unit, and asks for
        /// two nested paths (Consumidor.Nome and CalculoLeiturasUcb.KwhRealConvencional) besides
        /// AnoMes and ValorTotal. The year cut-off and the ordering are applied locally after the
        /// response arrives.
        /// </summary>
        public List<HistoricoConsumoEvolucaoDTO> RecuperarHistoricoFaturaConsumoPorAnos(long codigoUc, int quantAnos)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2Comercial("Fatura", "Listar");

            // The cut-off is January 1 of the year quantAnos years back. With quantAnos 2 and a
            // current year Y, invoices from January 1 of Y-2 onward are kept, which covers two
            // full past years plus the current one.
            int anoEscolhido = DateTime.Now.Year - quantAnos;
            DateTime menorAno = new DateTime(anoEscolhido, 1, 1);

            var queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "AnoMes", "ValorTotal", "Consumidor.Nome", "CalculoLeiturasUcb.KwhRealConvencional" },
                Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoUc",
                                Operator = "equal",
                                Value = codigoUc,
                                And = true
                            }
                }
            };

            var dados = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<HistoricoConsumoEvolucaoDTO>>, QueryParamsAv>(urlApi, queryParams);

            return dados.Content
                    .Select(fatura =>
                    {
                        // Each row is changed in place and returned. The nested values are copied
                        // into flat properties, and then Consumidor and CalculoLeiturasUcb are set
                        // to null so only the flat fields carry data. Every row must therefore
                        // come back with both nested objects filled.
                        fatura.Competencia = fatura.AnoMes;
                        fatura.LeituraLida = fatura.ValorTotal;
                        fatura.Nome = fatura.Consumidor.Nome;
                        fatura.KwhReal = fatura.CalculoLeiturasUcb.KwhRealConvencional;
                        fatura.Consumidor = null;
                        fatura.CalculoLeiturasUcb = null;
                        return fatura;
                    })
                    .Where(fatura => fatura.Competencia >= menorAno)
                    .OrderByDescending(x => x.Competencia)
                    .ToList();

        }

        /// <summary>
        /// Builds the mobile history for the unit across the current year and the quantAnos years
        /// before it. It makes one RecuperarFaturasPorAno call per year and averages ConsumoKwh
        /// over all of them. For each invoice it then makes two more requests: one reads
        /// KwhFaturado from BaseFaturaWeb, and one reads the invoice items from FaturaItens, whose
        /// values are added into three running totals. Finally it appends the unit's "other"
        /// invoices from OutrasFaturas, filtered to the same period. These other invoices do not
        /// feed MediaKwh or the totals.
        /// </summary>
        public HistoricoFaturasMobileDTO RecuperarFaturasPorAnoMobile(int quantAnos, long codigoUc)
        {
            HistoricoFaturasMobileDTO historicoFaturasMobileDto = new HistoricoFaturasMobileDTO();
            List<HistoricoFaturasDadosFaturaDTO> listHistoricoFaturasDadosFaturaDto = new List<HistoricoFaturasDadosFaturaDTO>();

            var dto = new RecuperarFaturasPorAnoDTO { CodigoUc = codigoUc };
            var resultRecFaturas = new List<DadosRecuperarFaturasPorAnoDTO>();

            int anoAtual = DateTime.Now.Year;
            int menorAno = anoAtual - quantAnos; // se o ano atual é 2021, e o quantAnos é 3, então: 2021 - 3 = 2018

            // The loop includes both ends, so quantAnos 3 makes four calls, from the current year
            // down to three years before. The same dto object is reused, with only Ano changed on
            // each pass, and it is safe because RecuperarFaturasPorAno reads it right away.
            for (int i = anoAtual; i >= menorAno; i--)
            {
                dto.Ano = i;
                resultRecFaturas.AddRange(RecuperarFaturasPorAno(dto));
            }

            // The guard keeps Average from running on an empty list. With no invoices, MediaKwh
            // keeps its default value.
            if (resultRecFaturas.Count > 0)
            {
                historicoFaturasMobileDto.MediaKwh = Convert.ToDecimal(resultRecFaturas.Average(x => x.ConsumoKwh));
            }

            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            // Both URLs are built once, outside the loop, and reused for every invoice.
            var urlApi = httpHelper.MontaUrlE2Comercial("FaturaItens", "Listar");
            var urlApiBaseFaturaWeb = httpHelper.MontaUrlE2Comercial("BaseFaturaWeb", "Listar");

            foreach (var item in resultRecFaturas)
            {
                // Looks up the BaseFaturaWeb row whose Id equals the invoice Id. The first match
                // is taken, and its KwhFaturado is read a few lines below, so a row is expected
                // for each invoice.
                var queryParamsFaturaWeb = new QueryParamsAv()
                {
                    Fields = new List<string> { "Id", "KwhFaturado" },
                    Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "Id",
                                Operator = "equal",
                                Value = item.Id
                            }
                }
                };

                var KwhFaturadoResult = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<KwhFaturadoDTO>>, QueryParamsAv>(urlApiBaseFaturaWeb, queryParamsFaturaWeb);
                KwhFaturadoDTO kwhFaturadoDTO = KwhFaturadoResult.Content.FirstOrDefault();

                HistoricoFaturasDadosFaturaDTO faturaDadosDTO = new HistoricoFaturasDadosFaturaDTO();
                faturaDadosDTO.Id = item.Id;
                faturaDadosDTO.AnoMesOriginal = item.AnoMes;
                // A payment date of January 1, 1900 is the marker for unpaid: "N" is stored for
                // that value and "S" for any other date. The open-invoice queries below filter on
                // the same value.
                faturaDadosDTO.FaturaPaga = (item.Pagto == new DateTime(1900, 1, 1)) ? "N" : "S";
                faturaDadosDTO.Pagto = item.Pagto;
                faturaDadosDTO.Vcto = item.Vcto;
                // The explicit int cast drops any fractional part of ConsumoKwh, so 150.7 becomes
                // 150.
                faturaDadosDTO.KwhReal = (int)item.ConsumoKwh;
                faturaDadosDTO.KwhFaturado = kwhFaturadoDTO.KwhFaturado.ToString();
                faturaDadosDTO.TipoFatura = TipoFaturaMobile.Energia;
                faturaDadosDTO.ValorTotal = item.ValorTotal;


                #region Buscando Energia/CobTerceiros/OutrasCob
                // Invoice items are linked to their invoice through CodigoCodFatura, which is
                // matched against the invoice Id. Only the classification and the value are
                // requested.
                var queryParams = new QueryParamsAv()
                {
                    Fields = new List<string> { "Classificacao", "Valor" },
                    Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoCodFatura",
                                Operator = "equal",
                                Value = item.Id
                            }
                }
                };

                var dataResul = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<HistoricoFaturasItensMobileDTO>>, QueryParamsAv>(urlApi, queryParams);
                #endregion



                #region Somando os valores Cob.Terceiros, Energia, OutrasCob


                // The three sums split each invoice's items into Energia, Convenios and everything
                // else, so each item is counted in exactly one bucket. The totals grow across all
                // invoices of all years rather than per invoice. For example, items of 80
                // (Energia), 5 (Convenios) and 3 (any other class) add 80, 5 and 3 to the three
                // totals.
                historicoFaturasMobileDto.TotEnergia += Convert.ToDecimal(dataResul.Content.Where(x => x.Classificacao == (int)EnumClassificacao.Energia).Sum(x => x.Valor));
                historicoFaturasMobileDto.TotCobTerceiros += Convert.ToDecimal(dataResul.Content.Where(x => x.Classificacao == (int)EnumClassificacao.Convenios).Sum(x => x.Valor));
                historicoFaturasMobileDto.TotOutrasCob += Convert.ToDecimal(dataResul.Content.Where(x => x.Classificacao != (int)EnumClassificacao.Energia && x.Classificacao != (int)EnumClassificacao.Convenios).Sum(x => x.Valor));

                #endregion


                listHistoricoFaturasDadosFaturaDto.Add(faturaDadosDTO);
            }

            // The list is attached now and the other invoices are appended to it later. The final
            // order is therefore all energy invoices first, grouped by year from newest to oldest,
            // followed by the other invoices sorted newest first. It is not one combined sort.
            historicoFaturasMobileDto.Faturas = listHistoricoFaturasDadosFaturaDto;

            var urlApiOutrasFaturas = httpHelper.MontaUrlE2Comercial("OutrasFaturas", "Listar");
            // Filters only by unit. The date cut-off for these invoices is applied locally, using
            // their issue date.
            var queryParamsOutrasFaturas = new QueryParamsAv()
            {
                Fields = new List<string> { "Id", "DataEmissao", "CodigoAgente", "DataPagto", "DataVencto", "TipoFatura", "ValorTotal" },
                Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoUc",
                                Operator = "equal",
                                Value = codigoUc
                            }
                }
            };

            var data = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<OutrasFaturasDTO>>, QueryParamsAv>(urlApiOutrasFaturas, queryParamsOutrasFaturas);

            // This gives the same cut-off year as menorAno above, written as January 1 of that
            // year, so both invoice kinds cover the same span.
            var menorAnoOutrasFaturas = DateTime.Now.Year - quantAnos;
            DateTime menorAnoOf = new DateTime(menorAnoOutrasFaturas, 1, 1);

            var outrasFaturas = data.Content
                    .Select(fatura =>
                    {
                        return new HistoricoFaturasDadosFaturaDTO
                        {
                            Id = fatura.Id,
                            AnoMesOriginal = fatura.DataEmissao,
                            FaturaPaga = (fatura.CodigoAgente != 0) ? "S" : "N",
                            Pagto = fatura.DataPagto,
                            Vcto = fatura.DataVencto,
                            KwhReal = 0,
                            KwhFaturado = "0",
                            TipoFatura = TipoFaturaMobile.Outras,
                            ValorTotal = fatura.ValorTotal
                        };
                    })
                    .Where(fatura => fatura.AnoMesOriginal >= menorAnoOf)
                    .OrderByDescending(x => x.AnoMesOriginal)
                    .ToList();
            historicoFaturasMobileDto.Faturas.AddRange(outrasFaturas);
            return historicoFaturasMobileDto;
        }

        /// <summary>
        /// Returns the unit's open invoices for mobile. First come energy invoices from
        /// Fatura/Listar whose Pagto equals the unpaid marker, then the open "other" invoices from
        /// RecuperarOutrasFaturasAbertas mapped to the same DTO. UsaPix is "S" only when a Pix
        /// object exists and its CodigoPix is not blank.
        /// </summary>
        public List<FaturaAbertaMobileDTO> RecuperarFaturasAbertasMobile(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2Comercial("Fatura", "Listar");

            var queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "Id", "ValorTotal", "Vcto", "CodigoConsumidor", "AnoMesOriginal", "FaturaPix.CodigoPix", "Pagto" },
                Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoUc",
                                Operator = "equal",
                                Value = codigoUc,
                                And = true
                            },
                    new QueryParamsFilter{
                                Property = "Pagto",
                                Operator = "equal",
                                Value = "01/01/1900"                              
                            }
                }
            };

            // Energy invoices are requested before the other invoices are fetched. Their list is
            // still placed first in the result, because the other invoices are added to its end.
            var dados = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<FaturaAbertaMobileDTO>>, QueryParamsAv>(urlApi, queryParams);


            var faturasOutrasFaturas = RecuperarOutrasFaturasAbertas(codigoUc).Select(fatura =>
            {
                return new FaturaAbertaMobileDTO
                {
                    Id = fatura.Id,
                    AnoMesOriginal = fatura.DataEmissao,
                    CodigoConsumidor = fatura.CodigoConsumidor,
                    FaturaPix = fatura.OutrasFaturasPix,
                    Pagto = fatura.DataPagto,
                    TipoFatura = TipoFaturaMobile.Outras,
                    UsaPix = (fatura.OutrasFaturasPix == null || String.IsNullOrWhiteSpace(fatura.OutrasFaturasPix.CodigoPix)) ? "N" : "S",
                    ValorTotal = fatura.ValorTotal,
                    Vcto = fatura.DataVencto
                };
            }).ToList();

            // The response DTOs are changed in place: each is marked as an energy invoice and gets
            // its Pix flag.
            var returnDados = dados.Content.Select(fatura =>
            {
                fatura.TipoFatura = TipoFaturaMobile.Energia;
                fatura.UsaPix = (fatura.FaturaPix == null || String.IsNullOrWhiteSpace(fatura.FaturaPix.CodigoPix)) ? "N" : "S";
                return fatura;
            }).ToList();


            returnDados.AddRange(faturasOutrasFaturas);

            return returnDados;
        }

        /// <summary>
        /// Lists the unit's "other" invoices whose DataPagto equals the unpaid marker. The response
        /// Content is returned as is, with no local filtering or ordering.
        /// </summary>
        public List<OutrasFaturasDTO> RecuperarOutrasFaturasAbertas(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2Comercial("OutrasFaturas", "Listar");

            var queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "Id", "DataEmissao", "DataPagto", "DataVencto", "CodigoAgente", "OutrasFaturasPix.CodigoPix", "ValorTotal", "CodigoConsumidor" },
                Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoUc",
                                Operator = "equal",
                                Value = codigoUc,
                                And = true
                            },
                    new QueryParamsFilter{
                                Property = "DataPagto",
                                Operator = "equal",
                                Value = "01/01/1900"                              
                            }
                }
            };

            var dados = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<OutrasFaturasDTO>>, QueryParamsAv>(urlApi, queryParams);

            return dados.Content;
        }

        /// <summary>
        /// Posts the bare unit code as the request body to Uc/RecuperarDadosInfoConsumoHistorico
        /// and returns the response Content unchanged.
        /// </summary>
        public RetDadosInfoConsumoHistorico RecuperarDadosInfoConsumoHistorico(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarDadosInfoConsumoHistorico");

            var resp = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<RetDadosInfoConsumoHistorico>, long>(urlApi, codigoUc);

            return resp.Content;
        }

        /// <summary>
        /// Sends a GET to Uc/RecuperarDetalhesFatura with the invoice code in the query string and
        /// returns the response Content unchanged.
        /// </summary>
        public RetDadosDetalheFatura RecuperaDetalhesFatura(int codigoFatura)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarDetalhesFatura");

            var endpointComQueryParamsFiltros = "?codigoFatura=" + codigoFatura;

            var resp = httpHelper.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<RetDadosDetalheFatura>>(urlApi + endpointComQueryParamsFiltros);

            return resp.Content;
        }

        /// <summary>
        /// Lists up to twelve monthly invoices ending at anoMesUltimaFatura for the carousel,
        /// limited to the caller's consumer code and to rows whose Retificado is Normal. Both date
        /// bounds include their endpoints: if anoMesUltimaFatura is the first of a December, the
        /// lower bound is the first of the January of that same year. The rows are sorted newest
        /// first locally and copied into FaturaCarrosselDTO items.
        /// </summary>
        public RetDadosDetalheFaturaCarrosselDTO RecuperaDetalhesFaturaCarrossel(long codigoUc, DateTime anoMesUltimaFatura)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var urlApi = httpHelper.MontaUrlE2Comercial("Fatura", "Listar");

            int consumidorId = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var _11MesesAntesUltimaFatura = anoMesUltimaFatura.AddMonths(-11);

            var queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "Id", "AnoMes", "ValorTotal" },
                Filters = new List<QueryParamsFilter>{
                    new QueryParamsFilter{
                                Property = "CodigoUc",
                                Operator = "equal",
                                Value = codigoUc
                            },
                new QueryParamsFilter{
                                Property = "CodigoConsumidor",
                                Operator = "equal",
                                Value = consumidorId
                            },
                new QueryParamsFilter{
                                Property = "AnoMes",
                                Operator = "greaterOrEqual",
                                Value = _11MesesAntesUltimaFatura.ToString("dd/MM/yyyy")
                            },
                new QueryParamsFilter{
                                Property = "AnoMes",
                                Operator = "lessOrEqual",
                                Value = anoMesUltimaFatura.ToString("dd/MM/yyyy")
                            },new QueryParamsFilter{
                                Property = "Retificado",
                                Operator = "equal",
                                Value = Dominio.Infra.EnumRetificado.Normal
                            }
                }
            };

            var dados = httpHelper.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<Fatura>>, QueryParamsAv>(urlApi, queryParams);

            List<FaturaCarrosselDTO> faturas = new List<FaturaCarrosselDTO>();
            foreach (var item in dados.Content.OrderByDescending(x => x.AnoMes))           
            {
                faturas.Add(new FaturaCarrosselDTO
                {
                    CodigoFatura = item.Id,
                    AnoMes = item.AnoMes,
                    ValorTotal = item.ValorTotal
                });
            }

            return new RetDadosDetalheFaturaCarrosselDTO{ 
                ListaFaturaCarrossel = faturas
            };
        }

        /// <summary>
        /// Asks the query service to export, as a PDF, the report with the fixed identification
        /// below. The request carries the organisation name, the logo URL and three SQL filters:
        /// unit, current consumer and year. The organisation, the logo and the consumer code are
        /// all fetched before the request is built. The string returned by
        /// ExecutarExportarRelatorio is passed straight back to the caller.
        /// </summary>
        public string InformativoImpostoDeRenda(InformativoImpostoDeRendaDTO dto)
        {
            var httpHelper = new HttpHelperApiQuery(_context, _configuracao, 1, 1);
            var organizacao = _aplicEmpresa.BuscaInformacoesEmpresa();
            var urlLogotipo = _logotipoRel.TrazUrlLogotipo();
            int consumidorId = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            ExecutarExportarRelDTO executarExportarRelDTO = new ExecutarExportarRelDTO()
            {
                TipoExportacao = Dominio.Infra.EnumTipoExportacaoModelo.Pdf,
                Identificacao = "e2_comercial_crm_demonstrativo_de_faturas_pagas__padrao",
                NomeOrganizacao = organizacao.Nome,
                Parametros = new List<ParametrosRelDTO>(),
                UrlLogotipo = urlLogotipo,
                FiltrosSql = new List<ExecutarRelFiltrosSqlDTO>
                {
                new ExecutarRelFiltrosSqlDTO
                {
                    Nome = "IDUC",
                    Valor = dto.CodigoUc
                },
                new ExecutarRelFiltrosSqlDTO
                {
                    Nome = "IDCONSUMIDOR",
                    Valor = consumidorId
                },
               new ExecutarRelFiltrosSqlDTO
                {
                    Nome = "ANO_MES",
                    Valor = dto.Ano
                }
                }
            };

            return httpHelper.ExecutarExportarRelatorio(executarExportarRelDTO);
        }

        /// <summary>
        /// Same shape as RecuperarAnosComFatura, but it calls Uc/RecuperarAnosComImposto and makes
        /// no consumer lookup. The years returned are wrapped in a ListaAnosDTO.
        /// </summary>
        public ListaAnosDTO RecuperarAnosComImposto(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlApi = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarAnosComImposto");

            var endpointComQueryParamsFiltros = "?codigoUc=" + codigoUc;

            var resp = httpHelper.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<int>>>(urlApi + endpointComQueryParamsFiltros);

            ListaAnosDTO dto = new ListaAnosDTO();
            dto.Anos = resp.Content.ToList();
            return dto;
        }
    }
}
