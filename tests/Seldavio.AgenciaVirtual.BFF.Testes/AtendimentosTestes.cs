/*
 * Drives the host through the shared Ambiente fixture, posting each call as the portal would and
 * checking both the JSON answer and the rows that the back office stored, which Tabela and Linha
 * read back. Most tests start by signing in: the sign-in opens a new parent protocol, which web
 * calls pass as CodigoAtendimentoPai and app calls take from the token. Every test in the
 * collection shares one back office, so rows pile up across tests. Assertions therefore look up
 * rows by this test's own protocol, or take the last match, rather than counting rows. The
 * agreement tests cancel and then reactivate row 7205 and leave 7206 active, because other lookups
 * of those rows run against the same data.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J53–J65: service requests that open a protocol under the signed-in user's parent protocol and
    /// post the request to the back office, and the profile of a unit (account and general data
    /// updates, debt clearance statement, documents and the regulator's contract), for consumer 7001,
    /// units 7010 and 7011 of atendimentos.json.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class AtendimentosTestes
    {
        /// <summary>
        /// One fixture instance serves every test of the collection, so state written by one test
        /// is seen by the next.
        /// </summary>
        private readonly Ambiente _ambiente;

        /// <summary>
        /// xUnit passes in the collection fixture that ColecaoAmbiente declares.
        /// </summary>
        public AtendimentosTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// Signs in the sample user; every sign-in opens a new parent protocol.
        /// </summary>
        private (string Token, int Protocolo) Entrar() => _ambiente.Entrar("h7.maria@exemplo.com");


        /// <summary>
        /// Compares the web route, which names the parent protocol in the body, with the app route,
        /// which names only the unit and relies on the token's session to find the protocol.
        /// </summary>
        [Fact]
        public void TrocaTelefoneNaWebENoApp()
        {
            // The token is discarded because the web dto carries the protocol itself.
            var (_, protocolo) = Entrar();
            var web = _ambiente.Resposta("CrmTrocaFone", "TrocarFone", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, Fone = "4733337100", FoneCelular = "47999997100", FoneAnt = "4733337001", FoneCelularAnt = "47999997001" } });
            // A second sign-in gives the app calls a parent protocol that the web call's rows
            // cannot share.
            var (token, protocoloApp) = Entrar();
            var app = _ambiente.Resposta("UcMobile", "TrocarTelefoneMobile", new { dto = new { CodigoUc = 7010, Fone = "4733337200", FoneCelular = "47999997200" } }, token);
            var outroApp = _ambiente.Resposta("UcMobile", "TrocarTelefoneMobile", new { dto = new { CodigoUc = 7011, Fone = "4733337300", FoneCelular = "47999997300" } }, token);

            // The first request under a sign-in is expected to be stored under the parent protocol
            // itself, not under a new child.
            Assert.Equal(protocolo, (int)web["CodigoAtendimento"]);
            Assert.Equal("47999997100", web["FoneCelular"].ToString());
            // CodigoSequencia in the answer must equal the Id of the row stored under the
            // protocol, which ties the answer to the row that was written.
            Assert.Equal((int)_ambiente.Linha("CrmTrocaFone", protocolo)["Id"], (int)web["CodigoSequencia"]);
            // The previous number sent by the web caller is stored as given.
            Assert.Equal("4733337001", _ambiente.Linha("CrmTrocaFone", protocolo)["FoneAnt"].ToString());
            Assert.Equal(protocoloApp, (int)app["CodigoAtendimento"]);
            Assert.Equal("4733337200", _ambiente.Linha("CrmTrocaFone", protocoloApp)["Fone"].ToString());

            // A second request in the same sign-in opens its own protocol under the sign-in's.
            var segundo = (int)outroApp["CodigoAtendimento"];
            // The pair checks in one assertion that the second app request's parent is the
            // sign-in's protocol and that its own row holds the second number.
            Assert.Equal((protocoloApp, "4733337300"), (_ambiente.ProtocoloPai(segundo), _ambiente.Linha("CrmTrocaFone", segundo)["Fone"].ToString()));
            Assert.NotEqual(protocoloApp, segundo);
        }

        [Fact]
        public void TrocaEmailNaWebENoApp()
        {
            var (_, protocolo) = Entrar();
            // EmailAnt is sent by the caller on the web route; the app call below also sends it,
            // for the other unit.
            var web = _ambiente.Resposta("CrmTrocaEmail", "TrocarEmail", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, Email = "h7.nova@exemplo.com", EmailAnt = "h7.maria@exemplo.com", Fone = "4733337001" } });
            var (token, protocoloApp) = Entrar();
            var app = _ambiente.Resposta("UcMobile", "TrocarEmailMobile", new { dto = new { CodigoUc = 7011, Email = "h7.loja2@exemplo.com", EmailAnt = "h7.loja@exemplo.com" } }, token);

            // The answer echoes the new address, and the stored row keeps the previous address
            // that the request named.
            Assert.Equal("h7.nova@exemplo.com", web["Email"].ToString());
            Assert.Equal((int)_ambiente.Linha("CrmTrocaEmail", protocolo)["Id"], (int)web["CodigoSequencia"]);
            Assert.Equal(protocoloApp, (int)app["CodigoAtendimento"]);
            Assert.Equal("h7.loja@exemplo.com", _ambiente.Linha("CrmTrocaEmail", protocoloApp)["EmailAnt"].ToString());
        }

        [Fact]
        public void PedeFaturaPorEmailNaWebENoApp()
        {
            var (_, protocolo) = Entrar();
            // DocumentoImpresso "N" is sent, and Observacao is a single space rather than empty.
            var web = _ambiente.Resposta("CrmEnvioEmail", "EnvioEmail", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, Requerente = "MARIA SOUZA", Email = "h7.maria@exemplo.com", Fone = "4733337001", DocumentoImpresso = "N", Observacao = " " } });
            var (token, protocoloApp) = Entrar();
            var app = _ambiente.Resposta("UcMobile", "EnviarEmailMobile", new { dto = new { CodigoUc = 7011, Requerente = "MARIA SOUZA", Email = "h7.loja@exemplo.com", DocumentoImpresso = "S" } }, token);

            // The answer reports the unit as receiving bills by email ("S"), while the stored row
            // keeps ConfirmacaoEnvioEmail at the "N" that was sent.
            Assert.Equal("S", web["ReceberFaturaPorEmail"].ToString());
            Assert.Equal((int)_ambiente.Linha("CrmEnvioEmail", protocolo)["Id"], (int)web["CodigoSequencia"]);
            Assert.Equal("N", _ambiente.Linha("CrmEnvioEmail", protocolo)["ConfirmacaoEnvioEmail"].ToString());
            Assert.Equal(protocoloApp, (int)app["CodigoAtendimento"]);
            // The app row is found through its protocol and must belong to unit 7011, the unit the
            // app call named.
            Assert.Equal(7011, (int)_ambiente.Linha("CrmEnvioEmail", protocoloApp)["CodigoUc"]);
        }

        [Fact]
        public void TrocaClasseDaUc()
        {
            var (_, protocolo) = Entrar();
            // Both the new class and subclass (2/20) and the previous ones (1/10) come from the
            // caller on this direct route.
            var resposta = _ambiente.Resposta("CrmTrocaClasse", "TrocarClasse", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, CodigoClasse = 2, CodigoSubClasse = 20, CodigoClasseAnt = 1, CodigoSubClasseAnt = 10, Fone = "4733337001" } });

            Assert.Equal(protocolo, (int)resposta["CodigoAtendimento"]);
            Assert.Equal(2, (int)resposta["CodigoClasse"]);
            Assert.Equal(20, (int)resposta["CodigoSubClasse"]);
            Assert.Equal(1, (int)_ambiente.Linha("CrmTrocaClasse", protocolo)["CodigoClasseAnt"]);
        }

        [Fact]
        public void TrocaDiaDeVencimento()
        {
            var (_, protocolo) = Entrar();
            // The new due day 20 is answered, and the stored row keeps the previous day 5 that the
            // request sent.
            var resposta = _ambiente.Resposta("CrmTrocaDiaVcto", "TrocarDiaVcto", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, CodigoDiaVencto = 20, CodigoDiaVenctoAnt = 5, Fone = "4733337001" } });

            Assert.Equal(20, (int)resposta["CodigoDiaVencto"]);
            Assert.Equal((int)_ambiente.Linha("CrmTrocaDiaVcto", protocolo)["Id"], (int)resposta["CodigoSequencia"]);
            Assert.Equal(5, (int)_ambiente.Linha("CrmTrocaDiaVcto", protocolo)["CodigoDiaVenctoAnt"]);
        }

        [Fact]
        public void TrocaEnderecoDeEntrega()
        {
            var (_, protocolo) = Entrar();
            // The direct route writes the request as sent for unit 7011, while the profile route
            // below changes unit 7010 under a second sign-in.
            var direto = _ambiente.Resposta("CrmTrocaLe", "TrocarLe", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7011, Uf = "SC", Municipio = "JOINVILLE", Cep = "89201400", Bairro = "ATIRADORES", Complemento = "APTO 3", Endereco = "RUA ITAJAI, 70" } });
            var (_, protocoloPerfil) = Entrar();
            // Complemento is a single space, and no previous-address fields are sent.
            var perfil = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosDeEntrega", new { dto = new { CodigoAtendimentoPai = protocoloPerfil, CodigoUc = 7010, Uf = "SC", Municipio = "ARAQUARI", Cep = "89245000", Bairro = "ITINGA", Complemento = " ", Endereco = "RUA XV DE NOVEMBRO, 12" } });

            Assert.Equal("JOINVILLE", direto["Municipio"].ToString());
            Assert.Equal("APTO 3", _ambiente.Linha("CrmTrocaLe", protocolo)["Complemento"].ToString());
            Assert.Equal("ARAQUARI", perfil["Municipio"].ToString());
            // The profile route reports the protocol of the delivery change it opened, here the
            // sign-in's own.
            Assert.Equal(protocoloPerfil, (int)perfil["CodigoAtendimentoTrocaEntrega"]);
            // EnderecoAnt and BairroAnt were not in the request, so they must come from unit
            // 7010's current data.
            Assert.Equal("RUA DAS PALMEIRAS, 310", _ambiente.Linha("CrmTrocaLe", protocoloPerfil)["EnderecoAnt"].ToString());
            Assert.Equal("CENTRO", _ambiente.Linha("CrmTrocaLe", protocoloPerfil)["BairroAnt"].ToString());
        }

        [Fact]
        public void EntregaIgualAAtualNaoAbreProtocolo()
        {
            var (_, protocolo) = Entrar();
            // The address sent is expected to match unit 7011's current delivery data, so no
            // change protocol is opened.
            var resposta = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosDeEntrega", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7011, Uf = "SC", Municipio = "JOINVILLE", Cep = "89201300", Bairro = "AMERICA", Complemento = "SALA 4", Endereco = "RUA OTTO BOEHM, 500" } });

            // A zero protocol in the answer marks that nothing was opened, and the table must have
            // no row under this protocol.
            Assert.Equal(0, (int)resposta["CodigoAtendimentoTrocaEntrega"]);
            Assert.Equal("RUA OTTO BOEHM, 500", resposta["Endereco"].ToString());
            Assert.DoesNotContain(_ambiente.Tabela("CrmTrocaLe"), x => (int?)x["CodigoAtendimento"] == protocolo);
            // A unit that is not in the data (7999) makes the host answer 400.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("PerfilUsuario", "AtualizarDadosDeEntrega", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7999, Uf = "SC" } }).StatusCode);
        }

        [Fact]
        public void RegistraSegundaViaEImpressao()
        {
            var (_, protocolo) = Entrar();
            // AnoMes is sent as a date string, and the log call passes numeric origin, type and
            // code for the same unit.
            var via = _ambiente.Resposta("Crm2Via", "SalvarCrm2Via", new { dto = new { CodigoAtendimento = protocolo, AnoMes = "2025-01-01", CodigoUc = 7010 } });
            var log = _ambiente.Resposta("CrmLogsImpressao", "SalvarCrmLogsImpressao", new { dto = new { CodigoAtendimento = protocolo, Origem = 1, Tipo = 2, Codigo = 7506, CodigoUc = 7010 } });

            // Both records end up in the Servicos table, identified by the Ids that the two
            // answers returned.
            var servicos = _ambiente.Tabela("Servicos");
            // The second-copy row is expected to carry this fixed analyst value.
            Assert.Equal("AGENCIAG2", servicos.Single(x => (int)x["Id"] == (int)via["Id"])["UsuarioAnalise"].ToString());
            Assert.Equal(7506, (int)servicos.Single(x => (int)x["Id"] == (int)log["Id"])["Codigo"]);

            // Removal takes the record under the parameter name crm2Via, with only the Id, and the
            // row must then be gone.
            _ambiente.Resposta("Crm2Via", "RemoverCrm2Via", new { crm2Via = new { Id = (int)via["Id"] } });
            Assert.DoesNotContain(_ambiente.Tabela("Servicos"), x => (int)x["Id"] == (int)via["Id"]);
        }

        [Fact]
        public void SolicitacaoGuardaOServicoDoTipo()
        {
            var (token, protocolo) = Entrar();
            // Type 30 is expected to resolve to service 7103 with its name, and the row takes the
            // consumer's Inscricao from the unit.
            _ambiente.Resposta("CrmSolicitacoes", "GerarCrmSolicitacoes", new { dto = new { Tipo = 30, Status = 1, CodigoAtendimento = protocolo, CodigoUc = 7010, Descricao = "LAMPADA QUEIMADA", Requerente = "MARIA SOUZA", CodigoMunicipio = 7020, CodigoBairro = 7030 } }, token);
            // This lookup takes only the type, unlike the ServCrmSolicitacoes one below, which
            // also receives the parameters.
            var outros = _ambiente.Resposta("CrmSolicitacoes", "TrazServicoPorTipo", new { tipo = 32 });

            var linha = _ambiente.Linha("CrmSolicitacoes", protocolo);
            Assert.Equal("REPARO NA ILUMINAÇÃO PÚBLICA", linha["NomeServico"].ToString());
            Assert.Equal(7103, (int)linha["CodigoServico"]);
            Assert.Equal("70000000744", linha["Inscricao"].ToString());
            // No Email is sent, so the stored row holds a single space.
            Assert.Equal(" ", linha["Email"].ToString());
            Assert.Equal(7105, (int)outros["CodigoServico"]);
        }

        [Fact]
        public void ServicoDoTipoVemDosParametros()
        {
            // The service code comes from the parameter field that matches the type: type 31 with
            // CodigoServicoCcPostes 44 yields 44.
            var postes = _ambiente.Resposta("ServCrmSolicitacoes", "TrazServicoPorTipo", new { paramAtendimento = new { CodigoServicoCcPostes = 44 }, tipo = 31 });
            // Type 10 still gets its name without a parameter, but its code stays 0.
            var semParametro = _ambiente.Resposta("ServCrmSolicitacoes", "TrazServicoPorTipo", new { paramAtendimento = new { }, tipo = 10 });
            // Type 39 is unknown, so even with CodigoServicoCcOutros set, the answer is the
            // not-found name with code 0.
            var desconhecido = _ambiente.Resposta("ServCrmSolicitacoes", "TrazServicoPorTipo", new { paramAtendimento = new { CodigoServicoCcOutros = 9 }, tipo = 39 });

            Assert.Equal(44, (int)postes["CodigoServico"]);
            Assert.Equal("AFERIÇÃO DE MEDIDOR", semParametro["NomeServico"].ToString());
            Assert.Equal(0, (int)semParametro["CodigoServico"]);
            Assert.Equal("SERVIÇO NÃO ENCONTRADO", desconhecido["NomeServico"].ToString());
            Assert.Equal(0, (int)desconhecido["CodigoServico"]);
        }

        [Fact]
        public void FaleConoscoNaWebENoApp()
        {
            // All four web contacts use the same parent protocol, and their shared fields are
            // copied from one anonymous object.
            var (token, protocolo) = Entrar();
            var contato = new { CodigoAtendimentoPai = protocolo, NomeRequerente = "MARIA SOUZA", Email = "h7.maria@exemplo.com", Telefone = "4733337001" };
            _ambiente.Resposta("FaleConosco", "CriarDuvida", new { dto = new { contato.CodigoAtendimentoPai, contato.NomeRequerente, contato.Email, contato.Telefone, Duvida = "Como leio o medidor?" } }, token);
            _ambiente.Resposta("FaleConosco", "CriarElogio", new { dto = new { contato.CodigoAtendimentoPai, contato.NomeRequerente, contato.Email, contato.Telefone, Elogio = "Atendimento rapido" } }, token);
            _ambiente.Resposta("FaleConosco", "CriarReclamacao", new { dto = new { contato.CodigoAtendimentoPai, contato.NomeRequerente, contato.Email, contato.Telefone, Reclamacao = "Conta alta", CodigoUc = 7010 } }, token);
            _ambiente.Resposta("FaleConosco", "CriarSugestao", new { dto = new { contato.CodigoAtendimentoPai, contato.NomeRequerente, contato.Email, contato.Telefone, Sugestao = "Pix na fatura" } }, token);
            var (tokenApp, protocoloApp) = Entrar();
            // The app lookup is expected to return a different requester email for each unit.
            Assert.Equal(("h7.maria@exemplo.com", "h7.loja@exemplo.com"), (_ambiente.Resposta("FaleConoscoMobile", "BuscarDadosUcFaleConosco", new { codigoUc = 7010 }, tokenApp)["EmailRequerente"].ToString(), _ambiente.Resposta("FaleConoscoMobile", "BuscarDadosUcFaleConosco", new { codigoUc = 7011 }, tokenApp)["EmailRequerente"].ToString()));
            // The app complaint sends TipoReclamacao 3, and the later compliment under the same
            // token gets a child protocol.
            _ambiente.Resposta("FaleConoscoMobile", "CriarReclamacaoBff", new { dto = new { NomeRequerente = "MARIA SOUZA", Reclamacao = "Queda de energia", CodigoUc = 7011, TipoReclamacao = 3 } }, tokenApp);
            _ambiente.Resposta("FaleConoscoMobile", "CriarElogioBff", new { dto = new { NomeRequerente = "MARIA SOUZA", Elogio = "App bom" } }, tokenApp);

            // The first request takes the sign-in's protocol, each of the others one of its own under it.
            JToken Pedido(string tabela, int pai)
            {
                // Finds the Ids of every Atendimento row whose parent is pai, then the last row of
                // the table stored under any of those children. Each sign-in's parent is new, so
                // only this test's requests can match.
                var filhos = _ambiente.Tabela("Atendimento").Where(x => (int?)x["CodigoAtendimentoPai"] == pai).Select(x => (int?)x["Id"]).ToList();
                return _ambiente.Linha(tabela, x => filhos.Contains((int?)x["CodigoAtendimento"]));
            }
            // The question was the first contact, so its row sits directly under the sign-in's
            // protocol.
            Assert.Equal("Como leio o medidor?", _ambiente.Linha("CrmDuvidas", protocolo)["Observacao"].ToString());
            Assert.Equal(7001, (int)Pedido("CrmElogios", protocolo)["CodigoConsumidor"]);
            // The web complaint sent no type, yet its row is expected to hold 15.
            Assert.Equal("15", Pedido("CrmReclamacoes", protocolo)["Tipo"].ToString());
            Assert.Equal("70000000744", Pedido("CrmSugestoes", protocolo)["Inscricao"].ToString());
            Assert.Equal(3, (int)_ambiente.Linha("CrmReclamacoes", protocoloApp)["Tipo"]);
            // The app complaint keeps the type 3 it sent and is stored with Status 25.
            Assert.Equal(25, (int)_ambiente.Linha("CrmReclamacoes", protocoloApp)["Status"]);
            Assert.Equal("App bom", Pedido("CrmElogios", protocoloApp)["Observacao"].ToString());
        }

        [Fact]
        public void DuvidaSemEntrarAbreProtocoloProprioSemConsumidor()
        {
            // No token and no parent protocol are sent, so the request must open its own protocol.
            _ambiente.Resposta("FaleConosco", "CriarDuvida", new { dto = new { NomeRequerente = "VISITANTE H7", Email = "h7.visitante@exemplo.com", Duvida = "Qual o horario?" } });

            // The row is found by the visitor's email, and the last match is taken in case earlier
            // calls with the same email left rows.
            var linha = _ambiente.Tabela("CrmDuvidas").Last(x => x["Email"]?.ToString() == "h7.visitante@exemplo.com");
            // The null-conditional calls turn both a missing property and a JSON null into null.
            Assert.Null(linha["CodigoConsumidor"]?.Value<int?>());
            // The protocol that the request opened is expected to have web service type 18.
            Assert.Equal("18", _ambiente.Tabela("Atendimento").Single(x => (int)x["Id"] == (int)linha["CodigoAtendimento"])["TipoAtendWeb"].ToString());
        }

        [Fact]
        public void ConveniosDaContaListaCancelaEReativa()
        {
            // Lists unit 7010's agreements before anything changes; agreement 7205 belongs to unit
            // 7011, as the last assertion shows.
            var convenios = _ambiente.Resposta("ConveniosUc", "RecuperarConvenios", new { codigoUc = 7010 });
            _ambiente.Resposta("ConveniosUc", "CancelarConvenio", new { dto = new { CodigoConvenio = 7205 } });
            var cancelado = _ambiente.Tabela("ConveniosUc").Single(x => (int)x["Id"] == 7205);
            // Taken while 7205 is cancelled, so unit 7011's list must leave it out.
            var semOCancelado = _ambiente.Resposta("ConveniosUc", "RecuperarConvenios", new { codigoUc = 7011 });
            // Reactivation puts 7205 back, so later reads of these rows find it active again.
            _ambiente.Resposta("ConveniosUc", "ReativarConvenio", new { dto = new { CodigoConvenio = 7205 } });
            var reativado = _ambiente.Tabela("ConveniosUc").Single(x => (int)x["Id"] == 7205);

            Assert.Equal(new[] { 7201, 7202 }, convenios.Select(x => (int)x["CodigoConvenio"]));
            Assert.Equal("MARIA SOUZA", convenios[0]["ResponsavelSolicitacao"].ToString());
            Assert.Equal("JOAO SOUZA", convenios[1]["ResponsavelAutorizacao"].ToString());
            Assert.Equal("N", cancelado["Ativo"].ToString());
            // The cancellation date is compared with today at midnight, so a stored time of day
            // would not match.
            Assert.Equal(DateTime.Today, (DateTime)cancelado["DataCancelamento"]);
            Assert.Equal("Cancelado pela AV", cancelado["MotivoCancelamento"].ToString());
            Assert.Equal("S", reativado["Ativo"].ToString());
            // Reactivation is expected to reset the cancellation date to 1900-01-01 rather than
            // clear it.
            Assert.Equal(new DateTime(1900, 1, 1), (DateTime)reativado["DataCancelamento"]);
            Assert.Equal(new[] { 7206 }, semOCancelado.Select(x => (int)x["CodigoConvenio"]));
            Assert.Equal(new[] { 7205, 7206 }, _ambiente.Resposta("ConveniosUc", "RecuperarConvenios", new { codigoUc = 7011 }).Select(x => (int)x["CodigoConvenio"]));
        }

        [Fact]
        public void ConvenioEmRotaDeFaturamentoNaoCancela()
        {
            // Agreement 7206 is in the billing route, so cancelling it is refused with 400, and
            // Erro strips the quotes of the JSON string message.
            Assert.Contains("em rota para faturamento", _ambiente.Erro("ConveniosUc", "CancelarConvenio", new { dto = new { CodigoConvenio = 7206 } }));
            // The refusal must leave the row active.
            Assert.Equal("S", _ambiente.Tabela("ConveniosUc").Single(x => (int)x["Id"] == 7206)["Ativo"].ToString());
        }

        [Fact]
        public void AtualizaClasseEVencimentoDaConta()
        {
            var (_, protocolo) = Entrar();
            // One call changes both class and due day; each change opens its own protocol.
            var resposta = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosDaContaDeEnergia", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, CodigoClasse = 2, CodigoSubClasse = 21, CodigoDiaVencto = 15 } });

            Assert.Equal(21, (int)resposta["CodigoSubClasse"]);
            Assert.Equal(15, (int)resposta["CodigoDiaVencto"]);
            // The class change takes the sign-in's protocol itself, while the due-day change gets
            // a child under it.
            Assert.Equal(protocolo, (int)resposta["CodigoAtendimentoTrocaClasse"]);
            Assert.Equal(protocolo, _ambiente.ProtocoloPai((int)resposta["CodigoAtendimentoTrocaDiaVcto"]));
            Assert.Equal(10, (int)_ambiente.Linha("CrmTrocaClasse", protocolo)["CodigoSubClasseAnt"]);
            // No phone is sent, so the phone on the class-change row must come from the unit's
            // data.
            Assert.Equal("4733337001", _ambiente.Linha("CrmTrocaClasse", protocolo)["Fone"].ToString());
            Assert.Equal(5, (int)_ambiente.Linha("CrmTrocaDiaVcto", (int)resposta["CodigoAtendimentoTrocaDiaVcto"])["CodigoDiaVenctoAnt"]);
        }

        [Fact]
        public void AtualizaFoneEmailEFaturaPorEmailDaUc()
        {
            var (_, protocolo) = Entrar();
            // The current profile is read first so that the icon (current plus one) and the
            // nickname (made unique by the protocol) differ from the stored values on every run.
            var atual = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuarioUc", new { codigoUc = 7010 });
            var resposta = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosGeraisDaUc", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, Icone = (int)atual["Icone"] + 1, Apelido = "CASA " + protocolo, Fone = "(47) 3333-7300", FoneCelular = "(47) 99999-7300", Email = "h7.casa@exemplo.com", ReceberFaturaPorEmail = "S", FaturaPorEmailDto = new { Requerente = "MARIA SOUZA", Email = "h7.fatura@exemplo.com" } } });

            Assert.Equal(("CASA " + protocolo, (int)atual["Icone"] + 1), (resposta["Apelido"].ToString(), (int)resposta["Icone"]));
            // The phone sent with punctuation comes back as digits only.
            Assert.Equal("4733337300", resposta["Fone"].ToString());
            Assert.Equal("h7.casa@exemplo.com", resposta["Email"].ToString());
            Assert.Equal("S", resposta["ReceberFaturaPorEmail"].ToString());
            // Each changed item gets its own protocol in the answer, and the stored rows hold the
            // previous values from the unit.
            Assert.Equal("47999997001", _ambiente.Linha("CrmTrocaFone", (int)resposta["CodigoAtendimentoTrocaFone"])["FoneCelularAnt"].ToString());
            Assert.Equal("h7.maria@exemplo.com", _ambiente.Linha("CrmTrocaEmail", (int)resposta["CodigoAtendimentoTrocaEmail"])["EmailAnt"].ToString());
            // The bill-email row takes the email of FaturaPorEmailDto, not the unit's new Email.
            Assert.Equal("h7.fatura@exemplo.com", _ambiente.Linha("CrmEnvioEmail", (int)resposta["CodigoAtendimentoFaturaPorEmail"])["Email"].ToString());
        }

        [Fact]
        public void DeclaracaoDeQuitacaoPelosAnosAdimplentes()
        {
            var (token, _) = Entrar();
            var dados = _ambiente.Resposta("PerfilUsuario", "DadosDeclaracaoQuitacaoDebitos", new { codigoUc = 7010 });
            var declaracao = _ambiente.Resposta("PerfilUsuario", "DeclaracaoQuitacaoDebitos", new { dto = new { CodigoUc = 7010, Ano = 2023 } }, token);

            Assert.Equal("MARIA SOUZA", dados["Nome"].ToString());
            // Only the years without debt are listed, newest first.
            Assert.Equal(new[] { 2024, 2023, 2022 }, dados["ListaAno"].Select(x => (int)x));
            Assert.EndsWith(".pdf", declaracao["LinkPdf"].ToString());
            var ultimoAno = _ambiente.Resposta("PerfilUsuario", "DeclaracaoQuitacaoDebitos", new { dto = new { CodigoUc = 7010, Ano = 2024 } }, token);
            // The link is fetched with a plain HttpClient outside the test host, so it must be an
            // absolute URL that a real connection can reach, and the file must name the unit and
            // the year.
            Assert.Contains("UC 7010, ano 2024", new HttpClient().GetStringAsync(ultimoAno["LinkPdf"].ToString()).Result);
            // An unknown unit is refused with this exact message.
            Assert.Equal("Erro ao ler dados da UC 7999.", _ambiente.Erro("PerfilUsuario", "DadosDeclaracaoQuitacaoDebitos", new { codigoUc = 7999 }));
        }

        [Fact]
        public void DocumentosDoUsuarioEContratoAneel()
        {
            var (token, _) = Entrar();
            // The document list takes only the token, and titles are checked in the order
            // returned.
            var documentos = _ambiente.Resposta("PerfilUsuario", "ListarDocumentos", new { }, token);
            // Chamar is used instead of Resposta because the answer is raw file bytes, not JSON.
            var arquivo = _ambiente.Chamar("PerfilUsuario", "DownloadDocumento", new { codigoDoc = 7902 }, token);
            var contrato = _ambiente.Resposta("PerfilUsuario", "ImpressaoContratoAneel", new { dto = new { CodigoUc = 7010 } }, token);
            var perfil = _ambiente.Resposta("PerfilUsuario", "RecuperarPerfilUsuarioSemUc", new { email = "h7.maria@exemplo.com" });

            Assert.Equal(new[] { "CONTA DE LUZ", "DOCUMENTO DE IDENTIDADE" }, documentos.Select(x => x["Titulo"].ToString()));
            // A document is recognised as a PDF by its leading marker.
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(arquivo.Content.ReadAsByteArrayAsync().Result));
            Assert.EndsWith(".pdf", contrato["LinkPdf"].ToString());
            Assert.Equal("70000000744", perfil["Inscricao"].ToString());
            // A second user's sign-in email resolves to that user's own Inscricao.
            Assert.Equal("70000000825", _ambiente.Resposta("PerfilUsuario", "RecuperarPerfilUsuarioSemUc", new { email = "h7.joao+portal@exemplo.com" })["Inscricao"].ToString());
        }

        [Fact]
        public void DocumentoDeOutroUsuarioOuSemContratoERecusado()
        {
            var (token, _) = Entrar();

            // Document 7999 does not belong to the signed-in user, so the host refuses it with
            // this message.
            Assert.Equal("Usuário do documento informado não está logado.", _ambiente.Erro("PerfilUsuario", "DownloadDocumento", new { codigoDoc = 7999 }, token));
            // Unit 7011 has no contract waiting to be printed, so this call is refused.
            Assert.Equal("Nenhum contrato pendente de impressão encontrado.", _ambiente.Erro("PerfilUsuario", "ImpressaoContratoAneel", new { dto = new { CodigoUc = 7011 } }, token));
        }
    }
}
