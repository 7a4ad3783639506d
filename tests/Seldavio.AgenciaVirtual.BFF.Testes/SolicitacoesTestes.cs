/*
 * Covers how protocols are opened, classified and removed, and the requests that open or reuse
 * one. Tests sign in for a token and a login protocol. In these tests, calls made with the token
 * return that protocol, while calls made without it open a new attendance with TipoAtendWeb "11".
 * Results are read back from tables in the shared fixture, keyed by protocol or by a unique
 * description. CodigoServico reads expected service codes from the ParamAtendimento row rather
 * than hard-coding them.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J39–J46: protocols and the service requests that open one, through the host, read back from
    /// the rows that the back-office stand-in stored (consumer 5001, units 5010 and 5011).
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class SolicitacoesTestes
    {
        /// <summary>
        /// This is the signed-in consumer's inscription. Rows for another holder carry that
        /// holder's own inscription, and requests without a unit carry a single space.
        /// </summary>
        private const string Inscricao = "50001112223";
        private readonly Ambiente _ambiente;

        public SolicitacoesTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        private (string Token, int Protocolo) Entrar() => _ambiente.Entrar("h5.maria@exemplo.com");



        /// <summary>
        /// Reads one column of the ParamAtendimento row with Id 1. First throws if that row is
        /// missing, while a null value becomes 0.
        /// </summary>
        private int CodigoServico(string campo) => (int?)_ambiente.Tabela("ParamAtendimento").First(x => (int?)x["Id"] == 1)[campo] ?? 0;

        [Fact]
        public void J39_ProtocolosAbremClassificamERemovem()
        {
            // There are four ways to open a protocol: after login with an origin, before login
            // with a type, and as a child either from a dto or from loose parameters.
            var login = (int)_ambiente.Resposta("Protocolo", "IniciaProtocoloPaiLogin", new { origem = 2 })["Id"];
            var antesLogin = (int)_ambiente.Resposta("Protocolo", "IniciaProtocoloPaiAntesLogin", new { tipoAtendWeb = "23" })["Id"];
            var filhoDto = (int)_ambiente.Resposta("Protocolo", "IniciaProtocolo", new { dto = new { TipoAtendWeb = "13", CodigoAtendimentoPai = 5001, Email = "h5.filho@exemplo.com", Requerente = "MARIA SOUZA" } })["Id"];
            var filho = (int)_ambiente.Resposta("Protocolo", "IniciaProtocolo", new { tipoAtendWeb = "11", codigoAtendimentoPai = 5001 })["Id"];

            var linhaLogin = _ambiente.Linha("Atendimento", x => (int)x["Id"] == login);
            Assert.Equal(2, (int)linhaLogin["OrigemAtendimentoAgencia"]);
            // The login protocol carries neither a type nor a parent.
            Assert.True(linhaLogin["TipoAtendWeb"].Type == JTokenType.Null && linhaLogin["CodigoAtendimentoPai"].Type == JTokenType.Null);
            Assert.Equal("23", _ambiente.Linha("Atendimento", x => (int)x["Id"] == antesLogin)["TipoAtendWeb"].ToString());
            var linhaFilho = _ambiente.Linha("Atendimento", x => (int)x["Id"] == filhoDto);
            Assert.Equal((5001, "h5.filho@exemplo.com", "13"), ((int)linhaFilho["CodigoAtendimentoPai"], linhaFilho["Email"].ToString(), linhaFilho["TipoAtendWeb"].ToString()));
            Assert.Equal(5001, (int)_ambiente.Linha("Atendimento", x => (int)x["Id"] == filho)["CodigoAtendimentoPai"]);

            // Tipo 36 maps to class 40 with no subclass, while tipo 32 comes back as all zeros.
            var segundaVia = _ambiente.Resposta("Protocolo", "TrazClassificacaoAtendimentoPorTipo", new { tipo = 36 });
            var outros = _ambiente.Resposta("Protocolo", "TrazClassificacaoAtendimentoPorTipo", new { tipo = 32 });
            Assert.Equal((40, 0, 0, 0), ((int)segundaVia["Classificacao"], (int)segundaVia["SubClassificacao"], (int)outros["Classificacao"], (int)outros["SubClassificacao"]));

            // The chat-bot protocol id is a long and is stored in AtendChatBot together with the
            // unit.
            var chatBot = (long)_ambiente.Resposta("Protocolo", "GerarProtocoloChatBot", new { codigoUc = 5010 });
            Assert.Equal(5010, (long)_ambiente.Linha("AtendChatBot", x => (long)x["Id"] == chatBot)["CodigoUc"]);
            // Removal takes an object holding only Id.
            _ambiente.Resposta("Protocolo", "RemoverProtocolo", new { atendimento = new { Id = antesLogin } });
            Assert.DoesNotContain(_ambiente.Tabela("Atendimento"), x => (int)x["Id"] == antesLogin);
        }

        [Fact]
        public void ProtocoloDoUsuarioReaproveitaOPaiSemTipoEUsaAOrigemDoToken()
        {
            var (token, protocolo) = Entrar();

            // With a token, asking for a child of the untyped login protocol returns that protocol
            // itself, and no child row is created under it.
            Assert.Equal(protocolo, (int)_ambiente.Resposta("Protocolo", "IniciaProtocolo", new { tipoAtendWeb = "11", codigoAtendimentoPai = protocolo }, token)["Id"]);
            Assert.DoesNotContain(_ambiente.Tabela("Atendimento"), x => (int?)x["CodigoAtendimentoPai"] == protocolo);
            // Origin 3 is sent but 1 is stored, since with a token the origin comes from the
            // token.
            var pai = (int)_ambiente.Resposta("Protocolo", "IniciaProtocoloPaiLogin", new { origem = 3 }, token)["Id"];
            Assert.Equal(1, (int)_ambiente.Linha("Atendimento", x => (int)x["Id"] == pai)["OrigemAtendimentoAgencia"]);
        }

        [Fact]
        public void J40_FaltaDeEnergiaComESemUc()
        {
            var (token, protocolo) = Entrar();
            var mensagem = _ambiente.Resposta("InformarFaltaEnergia", "DadosInformarFaltaEnergia", new { });
            Assert.Equal("S|Antes de informar a falta de energia", $"{mensagem["ExibirMsgFaltaDeEnergia"]}|{mensagem["TituloMsgFaltaDeEnergia"]}");

            // With a unit and a token, the reply is a bare int equal to the login protocol.
            var comUc = (int)_ambiente.Resposta("InformarFaltaEnergia", "InformarFaltaEnergia", new { dto = new { CodigoUc = 5010, Requerente = "MARIA SOUZA", Email = "h5.maria@exemplo.com", Celular = "(47) 98888-5010", Telefone = "(47) 3433-5010", Observacao = "Sem luz desde as 18h" } }, token);
            // With no token and no unit, a separate attendance is opened.
            var semUc = (int)_ambiente.Resposta("InformarFaltaEnergia", "InformarFaltaEnergiaSemUc", new { dto = new { Requerente = "VIZINHO DA MARIA", Email = "h5.vizinho@exemplo.com", Telefone = "47 3433-5099", CodigoRegiao = 5020, CodigoBairro = 5030, Cep = "89555-000", Endereco = "RUA DAS ACACIAS, 400", Observacao = "Poste sem luz" } });

            Assert.Equal(protocolo, comUc);
            var crm = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == comUc && (int?)x["Tipo"] == 11);
            // Endereco comes from the unit, not the request. Fone is Telefone reduced to digits:
            // "(47) 3433-5010" becomes 4734335010.
            Assert.Equal(("RUA DAS ACACIAS, 321", "FALTA DE ENERGIA", CodigoServico("CodigoServicoCcFaltaEnergia"), 40, Inscricao, "4734335010"),
                (crm["Endereco"].ToString(), crm["NomeServico"].ToString(), (int)crm["CodigoServico"], (int)crm["Status"], crm["Inscricao"].ToString(), crm["Fone"].ToString()));
            Assert.Equal(5030, (int)_ambiente.Linha("InsereSolicitacaoCrmSolicitacoes", x => x["Descricao"]?.ToString() == "Sem luz desde as 18h")["CodigoBairro"]);

            Assert.NotEqual(protocolo, semUc);
            var atendimentoSemUc = _ambiente.Linha("Atendimento", x => (int)x["Id"] == semUc);
            Assert.Equal(("11", "S"), (atendimentoSemUc["TipoAtendWeb"].ToString(), atendimentoSemUc["ServicoSemUc"].ToString()));
            var crmSemUc = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == semUc);
            // Observacao and the CEP are joined with a newline. With no unit, Inscricao and
            // Celular are a single space, and "47 3433-5099" is reduced to digits.
            Assert.Equal(("Poste sem luz\nCEP: 89555-000", " ", "4734335099", " "), (crmSemUc["Descricao"].ToString(), crmSemUc["Inscricao"].ToString(), crmSemUc["Fone"].ToString(), crmSemUc["Celular"].ToString()));
        }

        [Fact]
        public void FaltaDeEnergiaComInterrupcaoEmAbertoNaoInsereNovaSolicitacao()
        {
            var (token, protocolo) = Entrar();

            // The protocol is appended to Observacao so the text is unique across tests that share
            // the fixture. A different requester is sent on purpose.
            _ambiente.Resposta("InformarFaltaEnergia", "InformarFaltaEnergia", new { dto = new { CodigoUc = 5011, Requerente = "OUTRO NOME", Observacao = "Ainda sem luz " + protocolo, AtendimentoChatBot = true } }, token);

            // No new InsereSolicitacaoCrmSolicitacoes row may appear for this request.
            Assert.DoesNotContain(_ambiente.Tabela("InsereSolicitacaoCrmSolicitacoes"), x => x["Descricao"]?.ToString() == "Ainda sem luz " + protocolo);
            var crm = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocolo);
            // The CRM row keeps the stored requester and unit 5011's address rather than the
            // values just sent.
            Assert.Equal(("MARIA SOUZA", "AVENIDA DOS IPES, 77", 5031), (crm["Requerente"].ToString(), crm["Endereco"].ToString(), (int)crm["CodigoBairro"]));
        }

        [Fact]
        public void J41_NiveisDeTensaoAbreProtocolo()
        {
            var (token, protocolo) = Entrar();
            var dto = new { CodigoUc = 5010, Requerente = "MARIA SOUZA", Email = "h5.tensao@exemplo.com", Telefone = "4734335010", Observacao = "Lâmpadas piscando", DataHora = "2030-05-04T19:30:00", FormaComunicacaoCons = 1 };

            // With the token, the reply is the login protocol itself.
            Assert.Equal(protocolo, (int)_ambiente.Resposta("InformarNiveisDeTensao", "InformarNiveisDeTensao", new { dto }, token));
            // The same dto without a token opens a new attendance, checked below for type 11 and
            // the sent e-mail and requester.
            var semLogin = (int)_ambiente.Resposta("InformarNiveisDeTensao", "InformarNiveisDeTensao", new { dto });
            var linha = _ambiente.Linha("Atendimento", x => (int)x["Id"] == semLogin);
            Assert.Equal(("11", "h5.tensao@exemplo.com", "MARIA SOUZA"), (linha["TipoAtendWeb"].ToString(), linha["Email"].ToString(), linha["Requerente"].ToString()));
            Assert.Equal(("Lâmpadas piscando", "4734335010"), (_ambiente.Linha("NiveisDeTensao", semLogin)["Descricao"].ToString(), _ambiente.Linha("NiveisDeTensao", semLogin)["Telefone"].ToString()));

            // A unit of another holder is stored with that holder's inscription.
            var outroTitular = (int)_ambiente.Resposta("InformarNiveisDeTensao", "InformarNiveisDeTensao", new { dto = new { dto.Requerente, dto.Email, dto.Observacao, CodigoUc = 3001 } }, token);
            // Unit 3001 belongs to another holder, so its own inscription is stored instead of the
            // signed-in one.
            Assert.Equal("30001112223", _ambiente.Linha("NiveisDeTensao", outroTitular)["Inscricao"].ToString());
        }

        [Fact]
        public void J42_RemocaoDePosteGravaSolicitacaoComEnderecoDaUc()
        {
            var (token, protocolo) = Entrar();
            Assert.Equal("Remoção ou realocação de poste", _ambiente.Resposta("RemocaoRealocacaoDePoste", "DadosMsgRemocaoPostesAv", new { })["TituloMsgRemocaoPostesAv"].ToString());

            // No address is sent. The stored address is unit 5011's, and the CEP is appended to
            // Descricao after a newline.
            var codigo = (int)_ambiente.Resposta("RemocaoRealocacaoDePoste", "RemoverRealocarPoste", new { dto = new { CodigoUc = 5011, NomeRequerente = "MARIA SOUZA", Cep = "89555-100", Email = "h5.maria@exemplo.com", CelularNumero = "47988885011", Descricao = "Poste na frente da garagem" } }, token);

            Assert.Equal(protocolo, codigo);
            var crm = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == codigo);
            Assert.Equal((31, 30, "PEDIDO DE REMOÇÃO/RECOLOCAÇÃO DE POSTE", CodigoServico("CodigoServicoCcPostes"), "AVENIDA DOS IPES, 77", "Poste na frente da garagem\nCEP: 89555-100", 5011),
                ((int)crm["Tipo"], (int)crm["Status"], crm["NomeServico"].ToString(), (int)crm["CodigoServico"], crm["Endereco"].ToString(), crm["Descricao"].ToString(), (int)crm["CodigoUc"]));
        }

        [Fact]
        public void J43_DenunciaDeIrregularidade()
        {
            // The prefill needs no token and reads by unit.
            var dados = _ambiente.Resposta("DenunciaIrregularidade", "DadosGerarDenunciaIrregularidadePosLogin", new { codigoUc = 5010 });
            Assert.Equal(("MARIA SOUZA", "RUA DAS ACACIAS, 321", 5020), (dados["Requerente"].ToString(), dados["Endereco"].ToString(), (int)dados["CodigoMunicipio"]));

            var atendimento = (int)_ambiente.Resposta("DenunciaIrregularidade", "SalvarDenunciaIrregularidade", new { dto = new { Requerente = "ANÔNIMO", Celular = "47988880000", CodigoMunicipio = 5020, CodigoBairro = 5030, Endereco = "RUA DAS PALMEIRAS, 12", Descricao = "Ligação clandestina no poste" } })["Id"];

            var denuncia = _ambiente.Linha("CrmDenunciaIrregularidade", x => (int?)x["CodigoAtendimento"] == atendimento);
            // The request's CodigoMunicipio is stored as CodigoRegiao, and with no unit Inscricao
            // is a single space.
            Assert.Equal((30, " ", 5020, "Ligação clandestina no poste"), ((int)denuncia["Status"], denuncia["Inscricao"].ToString(), (int)denuncia["CodigoRegiao"], denuncia["Observacao"].ToString()));
            Assert.Equal("11", _ambiente.Linha("Atendimento", x => (int)x["Id"] == atendimento)["TipoAtendWeb"].ToString());
            Assert.Equal("Erro ao ler dados da UC 5999.", _ambiente.Erro("DenunciaIrregularidade", "DadosGerarDenunciaIrregularidadePosLogin", new { codigoUc = 5999 }));
        }

        [Fact]
        public void J44_SolicitacaoDeFornecimentoFicaComConsumidorEProtocoloDoUsuario()
        {
            var (token, protocolo) = Entrar();

            // CodigoConsumidor 1 is sent but 5001 is stored. The row is found under the login
            // protocol.
            _ambiente.Resposta("SolicitacaoDeFornecimento", "Inserir", new { dto = new { CodigoConsumidor = 1, Nome = "MARIA SOUZA", Inscricao, Email = "h5.maria@exemplo.com", AreaConstruida = 82.5, CodigoClasse = 1, DiaVencimento = 10, CodigoRegiao = 5020, CodigoBairro = 5030, CodigoRua = 5042, NumeroEndereco = 12, Cep = "89555000" } }, token);

            var linha = _ambiente.Linha("SolicitacaoDeFornecimento", x => (int?)x["CodigoAtendimento"] == protocolo);
            Assert.Equal((5001, 5042), ((int)linha["CodigoConsumidor"], (int)linha["CodigoRua"]));
        }

        [Fact]
        public void J45_DesligamentoComFotoEEncerramentoDeContrato()
        {
            var (token, protocolo) = Entrar();
            // A date three days ahead stays inside the 0–30 day window that the next test
            // enforces.
            var data = DateTime.Today.AddDays(3);
            var formulario = new MultipartFormDataContent
            {
                { new StringContent(protocolo.ToString()), "dto.CodigoAtendimentoPai" }, { new StringContent("5010"), "dto.CodigoUc" }, { new StringContent("MARIA SOUZA"), "dto.Nome" },
                { new StringContent("47988885010"), "dto.Celular" }, { new StringContent("4734335010"), "dto.Telefone" }, { new StringContent(data.ToString("yyyy-MM-dd")), "dto.DataDesligamento" },
                { new StringContent("4321"), "dto.LeituraAtualKwh" }, { new StringContent("Mudança de endereço"), "dto.Descricao" }, { new ByteArrayContent(new byte[] { 1, 2, 3 }), "dto.FotoMedidor", "medidor.jpg" }
            };
            var requisicao = new HttpRequestMessage(HttpMethod.Post, "api/Desligamentos/Desligar") { Content = formulario };
            requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var desligar = _ambiente.CreateClient().SendAsync(requisicao).Result;
            // The shutdown reply's Id equals the login protocol.
            Assert.Equal(protocolo, (int)JObject.Parse(desligar.Content.ReadAsStringAsync().Result)["Id"]);
            // Contract closing opens its own attendance, checked at the end to be a child of the
            // login protocol.
            var encerrar = _ambiente.Resposta("Desligamentos", "EncerramentoDeContrato", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 5011, Nome = "MARIA SOUZA", Telefone = "4734335011", Descricao = "Imóvel vendido" } }, token);

            var desligamento = _ambiente.Linha("CrmDesligamento", protocolo);
            // Telefone goes into Observacao as "Telefone: <number>. " ahead of the description,
            // and LeituraAtualKwh is stored as LeituraKwh.
            Assert.Equal(("Telefone: 4734335010. Mudança de endereço", data, 4321m, 45, Inscricao), (desligamento["Observacao"].ToString(), (DateTime)desligamento["DataDesligamento"], (decimal)desligamento["LeituraKwh"], (int)desligamento["Status"], desligamento["Inscricao"].ToString()));
            var encerramento = _ambiente.Linha("CrmDesligamento", (int)encerrar["Id"]);
            // Contract closing writes the phone without the period, a fixed default
            // DataDesligamento, a single-space Fone and DesligamentoProgramado "N".
            Assert.Equal(("Telefone: 4734335011 Imóvel vendido", new DateTime(1900, 1, 1), " ", 5011L, "N"), (encerramento["Observacao"].ToString(), (DateTime)encerramento["DataDesligamento"], encerramento["Fone"].ToString(), (long)encerramento["CodigoUc"], encerramento["DesligamentoProgramado"].ToString()));
            var foto = _ambiente.Linha("InserirDocsServicos", x => x["Titulo"]?.ToString() == "Foto do medidor" && (int?)x["CodigoAtendimento"] == protocolo);
            Assert.Equal(("medidor.jpg", 5001, "AQID"), (foto["NomeArquivo"].ToString(), (int)foto["CodigoConsumidor"], foto["Foto"].ToString()));
            Assert.Equal(protocolo, _ambiente.ProtocoloPai((int)encerrar["Id"]));
        }

        [Fact]
        public void DesligamentoForaDoPrazoERecusadoAntesDeAbrirProtocolo()
        {
            var (token, protocolo) = Entrar();
            var antes = _ambiente.Tabela("Atendimento").Count;
            // Builds the same request with the shutdown date offset by the given number of days
            // from today.
            object Pedido(int dias) => new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 5010, Nome = "MARIA SOUZA", DataDesligamento = DateTime.Today.AddDays(dias), LeituraAtualKwh = 1, Descricao = "x" } };

            // Yesterday is rejected, and 31 days ahead exceeds the 30-day limit.
            Assert.Equal("Não é possível solicitar desligamento com a data inferior à data atual!", _ambiente.Erro("Desligamentos", "Desligar", Pedido(-1), token));
            Assert.Equal("Não é possível solicitar desligamento para essa data, limite permitido de até 30 dias!", _ambiente.Erro("Desligamentos", "Desligar", Pedido(31), token));
            // Neither refusal adds an attendance row, so validation happens before a protocol is
            // opened.
            Assert.Equal(antes, _ambiente.Tabela("Atendimento").Count);
        }

        [Fact]
        public void J46_DesligamentosProgramadosPorUcEPorEndereco()
        {
            var daUc = _ambiente.Resposta("VCrmSolicitacaoDeslig", "BuscarDesligamentosProgramados", new { codigoUc = 5010 });
            var doEndereco = _ambiente.Resposta("VCrmSolicitacaoDeslig", "RecuperarDesligamentosProgramadosPorEndereco", new { codigoRua = 5040, codigoMunicipio = 5020, codigoBairro = 5030 });
            Assert.Equal(new[] { 5401, 5402 }, daUc.Select(x => (int)x["CodigoSolicitacaoDeslig"]));
            // An unknown unit returns an empty list, not an error.
            Assert.Empty(_ambiente.Resposta("VCrmSolicitacaoDeslig", "BuscarDesligamentosProgramados", new { codigoUc = 5999 }));
            Assert.Equal(new[] { 5403 }, _ambiente.Resposta("VCrmSolicitacaoDeslig", "RecuperarDesligamentosProgramadosPorEndereco", new { codigoRua = 5041, codigoMunicipio = 5020, codigoBairro = 5031 }).Select(x => (int)x["CodigoSolicitacaoDeslig"]));
            Assert.Equal(new[] { "Troca de transformador", "Poda de árvores na rede" }, doEndereco.Select(x => x["Observacao"].ToString()));

            var programados = _ambiente.Resposta("DesligProgramado", "RecuperarDesligProgramado", new { codigoUc = 5010 });
            Assert.Equal(new[] { new DateTime(2031, 3, 10, 8, 0, 0), new DateTime(2031, 3, 17, 13, 0, 0) }, programados.Select(x => (DateTime)x["DataInicio"]));
            // RuaUc tells whether the listed street is the unit's own street.
            Assert.Equal(new[] { "DAS ACACIAS:True", "DAS PALMEIRAS:False" }, programados[0]["Ruas"].Select(x => $"{x["NomeRua"]}:{x["RuaUc"]}"));

            // A null unit returns every scheduled shutdown. The result is narrowed to the two
            // districts and sorted as strings, so extra rows and their order do not affect the
            // check.
            var todos = _ambiente.Resposta("DesligProgramado", "RecuperarDesligProgramado", new { codigoUc = (long?)null });
            Assert.Equal(new[] { "5030:2031-03-10", "5030:2031-03-17", "5031:2031-04-02" }, todos.Where(x => new[] { 5030, 5031 }.Contains((int)x["CodigoBairro"])).Select(x => $"{x["CodigoBairro"]}:{(DateTime)x["DataInicio"]:yyyy-MM-dd}").OrderBy(x => x));
        }
    }
}
