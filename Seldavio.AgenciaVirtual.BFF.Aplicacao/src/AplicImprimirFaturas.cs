/*
 * Serves invoice second-copy features by calling remote HTTP services through helper objects built
 * on each call from the current HTTP context and configuration: a commercial backend, an agency
 * backend and, for NF3e XML, a panel service. Open invoices are gathered by sending the same
 * filter once per calculation type, then merging and sorting the results newest month first. A PDF
 * link is either requested from the commercial service after ownership and restriction checks, or
 * built here as a signed token. ValidarTokenDecodeUcEFaturaPdfFatura accepts that token only when
 * its HMAC matches, and yields the UC and invoice codes that PdfFatura takes. Issuing a second
 * copy records a CRM attendance in a fixed order: protocol start, attendance update, second-copy
 * record, then print log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Holds no per-request state beyond the injected services. Every method creates fresh HTTP
    /// helpers from _context and _configuracao, so separate calls share nothing but configuration.
    /// </summary>
    public class AplicImprimirFaturas : IAplicImprimirFaturas
    {
        /// <summary>
        /// Injected collaborators. _configuracao also supplies the link base URL read in
        /// MontaLinkPdfFatura and the signing key read in AssinaturaUcEFatura.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicCrm2Via _aplicCrm2Via;
        private readonly IAplicCrmLogsImpressao _aplicCrmLogsImpressao;
        private readonly IAplicUsuarios _aplicUsuarios;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;

        public AplicImprimirFaturas(IConfiguration configuracao, IHttpContextAccessor context, IAplicUc aplicUc, IAplicConsumidor aplicConsumidor, IAplicProtocolo aplicProtocolo, IAplicCrm2Via aplicCrm2Via, IAplicCrmLogsImpressao aplicCrmLogsImpressao, IAplicUsuarios aplicUsuarios, IAplicCrmSolicitacoes aplicCrmSolicitacoes)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUc = aplicUc;
            _aplicConsumidor = aplicConsumidor;
            _aplicProtocolo = aplicProtocolo;
            _aplicCrm2Via = aplicCrm2Via;
            _aplicCrmLogsImpressao = aplicCrmLogsImpressao;
            _aplicUsuarios = aplicUsuarios;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
        }

        /// <summary>
        /// Returns the UC's open invoices of the Normal, Parcelamento, Indenizacao and Cosip
        /// calculation types as one list. When at least one invoice is found, it also posts a
        /// connection log to the agency service. Recuperar2ViaFaturaVencimentoELinkPdf builds its
        /// PDF links from this list.
        /// </summary>
        public List<ListaFaturasImpressaoDTO> MontaDadosFaturasEmAberto2ViaRapida(long codigoUc)
        {
            var dto = new RecuperarListaFaturasImpressao2aViaDTO();
            //Verificar UC no Agencia Virtual.
            var dadosUc = _aplicUc.BuscarDadosUc(codigoUc);
            try
            {
                dto.CodigoUc = codigoUc;
                dto.TipoFaturaFiltroImprimirFatura2a = EnumTipoFaturaFiltroImprimirFatura2a.EmAberto;
                dto.ImprimirCodigoBarraFaturaPaga = 'S';
                dto.ImprimirCodigoBarraParaDebitoConta = 'S';
                // Takes the first element of the UC's Grupo. A null dadosUc or an empty Grupo
                // throws here, and the catch turns that into "Unidade consumidora Inválida".
                dto.Grupo = dadosUc.Grupo[0];
                dto.ImprimirSomenteConsumidorAtual = 'S';
                dto.ImprimirSomenteFaturasEmAberto = 'S';
                dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Normal;
                dto.Guid = Guid.NewGuid().ToString();
                // The period runs from a fixed early start up to day 1 of the current month, so
                // every past month falls inside the filter.
                dto.MesInicio = new DateTime(1900, 1, 1);
                dto.MesFim = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
            catch (Exception)
            {
                throw new Exception("Unidade consumidora Inválida");
            }
            // The same dto is sent four times with only TipoCalculo changed.
            // RecuperarFaturasEmAberto stamps each returned invoice with the type it was queried
            // with, so merged entries can still be told apart.
            var listaFaturasEmAberto = RecuperarFaturasEmAberto(dto);

            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Parcelamento;
            listaFaturasEmAberto.AddRange(RecuperarFaturasEmAberto(dto));
            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Indenizacao;
            listaFaturasEmAberto.AddRange(RecuperarFaturasEmAberto(dto));
            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Cosip;
            listaFaturasEmAberto.AddRange(RecuperarFaturasEmAberto(dto));
            // Each of the four lists was sorted only within itself, so the merged list is sorted
            // again by AnoMes. For example, a Cosip month lying between two Normal months ends up
            // between them.
            var listaFaturaFinal = listaFaturasEmAberto.OrderByDescending(x => x.AnoMes).ToList();
            if (listaFaturaFinal.Any())
            {
                // The log is posted only when the list is non-empty, so a lookup that finds
                // nothing leaves no connection log.
                var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                var urlSalvarLogHomeWeb = helper.MontaUrlE2AgenciaVirtual("Usuarios", "SalvarLogConexao2ViaRapida");
                var dtoLog = new SalvarLogConexao2ViaRapidaDTO
                {
                    CodigoUc = codigoUc
                };
                var envioLogs =
                    helper.PostAsync<UseHttpResponse<object>, SalvarLogConexao2ViaRapidaDTO>(urlSalvarLogHomeWeb, dtoLog);
            }

            return listaFaturaFinal;
        }

        /// <summary>
        /// Gathers open invoices the same way as the quick second-copy path, but differs in three
        /// ways. It sets no Grupo, posts no log, and does not map setup errors to a message. It
        /// then attaches the last paid invoice, which may be null.
        /// </summary>
        public FaturasEmAbertoDTO MontaDadosFaturasEmAberto(long codigoUc)
        {
            var retorno = new FaturasEmAbertoDTO();
            var dto = new RecuperarListaFaturasImpressao2aViaDTO();
            //Verificar UC no Agencia Virtual.
            var dadosUc = _aplicUc.BuscarDadosUc(codigoUc);

            dto.CodigoUc = codigoUc;
            dto.TipoFaturaFiltroImprimirFatura2a = EnumTipoFaturaFiltroImprimirFatura2a.EmAberto;
            dto.ImprimirCodigoBarraFaturaPaga = 'S';
            dto.ImprimirCodigoBarraParaDebitoConta = 'S';
            dto.ImprimirSomenteConsumidorAtual = 'S';
            dto.ImprimirSomenteFaturasEmAberto = 'S';
            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Normal;
            dto.Guid = Guid.NewGuid().ToString();
            dto.MesInicio = new DateTime(1900, 1, 1);
            dto.MesFim = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The first call creates the list, and the three calls below append to it in place.
            retorno.ListaFaturasImpressaoDTO = RecuperarFaturasEmAberto(dto);

            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Parcelamento;
            retorno.ListaFaturasImpressaoDTO.AddRange(RecuperarFaturasEmAberto(dto));
            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Indenizacao;
            retorno.ListaFaturasImpressaoDTO.AddRange(RecuperarFaturasEmAberto(dto));
            dto.TipoCalculo = EnumeradoresHelper.EnumTipoCalculo.Cosip;
            retorno.ListaFaturasImpressaoDTO.AddRange(RecuperarFaturasEmAberto(dto));
            // Re-sorted because each appended block arrives sorted only by itself.
            retorno.ListaFaturasImpressaoDTO = retorno.ListaFaturasImpressaoDTO.OrderByDescending(x => x.AnoMes).ToList();

            // Null when the agency service reports no paid invoice for this UC and the logged
            // consumer.
            retorno.UltimaFaturaPagaUc = RecuperarUltimaFaturaPaga(codigoUc);
            return retorno;
        }

        /// <summary>
        /// Posts the filter to the commercial service's second-copy list, then sorts the result
        /// newest first and tags each item with the filter's TipoCalculo. It then fetches the UC's
        /// DebitoConta and copies that value onto every item. A "no invoices" answer from the
        /// service is returned as an empty list instead of an error.
        /// </summary>
        public List<ListaFaturasImpressaoDTO> RecuperarFaturasEmAberto(RecuperarListaFaturasImpressao2aViaDTO dto)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlListarFaturaEmAberto = helper.MontaUrlE2Comercial("ImprimirFaturas", "RecuperarListaFaturasImpressao2aVia");
            var retorno = new List<ListaFaturasImpressaoDTO>();
            try
            {
                // Content of the wrapped HTTP response is the invoice list.
                retorno = helper.PostAsync<UseHttpResponse<List<ListaFaturasImpressaoDTO>>, RecuperarListaFaturasImpressao2aViaDTO>(urlListarFaturaEmAberto, dto).Content;
                retorno = retorno.OrderByDescending(x => x.AnoMes).ToList();
                // The tag lets callers know which calculation-type query produced each entry once
                // lists are merged.
                retorno.ForEach(p => { p.TipoCalculo = dto.TipoCalculo; });
                // The URL variable is reused for the UC listing, which is a different endpoint
                // from the invoice list above.
                urlListarFaturaEmAberto = helper.MontaUrlE2Comercial("Uc", "Listar");

                // Requests only the DebitoConta field of the UC whose Id equals the filter's
                // CodigoUc.
                var filtro = new QueryParamsAv()
                {
                    Fields = new List<string>() { "DebitoConta" },
                    Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter { Property = "Id", Operator = "equal", Value = dto.CodigoUc }
                    }
                };

                var dadosUc = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlListarFaturaEmAberto, filtro).Content.FirstOrDefault();
                // When no invoice came back, the lambda never runs, so the UC record's content
                // only matters when there are invoices to update.
                retorno.ForEach(p => { p.DebitoConta = dadosUc.DebitoConta; });
            }
            catch (Exception ex)
            {
                // An exception whose message contains the "no invoices" text is swallowed. retorno
                // then still holds its initial empty list if the first post threw. Any other error
                // is rethrown with the text produced by ExtensaoException.uTratar.
                if (!ex.Message.Contains("Sem faturas para emitir!"))
                    throw new Exception(ExtensaoException.uTratar(ex));
            }

            return retorno;

        }

        /// <summary>
        /// Asks the agency service, by GET, for the last paid invoice of the UC together with the
        /// consumer tied to the logged user. The answer is copied into the same DTO shape used for
        /// open invoices.
        /// </summary>
        public ListaFaturasImpressaoDTO RecuperarUltimaFaturaPaga(long codigoUc)
        {
            var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlRecuperarUltimaFaturaPaga = helper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarUltimaFaturaPagaUc");
            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            // Both values are numeric, so plain concatenation yields a valid query string.
            var queryString = "?codigoUc=" + codigoUc + "&codigoConsumidor=" + codigoConsumidor;
            var resultado = helper.GetAsync<UseHttpResponse<UltimaFaturaPagaUc>>(urlRecuperarUltimaFaturaPaga + queryString).Content;
            var retorno = new ListaFaturasImpressaoDTO
            {
                ValorTotal = resultado.ValorTotal,
                CodigoFatura = resultado.CodigoFatura,
                AnoMes = resultado.AnoMes,
                CodigoUc = codigoUc,
                DataPagamento = resultado.DataPagamento,
                Vencimento = resultado.Vencimento
            };
            // A CodigoFatura of zero or below is treated as "no paid invoice". The method then
            // returns null rather than an object filled with empty values.
            if (retorno.CodigoFatura <= 0)
            {
                retorno = null;
            }
            return retorno;
        }

        /// <summary>
        /// Sends the UC together with the logged user's consumer code to the commercial service and
        /// returns its summary of the UC's latest invoice unchanged.
        /// </summary>
        public DadosRetornoUltimaFaturaUc RecuperarResumoUltimaFaturaUc(long codigoUc)
        {
            var dto = new RecuperarDadosUltimaFaturaUcDTO { CodigoUc = codigoUc, CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario() };

            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlRecuperar = helper.MontaUrlE2Comercial("ImprimirFaturas", "RecuperarDadosUltimaFaturaUc");
            var retorno = helper.PostAsync<UseHttpResponse<DadosRetornoUltimaFaturaUc>, RecuperarDadosUltimaFaturaUcDTO>(urlRecuperar, dto).Content;

            return retorno;

        }

        /// <summary>
        /// Forwards the invoice code to the commercial service and returns its invoice summary
        /// unchanged.
        /// </summary>
        public DadosRetornoFatura RecuperarResumoFatura(int codigoCodFatura)
        {
            var dto = new RecuperarDadosFaturaDTO { CodigoCodFatura = codigoCodFatura };

            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlRecuperar = helper.MontaUrlE2Comercial("ImprimirFaturas", "RecuperarDadosFatura");
            var retorno = helper.PostAsync<UseHttpResponse<DadosRetornoFatura>, RecuperarDadosFaturaDTO>(urlRecuperar, dto).Content;

            return retorno;
        }

        /// <summary>
        /// Gets a PDF link for one invoice. It first loads the invoice, has
        /// _aplicUc.ValidarUcEFatura check it against the given UC, and runs the second-copy
        /// restriction check. Only then does it ask the commercial service for the link. The
        /// attendance is recorded only when requested, and only after the link came back.
        /// </summary>
        public string GerarLinkPdfFatura(long codigoUc, int codigoFatura, bool gerarAtendimento, int? tipoDoc)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var dto = new DadosGerarLinkPdf();
            //Recuperar fatura para 2ª via
            var fatura = RecuperarFatura2ViaFatura(helper, codigoFatura);
            _aplicUc.ValidarUcEFatura(codigoUc, fatura);
            // Runs before the link request, so a restricted open invoice throws and no link is
            // generated.
            Validar2ViaFatura(helper, helperAv, fatura);

            // An explicit tipoDoc wins. Otherwise Cosip invoices use 4 and every other calculation
            // type uses 1. For example, a null tipoDoc with a Cosip invoice gives 4, and a tipoDoc
            // of 2 gives 2 regardless of type.
            dto.Tipo = tipoDoc != null ? (int)tipoDoc : fatura.TipoCalculo == EnumeradoresHelper.EnumTipoCalculo.Cosip ? 4 : 1;
            var urlGerarLinkPdfFatura = helper.MontaUrlE2Comercial("ImprimirFaturas", "GerarLinkPdfFatura");
            dto.CodigoUc = codigoUc;
            dto.CodigoFat = codigoFatura;
            var resultado = helper.PostAsync<UseHttpResponse<string>, DadosGerarLinkPdf>(urlGerarLinkPdfFatura, dto).Content;
            // Because this comes after the link request, a failed link request never records an
            // attendance.
            if (gerarAtendimento)
            {
                string descricao = "Impressão 2ª via de fatura";
                SalvarAtendimento2ViaFatura(helper, helperAv, fatura, descricao, false);
            }
            return resultado;
        }

        /// <summary>
        /// Returns the authorized NF3e XML bytes of an invoice. It first reads the commercial
        /// parameter record with Id 1. When that record says NF3e registration is off, it returns
        /// an empty array without calling the panel service.
        /// </summary>
        public byte[] RecuperaXmlNf3e(int codigoFatura)
        {
            byte[] retorno = new byte[0];
            var helper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            var urlParamGlob = helper.MontaUrlE2Comercial("ParamComOutros", "Listar");
            var filtroParam = new QueryParamsAv()
            {
                Fields = new List<string>() { "RegistrarNf3e" },
                Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter { Property = "Id", Operator = "equal", Value = 1 }
                    }
            };
            // FirstOrDefault yields null when the parameter list is empty, and the check below
            // turns that into an error.
            var parametros = helper.PostAsync<UseHttpResponse<List<ParamComOutros>>, QueryParamsAv>(urlParamGlob, filtroParam).Content.ToList().FirstOrDefault();
            if (parametros == null)
                throw new Exception("Erro ao ler parâmetros no Comercial!");

            //Registro NF3e 
            if (parametros.RegistrarNf3e != EnumRegistrarNf3e.NaoRealizarRegistro)
            {
                var helperPainel = new HttpHelperPainelNF3e(_context, _configuracao, 1, 1);

                var urlRecuperaXmlNf3e = helperPainel.MontaUrlPainelNF3e("IntegracaoNf3e", "RecuperaXmlEnvioAutorizadasPorFatura");
                // The panel endpoint takes the invoice code in a query parameter named Codigo.
                var paramUrl = "?Codigo=" + codigoFatura;
                //URL chamada para buscar o XML liberado. Método passa como parametro o codigoFatura
                retorno = helperPainel.GetAsync<UseHttpResponse<byte[]>>(urlRecuperaXmlNf3e + paramUrl).Content;
            }

            // Empty array when registration is disabled; otherwise whatever byte content the panel
            // returned.
            return retorno;
        }

        /// <summary>
        /// Requests the single-invoice print selection as a second copy, with calculation code 0
        /// and a new Guid per request. The answer is read as Pix data for the invoice.
        /// </summary>
        public DadosRecuperarPixFaturaDTO RecuperarPixFatura(int codigoFatura)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            //Recuperar os dados para geração do Pix Qrcode da fatura
            var urlSelecionaFatura = helper.MontaUrlE2Comercial("ImprimirFaturas", "SelecionaFaturasImpressaoUnica");
            var dtoRecuperarDadosFatura = new SelecionaFaturasImpressaoUnicaDTO
            {
                Guid = Guid.NewGuid().ToString(),
                CodigoFatura = codigoFatura,
                CodigoCalculo = 0,
                ImpressaoDoc = true,
                SegundaVia = true
            };
            var dadosSelecionaFatura = helper.PostAsync<UseHttpResponse<DadosRecuperarPixFaturaDTO>, SelecionaFaturasImpressaoUnicaDTO>(urlSelecionaFatura, dtoRecuperarDadosFatura).Content;

            return dadosSelecionaFatura;
        }

        /// <summary>
        /// Builds the mobile invoice summary from four commercial lookups. These are the
        /// single-invoice selection (identity, amounts, Pix), the BaseFaturaWeb fields (address,
        /// reading dates), the region name, and the invoice items. The Description attribute of
        /// each item's classification supplies its display name.
        /// </summary>
        public FaturaResumidaAgenciaMobileDTO RecuperarDadosFaturaMobile(int codigoFatura)
        {
            // Returns the enum member's Description attribute text, falling back to the member
            // name when the attribute is absent.
            string GetEnumDescription(Enum value) =>
                    value.GetType()
                        .GetField(value.ToString())
                        .GetCustomAttribute<System.ComponentModel.DescriptionAttribute>()?
                        .Description
                    ?? value.ToString();

            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            //Recuperar os dados para geração do Pix Qrcode da fatura
            var urlSelecionaFatura = helper.MontaUrlE2Comercial("ImprimirFaturas", "SelecionaFaturasImpressaoUnica");
            var dtoRecuperarDadosFatura = new SelecionaFaturasImpressaoUnicaDTO
            {
                Guid = Guid.NewGuid().ToString(),
                CodigoFatura = codigoFatura,
                CodigoCalculo = 0,
                ImpressaoDoc = true,
                SegundaVia = true
            };
            var dadosSelecionaFatura = helper.PostAsync<UseHttpResponse<DadosRetornoSelecionaFaturasImpressaoUnicaDTO>, SelecionaFaturasImpressaoUnicaDTO>(urlSelecionaFatura, dtoRecuperarDadosFatura).Content;

            //Recupera campos da fatura BaseFaturaWeb
            var urlFatura = helper.MontaUrlE2Comercial("BaseFaturaWeb", "Listar");
            var filtro = new QueryParamsAv()
            {
                Fields = new List<string>() { "DataLProxima", "DataApresentacao", "DataLAtual", "DateLAnterior", "DataPagto",
                    "Endereco", "Bairro", "CodigoRegiao", "Complemento" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoFatura }
                }
            };
            // FirstOrDefault returns null when no BaseFaturaWeb row matches, and the next line
            // would then fail on it.
            var faturaResumidaAgencia = helper.PostAsync<UseHttpResponse<List<FaturaResumidaAgenciaMobileListarDTO>>, QueryParamsAv>(urlFatura, filtro).Content.FirstOrDefault();
            // Whole days between the previous and current readings, with any fraction cut off by
            // the cast. For example, readings 31.5 days apart give 31.
            faturaResumidaAgencia.DiasConsumo = (int?)(faturaResumidaAgencia.DataLAtual - faturaResumidaAgencia.DateLAnterior).TotalDays;
            // Pix is offered only when CodigoPixLocation is non-blank and not "0" and
            // PixLinkQrCode is non-blank. For example, a location of "0" with a link present still
            // gives "N".
            bool usaPix = !string.IsNullOrWhiteSpace(dadosSelecionaFatura.CodigoPixLocation) && dadosSelecionaFatura.CodigoPixLocation != "0" && !string.IsNullOrWhiteSpace(dadosSelecionaFatura.PixLinkQrCode) ? true : false;
            faturaResumidaAgencia.UsaPix = usaPix ? "S" : "N";

            //Recupera nomeRegiao(município)
            var urlRegiao = helper.MontaUrlE2Comercial("Regiao", "Listar");
            var filtroRegiao = new QueryParamsAv()
            {
                Fields = new List<string>() { "Nome" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = faturaResumidaAgencia.CodigoRegiao }
                }
            };
            var regiao = helper.PostAsync<UseHttpResponse<List<Regiao>>, QueryParamsAv>(urlRegiao, filtroRegiao).Content.FirstOrDefault();
            faturaResumidaAgencia.Municipio = regiao.Nome;

            //Recupera os itens da fatura
            var urlHistoricoFaturasItens = helper.MontaUrlE2Comercial("FaturaItens", "Listar");
            var filtroHistoricoFaturasItens = new QueryParamsAv()
            {
                Fields = new List<string>() { "Classificacao", "Valor" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "CodigoCodFatura", Operator = "equal", Value = codigoFatura }
                }
            };
            var historicoFaturasItens = helper.PostAsync<UseHttpResponse<List<HistoricoFaturasItensMobileDTO>>, QueryParamsAv>(urlHistoricoFaturasItens, filtroHistoricoFaturasItens).Content;
            foreach (var historicoFaturaItem in historicoFaturasItens)
            {
                // Classificacao is nullable, and .Value requires it to be set on every item
                // returned.
                historicoFaturaItem.NomeItem = GetEnumDescription((EnumClassificacao)historicoFaturaItem.Classificacao.Value);
            }

            faturaResumidaAgencia.Itens = historicoFaturasItens;
            // Identity, due date, total value and Pix fields come from the selection answer.
            // Address, reading dates, consumption days, municipality and items come from the
            // BaseFaturaWeb record built above.
            var dto = new FaturaResumidaAgenciaMobileDTO
            {
                AnoMesOriginal = dadosSelecionaFatura.AnoMes,
                Bairro = faturaResumidaAgencia.Bairro,
                CodigoPixLocation = dadosSelecionaFatura.CodigoPixLocation,
                CodigoRegiao = faturaResumidaAgencia.CodigoRegiao,
                CodigoUc = dadosSelecionaFatura.CodigoUc,
                Complemento = faturaResumidaAgencia.Complemento,
                DataApresentacao = faturaResumidaAgencia.DataApresentacao,
                DataLAtual = faturaResumidaAgencia.DataLAtual,
                DataLProxima = faturaResumidaAgencia.DataLProxima,
                DataPagto = faturaResumidaAgencia.DataPagto,
                DataVencimento = dadosSelecionaFatura.Vencimento,
                DateLAnterior = faturaResumidaAgencia.DateLAnterior,
                DiasConsumo = faturaResumidaAgencia.DiasConsumo,
                Endereco = faturaResumidaAgencia.Endereco,
                Id = dadosSelecionaFatura.CodigoFatura,
                Itens = faturaResumidaAgencia.Itens,
                Municipio = faturaResumidaAgencia.Municipio,
                Nome = dadosSelecionaFatura.Nome,
                NumeroFiscal = dadosSelecionaFatura.NumeroFiscal,
                NumeroFiscalStr = dadosSelecionaFatura.NumeroFiscal.ToString(),
                PixEmvQrCodeto = dadosSelecionaFatura.PixEmvQrCode,
                PixLinkQrCode = dadosSelecionaFatura.PixLinkQrCode,
                UsaPix = faturaResumidaAgencia.UsaPix,
                ValorFatura = dadosSelecionaFatura.ValorTotal
            };

            return dto;
        }

        /// <summary>
        /// Only invoices whose MotivoBaixa is EmAberto are checked. When the agency service answers
        /// true for the UC, consumer and invoice, the invoice is refused with a fixed message.
        /// Invoices in any other state pass without a remote call.
        /// </summary>
        public void Validar2ViaFatura(HttpHelperE2Comercial helper, HttpHelperE2AgenciaVirtual helperAv, Fatura fatura)
        {
            //Verificar Restrição 2 via
            //Relatório corte gerado ou Se tem restrição de emissão de 2via. 
            if (fatura.MotivoBaixa == EnumMotivoBaixa.EmAberto && VerificarRestricao2ViaFatura(helperAv, fatura.CodigoUc, fatura.CodigoConsumidor, fatura.Id))
            {
                throw new Exception("Esta fatura não está disponível para emissão de 2ª via. Entre em contato com a empresa.");
            }
        }

        /// <summary>
        /// Loads the six invoice fields the second-copy flow reads, by Id. An unknown code throws
        /// "Fatura não encontrada." instead of returning null.
        /// </summary>
        private Fatura RecuperarFatura2ViaFatura(HttpHelperE2Comercial helper, int codigoFatura)
        {
            var urlRecuperarFatura = helper.MontaUrlE2Comercial("Fatura", "Listar");
            var filtroFatura = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "CodigoUc", "CodigoConsumidor", "MotivoBaixa", "AnoMesOriginal", "TipoCalculo" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoFatura }
                }
            };
            var resultadoFaturas = helper.PostAsync<UseHttpResponse<List<Fatura>>, QueryParamsAv>(urlRecuperarFatura, filtroFatura).Content;
            var fatura = resultadoFaturas.FirstOrDefault();
            if (fatura == null)
                throw new Exception("Fatura não encontrada.");

            return fatura;
        }
        /// <summary>
        /// Returns the same invoice fields as the second-copy flow, with no UC or restriction
        /// check.
        /// </summary>
        public Fatura RecuperarDetalhesFatura(int codigoFatura)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);

            var fatura = RecuperarFatura2ViaFatura(helper, codigoFatura);

            return fatura;
        }

        /// <summary>
        /// Returns the UC's restriction record with the highest Id, or null when there is none.
        /// </summary>
        private UcTrRestricaoCorte RecuperarUcTrRestricaoCorte2ViaFatura(HttpHelperE2Comercial helper, long codigoUc)
        {
            var urlRecuperarRestricao = helper.MontaUrlE2Comercial("UcTrRestricaoCorte", "Listar");
            var filtroRestricao = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Tipo", "PermiteEmissao2via" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "CodigoUc", Operator = "equal", Value = codigoUc }
                }
            };
            var resultado = helper.PostAsync<UseHttpResponse<List<UcTrRestricaoCorte>>, QueryParamsAv>(urlRecuperarRestricao, filtroRestricao).Content.OrderByDescending(x => x.Id);
            var ucTrRestricaoCorte = resultado.FirstOrDefault();
            return ucTrRestricaoCorte;
        }

        /// <summary>
        /// Returns the consumer's restriction record with the highest Id, or null when there is
        /// none.
        /// </summary>
        private ConsumidorTrRestricaoCorte RecuperarConsumidorTrRestricaoCorte2ViaFatura(HttpHelperE2Comercial helper, int codigoConsumidor)
        {
            var urlRecuperarRestricaoConsumidor = helper.MontaUrlE2Comercial("ConsumidorTrRestricaoCorte", "Listar");
            var filtroRestricaoConsumidor = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Tipo", "PermiteEmissao2via" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "CodigoConsumidor", Operator = "equal", Value = codigoConsumidor }
                }
            };
            var resultado = helper.PostAsync<UseHttpResponse<List<ConsumidorTrRestricaoCorte>>, QueryParamsAv>(urlRecuperarRestricaoConsumidor, filtroRestricaoConsumidor).Content.OrderByDescending(x => x.Id);
            return resultado.FirstOrDefault();
        }

        /// <summary>
        /// Returns the invoice's restriction record with the highest Id, or null when there is
        /// none.
        /// </summary>
        private FaturaRestricaoCorte RecuperarFaturaRestricaoCorte2ViaFatura(HttpHelperE2Comercial helper, int codigoFatura)
        {
            var urlRecuperarRestricaoFatura = helper.MontaUrlE2Comercial("FaturaRestricaoCorte", "Listar");
            var filtroRestricaoFatura = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Situacao", "PermiteEmissao2via" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "CodigoCodFatura", Operator = "equal", Value = codigoFatura }
                }
            };
            var resultado = helper.PostAsync<UseHttpResponse<List<FaturaRestricaoCorte>>, QueryParamsAv>(urlRecuperarRestricaoFatura, filtroRestricaoFatura).Content.OrderByDescending(x => x.Id);
            var faturaRestricaoCorte = resultado.FirstOrDefault();
            return faturaRestricaoCorte;
        }

        /// <summary>
        /// Returns the agency service's boolean as it stands. Validar2ViaFatura treats true as a
        /// block on second-copy issue.
        /// </summary>
        private bool VerificarRestricao2ViaFatura(HttpHelperE2AgenciaVirtual helperAv, long codigoUc, int codigoConsumidor, int codigoFatura)
        {
            var urlVerificarRestricao = helperAv.MontaUrlE2AgenciaVirtual("Uc", "VerificarRestricao2ViaFatura");
            var queryString = "?codigoUc=" + codigoUc + "&codigoConsumidor=" + codigoConsumidor + "&codigoFatura=" + codigoFatura;
            var ucPermiteEmitir2ViaRestricao = helperAv.GetAsync<UseHttpResponse<bool>>(urlVerificarRestricao + queryString).Content;
            return ucPermiteEmitir2ViaRestricao;
        }

        /// <summary>
        /// Fetches the consumer's name and tax registration for the attendance. The result is null
        /// when no record matches.
        /// </summary>
        private DadosConsumidor2ViaFaturaDTO RecuperarConsumidor2ViaFatura(HttpHelperE2Comercial helper, int codigoConsumidor)
        {
            var urlRecuperarConsumidor = helper.MontaUrlE2Comercial("Consumidor", "Listar");
            var filtroConsumidor = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "Nome", "Inscricao" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoConsumidor }
                }
            };
            var resultado = helper.PostAsync<UseHttpResponse<List<DadosConsumidor2ViaFaturaDTO>>, QueryParamsAv>(urlRecuperarConsumidor, filtroConsumidor).Content;
            var consumidor = resultado.ToList().FirstOrDefault();
            return consumidor;
        }

        /// <summary>
        /// Records a second-copy attendance and returns its protocol number. It starts a protocol
        /// under the parent protocol taken from the token data, loads the invoice's consumer, and
        /// updates the CRM attendance on the agency service. It then saves the second-copy record
        /// and the print log, all keyed by the new protocol Id.
        /// </summary>
        public int SalvarAtendimento2ViaFatura(HttpHelperE2Comercial helper, HttpHelperE2AgenciaVirtual helperAv, Fatura fatura, string descricao, bool atendimentoChatBot)
        {
            var codigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            // Started before the try, so a failure here propagates without the "Erro ao salvar
            // Atendimento" prefix.
            var salvarProtocolo = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Impressao2ViaDeFatura, codigoAtendimentoPai);
            try
            {
                var consumidor = RecuperarConsumidor2ViaFatura(helper, fatura.CodigoConsumidor);
                //Atualizar CRM do atendimento da 2ª via
                var urlAtualizarCrm = helperAv.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrm2Via");
                var atualizarProtocolo = new AtualizarAtendimentoCrm2ViaDTO
                {
                    CodigoAtendimento = salvarProtocolo.Id,
                    CodigoAtendimentoPai = codigoAtendimentoPai,
                    CodigoUc = fatura.CodigoUc,
                    Descricao = descricao,
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    Classificacao = 30,
                    SubClassificacao = 5,
                    CodigoConsumidor = fatura.CodigoConsumidor,
                    Requerente = consumidor.Nome,
                    InscricaoRequerente = consumidor.Inscricao,
                    ServicoSemUc = "N",
                    Origem = atendimentoChatBot ? 13 : 3
                };
                // The CRM update is sent before the two local saves below; its response is not
                // inspected.
                helperAv.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrm2ViaDTO>(urlAtualizarCrm, atualizarProtocolo);
                //Salvar CRM 2 via
                _aplicCrm2Via.SalvarCrm2Via(new SalvarCrm2ViaDTO
                {
                    CodigoAtendimento = salvarProtocolo.Id,
                    AnoMes = fatura.AnoMesOriginal,
                    CodigoUc = fatura.CodigoUc
                });

                //Salvar Log consulta 2 via
                _aplicCrmLogsImpressao.SalvarCrmLogsImpressao(new SalvarCrmLogsImpressaoDTO
                {
                    CodigoAtendimento = salvarProtocolo.Id,
                    Origem = EnumOrigemLogsConexao.AgenciaVirtual,
                    Tipo = 2, //NumeroFiscal
                    Codigo = fatura.Id,
                    CodigoUc = fatura.CodigoUc
                });

                // The same protocol Id links the attendance, the second-copy record and the print
                // log.
                return salvarProtocolo.Id;
            }
            catch (Exception ex)
            {
                // Any failure after the protocol start is rethrown with a prefix plus the inner
                // message, so callers see one combined text.
                throw new Exception("Erro ao salvar Atendimento de 2ª via de fatura. " + ex.Message);
            }

        }

        /// <summary>
        /// Converts the decoded token text to a UC code. Convert.ToInt32 returns 0 for a null
        /// string, which then fails the check below, and it throws on non-numeric text.
        /// </summary>
        public int ValidarTokenDecodeUc2ViaFatura(string tokenDecodeUc)
        {
            var codigoUc = Convert.ToInt32(tokenDecodeUc);
            if (codigoUc == 0)
            {
                throw new Exception("UC informada no token é inválida.");
            }
            return codigoUc;
        }

        /// <summary>
        /// Validates the UC, then lists its open invoices through the quick second-copy path. That
        /// path also posts the connection log when invoices exist. Each invoice is returned with
        /// its due date and a locally signed PDF link.
        /// </summary>
        public List<Dados2ViaFaturaVencimentoELinkPdfDTO> Recuperar2ViaFaturaVencimentoELinkPdf(long codigoUc)
        {
            //Validar uc vinda na rota
            _aplicUc.ValidarUc(codigoUc);
            var retorno = new List<Dados2ViaFaturaVencimentoELinkPdfDTO>();
            var listaFaturaEmAberto = MontaDadosFaturasEmAberto2ViaRapida(codigoUc);
            foreach (var item in listaFaturaEmAberto)
            {
                retorno.Add(new Dados2ViaFaturaVencimentoELinkPdfDTO
                {
                    Vencimento = item.Vencimento,
                    LinkPdf = MontaLinkPdfFatura(item.CodigoUc, item.CodigoFatura)
                });
            }
            return retorno;
        }
        /// <summary>
        /// Builds a public PDF link that carries the UC and invoice codes plus their HMAC.
        /// ValidarTokenDecodeUcEFaturaPdfFatura can later confirm that the codes were produced by
        /// this method.
        /// </summary>
        private string MontaLinkPdfFatura(long codigoUc, int codigoFatura)
        {
            var urlE2AgenciaVirtualBff = _configuracao.GetSection("UrlE2AgenciaVirtualBff").Value;
            // An unset or empty base URL stops link building with an explicit error instead of
            // producing a relative link.
            if (string.IsNullOrEmpty(urlE2AgenciaVirtualBff))
            {
                throw new Exception("Não foi configurado a UrlE2AgenciaVirtualBff no appsettings.json para a geração do link da fatura.");
            }
            var ucEFatura = codigoUc + "-" + codigoFatura;
            // For example, UC 123 and invoice 456 produce the text "123-456-" followed by the
            // 64-character signature, and that whole text is Base64-encoded.
            var codificacao = AgenciaVirtualBffHelper.Base64Encode(ucEFatura + "-" + AssinaturaUcEFatura(ucEFatura));
            // The base URL is joined by plain concatenation, so it must already end with a slash.
            return urlE2AgenciaVirtualBff + "api/ImprimirFaturas/Pdf/" + codificacao;
        }

        /// <summary>
        /// HMAC-SHA256 of "uc-fatura" with the JwtSecret key, so that only a link built here opens a bill.
        /// </summary>
        private string AssinaturaUcEFatura(string ucEFatura)
        {
            // Convert.ToHexString gives uppercase hex, so the signature is always 64 uppercase
            // characters. The verifier compares against the same form.
            return Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(_configuracao.GetSection("JwtSecret").Value), Encoding.UTF8.GetBytes(ucEFatura)));
        }

        /// <summary>
        /// Takes the decoded "uc-fatura-signature" text built by MontaLinkPdfFatura and returns the
        /// UC and invoice codes. It does so only when there are exactly three parts and the
        /// signature matches one recomputed over the first two. Any other input yields the same
        /// invalid-token message.
        /// </summary>
        public UcEFaturaDecodeDTO ValidarTokenDecodeUcEFaturaPdfFatura(string tokenDecodeUcEFatura)
        {
            var retorno = new UcEFaturaDecodeDTO();
            var listaDados = new List<string>();
            try
            {
                listaDados = tokenDecodeUcEFatura.Split("-").ToList();
                // FixedTimeEquals compares the byte sequences in time that does not depend on
                // where they first differ. It returns false when the lengths differ, so a short or
                // truncated signature is rejected.
                if (listaDados.Count != 3 || !CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(listaDados[2]), Encoding.UTF8.GetBytes(AssinaturaUcEFatura(listaDados[0] + "-" + listaDados[1]))))
                {
                    throw new Exception("Token de geração do PDF é inválido.");
                }
            }
            catch (Exception)
            {
                // Any error in splitting or checking, including a null token, is reported with the
                // same message as a bad signature.
                throw new Exception("Token de geração do PDF é inválido.");
            }
            // The first part is the UC and the second is the invoice. A zero in either is rejected
            // with its own message.
            retorno.CodigoUc = Convert.ToInt32(listaDados.FirstOrDefault());
            if (retorno.CodigoUc == 0)
            {
                throw new Exception("UC informada no token é inválida.");
            }
            retorno.CodigoFatura = Convert.ToInt32(listaDados[1]);
            if (retorno.CodigoFatura == 0)
            {
                throw new Exception("Fatura informada no token é inválida.");
            }
            return retorno;
        }

        /// <summary>
        /// Asks the commercial service for the invoice PDF link once ValidarUcEFatura accepts the
        /// UC and invoice pairing. Unlike GerarLinkPdfFatura, it always uses type 1, skips the
        /// restriction check and records no attendance. The link is built from the invoice's own UC
        /// and Id.
        /// </summary>
        public string PdfFatura(long codigoUc, int codigoFatura)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlGerarLinkPdfFatura = helper.MontaUrlE2Comercial("ImprimirFaturas", "GerarLinkPdfFatura");
            var fatura = RecuperarFatura2ViaFatura(helper, codigoFatura);
            _aplicUc.ValidarUcEFatura(codigoUc, fatura);
            var dto = new DadosGerarLinkPdf();
            dto.Tipo = 1;
            dto.CodigoUc = fatura.CodigoUc;
            dto.CodigoFat = fatura.Id;
            var resultado = helper.PostAsync<UseHttpResponse<string>, DadosGerarLinkPdf>(urlGerarLinkPdfFatura, dto).Content;
            return resultado;
        }

        /// <summary>
        /// Forwards the UC to the agency service's chatbot endpoint and returns the payment link
        /// data it answers with.
        /// </summary>
        public RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(long codigoUc)
        {
            var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var urlRecuperarLinkPagtoFlexpag = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarLinkPagtoFlexpag");
            var dto = new RecuperarLinkPagtoFlexpagChatBotDTO
            {
                CodigoUc = codigoUc,
            };

            var retornoLinkFlexpag = helper.PostAsync<UseHttpResponse<RecuperarLinkPagtoFlexpagDTO>, RecuperarLinkPagtoFlexpagChatBotDTO>(urlRecuperarLinkPagtoFlexpag, dto).Content;

            return retornoLinkFlexpag;

        }

        /// <summary>
        /// Forwards the filter to the commercial service and returns its answer on whether the UC
        /// has digital delivery.
        /// </summary>
        public VerificaSePossuiEnvioDigitalDTO VerificaSePossuiEnvioDigital(UcEnvioDigitalDTO dto)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlVerificaSePossuiEnvioDigital = helper.MontaUrlE2Comercial("ImprimirFaturas", "VerificaSePossuiEnvioDigital");

            var retorno = helper.PostAsync<UseHttpResponse<VerificaSePossuiEnvioDigitalDTO>, UcEnvioDigitalDTO>(urlVerificaSePossuiEnvioDigital, dto).Content;

            return retorno;
        }

        /// <summary>
        /// Saves the UC's digital invoice delivery settings on the commercial service with the
        /// logged consumer's code and name. It then opens an email-change protocol under the parent
        /// protocol and records a CRM attendance for it on the agency service.
        /// </summary>
        public void SalvarUcEnvioDigital(SalvarUcEnvioDigitalDTO dto)
        {
            #region SalvarUcEnvioDigital
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlSalvarUcEnvioDigital = helper.MontaUrlE2Comercial("ImprimirFaturas", "SalvarUcEnvioDigital");

            var codConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var inscricaoUsuario = _aplicUsuarios.BuscarInscricaoUsuario();
            var dadosConsumidor = _aplicConsumidor.BuscarConsumidor(codConsumidor);
            // Runs on the consumer data before Nome is copied into the delivery record and the
            // attendance below.
            dadosConsumidor.TratativaStringProperties();
            var dadosUcEnvioDigital = new DadosUcEnvioDigitalDTO
            {
                CodigoConsumidor = codConsumidor,
                CodigoUc = dto.CodigoUc,
                DataHora = DateTime.Now,
                DocumentoImpresso = dto.DocumentoImpresso,
                EmailUc = dto.EmailUc,
                ListaCelulares = dto.ListaCelulares,
                ListaUcEmailAddDto = dto.ListaUcEmailAddDto,
                NomeConsumidor = dadosConsumidor.Nome,
                Usuario = ""
            };

            // The save response is kept in a variable that is not read afterwards, so the
            // attendance is recorded regardless of its content.
            var envio = helper.PostAsync<UseHttpResponse<System.Runtime.CompilerServices.AsyncVoidMethodBuilder>, DadosUcEnvioDigitalDTO>(urlSalvarUcEnvioDigital, dadosUcEnvioDigital);
            #endregion
            #region Atendimento
            var codigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AlteracaoDeEmail, codigoAtendimentoPai);

            var helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlAtualizarCrmAtendimento = helperAv.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoAlteracaoCadastral");
            // Classification 30 with sub-classification 4 and tipologia 103 marks this attendance.
            // The requester's registration comes from the logged user and the name from the
            // consumer record.
            var atualizarProtocolo = new AtualizarAtendimentoAlteracaoCadastralDTO
            {
                CodigoAtendimento = atendimento.Id,
                CodigoAtendimentoPai = codigoAtendimentoPai,
                CodigoUc = dto.CodigoUc,
                Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                CodigoConsumidor = codConsumidor,
                InscricaoRequerente = inscricaoUsuario,
                Requerente = dadosConsumidor.Nome,
                Classificacao = 30,
                SubClassificacao = 4,
                CodigoTipologia = 103,
                Descricao = "Atendimento gerado ao aderir ou modificar o envio digital.",
                Detalhe = 0,
                ServicoSemUc = "N",
            };

            helperAv.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoAlteracaoCadastralDTO>(urlAtualizarCrmAtendimento, atualizarProtocolo);
            #endregion
        }

        /// <summary>
        /// Forwards the filter to the commercial service and returns the UC's digital delivery data
        /// unchanged.
        /// </summary>
        public RecuperarDadosUcEnvioDigitalDTO RecuperarDadosUcEnvioDigital(UcEnvioDigitalDTO dto)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlRecuperarDadosUcEnvioDigital = helper.MontaUrlE2Comercial("ImprimirFaturas", "RecuperarDadosUcEnvioDigital");

            var retorno = helper.PostAsync<UseHttpResponse<RecuperarDadosUcEnvioDigitalDTO>, UcEnvioDigitalDTO>(urlRecuperarDadosUcEnvioDigital, dto).Content;

            return retorno;
        }

        /// <summary>
        /// Opens a second-copy attendance for the chatbot and returns its protocol number. It loads
        /// the invoice, then records the attendance with the chatbot origin. It does not check the
        /// UC against the invoice or run the restriction check.
        /// </summary>
        public int GerarProtocolo2ViaChatBot(long codigoUc, int codigoFatura)
        {
            try
            {
                var helper = new HttpHelperE2Comercial(_context, _configuracao);
                var helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                //Recuperar fatura para 2ª via
                var fatura = RecuperarFatura2ViaFatura(helper, codigoFatura);
                //Gerar protocolo vinculado a atendimento Chatbot
                string descricao = "Impressão 2ª via de fatura - Chatbot";
                bool atendimentoChatBot = true;
                // Origin 13 is selected through the flag. The codigoUc argument is not used, since
                // the attendance takes its UC from the loaded invoice.
                int nrProtocolo = SalvarAtendimento2ViaFatura(helper, helperAv, fatura, descricao, atendimentoChatBot);
                return nrProtocolo;
            }
            catch (Exception ex)
            {
                // Wraps every failure, so an attendance error arrives with both prefixes. It reads
                // "Erro ao gerar protocolo…" followed by "Erro ao salvar Atendimento…" and then
                // the inner message.
                throw new Exception("Erro ao gerar protocolo para segunda via: " + ex.Message);
            }
        }
    }

}
