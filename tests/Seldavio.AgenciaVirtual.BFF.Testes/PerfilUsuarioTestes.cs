using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J63–J65: the profile of a unit (account and general data updates, debt clearance statement,
    /// documents and the regulator's contract) for consumer 7001 of atendimentos.json.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class PerfilUsuarioTestes
    {
        private readonly Ambiente _ambiente;

        public PerfilUsuarioTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        private (string Token, int Protocolo) Entrar() => _ambiente.Entrar("h7.maria@exemplo.com");

        private JToken Linha(string tabela, int codigoAtendimento) => _ambiente.Tabela(tabela).Last(x => (int?)x["CodigoAtendimento"] == codigoAtendimento);


        [Fact]
        public void AtualizaClasseEVencimentoDaConta()
        {
            var (_, protocolo) = Entrar();
            var resposta = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosDaContaDeEnergia", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, CodigoClasse = 2, CodigoSubClasse = 21, CodigoDiaVencto = 15 } });

            Assert.Equal(21, (int)resposta["CodigoSubClasse"]);
            Assert.Equal(15, (int)resposta["CodigoDiaVencto"]);
            Assert.Equal(protocolo, (int)resposta["CodigoAtendimentoTrocaDiaVcto"]);
            Assert.Equal(10, (int)Linha("CrmTrocaClasse", protocolo)["CodigoSubClasseAnt"]);
            Assert.Equal("4733337001", Linha("CrmTrocaClasse", protocolo)["Fone"].ToString());
            Assert.Equal(5, (int)Linha("CrmTrocaDiaVcto", protocolo)["CodigoDiaVenctoAnt"]);
        }

        [Fact]
        public void AtualizaFoneEmailEFaturaPorEmailDaUc()
        {
            var (_, protocolo) = Entrar();
            var atual = _ambiente.Resposta("Consumidor", "BuscarPerfilUsuarioUc", new { codigoUc = 7010 });
            var resposta = _ambiente.Resposta("PerfilUsuario", "AtualizarDadosGeraisDaUc", new { dto = new { CodigoAtendimentoPai = protocolo, CodigoUc = 7010, Icone = (int)atual["Icone"], Apelido = atual["Apelido"].ToString(), Fone = "(47) 3333-7300", FoneCelular = "(47) 99999-7300", Email = "h7.casa@exemplo.com", ReceberFaturaPorEmail = "S", FaturaPorEmailDto = new { Requerente = "MARIA SOUZA", Email = "h7.fatura@exemplo.com" } } });

            Assert.Equal("4733337300", resposta["Fone"].ToString());
            Assert.Equal("h7.casa@exemplo.com", resposta["Email"].ToString());
            Assert.Equal("S", resposta["ReceberFaturaPorEmail"].ToString());
            Assert.Equal("47999997001", Linha("CrmTrocaFone", protocolo)["FoneCelularAnt"].ToString());
            Assert.Equal("h7.maria@exemplo.com", Linha("CrmTrocaEmail", protocolo)["EmailAnt"].ToString());
            Assert.Equal("h7.fatura@exemplo.com", Linha("CrmEnvioEmail", protocolo)["Email"].ToString());
        }

        [Fact]
        public void DeclaracaoDeQuitacaoPelosAnosAdimplentes()
        {
            var (token, _) = Entrar();
            var dados = _ambiente.Resposta("PerfilUsuario", "DadosDeclaracaoQuitacaoDebitos", new { codigoUc = 7010 });
            var declaracao = _ambiente.Resposta("PerfilUsuario", "DeclaracaoQuitacaoDebitos", new { dto = new { CodigoUc = 7010, Ano = 2023 } }, token);

            Assert.Equal("MARIA SOUZA", dados["Nome"].ToString());
            Assert.Equal(new[] { 2024, 2023, 2022 }, dados["ListaAno"].Select(x => (int)x));
            Assert.EndsWith(".pdf", declaracao["LinkPdf"].ToString());
            Assert.Equal("Erro ao ler dados da UC 7999.", _ambiente.Erro("PerfilUsuario", "DadosDeclaracaoQuitacaoDebitos", new { codigoUc = 7999 }));
        }

        [Fact]
        public void DocumentosDoUsuarioEContratoAneel()
        {
            var (token, _) = Entrar();
            var documentos = _ambiente.Resposta("PerfilUsuario", "ListarDocumentos", new { }, token);
            var arquivo = _ambiente.Chamar("PerfilUsuario", "DownloadDocumento", new { codigoDoc = 7902 }, token);
            var contrato = _ambiente.Resposta("PerfilUsuario", "ImpressaoContratoAneel", new { dto = new { CodigoUc = 7010 } }, token);
            var perfil = _ambiente.Resposta("PerfilUsuario", "RecuperarPerfilUsuarioSemUc", new { email = "h7.maria@exemplo.com" });

            Assert.Equal(new[] { "CONTA DE LUZ", "DOCUMENTO DE IDENTIDADE" }, documentos.Select(x => x["Titulo"].ToString()));
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(arquivo.Content.ReadAsByteArrayAsync().Result));
            Assert.EndsWith(".pdf", contrato["LinkPdf"].ToString());
            Assert.Equal("70000000744", perfil["Inscricao"].ToString());
        }

        [Fact]
        public void DocumentoDeOutroUsuarioOuSemContratoERecusado()
        {
            var (token, _) = Entrar();

            Assert.Equal("Usuário do documento informado não está logado.", _ambiente.Erro("PerfilUsuario", "DownloadDocumento", new { codigoDoc = 7999 }, token));
            Assert.Equal("Nenhum contrato pendente de impressão encontrado.", _ambiente.Erro("PerfilUsuario", "ImpressaoContratoAneel", new { dto = new { CodigoUc = 7011 } }, token));
        }
    }
}
