/*
 * Drives the service-request actions as one signed-in consumer and checks both the JSON replies
 * and the stored rows behind them. Each test starts with Entrar, which yields a bearer token and a
 * protocol number. The token authorizes later calls, and the protocol goes out as
 * CodigoAtendimentoPai and comes back as the CodigoAtendimento of most web saves. The fixture is
 * shared through the xUnit collection, so rows from other tests stay visible. Rows are therefore
 * picked out by protocol, Tipo, unit or a unique description, never by position. The last test
 * pins the exact error texts for an unknown unit and an empty equipment list.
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
    /// J47–J52: requested services, other services, electrical damage, meter check, self reading and
    /// street lighting, as the signed-in consumer BRUNO COSTA (units 6001–6003) asks for them.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ServicosTestes
    {
        /// <summary>
        /// One Ambiente instance is shared by every class in this xUnit collection, so stored rows
        /// persist across tests and across classes.
        /// </summary>
        private readonly Ambiente _ambiente;

        public ServicosTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// The Protocolo element is the parent protocol: saves send it as CodigoAtendimentoPai and
        /// are expected to return it.
        /// </summary>
        private (string Token, int Protocolo) Entrar() => _ambiente.Entrar("h6.bruno@exemplo.com");


        [Fact]
        public void ServicosSolicitadosFilhosEHistorico()
        {
            // Only the token is used because this test reads listings and saves nothing.
            var (token, _) = Entrar();

            // The home listing takes no paging and yields 6501–6504. The paged call below yields
            // only 6501–6503, so the two actions select differently.
            var home = _ambiente.Resposta("Servicos", "RecuperarServicosSolicitadosHome", null, token);
            var lista = _ambiente.Resposta("Servicos", "RecuperarServicosSolicitados", new { dto = new { Pagina = 1, LimitePagina = 10 } }, token)["ListaRetServicosDto"];
            // The app variant narrows to unit 6001 and Status "A". Of the paged codes only 6501
            // and 6503 are expected, so 6502 is filtered out by unit or status.
            var app = _ambiente.Resposta("Servicos", "RecuperarServicosSolicitadosApp", new { dto = new { CodigoUc = 6001, Status = "A", Pagina = 1, LimitePagina = 5 } }, token)["ListaRetServicosDto"];
            // Children of attendance 6500 are fetched without a token.
            var filhos = _ambiente.Resposta("Servicos", "RecuperarAtendimentosFilho", new { atendimentoPai = 6500 })["ListaRetServicosDto"];
            // With qtdServicos 2, exactly two history entries are expected, in the order asserted
            // below.
            var historico = _ambiente.Resposta("HistoricoSolicitacoes", "RecuperarHistoricoSolicitacoes", new { qtdServicos = 2, codigoUc = 6001, codigoConsumidor = (int?)null });

            Assert.Equal(new[] { 6501, 6502, 6503, 6504 }, home.Select(x => (int)x["CodigoAtendimento"]));
            Assert.Equal(new[] { 6501, 6502, 6503 }, lista.Select(x => (int)x["CodigoAtendimento"]));
            // NomeTipo values line up positionally with the attendance codes above, so lista[1] is
            // attendance 6502.
            Assert.Equal(new[] { "LIGAÇÃO", "CADASTRO", "MEDIÇÃO" }, lista.Select(x => x["NomeTipo"].ToString()));
            Assert.Equal("Atualização dos dados do titular", lista[1]["Observacao"].ToString());
            Assert.Equal(new[] { 6501, 6503 }, app.Select(x => (int)x["CodigoAtendimento"]));
            Assert.Equal(new[] { "LIGAÇÃO NOVA", "ATUALIZAÇÃO CADASTRAL" }, filhos.Select(x => x["NomeServico"].ToString()));
            Assert.Equal(new[] { "EM EXECUÇÃO", "CONCLUÍDA" }, historico.Select(x => x["NomeSituacao"].ToString()));
            Assert.Equal(new DateTime(2024, 3, 15, 14, 0, 0), (DateTime)historico[1]["DataSol"]);
        }

        [Fact]
        public void OutrosServicosECopiaDaGravacao()
        {
            // Both values are needed: the protocol is the parent of both requests saved below.
            var (token, protocolo) = Entrar();
            // Requerente and Endereco from this prefill are reused in the request, so the stored
            // row matches the unit's own data.
            var dados = _ambiente.Resposta("Servicos", "DadosSolicitarOutrosServicos", new { codigoUc = 6001 }, token);
            Assert.Equal("RUA DAS PALMEIRAS, 300", dados["Endereco"].ToString());
            Assert.Equal(6010, (int)dados["CodigoMunicipio"]);

            // The same object feeds both actions. DataHoraLigacao matters only to the recording
            // copy, which appends it to Descricao.
            var pedido = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6001, Requerente = dados["Requerente"].ToString(), CodigoMunicipio = 6010, CodigoBairro = 6020, Endereco = dados["Endereco"].ToString(), Email = "h6.bruno@exemplo.com", Descricao = "Troca do padrão de entrada", DataHoraLigacao = new DateTime(2024, 5, 2, 15, 30, 0) };
            // Other services reuse the parent protocol as their CodigoAtendimento.
            Assert.Equal(protocolo, (int)_ambiente.Resposta("Servicos", "SolicitarOutrosServicos", new { dto = pedido }, token)["CodigoAtendimento"]);
            // The recording copy opens its own attendance instead, and ProtocoloPai must lead back
            // to the login protocol.
            var protocoloCopia = (int)_ambiente.Resposta("Servicos", "SolicitarCopiaGravacaoTelefonica", new { dto = pedido }, token)["CodigoAtendimento"];
            Assert.Equal(protocolo, _ambiente.ProtocoloPai(protocoloCopia));

            // Tipo 32 and Tipo 33 tell the two rows apart in CrmSolicitacoes. The int? cast lets
            // rows with a null CodigoAtendimento be compared without throwing.
            var outros = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocolo && (int)x["Tipo"] == 32);
            var copia = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocoloCopia && (int)x["Tipo"] == 33);
            Assert.Equal("OUTROS", outros["NomeServico"].ToString());
            // The request carries no inscription, so Inscricao is filled from the unit.
            Assert.Equal("60001112201", outros["Inscricao"].ToString());
            // Celular was not sent, and a single space is stored in its place.
            Assert.Equal(" ", outros["Celular"].ToString());
            Assert.Equal("Solicitação de Cópia da Gravação", copia["NomeServico"].ToString());
            // The interpolated date uses the test's current culture, so this check holds only
            // while the host formats the call time the same way.
            Assert.Equal($"Troca do padrão de entrada - Data e hora da ligação: {pedido.DataHoraLigacao}", copia["Descricao"].ToString());
        }

        [Fact]
        public void DanosEletricosComDoisEquipamentos()
        {
            var (token, protocolo) = Entrar();
            Assert.Equal("BRUNO COSTA", _ambiente.Resposta("Servicos", "DadosSalvarDanosEletricos", new { codigoUc = 6001 }, token)["Nome"].ToString());

            var equipamentos = new[]
            {
                new { TipoEquipamento = "TELEVISOR", Qtde = 1, AcondicionamentoPerecivel = "N", Ano = 2020, Modelo = "TV-50", Marca = "VISTA", NumeroSerie = "TV6001", ProblemaApresentado = "Não liga" },
                new { TipoEquipamento = "GELADEIRA", Qtde = 1, AcondicionamentoPerecivel = "S", Ano = 2018, Modelo = "FR-300", Marca = "FRIO", NumeroSerie = "GL6001", ProblemaApresentado = "Compressor queimado" }
            };
            // At least one equipment item is required; the last test shows an empty list is
            // refused.
            var resposta = _ambiente.Resposta("Servicos", "SalvarDanosEletricos", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6001, Nome = "BRUNO COSTA", DataOcorrencia = new DateTime(2024, 6, 1, 22, 0, 0), Fone = "47999996001", Descricao = "Queda de raio na rede", ListaDanosEletricosEquiptoDto = equipamentos } }, token);
            Assert.Equal(protocolo, (int)resposta["CodigoAtendimento"]);

            // This is the claim's header row, found by protocol.
            var dano = _ambiente.Linha("CrmDanosEletricos", x => (int?)x["CodigoAtendimento"] == protocolo);
            Assert.Equal("60001112201", dano["Inscricao"].ToString());
            Assert.Equal(45, (int)dano["Status"]);
            // Equipment rows carry the header's Id, so they are filtered by it and sorted by
            // CodigoEquipamento before the comparison.
            var itens = _ambiente.Tabela("CrmDanosEletricosEquiptos").Where(x => (int)x["Id"] == (int)dano["Id"]).OrderBy(x => (int)x["CodigoEquipamento"]);
            // Each string is "code description flag". The first item gives "1 TELEVISOR N" from
            // its position in the list, its TipoEquipamento and its AcondicionamentoPerecivel,
            // which lands in AcondiMedico.
            Assert.Equal(new[] { "1 TELEVISOR N", "2 GELADEIRA S" }, itens.Select(x => $"{x["CodigoEquipamento"]} {x["Descricao"]} {x["AcondiMedico"]}"));

            // Items are removed before the header. The item removal takes a bare id, while the
            // header removal takes an object carrying Id.
            _ambiente.Resposta("CrmDanosEletricosEquiptos", "RemoverCrmDanosEletricosEquiptosPorId", new { id = (int)dano["Id"] });
            _ambiente.Resposta("CrmDanosEletricos", "RemoverCrmDanosEletricos", new { crmDanosEletricos = new { Id = (int)dano["Id"] } });
            // Both tables must end with no row for that Id.
            Assert.DoesNotContain(_ambiente.Tabela("CrmDanosEletricosEquiptos"), x => (int)x["Id"] == (int)dano["Id"]);
            Assert.DoesNotContain(_ambiente.Tabela("CrmDanosEletricos"), x => (int)x["Id"] == (int)dano["Id"]);
        }

        [Fact]
        public void AfericaoDeMedidor()
        {
            var (token, protocolo) = Entrar();
            var dados = _ambiente.Resposta("Servicos", "DadosSalvarAfericaoDeMedidor", new { codigoUc = 6001 }, token);
            Assert.Equal(new[] { "JOINVILLE", "CENTRO", "RUA DAS PALMEIRAS, 300" }, new[] { dados["Municipio"], dados["Bairro"], dados["Endereco"] }.Select(x => x.ToString()));

            // Leitura is sent too, yet the expected Descricao below lists only the peak, off-peak,
            // irrigation and injected readings. The last test shows unit 6002 getting only
            // Leitura, so the choice does not rest only on which fields are present.
            var pedido = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6001, Requerente = "BRUNO COSTA", Email = "h6.bruno@exemplo.com", FoneCelular = "47999996001", Descricao = "Medidor girando rápido", LeituraNaPonta = 512.5m, LeituraForaPonta = 730m, LeituraReservado = 40m, LeituraInjetadaNaPonta = 12m, Leitura = 999m };
            Assert.Equal(protocolo, (int)_ambiente.Resposta("Servicos", "SalvarAfericaoDeMedidor", new { dto = pedido }, token)["CodigoAtendimento"]);

            // Tipo 10 marks the meter-check row under this protocol.
            var solicitacao = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocolo && (int)x["Tipo"] == 10);
            // Each reading uses the pattern ###,###,##0.000 in the current culture, which gives
            // three decimals and group separators; 512.5 shows as 512.500 in a culture with a dot
            // separator.
            Assert.Equal($"Medidor girando rápido. Leitura na ponta: {512.5m:###,###,##0.000} Leitura fora ponta: {730m:###,###,##0.000} Leitura irrig.: {40m:###,###,##0.000} Leitura injetada na ponta: {12m:###,###,##0.000}.", solicitacao["Descricao"].ToString());
            Assert.Equal("AFERIÇÃO DE MEDIDOR", solicitacao["NomeServico"].ToString());
            // The request has no district, so CodigoBairro comes from the unit.
            Assert.Equal(6020, (int)solicitacao["CodigoBairro"]);
        }

        [Fact]
        public void AutoLeituraComFotoNaWebENoApp()
        {
            var (token, protocolo) = Entrar();
            // The prefill returns tariff and phase text; unit 6001 is three-phase here, while 6002
            // and 6003 differ in the last test.
            var dados = _ambiente.Resposta("Servicos", "DadosSalvarAutoLeitura", new { codigoUc = 6001 }, token);
            Assert.Equal("B1 - RESIDENCIAL", dados["Tarifa"].ToString());
            Assert.Equal("Trifásico", dados["Fase"].ToString());

            // The web self reading carries a photo, so it is posted as multipart form data. Every
            // field name has the dto. prefix, and the reading is for unit 6002, not 6001.
            var formulario = new MultipartFormDataContent
            {
                { new StringContent(protocolo.ToString()), "dto.CodigoAtendimentoPai" },
                { new StringContent("6002"), "dto.CodigoUc" },
                { new StringContent("4321.5"), "dto.LeituraKwh" },
                { new StringContent("120"), "dto.LeituraGeracao" },
                { new StringContent("99"), "dto.LeituraGeracaoNaPonta" },
                { new StringContent("2024-06-10"), "dto.DataLeitura" },
                { new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 }), "dto.FotoLeituraKwh", "leitura-6002.jpg" }
            };
            // The request is built by hand so the multipart body and the bearer header travel
            // together.
            var requisicao = new HttpRequestMessage(HttpMethod.Post, "api/Servicos/SalvarAutoLeitura") { Content = formulario };
            requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // .Result blocks on the async send because the test method is synchronous.
            var resposta = _ambiente.CreateClient().SendAsync(requisicao).Result;
            Assert.Equal(protocolo, (int)JToken.Parse(resposta.Content.ReadAsStringAsync().Result)["CodigoAtendimento"]);

            // The filter includes unit 6002 because the mobile save below adds a row for unit 6001
            // under the same protocol.
            var leitura = _ambiente.Linha("CrmUcAutoleitura", x => (int?)x["CodigoAtendimento"] == protocolo && (long)x["CodigoUc"] == 6002);
            Assert.Equal(4321.5m, (decimal)leitura["LeituraKwh"]);
            // LeituraGeracao is stored under the column LeituraGeracaoC1.
            Assert.Equal(120m, (decimal)leitura["LeituraGeracaoC1"]);
            // The form sends no phone, so Fone is filled from the unit's registration.
            Assert.Equal("4733336002", leitura["Fone"].ToString());
            // The photo row is matched by file name and protocol; the ?. operator skips rows whose
            // NomeArquivo is null.
            var foto = _ambiente.Linha("InserirDocsServicos", x => x["NomeArquivo"]?.ToString() == "leitura-6002.jpg" && (int)x["CodigoAtendimento"] == protocolo);
            // CodigoConsumidor is not in the form, so the host fills it in.
            Assert.Equal(6000, (int)foto["CodigoConsumidor"]);
            Assert.Equal("/9j/4A==", foto["Foto"].ToString());

            // The mobile save returns a bare boolean and sends no protocol. The row checked next
            // still sits under the login protocol, so the protocol is taken from the token.
            Assert.True((bool)_ambiente.Resposta("UcMobile", "SalvarAutoLeituraMobile", new { dto = new { Fone = "47999996001", DataHora = DateTime.Now, LeituraKwh = 4400, AnoMes = new DateTime(2024, 6, 1), CodigoUc = 6001 } }, token));
            // Status 1 isolates the mobile row. The integer 4400 is read back as a decimal.
            Assert.Equal(4400m, (decimal)_ambiente.Linha("CrmUcAutoleitura", x => (int?)x["CodigoAtendimento"] == protocolo && (long)x["CodigoUc"] == 6001 && (int)x["Status"] == 1)["LeituraKwh"]);
        }

        [Fact]
        public void IluminacaoPublicaComESemServicoGerado()
        {
            var (token, protocolo) = Entrar();
            // The message title follows the unit's municipality: unit 6002 gets a different city's
            // title.
            var dados = _ambiente.Resposta("Servicos", "DadosSalvarIluminacaoPublica", new { codigoUc = 6001 }, token);
            Assert.Equal("Iluminação pública em Joinville", dados["TituloMensagem"].ToString());
            Assert.Equal("CENTRO", dados["NomeBairro"].ToString());
            Assert.Equal("Iluminação pública em Araquari", _ambiente.Resposta("Servicos", "DadosSalvarIluminacaoPublica", new { codigoUc = 6002 }, token)["TituloMensagem"].ToString());

            // Fone is sent formatted; the check further down expects it stored as digits only.
            var pedido = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6001, Requerente = "BRUNO COSTA", Email = "h6.bruno@exemplo.com", Fone = "(47) 3333-6001", CodigoMunicipio = 6010, CodigoBairro = 6020, Cep = "89201100", Endereco = "RUA DAS PALMEIRAS, 300", Descricao = "Lâmpada apagada no poste 6001" };
            Assert.Equal(protocolo, (int)_ambiente.Resposta("Servicos", "SalvarIluminacaoPublica", new { dto = pedido }, token)["CodigoAtendimento"]);
            // The mobile request has no unit, CEP or protocol, yet the row it stores is expected
            // under the login protocol.
            Assert.True((bool)_ambiente.Resposta("UcMobile", "SalvarIluminacaoPublicaMobile", new { dto = new { Requerente = "BRUNO COSTA", CodigoRegiao = 6011, CodigoBairro = 6021, Endereco = "AVENIDA GETULIO VARGAS, 77", Descricao = "Poste 6002 sem luz" } }, token));

            // The web Descricao gets the prefix "CEP: <cep>. ". Matching the full text separates
            // this row from other lighting rows under the same protocol.
            var web = _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocolo && x["Descricao"].ToString() == "CEP: 89201100. Lâmpada apagada no poste 6001");
            Assert.Equal(60, (int)web["Status"]);
            Assert.Equal("REPARO NA ILUMINAÇÃO PÚBLICA", web["NomeServico"].ToString());
            // The InsereSolicitacaoCrmSolicitacoes row with the same description holds Fone with
            // punctuation stripped: "(47) 3333-6001" becomes 4733336001.
            Assert.Equal("4733336001", _ambiente.Linha("InsereSolicitacaoCrmSolicitacoes", x => x["Descricao"]?.ToString() == web["Descricao"].ToString())["Fone"].ToString());

            // With no CEP sent, the prefix reads "CEP: 0.".
            var app = _ambiente.Linha("CrmSolicitacoes", x => x["Descricao"]?.ToString() == "CEP: 0. Poste 6002 sem luz");
            // CodigoRegiao is kept as sent. The row's own attendance hangs under the login
            // protocol.
            Assert.Equal((6011, protocolo), ((int)app["CodigoRegiao"], _ambiente.ProtocoloPai((int)app["CodigoAtendimento"])));
            // Only the web request reaches InsereSolicitacaoCrmSolicitacoes; the mobile one must
            // not appear there.
            Assert.DoesNotContain(_ambiente.Tabela("InsereSolicitacaoCrmSolicitacoes"), x => x["Descricao"]?.ToString() == "CEP: 0. Poste 6002 sem luz");
        }

        [Fact]
        public void ConferenciasDosServicos()
        {
            var (token, protocolo) = Entrar();

            // Phase text differs per unit: unit 6003 is two-phase and unit 6002 is single-phase.
            Assert.Equal("Bifásico", _ambiente.Resposta("Servicos", "DadosSalvarAutoLeitura", new { codigoUc = 6003 }, token)["Fase"].ToString());
            Assert.Equal("Monofásico", _ambiente.Resposta("Servicos", "DadosSalvarAutoLeitura", new { codigoUc = 6002 }, token)["Fase"].ToString());

            // Unit 6002 gets a general Leitura plus reserved, injected and peak values, but no
            // off-peak reading.
            _ambiente.Resposta("Servicos", "SalvarAfericaoDeMedidor", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6002, Descricao = "Conta alta.", Leitura = 321m, LeituraReservado = 50m, LeituraInjetada = 10m, LeituraNaPonta = 7m } }, token);
            // Only Leitura survives in the description; for example, 321 becomes "Conta alta.
            // Leitura: 321.000." with a dot separator. The long? cast tolerates rows with a null
            // CodigoUc.
            Assert.Equal($"Conta alta. Leitura: {321m:###,###,##0.000}.", _ambiente.Linha("CrmSolicitacoes", x => (int?)x["CodigoAtendimento"] == protocolo && (long?)x["CodigoUc"] == 6002)["Descricao"].ToString());

            // An unknown unit produces the read error. The save actions below wrap that same text
            // in their own prefixes.
            Assert.Equal("Erro ao ler dados da UC 6999.", _ambiente.Erro("Servicos", "DadosSolicitarOutrosServicos", new { codigoUc = 6999 }, token));
            // The empty equipment array is refused before anything is saved.
            Assert.Equal("Informe os equipamentos danificados.", _ambiente.Erro("Servicos", "SalvarDanosEletricos", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6001, ListaDanosEletricosEquiptoDto = new object[0] } }, token));
            Assert.Equal("Erro ao salvar Aferição de medidor. Erro ao ler dados da UC 6999.", _ambiente.Erro("Servicos", "SalvarAfericaoDeMedidor", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 6999, Descricao = "x" } }, token));
            // The mobile lighting save nests two prefixes around the same read error.
            Assert.Equal("Erro ao salvar iluminação publica - Erro ao salvar Reparo de iluminação pública. Erro ao ler dados da UC 6999.", _ambiente.Erro("UcMobile", "SalvarIluminacaoPublicaMobile", new { dto = new { CodigoUc = 6999, CodigoRegiao = 6010, Descricao = "x" } }, token));
        }
    }
}
