/*
 * Exercises the chatbot endpoints end to end through the shared Ambiente. Each test first signs in
 * with a unit code and a tax number through Entrar, then passes the returned token to every later
 * call. Tests check both the responses and the rows those calls leave in Ambiente's tables. The
 * Protocolo claim read from the token links the sign-in to later service rows and protocols, so
 * several asserts compare stored attendance codes with it, directly or through ProtocoloPai. Rows
 * written by a test are found again by unique observation text or by specific unit and bill codes.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J66–J69: the chatbot signed in by unit and tax number (consumer 8000, units 8001/8002
    /// in dados/chatbot.json), reading what the stand-in stored.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ChatBotTestes
    {
        /// <summary>
        /// The single instance that xUnit hands to every test class in the Ambiente collection, so
        /// the tables seen here can also hold rows written by other tests.
        /// </summary>
        private readonly Ambiente _ambiente;

        public ChatBotTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// The tax number is fixed and formatted with punctuation, so only units held by that
        /// number can be signed in here. The token returned in the Token field carries the
        /// Protocolo claim that Protocolo reads.
        /// </summary>
        private string Entrar(long uc) =>
            _ambiente.Resposta("Usuarios", "AutenticarChatBot", new { dto = new { CodigoUc = uc, Inscricao = "800.011.122-23" } })["Token"].ToString();

        /// <summary>
        /// ReadJwtToken only parses the token and does not validate its signature. First throws if
        /// there is no Protocolo claim, and int.Parse throws if its value is not numeric.
        /// </summary>
        private static int Protocolo(string token) => int.Parse(new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.First(x => x.Type == "Protocolo").Value);


        /// <summary>
        /// Service code of a request type as the service reads it: the first ParamAtendimento row with Id 1.
        /// </summary>
        private int Servico(string campo) => (int)_ambiente.Tabela("ParamAtendimento").First(x => (int)x["Id"] == 1)[campo];


        [Fact]
        public void UcsPeloFoneDadosDaUcEUltimaFatura()
        {
            // Unit 8001 and unit 8002 belong to the same consumer, so either one gives a session
            // that can see both.
            var token = Entrar(8001);

            var ucs = _ambiente.Resposta("AtendChatBot", "RecuperarUCsPeloFone", new { fone = "47999998001" }, token);
            // Codes and addresses are paired as text and sorted before the comparison, so the
            // order of the response does not matter. The phone number finds both units of the
            // consumer.
            Assert.Equal(new[] { "8001 RUA DAS PALMEIRAS, 80", "8002 AVENIDA GETULIO VARGAS, 1500" }, ucs.Select(x => $"{x["CodigoUC"]} {x["Endereco"]}").OrderBy(x => x));
            // Inscricao comes back as digits only, without the punctuation used at sign-in.
            Assert.All(ucs, x => Assert.Equal("80001112223", x["Inscricao"].ToString()));

            var uc = _ambiente.Resposta("AtendChatBot", "RecuperarDadosUC", new { codigoUc = 8001 }, token);
            Assert.Equal(8000, (int)uc["CodigoConsumidor"]);
            Assert.True((bool)uc["AvisoCorte"]);

            var link = _ambiente.Resposta("AtendChatBot", "RecuperarUltimaFaturaUc", new { codigoUc = 8001 }, token).ToString();
            // Fetching the latest bill returns its file link under Ambiente's base URL. It also
            // writes a print row of Tipo 1 for bill 8102 and a service row with AnoMes set, whose
            // attendance code is this session's protocol.
            Assert.Equal(_ambiente.UrlStandIn + "/Arquivos/fatura-8102.pdf", link);
            Assert.Equal(1, (int)_ambiente.Linha("ImprimirFaturas", x => (int?)x["CodigoFat"] == 8102)["Tipo"]);
            Assert.Equal(Protocolo(token), (int)_ambiente.Linha("Servicos", x => (int?)x["CodigoUc"] == 8001 && x["AnoMes"] != null)["CodigoAtendimento"]);
        }

        [Fact]
        public void ReligacaoPeloChatBot()
        {
            var token = Entrar(8002);
            // A fresh GUID makes the observation unique, so Linha can pick out this test's request
            // among rows that other runs or tests left behind.
            var observacao = $"Conta paga hoje {Guid.NewGuid():N}";

            var dados = _ambiente.Resposta("AtendChatBot", "RecuperarDadosParaReligacao", new { codigoUc = 8002 }, token);
            Assert.True((bool)dados["PermiteReligacao"]);
            // The cost of an urgent reconnection comes back as formatted currency text, not as a
            // number.
            Assert.Equal("R$ 61,77", dados["CustoReligUrgente"].ToString());

            // Urgencia "S" asks for the urgent reconnection priced above. The stored request keeps
            // the unit and the urgency flag that were sent.
            Assert.True((bool)_ambiente.Resposta("AtendChatBot", "GerarReligacao", new { dto = new { CodigoUc = 8002, Urgencia = "S", Observacao = observacao } }, token));
            var pedido = _ambiente.Linha("AtendChatBot", x => x["Observacao"]?.ToString() == observacao);
            Assert.Equal(8002, (int)pedido["CodigoUc"]);
            Assert.Equal("S", pedido["Urgencia"].ToString());
        }

        [Fact]
        public void FaltaDeEnergiaAutoLeituraEIluminacaoPublica()
        {
            var token = Entrar(8001);
            var falta = $"Sem luz na rua {Guid.NewGuid():N}";
            var lampada = $"Lampada do poste apagada {Guid.NewGuid():N}";
            // Random.Next excludes its upper bound, so the reading falls between 4300 and 9998.
            // That is always above the current reading of 4210 checked below, and random enough to
            // find this run's autoreading row.
            var leitura = new Random().Next(4300, 9999);

            Assert.True((bool)_ambiente.Resposta("AtendChatBot", "InformarFaltaEnergia", new { dto = new { CodigoUc = 8001, Fone = "(47) 3333-8009", Observacao = falta } }, token));
            var solicitacao = _ambiente.Linha("CrmSolicitacoes", x => x["Descricao"]?.ToString() == falta);
            // Requerente comes from the unit's consumer, and Fone is stored as digits only. The
            // expected service code is read through Servico from ParamAtendimento, so the test
            // follows whatever that table holds.
            Assert.Equal(("CARLOS ALBERTO SOUZA", "4733338009", Servico("CodigoServicoCcFaltaEnergia"), "80001112223", Protocolo(token)),
                (solicitacao["Requerente"].ToString(), solicitacao["Fone"].ToString(), (int)solicitacao["CodigoServico"], solicitacao["Inscricao"].ToString(), (int)solicitacao["CodigoAtendimento"]));
            // The same outage request also appears in the InsereSolicitacaoCrmSolicitacoes table,
            // carrying the service name.
            Assert.Contains(_ambiente.Tabela("InsereSolicitacaoCrmSolicitacoes"), x => x["Descricao"]?.ToString() == falta && x["NomeServico"].ToString() == "FALTA DE ENERGIA");

            Assert.True((bool)_ambiente.Resposta("AtendChatBot", "InformarServicoIluminacaoPublica", new { dto = new { CodigoUc = 8001, Fone = "(47) 3333-8009", Observacao = lampada } }, token));
            var iluminacao = _ambiente.Linha("CrmSolicitacoes", x => x["Descricao"]?.ToString() == lampada);
            // Public lighting requests are stored with Tipo 30, the unit's address and region
            // 8050. Unlike the outage request, they keep the formatted phone in both Fone and
            // Celular.
            Assert.Equal((30, "RUA DAS PALMEIRAS, 80", 8050, Servico("CodigoServicoCcIluminacaoPub")), ((int)iluminacao["Tipo"], iluminacao["Endereco"].ToString(), (int)iluminacao["CodigoRegiao"], (int)iluminacao["CodigoServico"]));
            Assert.Equal(("(47) 3333-8009", "(47) 3333-8009"), (iluminacao["Fone"].ToString(), iluminacao["Celular"].ToString()));

            var calendario = _ambiente.Resposta("AtendChatBot", "RecuperaDadosInformarAutoLeitura", new { codigoUc = 8001 }, token);
            Assert.Equal((new DateTime(2025, 7, 8), 4210m), ((DateTime)calendario["ProximaLeitura"], (decimal)calendario["LeituraAtualKwh"]));
            Assert.True((bool)_ambiente.Resposta("AtendChatBot", "InformarAutoLeitura", new { dto = new { CodigoUc = 8001, LeituraKwh = leitura } }, token));
            // The autoreading row carries a phone that differs from the one passed to the earlier
            // requests of this test.
            Assert.Equal("4733338001", _ambiente.Linha("CrmUcAutoleitura", x => (int?)x["CodigoUc"] == 8001 && (int?)x["LeituraKwh"] == leitura)["Fone"].ToString());
            // GerarProtocoloAutoLeitura returns a new protocol. ProtocoloPai maps that protocol
            // back to the session protocol it was opened under.
            Assert.Equal(Protocolo(token), _ambiente.ProtocoloPai((int)_ambiente.Resposta("AtendChatBot", "GerarProtocoloAutoLeitura", new { codigoUc = 8001, leituraKwh = leitura }, token)));
        }

        [Fact]
        public void DebitosPagamentoESegundaVia()
        {
            var token = Entrar(8001);

            var debitos = _ambiente.Resposta("AtendChatBot", "RecuperarDadosDebitos", new { codigoUc = 8001, codigoConsumidor = 8000 }, token)["ListaFaturaChatBotDto"];
            // Two open bills come back, 8101 then 8102, in that order. Their totals add up to
            // 249.97, the same sum and count that RecuperarDadosTotalDebitos reports below.
            Assert.Equal(new[] { 8101, 8102 }, debitos.Select(x => (int)x["CodigoFatura"]));
            Assert.Equal(249.97m, debitos.Sum(x => (decimal)x["ValorTotal"]));
            Assert.Equal(Protocolo(token), (int)_ambiente.Resposta("AtendChatBot", "GerarProtocoloConsultaDebitos", new { codigoUc = 8001 }, token));

            var total = _ambiente.Resposta("AtendChatBot", "RecuperarDadosTotalDebitos", new { codigoUc = 8001, codigoConsumidor = 8000 }, token);
            Assert.Equal((249.97m, 2), ((decimal)total["TotalDebitos"], (int)total["QtdeFaturas"]));
            var pagamento = _ambiente.Resposta("AtendChatBot", "RecuperarLinkPagtoFlexpag", new { dto = new { CodigoUc = 8001 } }, token);
            Assert.Equal((true, "https://pagamentos.exemplo.com/checkout/uc/8001"), ((bool)pagamento["LinkDisponivel"], (string)pagamento["Link"]));
            // Only the fixed opening of the Pix payload is checked, not the rest of the code.
            Assert.StartsWith("000201", _ambiente.Resposta("AtendChatBot", "RecuperarDadosPix", new { codigoUc = 8001, codigoFatura = 8102 }, token)["PixEmvqrcode"].ToString());

            var segundaVia = _ambiente.Resposta("AtendChatBot", "RecuperarDadosSegundaVia", new { codigoUc = 8001, codigoFatura = 8101 }, token);
            // A second copy returns the barcode and the file link of bill 8101. It also writes a
            // print row of Tipo 4, unlike the Tipo 1 row written when the latest bill is fetched.
            Assert.Equal(("83620000000184000481008001000008101202506100", _ambiente.UrlStandIn + "/Arquivos/fatura-8101.pdf"), (segundaVia["Barra"].ToString(), segundaVia["LinkFatura"].ToString()));
            Assert.Equal(4, (int)_ambiente.Linha("ImprimirFaturas", x => (int?)x["CodigoFat"] == 8101)["Tipo"]);
            Assert.Equal(Protocolo(token), _ambiente.ProtocoloPai((int)_ambiente.Linha("Servicos", x => (int?)x["Codigo"] == 8101)["CodigoAtendimento"]));

            // Generating a second-copy protocol through the ImprimirFaturas endpoint also opens a
            // child of the session protocol.
            Assert.Equal(Protocolo(token), _ambiente.ProtocoloPai((int)_ambiente.Resposta("ImprimirFaturas", "GerarProtocolo2ViaChatBot", new { codigoUc = 8001, codigoFatura = 8102 }, token)));
            Assert.Equal(new DateTime(2025, 6, 1), (DateTime)_ambiente.Linha("Servicos", x => (int?)x["CodigoUc"] == 8001 && x["AnoMes"] != null)["AnoMes"]);
        }

        [Fact]
        public void RegrasDaSegundaViaEDosDebitos()
        {
            var token = Entrar(8001);
            // Each case gives its own message. Bill 8201 exists but belongs to another unit, bill
            // 8999 does not exist, and bill 8103 belongs to the unit but cannot be issued again.
            Assert.Equal("A fatura informada não pertence à Unidade Consumidora autenticada.", _ambiente.Erro("AtendChatBot", "RecuperarDadosSegundaVia", new { codigoUc = 8001, codigoFatura = 8201 }, token));
            Assert.Equal("Fatura não encontrada.", _ambiente.Erro("AtendChatBot", "RecuperarDadosSegundaVia", new { codigoUc = 8001, codigoFatura = 8999 }, token));
            Assert.StartsWith("Esta fatura não está disponível para emissão de 2ª via.", _ambiente.Erro("AtendChatBot", "RecuperarDadosSegundaVia", new { codigoUc = 8001, codigoFatura = 8103 }, token));
            // An unknown unit makes protocol generation fail, and the message is prefixed with the
            // operation that failed.
            Assert.StartsWith("Erro ao gerar protocolo para consulta de débitos: ", _ambiente.Erro("AtendChatBot", "GerarProtocoloConsultaDebitos", new { codigoUc = 8999 }, token));
            // A phone number with no unit gives an empty list rather than an error.
            Assert.Empty(_ambiente.Resposta("AtendChatBot", "RecuperarUCsPeloFone", new { fone = "4700000000" }, token));
        }
    }
}
