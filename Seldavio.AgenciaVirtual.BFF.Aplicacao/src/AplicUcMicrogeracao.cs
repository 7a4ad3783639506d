/*
 * Assembles micro-generation (distributed generation) data for a consumer unit by calling two
 * remote services: a commercial service for unit records, and an agency service for credit
 * balances and history. BuscarDadosUcMicrogeracao first treats the code as a generating unit and
 * merges in balances from BuscarDadosSaldosGd and linked-unit balances from
 * BuscarDadosSaldosGdVinc. If no generating unit is found, it looks the code up as a linked unit
 * instead. The informative methods find or create an injection record for a year-month and export
 * a PDF report keyed by that record's id. Every method builds a fresh HTTP helper from the
 * injected HTTP context and configuration, so no request state is kept between calls.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Holds only injected collaborators and builds all remote URLs per call, so one instance can
    /// serve many calls without sharing results between them.
    /// </summary>
    public class AplicUcMicrogeracao : IAplicUcMicrogeracao
    {
        private readonly IConfiguration _configuracao;
        /// <summary>
        /// Passed into every HTTP helper together with the configuration, so each outgoing call is
        /// built from the current request.
        /// </summary>
        private readonly IHttpContextAccessor _context;
        private readonly IAplicEmpresa _aplicEmpresa;
        /// <summary>
        /// Supplies the logo URL embedded in the exported informative report.
        /// </summary>
        private readonly ILogotipoRel _logotipoRel;
        /// <summary>
        /// Resolves the consumer code of the logged-in user; it is used both to filter injection
        /// records and to stamp newly generated ones.
        /// </summary>
        private readonly IAplicConsumidor _aplicConsumidor;

        public AplicUcMicrogeracao(IConfiguration configuracao, IHttpContextAccessor context, IAplicEmpresa aplicEmpresa,
                                    ILogotipoRel logotipoRel, IAplicConsumidor aplicConsumidor)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicEmpresa = aplicEmpresa;
            _logotipoRel = logotipoRel;
            _aplicConsumidor = aplicConsumidor;
        }

        /// <summary>
        /// Resolves the unit in one of three ways. If it is a generating unit, it returns its data
        /// plus balances plus the balances of its linked units. If it appears as a linked unit, it
        /// returns balances queried with the linked flag. Otherwise it returns an empty DTO.
        /// </summary>
        public DadosUcMicrogeracaoDTO BuscarDadosUcMicrogeracao(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var retorno = new DadosUcMicrogeracaoDTO();
            var urlBusca = httpHelper.MontaUrlE2Comercial("UcMicrogeracao", "Listar");

            var queryParams = new QueryParamsAv();
            // Dotted names such as Uc.Modalidade ask the service to fill navigation properties;
            // the code below reads Uc.Modalidade and Uc.Grupo, so removing them from this list
            // would leave those values unfilled.
            var fieldsGenerico = new List<string>() { "Id", "GrupoTransicaoLei14300", "PotenciaInstalada", "Modalidade", "FonteUtilizadaGd", "FormaCreditoMicrogeracao", "PercentualFatUcGeradora", "UcMicrogeracaoVinc", "Uc.Modalidade", "Uc.Grupo", "Uc.Consumidor.Nome" };
            var filtersGenerico = new List<QueryParamsFilter>() { new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoUc } };
            queryParams.Fields = fieldsGenerico;
            queryParams.Filters = filtersGenerico;
            // Only the first match is used; null means the code is not registered as a generating
            // unit, and control falls through to the linked-unit lookup.
            var dadosUcMicrogeracao = httpHelper.PostAsync<UseHttpResponse<List<UcMicrogeracao>>, QueryParamsAv>(urlBusca, queryParams).Content.ToList().FirstOrDefault();
            if (dadosUcMicrogeracao != null)
            {
                urlBusca = httpHelper.MontaUrlE2Comercial("UcMicrogeracaoVinc", "Listar");

                queryParams = new QueryParamsAv();
                // CodigoUcExterna is requested because it decides below which linked units are
                // labelled as external.
                var fieldsUcVinc = new List<string>() { "Id", "CodigoUcVinc", "PercentualFatMicroger", "CodigoUcExterna" };
                var filtersUcVinc = new List<QueryParamsFilter>() { new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoUc } };
                queryParams.Fields = fieldsUcVinc;
                queryParams.Filters = filtersUcVinc;
                var dadosUcMicrogeracaoVinc = httpHelper.PostAsync<UseHttpResponse<List<UcMicrogeracaoVinc>>, QueryParamsAv>(urlBusca, queryParams).Content.ToList();

                // Sent as ucVinculada=N, asking the balance service for the unit's own balances
                // rather than group totals.
                var totalGrupo = "N";
                retorno.CodigoUc = dadosUcMicrogeracao.Id;
                retorno.FonteUtilizadaGd = dadosUcMicrogeracao.FonteUtilizadaGd;
                retorno.Modalidade = dadosUcMicrogeracao.Modalidade;
                retorno.FormaCreditoMicrogeracao = dadosUcMicrogeracao.FormaCreditoMicrogeracao;
                retorno.UcMicrogeracaoVinc = dadosUcMicrogeracao.UcMicrogeracaoVinc;
                retorno.PotenciaInstalada = dadosUcMicrogeracao.PotenciaInstalada;
                retorno.GrupoTransicaoLei14300 = dadosUcMicrogeracao.GrupoTransicaoLei14300;
                retorno.PercentualFatUcGeradora = dadosUcMicrogeracao.PercentualFatUcGeradora;

                // The returned object is the same retorno instance filled in above, so the copied
                // fields and the balances end up in one DTO.
                var dadosSaldos = BuscarDadosSaldosGd(retorno, dadosUcMicrogeracao.Uc.Modalidade, dadosUcMicrogeracao.Uc.Grupo, totalGrupo);
                retorno.DadosSaldoCompetencia = dadosSaldos.DadosSaldoCompetencia;
                if(dadosUcMicrogeracaoVinc != null && dadosUcMicrogeracaoVinc.Any())
                {
                    var dadosSaldosvinc = this.BuscarDadosSaldosGdVinc(dadosUcMicrogeracaoVinc);
                    // Every linked entry whose CodigoUcExterna is anything other than a single
                    // space, null included, gets the fixed name "UC EXTERNA" in place of a
                    // consumer name.
                    dadosSaldosvinc.Where(y => y.CodigoUcExterna != " ").ToList().ForEach(x => x.NomeConsumidor = "UC EXTERNA");
                    dadosSaldos.UcMicrogeracaoVinc = dadosSaldosvinc;
                }
                return dadosSaldos;
            }

            // Fallback: looks for a link row where this unit is the beneficiary (CodigoUcVinc),
            // not the generator.
            urlBusca = httpHelper.MontaUrlE2Comercial("UcMicrogeracaoVinc", "Listar");

            queryParams = new QueryParamsAv();
            var fieldsUcVincVinc = new List<string>() { "Id", "CodigoUcVinc", "PercentualFatMicroger" };
            var filtersVinc = new List<QueryParamsFilter>() { new QueryParamsFilter { Property = "CodigoUcVinc", Operator = "equal", Value = codigoUc } };
            queryParams.Fields = fieldsUcVincVinc;
            queryParams.Filters = filtersVinc;
            var dadosUcMicrogeracaoVincVinc = httpHelper.PostAsync<UseHttpResponse<List<UcMicroVinc>>, QueryParamsAv>(urlBusca, queryParams).Content.ToList().FirstOrDefault();
            if (dadosUcMicrogeracaoVincVinc != null)
            {
                // A link row carries no modality or group, so these are read from the unit record
                // itself before balances are fetched.
                urlBusca = httpHelper.MontaUrlE2Comercial("Uc", "Listar");
                var queryParamsUc = new QueryParamsAv();
                var fieldsUc = new List<string>() { "Modalidade", "Grupo" };
                queryParamsUc.Fields = fieldsUc;
                var filtersUc = new List<QueryParamsFilter>() { new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoUc } };
                queryParamsUc.Filters = filtersUc;
                // The linked unit's own modality and group, read from its unit record.
                var dadosUc = httpHelper.PostAsync<UseHttpResponse<List<UcMicroVinc>>, QueryParamsAv>(urlBusca, queryParamsUc).Content.ToList().FirstOrDefault();
                retorno.CodigoUc = codigoUc;
                retorno.Modalidade = dadosUc.Modalidade;
                retorno.PercentualFatUcGeradora = dadosUcMicrogeracaoVincVinc.PercentualFatMicroger;
                // Sent as ucVinculada=S, so the service answers for the linked unit's group rather
                // than for a generator.
                var totalGrupo = "S";
                // The unit record stores the modality in a non-enum form, so it is cast to
                // EnumModalidadeTarifa to match BuscarDadosSaldosGd's signature.
                var dadosSaldos = BuscarDadosSaldosGd(retorno, (EnumModalidadeTarifa)dadosUc.Modalidade, dadosUc.Grupo, totalGrupo);
                retorno.DadosSaldoCompetencia = dadosSaldos.DadosSaldoCompetencia;
                return dadosSaldos;
            }
            // Reached when the code matches neither a generator nor a link row; only default
            // values are returned.
            return retorno;
        }

        /// <summary>
        /// Fills the given DTO in place with balances from the agency service and returns that same
        /// instance. vinculada is forwarded verbatim as the ucVinculada query value.
        /// </summary>
        public DadosUcMicrogeracaoDTO BuscarDadosSaldosGd(DadosUcMicrogeracaoDTO dto, EnumModalidadeTarifa modalidade, string grupo, string vinculada)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var url = httpHelper.MontaUrlE2AgenciaVirtual("UcMicrogeracao", "RecuperarDadosGD");
            string qs = string.Empty;


            // Without a positive CodigoUc no query string is added and the service is called with
            // the bare URL. For CodigoUc 123 and vinculada "N" the suffix is
            // "?codigoUc=123&ucVinculada=N".
            if (dto.CodigoUc > 0)
            {
                qs += string.IsNullOrEmpty(qs) ? "?" : "&";
                qs += "codigoUc=" + dto.CodigoUc.ToString();
                qs += "&ucVinculada=" + vinculada.ToString();
            }
            var retorno = httpHelper.GetAsync<UseHttpResponse<DadosUcMicrogeracaoDTO>>(url + qs).Content;

            dto.SaldoInt = retorno.SaldoInt;
            dto.SaldoVencer = retorno.SaldoVencer;

            // Per-period balances are copied unless the modality is Verde and the group is not
            // "A". When the modality is Verde, grupo is dereferenced, so it must not be null then.
            if (!modalidade.Equals(EnumModalidadeTarifa.Verde) || grupo.Equals("A"))
            {
                dto.SaldoNp = retorno.SaldoNp;
                dto.SaldoFp = retorno.SaldoFp;
                dto.SaldoIrrig = retorno.SaldoIrrig;
            }

            if (retorno.DadosSaldoCompetencia != null && retorno.DadosSaldoCompetencia.Any())
            {
                // The earliest expiry date across all competence rows marks the next balance to
                // expire.
                var menorVencimento = retorno.DadosSaldoCompetencia.Min(x => x.VencimentoSaldo);

                // Adds the four balances of every row sharing that earliest date. For example, two
                // rows totalling 10 and 5 give 15. A row with any null balance adds nothing, and
                // an all-null result becomes 0.
                dto.ValorProximoSaldoVencer = retorno.DadosSaldoCompetencia.Where(x => x.VencimentoSaldo == menorVencimento).Sum(x => (x.SaldoFp + x.SaldoNp + x.SaldoIrrig + x.SaldoInt)).GetValueOrDefault();
                dto.ProximoSaldoVencer = menorVencimento;
            }

            // Overwrites the DTO's list with the service's list, even when that list is null or
            // empty.
            dto.DadosSaldoCompetencia = retorno.DadosSaldoCompetencia;
            return dto;
        }

        /// <summary>
        /// Sends the whole link list in one POST and returns the service's list, which replaces the
        /// caller's list rather than updating its items.
        /// </summary>
        public List<UcMicrogeracaoVinc> BuscarDadosSaldosGdVinc(List<UcMicrogeracaoVinc> dto)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var url = httpHelper.MontaUrlE2AgenciaVirtual("UcMicrogeracao", "RecuperarDadosGDVinculada");

            return httpHelper.PostAsync<UseHttpResponse<List<UcMicrogeracaoVinc>>, List<UcMicrogeracaoVinc>>(url, dto).Content.ToList();
        }

        public RetornoDadosHistoricoGeracaoCanais BuscaDadosHistoricoGeracao(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("UcMicrogeracao", "RecuperarHistoricoGd");
            string qs = string.Empty;

            // Same query pattern as the balance call: a code of zero or less sends no codigoUc
            // parameter at all.
            if (codigoUc > 0)
            {
                qs += string.IsNullOrEmpty(qs) ? "?" : "&";
                qs += "codigoUc=" + codigoUc.ToString();
            }
            return httpHelper.GetAsync<UseHttpResponse<RetornoDadosHistoricoGeracaoCanais>>(url + qs).Content;
        }

        public DadosRecuperarNovoUcTrMicrogerecaoDTO RecuperarNovaTrocaMicrogeracao(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            // The service takes the unit code wrapped in a CodigoDTO body instead of a query
            // parameter.
            var dto = new CodigoDTO();
            var urlBusca = httpHelper.MontaUrlE2Comercial("UcTrMicrogeracao", "RecuperarNovaTrocaMicrogeracao");

            dto.Codigo = codigoUc;

            return httpHelper.PostAsync<UseHttpResponse<DadosRecuperarNovoUcTrMicrogerecaoDTO>, CodigoDTO>(urlBusca, dto).Content;
        }

        public void SalvarTrocaMicrogeracao(UcTrMicrogeracao dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBusca = httpHelper.MontaUrlE2Comercial("UcTrMicrogeracao", "Salvar");
            // The response is not read, so nothing from the save result reaches the caller.
            httpHelper.PostAsync<UseHttpResponse<object>, UcTrMicrogeracao>(urlBusca, dto);
        }

        /// <summary>
        /// Lists the months for which injection informatives exist for this unit and user.
        /// </summary>
        public RetDadosInformativoMicrogeracaoDTO DadosInformativoMicrogeracao(long codigoUc)
        {
            // Listar UcMicroGeracaoInfInjecao
            var listaUcMicroGeracaoInfInjecao = ListarUcMicroGeracaoInfInjecao(codigoUc);

            var retorno = new RetDadosInformativoMicrogeracaoDTO();
            // Grouping by AnoMesFim removes duplicates, and ordering puts the newest first;
            // records for months 202401, 202403 and 202401 yield [202403, 202401].
            retorno.ListaAnoMes = listaUcMicroGeracaoInfInjecao.GroupBy(x => x.AnoMesFim).Select(x => x.Key).OrderByDescending(x => x).ToList();

            return retorno;
        }

        /// <summary>
        /// Picks the id of the injection record to report on, then exports the report as PDF and
        /// returns the helper's string result.
        /// </summary>
        public string InformativoMicrogeracao(InformativoMicrogeracaoDTO dto)
        {
            var httpHelper = new HttpHelperApiQuery(_context, _configuracao, 1, 1);
            var codigoUsuario = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            long idGerarSequencia = 0;

            // "S" always creates a new record; any other value reuses an existing one for the
            // month when possible.
            if (dto.NovoInformativo.Equals("S"))
            {
                var dtoGerarUcMicroGeracaoInfInjecaoDTO = new GerarUcMicroGeracaoInfInjecaoDTO();
                dtoGerarUcMicroGeracaoInfInjecaoDTO.CodigoUc = dto.CodigoUc;
                dtoGerarUcMicroGeracaoInfInjecaoDTO.CodigoConsumidor = codigoUsuario;
                dtoGerarUcMicroGeracaoInfInjecaoDTO.AnoMes = dto.AnoMes;
                idGerarSequencia = GerarUcMicroGeracaoInfInjecao(dtoGerarUcMicroGeracaoInfInjecaoDTO);
            }
            else
            {
                // Listar UcMicroGeracaoInfInjecao
                var listaUcMicroGeracaoInfInjecao = ListarUcMicroGeracaoInfInjecao(dto.CodigoUc);
                // Several records may exist for one month; the one with the latest DataHora is
                // used.
                var ucMicroGeracaoInfInjecao = listaUcMicroGeracaoInfInjecao.Where(p => p.AnoMesFim == dto.AnoMes).OrderByDescending(x => x.DataHora).FirstOrDefault();

                if (ucMicroGeracaoInfInjecao != null)
                {
                    idGerarSequencia = ucMicroGeracaoInfInjecao.Id;
                }
                else
                {
                    var dtoGerarUcMicroGeracaoInfInjecaoDTO = new GerarUcMicroGeracaoInfInjecaoDTO();
                    dtoGerarUcMicroGeracaoInfInjecaoDTO.CodigoUc = dto.CodigoUc;
                    dtoGerarUcMicroGeracaoInfInjecaoDTO.CodigoConsumidor = codigoUsuario;
                    dtoGerarUcMicroGeracaoInfInjecaoDTO.AnoMes = dto.AnoMes;
                    idGerarSequencia = GerarUcMicroGeracaoInfInjecao(dtoGerarUcMicroGeracaoInfInjecaoDTO);
                }
            }

            // Exportar Relatorio
            var dadosEmpresa = _aplicEmpresa.BuscaInformacoesEmpresa();

            var urlLogotipoLocal = _logotipoRel.TrazUrlLogotipo();

            // The report is chosen by the fixed identification string, and its SQL filters receive
            // the unit code and the chosen record id as IDUC and IDSEQUENCIAL.
            var execRelDTO = new ExecutarExportarRelDTO();
            execRelDTO.TipoExportacao = EnumTipoExportacaoModelo.Pdf;
            execRelDTO.Identificacao = "e2_comercial_baixa_tensao_padrao";
            execRelDTO.NomeOrganizacao = dadosEmpresa.Nome;
            execRelDTO.Parametros = new List<ParametrosRelDTO>();
            execRelDTO.UrlLogotipo = urlLogotipoLocal;
            execRelDTO.FiltrosSql = new List<ExecutarRelFiltrosSqlDTO>()
            {
                  new ExecutarRelFiltrosSqlDTO { Nome = "IDUC", Valor = dto.CodigoUc},
                  new ExecutarRelFiltrosSqlDTO { Nome = "IDSEQUENCIAL", Valor = idGerarSequencia },
            };

            return httpHelper.ExecutarExportarRelatorio(execRelDTO);
        }

        /// <summary>
        /// Returns only records that match both the unit and the logged-in consumer, so another
        /// user's records are never reused or listed.
        /// </summary>
        private List<UcMicroGeracaoInfInjecao> ListarUcMicroGeracaoInfInjecao(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var codigoUsuario = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var url = httpHelper.MontaUrlE2Comercial("UcMicroGeracaoInfInjecao", "Listar");

            var queryParams = new QueryParamsAv();
            var fields = new List<string>() { "Id", "AnoMesFim", "DataHora" };
            var filters = new List<QueryParamsFilter>() { new QueryParamsFilter { Property = "CodigoUc", Operator = "equal", Value = codigoUc }, new QueryParamsFilter { Property = "CodigoConsumidor", Operator = "equal", Value = codigoUsuario } };
            queryParams.Fields = fields;
            queryParams.Filters = filters;

            return httpHelper.PostAsync<UseHttpResponse<List<UcMicroGeracaoInfInjecao>>, QueryParamsAv>(url, queryParams).Content.ToList();
        }

        /// <summary>
        /// Asks the service to create an injection record and returns only the id of the created
        /// record.
        /// </summary>
        private long GerarUcMicroGeracaoInfInjecao(GerarUcMicroGeracaoInfInjecaoDTO dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("UcMicroGeracaoInfInjecao", "GerarUcMicroGeracaoInfInjecao");

            return httpHelper.PostAsync<UseHttpResponse<UcMicroGeracaoInfInjecao>, GerarUcMicroGeracaoInfInjecaoDTO>(url, dto).Content.Id;
        }

        /// <summary>
        /// Follows the same query-string rule as BuscaDadosHistoricoGeracao, but calls the endpoint
        /// that returns generation together with consumption history.
        /// </summary>
        public RetornoDadosHistoricoGeracaoConsumoCanais BuscaDadosHistoricoGeracaoConsumo(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("UcMicrogeracao", "RecuperarHistoricoGdGeracaoConsumo");
            string qs = string.Empty;

            if (codigoUc > 0)
            {
                qs += string.IsNullOrEmpty(qs) ? "?" : "&";
                qs += "codigoUc=" + codigoUc.ToString();
            }
            return httpHelper.GetAsync<UseHttpResponse<RetornoDadosHistoricoGeracaoConsumoCanais>>(url + qs).Content;
        }
    }
}
