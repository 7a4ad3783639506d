/*
 * Exercises the bill actions for units 4001 and 4002 of one consumer through the host, comparing
 * JSON fields, lists in order and raw bytes with fixed values and with files from the stub data
 * directory. Tests log in where an action needs it, and they call some actions without a token
 * while still expecting data. Results feed later calls: the PDF link from one action is fetched
 * over HTTP, and its last segment, base64-decoded, goes to the token validation action. Data is
 * shared across the xUnit collection, so the digital delivery save uses a fresh e-mail and the
 * service rows are checked with Contains.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J31–J36: bills of consumer 4001 (units 4001 and 4002) through the host, with the bills, the
    /// back-office answers and the PDF, report and NF3e files of stubs/BackOffice/dados/faturas.json.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class FaturasTestes
    {
        /// <summary>
        /// Shared environment from the collection fixture, and the only route for requests, logins
        /// and table reads in these tests.
        /// </summary>
        private readonly Ambiente _ambiente;

        public FaturasTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        // Bills from 2025 on, whatever the year the tests run in.
        private static int AnosDesde2025 => DateTime.Now.Year - 2025;

        /// <summary>
        /// Logs in again on each call and keeps only the token, which the tests pass to the actions
        /// that need a login.
        /// </summary>
        private string Token() => _ambiente.Entrar("h4.carlos@exemplo.com").Token;

        /// <summary>
        /// Reads the expected bytes for the PDF, report and XML checks from the stub data directory
        /// under the environment's root, and a missing file throws before any assertion runs.
        /// </summary>
        private static byte[] Arquivo(string nome) => File.ReadAllBytes(Path.Combine(Ambiente.Raiz, "stubs", "BackOffice", "dados", nome));

        /// <summary>
        /// Casts the given field of each item to int in response order, so comparing against an
        /// expected array also checks the order.
        /// </summary>
        private static int[] Ids(JToken lista, string campo = "Id") => lista.Select(x => (int)x[campo]).ToArray();


        [Fact]
        public void FaturasPorAnoHistoricoDetalhesEInformeDeImposto()
        {
            var token = Token();

            Assert.Equal(new[] { 4101, 4102, 4103 }, Ids(_ambiente.Resposta("Fatura", "RecuperarFaturasPorAno", new { dto = new { CodigoUc = 4001, Ano = 2026 } }, token)));
            Assert.Equal(6, _ambiente.Resposta("Fatura", "RecuperarHistoricoFaturaConsumo60Meses", new { codigoUc = 4001 }, token).Count());
            Assert.Equal(new[] { 2026, 2025, 2024 }, _ambiente.Resposta("Fatura", "RecuperarAnosComFatura", new { codigoUc = 4001 }, token)["Anos"].Select(x => (int)x));
            // From here some actions are called without the token, and the test still expects real
            // data from them.
            Assert.Equal(new[] { 2025, 2024 }, _ambiente.Resposta("Fatura", "RecuperarAnosComImposto", new { codigoUc = 4001 })["Anos"].Select(x => (int)x));
            Assert.Equal(270m, (decimal)_ambiente.Resposta("Fatura", "RecuperarDadosInfoConsumoHistorico", new { codigoUc = 4001 })["MaiorConsumo"]);
            Assert.Equal(31, (int)_ambiente.Resposta("Fatura", "RecuperaDetalhesFatura", new { codigoFatura = 4103 })["DiasConsumo"]);

            // Twelve months up to the last bill, without the rectified bill of August.
            var carrossel = _ambiente.Resposta("Fatura", "RecuperaDetalhesFaturaCarrossel", new { codigoUc = 4001, anoMesUltimaFatura = "2026-11-01" }, token)["ListaFaturaCarrossel"];
            Assert.Equal(new[] { 4101, 4102, 4103, 4104 }, Ids(carrossel, "CodigoFatura"));

            // Newest first, the bill of December 2024 left out.
            var evolucao = _ambiente.Resposta("Fatura", "RecuperarHistoricoFaturaConsumoPorAnos", new { codigoUc = 4001, quantAnos = AnosDesde2025 });
            // Competencia is parsed as a DateTime and cut to year-month, so the day and time the
            // action sends do not affect the comparison.
            Assert.Equal(new[] { "2026-11", "2026-10", "2026-09", "2026-08", "2025-12", "2025-11" }, evolucao.Select(x => ((DateTime)x["Competencia"]).ToString("yyyy-MM")));
            // Only the newest entry's name, kWh and reading are pinned, read as one tuple.
            Assert.Equal(("CARLOS PEREIRA", 250, 212.40m), ((string)evolucao[0]["Nome"], (int)evolucao[0]["KwhReal"], (decimal)evolucao[0]["LeituraLida"]));

            // In this dto Ano is sent as a full date string, not as a number.
            var informe = _ambiente.Resposta("Fatura", "InformativoImpostoDeRenda", new { dto = new { CodigoUc = 4001, Ano = "2025-01-01" } }, token);
            // The report arrives as a JSON string holding base64, and decoding it must give
            // exactly the stored PDF bytes.
            Assert.Equal(Arquivo("informe-ir-4001.pdf"), Convert.FromBase64String(informe.ToString()));
        }

        [Fact]
        public void HistoricoEFaturasAbertasNoApp()
        {
            var token = Token();

            // quantAnos is AnosDesde2025, so a run in 2026 sends 1 and a run in 2027 sends 2,
            // while the expected ids stay the same.
            var historico = _ambiente.Resposta("Fatura", "RecuperarFaturasPorAnoMobile", new { quantAnos = AnosDesde2025, codigoUc = 4001 }, token);
            Assert.Equal(new[] { 4101, 4102, 4103, 4104, 4106, 4301, 4302 }, Ids(historico["Faturas"]));
            // The paid flags line up with the ids above by position: 4101 and 4102 are unpaid,
            // 4103 is paid, and so on.
            Assert.Equal(new[] { "N", "N", "S", "S", "S", "N", "S" }, historico["Faturas"].Select(x => (string)x["FaturaPaga"]));
            Assert.Equal((969.75m, 48m, 32.40m, 246.4m), ((decimal)historico["TotEnergia"], (decimal)historico["TotCobTerceiros"], (decimal)historico["TotOutrasCob"], (decimal)historico["MediaKwh"]));
            // KwhFaturado is read as a string and ValorTotal as a decimal, and index 5 is bill
            // 4301.
            Assert.Equal(("250", 85m), ((string)historico["Faturas"][0]["KwhFaturado"], (decimal)historico["Faturas"][5]["ValorTotal"]));

            var abertas = _ambiente.Resposta("Fatura", "RecuperarFaturasAbertasMobile", new { codigoUc = 4001 });
            // Each open bill is reduced to its id, type and Pix flag, and 4301 is type 2, the type
            // the barcode action refuses without a sequential code.
            Assert.Equal(new[] { "4101 1 S", "4102 1 N", "4301 2 S" }, abertas.Select(x => $"{x["Id"]} {x["TipoFatura"]} {x["UsaPix"]}"));
            // 4202 has no Pix record.
            Assert.Equal(new[] { "4201 S", "4202 N" }, _ambiente.Resposta("Fatura", "RecuperarFaturasAbertasMobile", new { codigoUc = 4002 }).Select(x => $"{x["Id"]} {x["UsaPix"]}"));
        }

        [Fact]
        public void FaturasEmAbertoUltimaPagaResumosESegundaVia()
        {
            var token = Token();

            // The lists of every kind of calculation, each bill once, newest first, with the unit's direct debit flag.
            var emAberto = _ambiente.Resposta("ImprimirFaturas", "MontaDadosFaturasEmAberto", new { codigoUc = 4001 }, token);
            var lista = emAberto["ListaFaturasImpressaoDTO"];
            // Only 4101 and 4102 are listed, and 4301 is left out even though the app history
            // marks it unpaid.
            Assert.Equal(new[] { 4101, 4102 }, Ids(lista, "CodigoFatura"));
            // Every item carries TipoCalculo 1 and the direct debit flag N, while unit 4002 below
            // carries S.
            Assert.All(lista, x => Assert.Equal((1, "N"), ((int)x["TipoCalculo"], (string)x["DebitoConta"])));
            // The last paid bill is 4103, the bill that the app history marks as paid.
            Assert.Equal(4103, (int)emAberto["UltimaFaturaPagaUc"]["CodigoFatura"]);
            // Unit 4002 has no paid bill, and the action answers with JSON null rather than an
            // error.
            Assert.Equal(JTokenType.Null, _ambiente.Resposta("ImprimirFaturas", "RecuperarUltimaFaturaPaga", new { codigoUc = 4002 }, token).Type);

            // Filtering by TipoCalculo 5 leaves one bill, and Single fails if the filter lets more
            // through.
            var parcelamento = _ambiente.Resposta("ImprimirFaturas", "RecuperarFaturasEmAberto", new { dto = new { CodigoUc = 4002, TipoCalculo = 5 } });
            Assert.Equal((4202, 5, "S"), ((int)parcelamento.Single()["CodigoFatura"], (int)parcelamento[0]["TipoCalculo"], (string)parcelamento[0]["DebitoConta"]));
            // The quick second-copy list for 4002 holds both of its bills, and no token is sent.
            Assert.Equal(new[] { 4201, 4202 }, Ids(_ambiente.Resposta("ImprimirFaturas", "MontaDadosFaturasEmAberto2ViaRapida", new { codigoUc = 4002 }), "CodigoFatura"));

            // The summary of the unit's last bill groups its items into three groups.
            Assert.Equal(3, _ambiente.Resposta("ImprimirFaturas", "RecuperarResumoUltimaFaturaUc", new { codigoUc = 4001 }, token)["AgrupamentoItensFatura"].Count());
            Assert.Equal(187.35m, (decimal)_ambiente.Resposta("ImprimirFaturas", "RecuperarResumoFatura", new { codigoCodFatura = 4103 })["ValorFatura"]);
            var detalhes = _ambiente.Resposta("ImprimirFaturas", "RecuperarDetalhesFatura", new { codigoFatura = 4103 });
            Assert.Equal((4001, 1), ((int)detalhes["CodigoUc"], (int)detalhes["MotivoBaixa"]));

            var mobile = _ambiente.Resposta("ImprimirFaturas", "RecuperarDadosFaturaMobile", new { codigoFatura = 4101 });
            Assert.Equal((30, "JARAGUA DO SUL", "S", "904101"), ((int)mobile["DiasConsumo"], (string)mobile["Municipio"], (string)mobile["UsaPix"], (string)mobile["NumeroFiscalStr"]));
            // The item group names must come in this fixed order.
            Assert.Equal(new[] { "Energia", "Serviços", "Convênios" }, mobile["Itens"].Select(x => (string)x["NomeItem"]));
            // 4102 has no Pix, so UsaPix is N here, which matches the open-bills list.
            var semPix = _ambiente.Resposta("ImprimirFaturas", "RecuperarDadosFaturaMobile", new { codigoFatura = 4102 });
            Assert.Equal(("N", "904102"), ((string)semPix["UsaPix"], (string)semPix["NumeroFiscalStr"]));

            var links = _ambiente.Resposta("ImprimirFaturas", "Recuperar2ViaFaturaVencimentoELinkPdf", new { codigoUc = 4001 });
            // The link points at the host's own Pdf action, with a token as the last path segment.
            Assert.StartsWith("http://localhost/api/ImprimirFaturas/Pdf/", (string)links[0]["LinkPdf"]);
            // That segment is base64 of text that starts with the unit and bill ids joined by
            // dashes, with more text after the last dash.
            Assert.StartsWith("4001-4101-", Encoding.UTF8.GetString(Convert.FromBase64String(((string)links[0]["LinkPdf"]).Split('/').Last())));
            Assert.Equal(new DateTime(2026, 12, 10), (DateTime)links[0]["Vencimento"]);
        }

        [Fact]
        public void PdfDaFaturaPeloLinkEXmlDaNf3e()
        {
            var token = Token();
            var pdf = Arquivo("fatura-4101.pdf");

            // The first link of unit 4001 is bill 4101.
            var link = (string)_ambiente.Resposta("ImprimirFaturas", "Recuperar2ViaFaturaVencimentoELinkPdf", new { codigoUc = 4001 })[0]["LinkPdf"];
            // Only the path and query are kept, so the request goes to the test client's base
            // address instead of the localhost in the link.
            var resposta = _ambiente.CreateClient().GetAsync(new Uri(link).PathAndQuery).Result;
            Assert.Equal("application/pdf", resposta.Content.Headers.ContentType.MediaType);
            // The body must equal the stored file byte for byte.
            Assert.Equal(pdf, resposta.Content.ReadAsByteArrayAsync().Result);
            // Last picks 4202, the second of unit 4002's links.
            var outraUc = (string)_ambiente.Resposta("ImprimirFaturas", "Recuperar2ViaFaturaVencimentoELinkPdf", new { codigoUc = 4002 }).Last()["LinkPdf"];
            Assert.Equal(Arquivo("fatura-4202.pdf"), _ambiente.CreateClient().GetAsync(new Uri(outraUc).PathAndQuery).Result.Content.ReadAsByteArrayAsync().Result);

            // PdfFatura answers with a URL under the environment's base URL, not with the bytes.
            Assert.Equal(_ambiente.UrlStandIn + "/Arquivos/fatura-4102.pdf", _ambiente.Resposta("ImprimirFaturas", "PdfFatura", new { codigoUc = 4001, codigoFatura = 4102 }).ToString());
            // The response is ignored, and this call with gerarAtendimento true runs before the
            // table checks below.
            _ambiente.Resposta("ImprimirFaturas", "GerarLinkPdfFatura", new { codigoUc = 4001, codigoFatura = 4102, gerarAtendimento = true }, token);
            // Chamar gives the raw response, so its body bytes can be compared.
            var app = _ambiente.Chamar("FaturaMobile", "RecuperarPdfFaturaMobile", new { codigoUc = 4001, codigoFatura = 4102 }, token);
            Assert.Equal(Arquivo("fatura-4102.pdf"), app.Content.ReadAsByteArrayAsync().Result);
            Assert.Equal(Arquivo("fatura-4102.pdf"), _ambiente.Chamar("FaturaMobile", "RecuperarPdfBarraMobile", new { codigoUc = 4001, codigoFatura = 4102 }, token).Content.ReadAsByteArrayAsync().Result);
            // After these calls the Servicos table holds rows for unit 4001, one for October 2026
            // and one with code 4102 and type 2, and Contains tolerates rows left by earlier runs.
            Assert.Contains(_ambiente.Tabela("Servicos"), x => (int?)x["CodigoUc"] == 4001 && (DateTime?)x["AnoMes"] == new DateTime(2026, 10, 1));
            Assert.Contains(_ambiente.Tabela("Servicos"), x => (int?)x["CodigoUc"] == 4001 && (int?)x["Codigo"] == 4102 && (int?)x["Tipo"] == 2);

            // The unit token is the plain unit number, and "0" is refused in the error test.
            Assert.Equal(4001, (int)_ambiente.Resposta("ImprimirFaturas", "ValidarTokenDecodeUc2ViaFatura", new { tokenDecodeUc = "4001" }));
            // The decoded text of the PDF link is sent as it is, and it must resolve back to unit
            // 4001 and bill 4101.
            var decodificado = _ambiente.Resposta("ImprimirFaturas", "ValidarTokenDecodeUcEFaturaPdfFatura", new { tokenDecodeUcEFatura = Encoding.UTF8.GetString(Convert.FromBase64String(link.Split('/').Last())) });
            Assert.Equal((4001, 4101), ((int)decodificado["CodigoUc"], (int)decodificado["CodigoFatura"]));

            var xml = _ambiente.Chamar("ImprimirFaturas", "RecuperaXmlNf3e", new { codigoFatura = 4103 });
            // The NF3e XML must match the stored file byte for byte.
            Assert.Equal(Arquivo("nf3e-4103.xml"), xml.Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void PixELinkDePagamento()
        {
            var pix = _ambiente.Resposta("ImprimirFaturas", "RecuperarPixFatura", new { codigoFatura = 4101 });
            Assert.Equal(("74101", 212.40m), ((string)pix["CodigoPixLocation"], (decimal)pix["ValorTotal"]));
            // Only the start of the Pix payload is pinned, the opening field of an EMV QR code.
            Assert.StartsWith("000201", (string)pix["PixEmvQrCode"]);

            var pagamento = _ambiente.Resposta("ImprimirFaturas", "RecuperarLinkPagtoFlexpag", new { codigoUc = 4001 });
            Assert.True((bool)pagamento["LinkDisponivel"]);
            // The payment link must end in the unit's own path.
            Assert.EndsWith("/uc/4001", (string)pagamento["Link"]);
        }

        [Fact]
        public void EnvioDigitalDaFatura()
        {
            var token = Token();

            var possui = _ambiente.Resposta("ImprimirFaturas", "VerificaSePossuiEnvioDigital", new { dto = new { CodigoUc = 4001 } });
            // The unit already has digital delivery, with two delivery types.
            Assert.Equal((true, 2), ((bool)possui["EnvioDigital"], possui["TiposEnvioDigital"].Count()));

            // A new address each run means the read-back below proves this save and not data left
            // by a previous run.
            var email = $"h4.{Guid.NewGuid():N}@exemplo.com";
            _ambiente.Resposta("ImprimirFaturas", "SalvarUcEnvioDigital", new { dto = new { CodigoUc = 4001, DocumentoImpresso = "N", EmailUc = email, ListaUcEmailAddDto = new[] { "h4.financeiro@exemplo.com" }, ListaCelulares = new[] { "47988774001" } } }, token);
            // Reads the stored row straight from the UcEnvioDigital table, and the consumer code
            // and name there were not sent in the dto.
            var salvo = _ambiente.Linha("UcEnvioDigital", x => (int)x["CodigoUc"] == 4001);
            Assert.Equal((4001, "CARLOS PEREIRA", 1), ((int)salvo["CodigoConsumidor"], (string)salvo["NomeConsumidor"], salvo["ListaCelulares"].Count()));

            var dados = _ambiente.Resposta("ImprimirFaturas", "RecuperarDadosUcEnvioDigital", new { dto = new { CodigoUc = 4001 } });
            Assert.Equal(email, (string)dados["EmailUc"]);
            // Recipients come back as types 1 and 2, in this order.
            Assert.Equal(new[] { 1, 2 }, dados["Destinatarios"].Select(x => (int)x["TipoEnvioDigital"]));
        }

        [Fact]
        public void CodigoDeBarrasNoApp()
        {
            // For tipoFatura 1 the bill is chosen by codigoFatura, and codigoSequencial stays
            // null.
            var comBloqueto = _ambiente.Resposta("FaturaMobile", "RecuperarCodigoDeBarraMobile", new { tipoFatura = 1, codigoFatura = 4101, codigoSequencial = (int?)null });
            Assert.Equal(("83630000002-6", "904101"), ((string)comBloqueto["Legenda1"], (string)comBloqueto["Legenda5"]));

            var semBloqueto = _ambiente.Resposta("FaturaMobile", "RecuperarCodigoDeBarraMobile", new { tipoFatura = 1, codigoFatura = 4102, codigoSequencial = (int?)null });
            // For 4102 the test pins the digitable line and the fiscal number instead of the
            // legend fields.
            Assert.Equal(("83610000001-998100048100-440010000004-110220261110-7904102", "904102"), ((string)semBloqueto["LinhaDigitavel"], (string)semBloqueto["NumeroFiscalStr"]));

            // For tipoFatura 2 the bill is chosen by codigoSequencial 4301 while codigoFatura is
            // 0, and the same call without the sequential code is refused below.
            var outra = _ambiente.Resposta("FaturaMobile", "RecuperarCodigoDeBarraMobile", new { tipoFatura = 2, codigoFatura = 0, codigoSequencial = 4301 });
            Assert.StartsWith("83670000000-185000048100-9", (string)outra["LinhaDigitavel"]);
        }

        [Fact]
        public void SegundaViaRecusadaParaUcOuFaturaInvalida()
        {
            // Erro returns the error message text, and 4999 matches no unit or bill in the data.
            Assert.Equal("Unidade consumidora Inválida", _ambiente.Erro("ImprimirFaturas", "MontaDadosFaturasEmAberto2ViaRapida", new { codigoUc = 4999 }));
            Assert.Equal("Fatura não encontrada.", _ambiente.Erro("ImprimirFaturas", "RecuperarDetalhesFatura", new { codigoFatura = 4999 }));
            // Bill 4201 exists but is refused, and StartsWith is used because the message goes on
            // after its first sentence.
            Assert.StartsWith("Esta fatura não está disponível para emissão de 2ª via.", _ambiente.Erro("ImprimirFaturas", "GerarLinkPdfFatura", new { codigoUc = 4002, codigoFatura = 4201, gerarAtendimento = false }));
            Assert.Equal("UC informada no token é inválida.", _ambiente.Erro("ImprimirFaturas", "ValidarTokenDecodeUc2ViaFatura", new { tokenDecodeUc = "0" }));

            // Requests the Pdf action with a raw token, requires status 400, and returns the
            // message without the quotes of its JSON string.
            string Pdf(string codigo)
            {
                var resposta = _ambiente.CreateClient().GetAsync("api/ImprimirFaturas/Pdf/" + codigo).Result;
                Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
                return resposta.Content.ReadAsStringAsync().Result.Trim('"');
            }
            // A token that is not base64 gets the first message, while valid base64 with the wrong
            // content gets the second.
            Assert.Equal("Token informado é inválido", Pdf("n%C3%A3o-%C3%A9-base64"));
            // This token holds only the unit, with no bill.
            Assert.Equal("Token de geração do PDF é inválido.", Pdf(Convert.ToBase64String(Encoding.UTF8.GetBytes("4001"))));
            // A link that this host did not sign opens no bill.
            Assert.Equal("Token de geração do PDF é inválido.", Pdf(Convert.ToBase64String(Encoding.UTF8.GetBytes("4001-4102"))));
        }

        [Fact]
        public void FaturaNoAppRecusadaQuandoInvalida()
        {
            Assert.Equal("Fatura inválida", _ambiente.Erro("FaturaMobile", "RecuperarCodigoDeBarraMobile", new { tipoFatura = 1, codigoFatura = 4999, codigoSequencial = (int?)null }));
            Assert.Equal("Codigo sequencial é necessário para faturas de tipo 'Outras'", _ambiente.Erro("FaturaMobile", "RecuperarCodigoDeBarraMobile", new { tipoFatura = 2, codigoFatura = 4301, codigoSequencial = (int?)null }));
            // 4201 belongs to unit 4002, so asking for it under 4001 fails the ownership check.
            Assert.Equal("Erro ao buscar fatura - Fatura não pertence a UC informada.", _ambiente.Erro("FaturaMobile", "RecuperarPdfFaturaMobile", new { codigoUc = 4001, codigoFatura = 4201 }));
        }
    }
}
