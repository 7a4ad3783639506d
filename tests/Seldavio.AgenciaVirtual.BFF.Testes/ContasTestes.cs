/*
 * Covers the account lifecycle through the shared Ambiente: creating users, confirming e-mail,
 * signing in by password, social provider or chatbot, resetting the password, and changing account
 * data. Steps that need an e-mailed token read the last message body recorded for the address,
 * then pull out the link token or the boxed code with regular expressions, so they depend on that
 * markup. Each new account uses a random e-mail and tax number, which keeps tests apart in the
 * shared tables. A seeded account that holds units 10 and 11 covers the sign-in cases. Claims are
 * read from tokens without validating them.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J01–J07: sign up, sign in, reset and account data through the host, with the users and their
    /// e-mailed tokens kept by the back-office stand-in.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ContasTestes
    {
        private readonly Ambiente _ambiente;

        public ContasTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// Creates an account with a GUID-based e-mail and an 11-digit tax number. NextInt64
        /// excludes its upper bound, so the number falls between 10000000000 and 99999999998. The
        /// e-mail stays unverified until Verificar or the same steps run.
        /// </summary>
        private (string Email, string Inscricao, string Token) NovoUsuario()
        {
            var email = $"u{Guid.NewGuid():N}@exemplo.com";
            var inscricao = new Random().NextInt64(10000000000, 99999999999).ToString();
            var token = _ambiente.Resposta("Usuarios", "CriarUsuario", new { dto = new { Nome = "NOVO USUARIO", Email = email, TipoInscricao = 2, Inscricao = inscricao, DataNascimento = "1990-01-02", Senha = "Senha@1" } })["Token"].ToString();
            return (email, inscricao, token);
        }

        /// <summary>
        /// Body of the last e-mail that the host registered for that address with the messaging server.
        /// </summary>
        private string UltimoEmail(string email)
        {
            // Last throws if no message went to that address. Only the first recipient of each
            // message is compared.
            return _ambiente.Tabela("UseHelperMensageria").Last(x => x["Para"][0]["EmailDestinatario"].ToString() == email)["Corpo"].ToString();
        }

        /// <summary>
        /// Takes the text after '#' in the first single-quoted href whose link has one. It returns
        /// empty text when nothing matches.
        /// </summary>
        private static string TokenDoLink(string corpo) => Regex.Match(corpo, "href='[^#']*#([^']+)'").Groups[1].Value;

        /// <summary>
        /// Joins, in document order, every digit that sits alone in a table cell, which yields the
        /// reset code shown one digit per box.
        /// </summary>
        private static string CodigoDasCaixas(string corpo) => string.Concat(Regex.Matches(corpo, @"'>(\d)</td>").Select(x => x.Groups[1].Value));

        /// <summary>
        /// First throws if the token has no claim of that type.
        /// </summary>
        private static string Claim(string token, string tipo) => new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.First(x => x.Type == tipo).Value;

        /// <summary>
        /// Verification type 1 sends the link, and releasing sign-in with its token makes the
        /// account usable for password sign-in.
        /// </summary>
        private void Verificar(string email)
        {
            _ambiente.Resposta("Usuarios", "VerificacaoEmail", new { dto = new { Email = email, TipoVerificacao = 1 } });
            _ambiente.Resposta("Usuarios", "LiberarAutenticacao", new { dto = new { Token = TokenDoLink(UltimoEmail(email)) } });
        }

        [Fact]
        public void CadastroConfirmaEmailPeloLinkAntesDeEntrar()
        {
            var (email, _, _) = NovoUsuario();
            var entrar = new { dto = new { EmailInscricao = email, Senha = "Senha@1" } };
            // Sign-in is refused until the token from the link has been released.
            Assert.Equal("E-mail ainda não verificado.", _ambiente.Erro("Usuarios", "Autenticar", entrar));

            _ambiente.Resposta("Usuarios", "VerificacaoEmail", new { dto = new { Email = email, TipoVerificacao = 1 } });
            var token = TokenDoLink(UltimoEmail(email));
            _ambiente.Resposta("Usuarios", "ValidarTokenEmail", new { dto = new { Token = token, TipoVerificacao = 1 } });
            // The same token is rejected for verification type 2, so a token only works for the
            // purpose it was sent for.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "ValidarTokenEmail", new { dto = new { Token = token, TipoVerificacao = 2 } }).StatusCode);
            _ambiente.Resposta("Usuarios", "LiberarAutenticacao", new { dto = new { Token = token } });

            Assert.Equal(email, Claim(_ambiente.Resposta("Usuarios", "Autenticar", entrar)["Token"].ToString(), "email"));
            // Once the token has released sign-in, it cannot be used again.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "LiberarAutenticacao", new { dto = new { Token = token } }).StatusCode);
        }

        [Fact]
        public void CadastroRepetidoERecusado()
        {
            var (email, _, _) = NovoUsuario();
            var repetido = _ambiente.Chamar("Usuarios", "CriarUsuario", new { dto = new { Nome = "OUTRO", Email = email, TipoInscricao = 2, Inscricao = "55566677788", Senha = "x" } });

            // A second account with an existing e-mail is refused, even with a different tax
            // number.
            Assert.Equal(HttpStatusCode.BadRequest, repetido.StatusCode);
        }

        [Fact]
        public void EntraComEmailOuInscricaoNaWebENoApp()
        {
            var web = _ambiente.Resposta("Usuarios", "Autenticar", new { dto = new { EmailInscricao = "ana@exemplo.com", Senha = "Senha@123" } });
            var app = _ambiente.Resposta("Usuarios", "AutenticarApp", new { dto = new { EmailInscricao = "111.222.333-96", Senha = "Senha@123" } });

            // ListaUc holds the unit codes as JSON array text. Origem is 1 for a web sign-in and 2
            // for an app sign-in, and the app accepts a punctuated tax number.
            Assert.Equal("[10,11]", Claim(web["Token"].ToString(), "ListaUc"));
            Assert.Equal("1", Claim(web["Token"].ToString(), "Origem"));
            Assert.Equal("2", Claim(app["Token"].ToString(), "Origem"));
            // A wrong password returns a message, while for an unknown user only the 400 status is
            // checked.
            Assert.Equal("Usuário ou senha inválidos.", _ambiente.Erro("Usuarios", "Autenticar", new { dto = new { EmailInscricao = "ana@exemplo.com", Senha = "errada" } }));
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "Autenticar", new { dto = new { EmailInscricao = "ninguem@exemplo.com", Senha = "Senha@123" } }).StatusCode);
        }

        [Fact]
        public void EntraComContaGoogleOuFacebookDeUsuarioCadastrado()
        {
            var google = _ambiente.Resposta("Usuarios", "AutenticarSocial", new { dto = new { Provider = 0, AccessToken = "token-google-ana" } });
            var facebook = _ambiente.Resposta("Usuarios", "AutenticarSocial", new { dto = new { Provider = 1, AccessToken = "token-facebook-ana" } });

            Assert.Equal("ana@exemplo.com", Claim(google["Token"].ToString(), "email"));
            Assert.Equal("ana@exemplo.com", Claim(facebook["Token"].ToString(), "email"));
            // An access token that neither provider recognises is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "AutenticarSocial", new { dto = new { Provider = 0, AccessToken = "token-falso" } }).StatusCode);
        }

        [Fact]
        public void ChatBotEntraPelaUcEInscricaoDoTitular()
        {
            var token = _ambiente.Resposta("Usuarios", "AutenticarChatBot", new { dto = new { CodigoUc = 11, Inscricao = "111.222.333-96" } })["Token"].ToString();

            // The chatbot token lists only the unit used to sign in and carries the holder's
            // consumer code and a non-zero protocol.
            Assert.Equal("[11]", Claim(token, "ListaUc"));
            Assert.Equal("1", Claim(token, "CodigoConsumidor"));
            Assert.NotEqual("0", Claim(token, "ProtocoloChatBot"));
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "AutenticarChatBot", new { dto = new { CodigoUc = 11, Inscricao = "99999999999" } }).StatusCode);
        }

        [Fact]
        public void RedefineSenhaComOCodigoEnviadoPorEmail()
        {
            var (email, _, _) = NovoUsuario();
            Verificar(email);
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "ValidarUsuarioLogadoPorEmail", new { email = "ninguem@exemplo.com" }).StatusCode);

            _ambiente.Resposta("Usuarios", "ValidarUsuarioLogadoPorEmail", new { email });
            var codigo = CodigoDasCaixas(UltimoEmail(email));
            Assert.Equal(6, codigo.Length);
            // The wrong code always differs from the real one: if the real code is 000000, it uses
            // 111111 instead.
            var errado = codigo == "000000" ? "111111" : "000000";
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "ValidarCodigoRedefinicaoSenha", new { dto = new { Codigo = errado, Email = email } }).StatusCode);

            // A valid code returns a reset token, which RedefinirSenha then needs.
            var token = _ambiente.Resposta("Usuarios", "ValidarCodigoRedefinicaoSenha", new { dto = new { Codigo = codigo, Email = email } }).ToString();
            _ambiente.Resposta("Usuarios", "RedefinirSenha", new { dto = new { NovaSenha = "Nova@2", Token = token } });

            Assert.Equal(HttpStatusCode.OK, _ambiente.Chamar("Usuarios", "Autenticar", new { dto = new { EmailInscricao = email, Senha = "Nova@2" } }).StatusCode);
            // The reset token works once; a second reset with it fails.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("Usuarios", "RedefinirSenha", new { dto = new { NovaSenha = "Outra@3", Token = token } }).StatusCode);
        }

        [Fact]
        public void DadosDaContaETrocaDeEmailConfirmada()
        {
            var (email, inscricao, token) = NovoUsuario();
            // nameid is the claim that RecuperarUsuario takes as the user id.
            var id = Claim(token, "nameid");

            Assert.Equal(inscricao, _ambiente.Resposta("Usuarios", "BuscarInscricaoUsuario", null, token).ToString());
            Assert.True((bool)_ambiente.Resposta("Usuarios", "ExisteConsumidorPorInscricao", new { inscricao = "111.222.333-96" }));
            Assert.False((bool)_ambiente.Resposta("Usuarios", "ExisteConsumidorPorInscricao", new { inscricao }));

            // A data-change request with verification type 3 e-mails the current address. The
            // token from that e-mail then authorises AlterarEmail.
            _ambiente.Resposta("Usuarios", "AlteracaoCadastral", new { dto = new { TipoVerificacao = 3 } }, token);
            var novoEmail = "troca." + email;
            _ambiente.Resposta("Usuarios", "AlterarEmail", new { dto = new { NovoEmail = novoEmail, Token = TokenDoLink(UltimoEmail(email)) } });

            var usuario = _ambiente.Resposta("Usuarios", "RecuperarUsuario", new { id });
            Assert.Equal(novoEmail, usuario["Email"].ToString());
            // The e-mail changes while the tax number stays the same.
            Assert.Equal(inscricao, usuario["Inscricao"].ToString());
        }

        [Fact]
        public void AceiteDaPoliticaDePrivacidade()
        {
            var (email, inscricao, _) = NovoUsuario();

            Assert.Equal("N", _ambiente.Resposta("Usuarios", "RecuperarAceitePoliticaPrivacidade", new { emailInscricao = email }).ToString());
            // Acceptance is recorded by tax number and read back by e-mail, so both identify the
            // same account.
            _ambiente.Resposta("Usuarios", "AceitarPoliticaPrivacidade", new { dto = new { EmailInscricao = inscricao } });
            Assert.Equal("S", _ambiente.Resposta("Usuarios", "RecuperarAceitePoliticaPrivacidade", new { emailInscricao = email }).ToString());
            Assert.EndsWith("politica-de-privacidade", _ambiente.Resposta("PoliticaPrivacidade", "RecuperarUrlPoliticaPrivacidade", null).ToString());
        }
    }
}
