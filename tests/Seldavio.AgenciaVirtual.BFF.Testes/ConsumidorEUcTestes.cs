/*
 * Drives the consumer, unit, app dashboard, unit-adding, ownership-change, microgeneration and
 * outage endpoints through the shared Ambiente. Most checks are written as tuples, so one assert
 * reports every mismatched field of a response together. Tests that need a session sign in through
 * Entrar; calls made without a token pass the unit or consumer code as a parameter. Write
 * operations are checked by reading rows back from Ambiente's tables. When several rows can match,
 * Last picks the newest one, because the fixture is shared across the collection. Expected values
 * come from the seeded consumers 3001 and 3002 and their units.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J23–J30: consumer, units, app dashboard, adding a unit, change of ownership, microgeneration,
    /// outage check and the app's sign-in units, with consumer 3001 (h3.bruno@exemplo.com) and
    /// consumer 3002 of stubs/BackOffice/dados/consumidor.json.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ConsumidorEUcTestes
    {
        /// <summary>
        /// The same Ambiente instance that xUnit gives to the other classes in the collection.
        /// </summary>
        private readonly Ambiente _ambiente;

        public ConsumidorEUcTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// With no argument, this signs in as the account of consumer 3001. Only the session JWT is
        /// kept from the result of Ambiente.Entrar.
        /// </summary>
        private string Entrar(string email = "h3.bruno@exemplo.com") => _ambiente.Entrar(email).Token;


        /// <summary>
        /// Picks the one entry of a JSON list whose code field equals codigo. Single throws when no
        /// entry matches or when several do, so a duplicated unit also fails the test.
        /// </summary>
        private static JToken Uc(JToken lista, long codigo, string campo = "CodigoUc") => lista.Single(x => (long)x[campo] == codigo);

        [Fact]
        public void PerfilDoConsumidorComAsUcsDoCarrossel()
        {
            var token = Entrar();
            var perfil = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuario", null, token);
            var carrossel = perfil["RetPerfilUsuarioUcCarrosselDto"];

            Assert.Equal(3001, (int)perfil["CodigoConsumidor"]);
            // The carousel lists units 3001, 3002, 3003 and 3006, and the codes are sorted because
            // the response order is not fixed. Unit 3003 belongs to consumer 3002, as
            // BuscarProprietarioUC shows below.
            Assert.Equal(new long[] { 3001, 3002, 3003, 3006 }, carrossel.Select(x => (long)x["CodigoUc"]).OrderBy(x => x));
            Assert.Equal(("CASA", 4, "RUA DAS PALMEIRAS, 300", true), ((string)Uc(carrossel, 3001)["Apelido"], (int)Uc(carrossel, 3001)["Icone"], (string)Uc(carrossel, 3001)["Endereco"], (bool)Uc(carrossel, 3001)["Titularidade"]));
            Assert.Equal(("N", "S"), ((string)Uc(carrossel, 3002)["AutoLeitura"], (string)Uc(carrossel, 3002)["MicroGeracao"]));
            // A unit without a nickname comes back with a single space and icon 1. It is also not
            // owned by the signed-in consumer.
            Assert.Equal((" ", 1, false), ((string)Uc(carrossel, 3003)["Apelido"], (int)Uc(carrossel, 3003)["Icone"], (bool)Uc(carrossel, 3003)["Titularidade"]));
            // Unit 3006 appears in the carousel with both ownership and connection set to false.
            Assert.Equal((false, false), ((bool)Uc(carrossel, 3006)["Titularidade"], (bool)Uc(carrossel, 3006)["Ligado"]));
            // The carousel-only endpoint returns the same four units.
            Assert.Equal(4, _ambiente.Resposta("Consumidor", "BuscarPerfilUsuarioUcCarrossel", null, token).Count());

            var informacoes = _ambiente.Resposta("Consumidor", "BuscarInformacoesConsumidor", null, token);
            Assert.Equal(("4733330302", "M", "C"), ((string)informacoes["Fone2"], (string)informacoes["Sexo"], (string)informacoes["EstadoCivil"]));
            Assert.Equal("CARLA DIAS", _ambiente.Resposta("Consumidor", "BuscarConsumidor", new { codigoConsumidor = 3002 })["Nome"].ToString());
            // Only the start of the message is checked. It names units 3001 and 3002, joined by a
            // comma and a space.
            Assert.StartsWith("Existe retorno do consumidor pendente no processo de aferição de medidor para as UCs: 3001, 3002", _ambiente.Resposta("Consumidor", "RecuperarRetornoAfericao", null, token).ToString());
        }

        [Fact]
        public void PerfilDaUcComEnderecoDeEntregaEBeneficio()
        {
            // Both profile calls are made without a token, so the result depends only on codigoUc.
            var casa = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuarioUc", new { codigoUc = 3001 });
            var sitio = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuarioUc", new { codigoUc = 3002 });

            Assert.Equal(("Trifásico", "127/220 V", "BRUNO COSTA", "S"), ((string)casa["Fase"], (string)casa["TensaoFornec"], (string)casa["NomeBeneficiario"], (string)casa["ReceberFaturaPorEmail"]));
            Assert.Equal(("JOINVILLE", "AMERICA", "RUA DAS PALMEIRAS, 300"), ((string)casa["NomeMunicipioEnt"], (string)casa["NomeBairroEnt"], (string)casa["EnderecoEnt"]));
            // Empty text fields come back as a single space, not as null or empty text.
            Assert.Equal(("Monofásico", " ", "N"), ((string)sitio["Fase"], (string)sitio["NomeBeneficiario"], (string)sitio["ReceberFaturaPorEmail"]));
            // The delivery address can differ from the unit's address. Here the second unit sends
            // its mail to the first unit's address.
            Assert.Equal(("ESTRADA DO SITIO, 1200", "JOINVILLE", "RUA DAS PALMEIRAS, 300"), ((string)sitio["Endereco"], (string)sitio["NomeMunicipioEnt"], (string)sitio["EnderecoEnt"]));
            // An unknown unit gives an error message that includes its code.
            Assert.Equal("Erro ler dados da UC 3999.", _ambiente.Erro("Consumidor", "BuscarPerfilUsuarioUc", new { codigoUc = 3999 }));
        }

        [Fact]
        public void UsuarioSemCadastroDeConsumidorTemPerfilSoDaConta()
        {
            // This account has no consumer record. Its profile therefore carries code 0 and a null
            // carousel, and consumer-only endpoints fail with a message.
            var token = Entrar("h3.daniel@exemplo.com");
            var perfil = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuario", null, token);

            Assert.Equal(("DANIEL ROCHA", "30003334445", 0), ((string)perfil["Nome"], (string)perfil["Inscricao"], (int)perfil["CodigoConsumidor"]));
            Assert.Equal(JTokenType.Null, perfil["RetPerfilUsuarioUcCarrosselDto"].Type);
            Assert.Equal("Usuário não possui cadastro de consumidor.", _ambiente.Erro("Consumidor", "BuscarInformacoesConsumidor", null, token));
        }

        [Fact]
        public void DadosDaUcApelidoEAvisosDeCorte()
        {
            var dados = _ambiente.Resposta("Uc", "BuscarDadosUc", new { codigoUc = 3001 });
            Assert.Equal(("B1", "C", "BRUNO COSTA"), ((string)dados["CodigoTarifa"], (string)dados["LeituraSazonal"], (string)dados["Consumidor"]["Nome"]));
            // Unit 3003 belongs to consumer 3002, which is why the carousel marks it as not owned
            // by consumer 3001.
            Assert.Equal(3002, (int)_ambiente.Resposta("Uc", "BuscarProprietarioUC", new { codigoUc = 3003 })["CodigoConsumidor"]);
            Assert.True((bool)_ambiente.Resposta("Uc", "VerificaTipoMedQh", new { codigoUc = 3001 }));
            Assert.False((bool)_ambiente.Resposta("Uc", "VerificaTipoMedQh", new { codigoUc = 3002 }));
            Assert.Equal(3001, (long)_ambiente.Resposta("Uc", "BuscarUcEmail", new { codigoUc = 3001 })["Id"]);
            // A unit without e-mail settings gives a JSON null rather than an error.
            Assert.Equal(JTokenType.Null, _ambiente.Resposta("Uc", "BuscarUcEmail", new { codigoUc = 3002 }).Type);
            Assert.Equal("CASA", _ambiente.Resposta("Uc", "BuscarAvUc", new { codigoUc = 3001 })["Apelido"].ToString());
            Assert.Equal("SITIO", _ambiente.Resposta("Uc", "BuscarAvUc", new { codigoUc = 3002 })["Apelido"].ToString());
            // The carousel can also be fetched by consumer code; this call still sends a token.
            Assert.Equal(4, _ambiente.Resposta("Uc", "BuscarPerfilUsuarioUcCarrossel", new { codigoConsumidor = 3001 }, Entrar()).Count());

            // Saving returns the stored nickname and icon, and the next read sees the change. A
            // later run against the same data would not find the nickname read above.
            var salvo = _ambiente.Resposta("Uc", "SalvarAvUc", new { dto = new { CodigoUc = 3002, Icone = 7, Apelido = "SITIO DO AVO" } });
            Assert.Equal(("SITIO DO AVO", 7), ((string)salvo["Apelido"], (int)salvo["Icone"]));
            Assert.Equal("SITIO DO AVO", _ambiente.Resposta("Uc", "BuscarAvUc", new { codigoUc = 3002 })["Apelido"].ToString());

            // With several units, the message uses a plural wording and a comma-separated list.
            // Consumer 3002, with a single unit, gets the singular wording.
            Assert.Equal("Existe um aviso de corte para faturas não pagas nas UCs: 3001, 3006", _ambiente.Resposta("Uc", "BuscaAvisosComFaturasAbertas", new { codigoConsumidor = 3001 }).ToString());
            Assert.Equal("Existe um aviso de corte para faturas não pagas na UC: 3003", _ambiente.Resposta("Uc", "BuscaAvisosComFaturasAbertas", new { codigoConsumidor = 3002 }).ToString());
        }

        [Fact]
        public void ValidacoesDaUcRecusamUcDesconhecidaEFaturaDeOutraUc()
        {
            // The valid unit and bill pairs are only called; their results are not inspected.
            _ambiente.Resposta("Uc", "ValidarUc", new { codigoUc = 3001 });
            _ambiente.Resposta("Uc", "ValidarUcEFatura", new { codigoUc = 3001, fatura = new { CodigoUc = 3001 } });

            Assert.Equal("UC informada é inválida.", _ambiente.Erro("Uc", "ValidarUc", new { codigoUc = 3999 }));
            Assert.Equal("Fatura não pertence a UC informada.", _ambiente.Erro("Uc", "ValidarUcEFatura", new { codigoUc = 3001, fatura = new { CodigoUc = 3002 } }));
            Assert.Equal("UC Inexistente!", _ambiente.Erro("Uc", "BuscarProprietarioUC", new { codigoUc = 3999 }));
            // A consumer without cut notices gets an error rather than an empty message.
            Assert.Equal("Sem avisos de corte para esse consumidor", _ambiente.Erro("Uc", "BuscaAvisosComFaturasAbertas", new { codigoConsumidor = 3003 }));
        }

        [Fact]
        public void PainelDaUcNoApp()
        {
            var painel = _ambiente.Resposta("UcMobile", "RecuperarDashBoardUcLogada", new { codigoUc = 3001 }, Entrar());

            Assert.True((bool)painel["UcPossuiFaltaEnergia"]);
            Assert.Equal(3, (int)painel["QtdeNotificacoes"]);
            // Scheduled outages are compared as "s" format text, which keeps date and time to the
            // second and nothing more.
            Assert.Equal(new[] { "2026-05-10T08:00:00", "2026-05-17T13:00:00" }, painel["DesligProgramado"].Select(x => ((DateTime)x["DataInicio"]).ToString("s")));
            Assert.Equal((1520.5m, true, true), ((decimal)painel["LeituraAtualKwh"], (bool)painel["PossuiAutoLeitura"], (bool)painel["UcPossuiLeituraReativa"]));

            // The open bills of every kind of calculation (a normal one and a public lighting one), the newest first,
            // and the unit's latest bill, unpaid, not the older paid one.
            Assert.Equal((2, 3101), ((int)painel["QtdeDebitosUc"], (int)painel["CodigoFaturaLeituraAtual"]));
            // The latest bill is the unpaid 3101, which is the same bill tied to the current
            // reading.
            Assert.Equal((3101, false, new DateTime(2026, 5, 12)), ((int)painel["UltimaFatura"]["CodigoFatura"], (bool)painel["UltimaFatura"]["Pago"], (DateTime)painel["ProximaLeitura"]));
        }

        [Fact]
        public void AdicionaUcDeOutroTitularAConta()
        {
            var token = Entrar();
            // The check returns true only when the tax number matches the unit's holder and the
            // unit exists, and false otherwise. A unit that is already on the account raises an
            // error instead of returning false.
            Assert.True((bool)_ambiente.Resposta("CrmUcAdd", "ValidaInscricaoUc", new { inscricao = "30002223334", codigoUc = 3003 }, token));
            Assert.False((bool)_ambiente.Resposta("CrmUcAdd", "ValidaInscricaoUc", new { inscricao = "30009990001", codigoUc = 3003 }, token));
            Assert.False((bool)_ambiente.Resposta("CrmUcAdd", "ValidaInscricaoUc", new { inscricao = "30002223334", codigoUc = 3999 }, token));
            Assert.Equal("Essa unidade consumidora já pertence ao usuario!", _ambiente.Erro("CrmUcAdd", "ValidaInscricaoUc", new { inscricao = "30001112223", codigoUc = 3002 }, token));

            _ambiente.Resposta("CrmUcAdd", "AdicionarUcAddd", new { crmUcAdd = new { CodigoUcAdd = 3003, InscricaoUcAdd = "30002223334", NomeRequerente = "BRUNO COSTA", FoneCelular = "47999990301", Observacao = "UC DA MINHA MAE", ListaAnexos = new[] { new { Titulo = "DOCUMENTO", NomeArquivo = "rg.pdf", Foto = "JVBERi0=" } } } }, token);

            // Last takes the newest request for unit 3003, since every run adds another one to the
            // shared table.
            var pedido = _ambiente.Tabela("CrmUcAdd").Last(x => (long?)x["CodigoUcAdd"] == 3003);
            // The service fills in the signed-in user's own tax number and a fixed analysis user.
            Assert.Equal(("30001112223", "AGENCIA VIRTUAL"), ((string)pedido["InscricaoUsuario"], (string)pedido["UsuarioAnalise"]));
            // The attachments are stored in a separate row, linked to the request by its
            // attendance code. That row carries the consumer code of the signed-in account.
            var anexos = _ambiente.Tabela("CrmUcAdd").Last(x => x["ListaAnexos"] != null && (int)x["CodigoAtendimento"] == (int)pedido["CodigoAtendimento"]);
            Assert.Equal((3001, "rg.pdf"), ((int)anexos["CodigoConsumidor"], (string)anexos["ListaAnexos"][0]["NomeArquivo"]));
        }

        [Fact]
        public void TrocaDeTitularidadeDeUcDeOutroConsumidor()
        {
            var token = Entrar();
            var uc = _ambiente.Resposta("CrmTrocaTitularidade", "VerificarUcTrocaTitularidade", new { codigoUc = 3003 }, token);
            // The current holder's name comes back masked, with only the first letter of each word
            // left. Street, district and number are returned in the clear.
            Assert.Equal(("C**** D***", "OTTO BOEHM", "ATIRADORES", 88), ((string)uc["Nome"], (string)uc["NomeRua"], (string)uc["NomeBairro"], (int)uc["Numero"]));

            var anexo = new[] { new { Titulo = "CONTRATO", NomeArquivo = "contrato.pdf", Foto = "JVBERi0=" } };
            // Both extra e-mails are sent with CodigoSequencial 9, and the same attachment array
            // fills both attachment lists.
            _ambiente.Resposta("CrmTrocaTitularidade", "TrocarTitularidade", new { dto = new { CodigoUc = 3003, Nome = "BRUNO COSTA H3", TipoInscricao = 2, Sexo = "M", EstadoCivil = "C", EntregaFatura = "N", FormaEntrega = "N", SemAcessoMedidor = "N", LeituraKwh = 4521, EmailsAdicionais = new[] { new { Email = "h3.a@exemplo.com", CodigoSequencial = 9 }, new { Email = "h3.b@exemplo.com", CodigoSequencial = 9 } }, Equipamentos = new object[0], CrmTrocaTitularidadeAnexosDTO = anexo, AnexosComprovantesCarga = anexo } }, token);

            var troca = _ambiente.Tabela("CrmTrocaTitularidade").Last(x => (string)x["NomeConsumidorNovo"] == "BRUNO COSTA H3");
            // The row keeps the old holder's tax number and name next to the new holder's tax
            // number and consumer code, plus the unit's tariff.
            Assert.Equal(("30002223334", "CARLA DIAS", "30001112223", 3001, "B1"), ((string)troca["Inscricao"], (string)troca["Nome"], (string)troca["InscricaoNovoConsumidor"], (int)troca["CodigoConsumidorNovo"], (string)troca["CodigoTarifa"]));
            // A missing mobile number is stored as a single space, and the unset validity as a
            // fixed early date.
            Assert.Equal((" ", new DateTime(1900, 1, 1)), ((string)troca["Celular"], (DateTime)troca["Validade"]));
            // The sequence numbers are stored as 1 and 2, whatever values the client sent.
            Assert.Equal(new[] { 1, 2 }, troca["EmailsAdicionais"].Select(x => (int)x["CodigoSequencial"]));
            // Two document rows titled CONTRATO share the attendance code, one from each
            // attachment list that carried the array.
            Assert.Equal(2, _ambiente.Tabela("InserirDocsServicos").Count(x => (int?)x["CodigoAtendimento"] == (int)troca["CodigoAtendimento"] && (string)x["Titulo"] == "CONTRATO"));
        }

        [Fact]
        public void TrocaDeTitularidadeRecusaUcPropriaDesligadaOuDesconhecida()
        {
            var token = Entrar();
            // Each refusal is wrapped in the same prefix. The three cases are a unit the user
            // already owns, a unit switched off at the end of its contract, and an unknown unit.
            Assert.Equal("Erro ao buscar unidade consumidora: Essa UC já pertence ao usuario", _ambiente.Erro("CrmTrocaTitularidade", "VerificarUcTrocaTitularidade", new { codigoUc = 3001 }, token));
            Assert.Equal("Erro ao buscar unidade consumidora: Uc desligada por encerramento de contrato", _ambiente.Erro("CrmTrocaTitularidade", "VerificarUcTrocaTitularidade", new { codigoUc = 3004 }, token));
            Assert.Equal("Erro ao buscar unidade consumidora: Unidade consumidora informada não encontrada, verifique se digitou o numero corretamente", _ambiente.Erro("CrmTrocaTitularidade", "VerificarUcTrocaTitularidade", new { codigoUc = 3999 }, token));
            // An unknown unit in the exchange request fails with a message about the new holder,
            // not about the unit.
            Assert.Equal("Novo titular não é um consumidor cadastrado", _ambiente.Erro("CrmTrocaTitularidade", "TrocarTitularidade", new { dto = new { CodigoUc = 3999 } }, token));
        }

        [Fact]
        public void MicrogeracaoDaUcGeradoraEDaVinculada()
        {
            var geradora = _ambiente.Resposta("UcMicrogeracao", "BuscarDadosUcMicrogeracao", new { codigoUc = 3002 });
            // The generating unit reports its installed power, its share, its balance and the next
            // amount to expire together with the expiry date.
            Assert.Equal((8.5m, 60m, 350m, 310m, new DateTime(2031, 1, 1)), ((decimal)geradora["PotenciaInstalada"], (decimal)geradora["PercentualFatUcGeradora"], (decimal)geradora["SaldoFp"], (decimal)geradora["ValorProximoSaldoVencer"], (DateTime)geradora["ProximoSaldoVencer"]));
            // Linked units are listed in the order returned, including one held outside the
            // consumer register.
            Assert.Equal(new[] { "CARLA DIAS", "UC EXTERNA" }, geradora["UcMicrogeracaoVinc"].Select(x => (string)x["NomeConsumidor"]));

            var vinculada = _ambiente.Resposta("UcMicrogeracao", "BuscarDadosUcMicrogeracao", new { codigoUc = 3005 });
            Assert.Equal((3005, 30m, 12m, 93m), ((long)vinculada["CodigoUc"], (decimal)vinculada["PercentualFatUcGeradora"], (decimal)vinculada["SaldoVencer"], (decimal)vinculada["ValorProximoSaldoVencer"]));
            // The linked unit has no balance of its own, so SaldoFp is JSON null while its share
            // and expiring amounts are filled in.
            Assert.Equal(JTokenType.Null, vinculada["SaldoFp"].Type);
            // A unit without microgeneration gets an object whose CodigoUc is 0 rather than an
            // error.
            Assert.Equal(0, (long)_ambiente.Resposta("UcMicrogeracao", "BuscarDadosUcMicrogeracao", new { codigoUc = 3001 })["CodigoUc"]);

            // Both history lists are compared in the order the endpoints return them.
            Assert.Equal(new[] { 620, 580 }, _ambiente.Resposta("UcMicrogeracao", "BuscaDadosHistoricoGeracao", new { codigoUc = 3002 })["RetornoDadosHistoricoGeracaoKwhNormal"].Select(x => (int)x["KwhGerado"]));
            Assert.Equal(new[] { 210, 200 }, _ambiente.Resposta("UcMicrogeracao", "BuscaDadosHistoricoGeracaoConsumo", new { codigoUc = 3002 })["RetornoDadosHistoricoGeracaoConsumoKwhNormal"].Select(x => (int)x["Saldo"]));
        }

        [Fact]
        public void TrocaDeMicrogeracaoEInformativoDeInjecao()
        {
            var nova = _ambiente.Resposta("UcMicrogeracao", "RecuperarNovaTrocaMicrogeracao", new { codigoUc = 3002 });
            Assert.Equal(("B", 8.5m), ((string)nova["Grupo"], (decimal)nova["UcTrMicrogeracao"]["PotenciaInstaladaAnt"]));
            // The returned template is edited in place and sent back as the DTO. Any field the
            // test does not set keeps the value the service returned.
            var troca = (JObject)nova["UcTrMicrogeracao"];
            troca["PotenciaInstalada"] = 12.3m;
            troca["Usuario"] = "h3.bruno";
            _ambiente.Resposta("UcMicrogeracao", "SalvarTrocaMicrogeracao", new { dto = troca });
            Assert.Contains(_ambiente.Tabela("UcTrMicrogeracao"), x => (long)x["CodigoUc"] == 3002 && (string)x["Usuario"] == "h3.bruno" && (decimal)x["PotenciaInstalada"] == 12.3m);

            var token = Entrar();
            // The months available for an injection informative come back newest first.
            Assert.Equal(new[] { new DateTime(2026, 3, 1), new DateTime(2026, 2, 1) }, _ambiente.Resposta("UcMicrogeracao", "DadosInformativoMicrogeracao", new { codigoUc = 3002 }, token)["ListaAnoMes"].Select(x => (DateTime)x));

            var pdf = _ambiente.Resposta("UcMicrogeracao", "InformativoMicrogeracao", new { dto = new { CodigoUc = 3002, AnoMes = "2026-03-01", NovoInformativo = "N" } }, token).ToString();
            // The informative arrives as base64 text. Decoding it and checking the ASCII header
            // confirms it is a PDF.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(pdf)));
            // Counting the rows before the next calls lets Skip look only at the rows those calls
            // append.
            var gerados = _ambiente.Tabela("UcMicroGeracaoInfInjecao").Count;
            _ambiente.Resposta("UcMicrogeracao", "InformativoMicrogeracao", new { dto = new { CodigoUc = 3002, AnoMes = "2026-01-01", NovoInformativo = "N" } }, token);
            _ambiente.Resposta("UcMicrogeracao", "InformativoMicrogeracao", new { dto = new { CodigoUc = 3002, AnoMes = "2026-03-01", NovoInformativo = "S" } }, token);
            // Together, the request for another month and the request for a new informative add
            // two rows for consumer 3001.
            Assert.Equal(2, _ambiente.Tabela("UcMicroGeracaoInfInjecao").Skip(gerados).Count(x => (int)x["CodigoConsumidor"] == 3001));
        }

        [Fact]
        public void UcSemEnergia()
        {
            var semEnergia = _ambiente.Resposta("UcSemEnergia", "VerificarSeUCJaEstaSemEnergia", new { codigoUc = 3001 });

            // A unit already without power reports the open request and the forecast time for
            // power to return.
            Assert.Equal((true, 3501, new DateTime(2026, 5, 4, 18, 0, 0)), ((bool)semEnergia["SemEnergia"], (int)semEnergia["CodigoSolicitacao"], (DateTime)semEnergia["PrevisaoRetorno"]));
            Assert.False((bool)_ambiente.Resposta("UcSemEnergia", "VerificarSeUCJaEstaSemEnergia", new { codigoUc = 3002 })["SemEnergia"]);
        }

        [Fact]
        public void UcsDoLoginNoAppETokenExterno()
        {
            var token = Entrar();
            var ucs = _ambiente.Resposta("AuthApp", "RecuperarDadosLoginUcMobile", null, token);

            // The app's login units leave out 3003, which belongs to another consumer, unlike the
            // profile carousel.
            Assert.Equal(new long[] { 3001, 3002, 3006 }, ucs.Select(x => (long)x["Uc"]["CodigoUc"]).OrderBy(x => x));
            var casa = ucs.Single(x => (long)x["Uc"]["CodigoUc"] == 3001);
            // The address is shortened to the street name and number, and Cnpj is empty text
            // rather than null.
            Assert.Equal(("DAS PALMEIRAS - 300", "SC", "BRUNO COSTA", ""), ((string)casa["Uc"]["Endereco"], (string)casa["Uc"]["Uf"], (string)casa["Login"]["Nome"], (string)casa["Login"]["Cnpj"]));
            // The avatar is the icon number as text, and the login code is a GUID string.
            Assert.Equal(("6f1d2c3b-0000-4000-8000-000000003001", "CASA", "4"), ((string)casa["Login"]["CodigoLogin"], (string)casa["Login"]["Apelido"], (string)casa["Login"]["Avatar"]));
        }
    }
}
