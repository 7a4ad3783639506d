/*
 * Handles the portal's user accounts and is reached through the generic POST route. Every user
 * lookup and save goes through Listar and Salvar to the agency back office; unit and consumer
 * checks go to E2 Comercial. Sign-ins end in GerarToken, which lists the consumer's units, opens a
 * login protocol and signs a session token. E-mailed tokens follow one cycle: EnviarToken stores a
 * token and mails it, and ValidarToken checks its kind, its stored record and its age. The methods
 * that act on a token then call InutilizarToken, always after their own save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Aplicacao.Infra;
using Dominio.Infra;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Usuarios;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Portal accounts: sign up, sign in (password, app, social and chatbot), e-mail checks and
    /// password reset. Users and the tokens sent to them by e-mail are records of the E2 Agência
    /// Virtual API; a token is "{user id}:{EnumValidacaoToken}:{secret}" and lasts one day.
    /// </summary>
    public class AplicUsuarios : IAplicUsuarios
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicEmpresa _aplicEmpresa;
        private readonly HelperMensageria _helperMensageria;

        public AplicUsuarios(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo, IAplicEmpresa aplicEmpresa, HelperMensageria helperMensageria)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
            _aplicEmpresa = aplicEmpresa;
            _helperMensageria = helperMensageria;
        }

        public TokenDTO CriarUsuario(InserirUsuarioDTO dto)
        {
            // Only digits are kept, so "123.456.789-00" is both checked and stored as
            // "12345678900", the same form that sign-in by tax number searches for.
            var inscricao = dto.Inscricao.TiraNaoNumerico();
            // The e-mail is compared exactly as sent, with no trimming or change of case.
            if (BuscarUsuario("Email", dto.Email) != null || BuscarUsuario("Inscricao", inscricao) != null)
                throw new Exception("Já existe um usuário cadastrado com este e-mail ou inscrição.");

            var usuario = new Usuario
            {
                Id = Guid.NewGuid(),
                Nome = dto.Nome,
                Email = dto.Email,
                TipoInscricao = dto.TipoInscricao,
                Inscricao = inscricao,
                DataNascimento = dto.DataNascimento,
                Senha = GerarHashSenha(dto.Senha),
                EmailVerificado = "N",
                AceitePoliticaPrivacidade = "N"
            };
            Salvar("Usuarios", usuario);

            return GerarToken(usuario, EnumOrigemAtendimentoAgencia.AgenciaG2);
        }

        public RetUsuarioDTO RecuperarUsuario(Guid id)
        {
            var usuario = BuscarUsuario("Id", id) ?? throw new Exception("Usuário não encontrado.");
            return new RetUsuarioDTO
            {
                Nome = usuario.Nome,
                Email = usuario.Email,
                TipoInscricao = usuario.TipoInscricao,
                Inscricao = usuario.Inscricao,
                DataNascimento = usuario.DataNascimento
            };
        }

        public TokenDTO Autenticar(AutenticarDTO dto)
        {
            // Both entry points share the private overload; only the origin written into the
            // protocol and the token differs.
            return Autenticar(dto, EnumOrigemAtendimentoAgencia.AgenciaG2);
        }

        public TokenDTO AutenticarApp(AutenticarDTO dto)
        {
            return Autenticar(dto, EnumOrigemAtendimentoAgencia.AgenciaApp);
        }

        /// <summary>
        /// Google and Facebook answer the e-mail of the access token's account; Apple's ID token
        /// carries it. The account must already be a portal user.
        /// </summary>
        public async Task<TokenDTO> AutenticarSocial(AutenticarSocialDTO dto)
        {
            string email;
            if (dto.Provider == ProviderType.Apple)
            {
                var apple = await AppleTokenValidator.ValidarTokenApple(dto.AccessToken, _configuracao.GetSection("UrlVerificadoraApple").Value);
                // The e-mail is read from the mapped claim type or from the raw "email" claim,
                // whichever the token handler produced.
                email = apple.FindFirst(ClaimTypes.Email)?.Value ?? apple.FindFirst("email")?.Value;
            }
            else
            {
                // Any provider other than Apple and Google uses the UrlFacebookMe setting.
                var url = _configuracao.GetSection(dto.Provider == ProviderType.Google ? "UrlGoogleUserInfo" : "UrlFacebookMe").Value;
                using var client = new HttpClient();
                // The token is added with "&" when the configured URL already has a query string,
                // and "?" otherwise; a null token is sent as an empty value.
                var resposta = await client.GetAsync(url + (url.Contains("?") ? "&" : "?") + "access_token=" + Uri.EscapeDataString(dto.AccessToken ?? ""));
                if (!resposta.IsSuccessStatusCode)
                    throw new Exception("Token de acesso inválido.");

                email = JObject.Parse(await resposta.Content.ReadAsStringAsync())["email"]?.ToString();
            }

            // Unlike Autenticar, this path does not check EmailVerificado, and it always signs in
            // with the AgenciaG2 origin.
            var usuario = string.IsNullOrEmpty(email) ? null : BuscarUsuario("Email", email);
            if (usuario == null)
                throw new Exception("Não há usuário cadastrado com o e-mail desta conta.");

            return GerarToken(usuario, EnumOrigemAtendimentoAgencia.AgenciaG2);
        }

        /// <summary>
        /// The unit must belong to the consumer with that tax number.
        /// </summary>
        public TokenDTO AutenticarChatBot(AutenticarChatBotDTO dto)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var uc = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(helper.MontaUrlE2Comercial("Uc", "Listar"), new QueryParamsAv
            {
                Fields = new List<string> { "Id", "CodigoConsumidor", "Consumidor.Inscricao" },
                Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "Id", Operator = "equal", Value = dto.CodigoUc } }
            }).Content.FirstOrDefault();

            // Both tax numbers are reduced to digits, so differences in formatting do not matter.
            if (uc == null || uc.Consumidor == null || uc.Consumidor.Inscricao.TiraNaoNumerico() != dto.Inscricao.TiraNaoNumerico())
                throw new Exception("Unidade consumidora não encontrada para a inscrição informada.");

            // A login protocol is opened for the ChatBot origin, and a separate chatbot protocol
            // number is generated for the unit; both go into the token.
            var protocolo = _aplicProtocolo.IniciaProtocoloPaiLogin((int)EnumOrigemAtendimentoAgencia.ChatBot).Id;
            var token = TokenService.GetTokenChatBot(new GerarTokenChatBotDTO
            {
                CodigoUc = uc.Id,
                CodigoConsumidor = uc.CodigoConsumidor,
                Inscricao = uc.Consumidor.Inscricao,
                Protocolo = protocolo,
                ProtocoloChatBot = (int)_aplicProtocolo.GerarProtocoloChatBot(uc.Id)
            }, _configuracao);

            return new TokenDTO { Token = token, Protocolo = protocolo };
        }

        public void RedefinirSenha(RedefinirSenhaDTO dto)
        {
            var usuario = ValidarToken(dto.Token, EnumValidacaoToken.RedefinicaoSenha);
            // The password is saved before the token is spent, so if the save throws, the same
            // token still works for another try.
            usuario.Senha = GerarHashSenha(dto.NovaSenha);
            Salvar("Usuarios", usuario);
            InutilizarToken(usuario);
        }

        public void ValidarTokenEmail(TokenEVerificacaoDTO dto)
        {
            // This only checks the token and does not spend it, so the method that consumes it can
            // still use it afterwards.
            ValidarToken(dto.Token, dto.TipoVerificacao);
        }

        public void LiberarAutenticacao(TokenVerificacaoDTO dto)
        {
            var usuario = ValidarToken(dto.Token, EnumValidacaoToken.VerificacaoEmail);
            usuario.EmailVerificado = "S";
            Salvar("Usuarios", usuario);
            InutilizarToken(usuario);
        }

        public string RecuperarAceitePoliticaPrivacidade(string emailInscricao)
        {
            return (BuscarUsuarioPorEmailInscricao(emailInscricao) ?? throw new Exception("Usuário não encontrado.")).AceitePoliticaPrivacidade;
        }

        public void AceitarPoliticaPrivacidade(AceitarPoliticaPrivacidadeDTO dto)
        {
            var usuario = BuscarUsuarioPorEmailInscricao(dto.EmailInscricao) ?? throw new Exception("Usuário não encontrado.");
            usuario.AceitePoliticaPrivacidade = "S";
            Salvar("Usuarios", usuario);
        }

        /// <summary>
        /// E-mails the code that resets the password of that e-mail's user.
        /// </summary>
        public void ValidarUsuarioLogadoPorEmail(string email)
        {
            VerificacaoEmail(new VerificacaoEmailDTO { Email = email, TipoVerificacao = EnumValidacaoToken.RedefinicaoSenha });
        }

        public string BuscarInscricaoUsuario()
        {
            // A tax number carried in the token is used first. Otherwise the user id is looked up,
            // and a token with no id gives null.
            var dadosToken = DadosTokenHelper.Dados();
            if (dadosToken.RecuperarInscricao() != null)
                return dadosToken.RecuperarInscricao();

            return dadosToken.RecuperarId() == Guid.Empty ? null : BuscarUsuario("Id", dadosToken.RecuperarId())?.Inscricao;
        }

        public void AlterarEmail(AlterarEmailDTO dto)
        {
            var usuario = ValidarToken(dto.Token, EnumValidacaoToken.AlteracaoEmail);
            // The new e-mail is checked only after the token is accepted, and it is compared
            // exactly as sent.
            if (BuscarUsuario("Email", dto.NovoEmail) != null)
                throw new Exception("Já existe um usuário cadastrado com este e-mail.");

            usuario.Email = dto.NovoEmail;
            Salvar("Usuarios", usuario);
            InutilizarToken(usuario);
        }

        public void VerificacaoEmail(VerificacaoEmailDTO dto)
        {
            var usuario = BuscarUsuario("Email", dto.Email) ?? throw new Exception("E-mail não cadastrado.");
            EnviarToken(usuario, dto.TipoVerificacao, dto.CorDoTema);
        }

        /// <summary>
        /// Sends the token to the signed-in user's e-mail.
        /// </summary>
        public void AlteracaoCadastral(AlteracaoCadastralDTO dto)
        {
            var id = DadosTokenHelper.Dados().RecuperarId();
            var usuario = (id == Guid.Empty ? null : BuscarUsuario("Id", id)) ?? throw new Exception("Usuário não autenticado.");
            EnviarToken(usuario, dto.TipoVerificacao, dto.CorDoTema);
        }

        public bool ExisteConsumidorPorInscricao(string inscricao)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            return helper.PostAsync<UseHttpResponse<List<Consumidor>>, QueryParamsAv>(helper.MontaUrlE2Comercial("Consumidor", "Listar"), new QueryParamsAv
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "Inscricao", Operator = "equal", Value = inscricao.TiraNaoNumerico() } }
            }).Content.Any();
        }

        /// <summary>
        /// Returns the token that RedefinirSenha takes, when the code is the one e-mailed to that address.
        /// </summary>
        public string ValidarCodigoRedefinicaoSenha(ValidarCodigoRedefinicaoSenhaDTO dto)
        {
            var usuario = BuscarUsuario("Email", dto.Email) ?? throw new Exception("Token inválido ou expirado.");
            // ValidarToken matches the full stored text, so the text is rebuilt from the user's
            // id, the kind number and the code. The code must keep its leading zeros, as in
            // "042917", because it was stored in six-digit form.
            var token = $"{usuario.Id}:{(int)EnumValidacaoToken.RedefinicaoSenha}:{dto.Codigo}";
            ValidarToken(token, EnumValidacaoToken.RedefinicaoSenha);
            return token;
        }

        private TokenDTO Autenticar(AutenticarDTO dto, EnumOrigemAtendimentoAgencia origem)
        {
            var usuario = BuscarUsuarioPorEmailInscricao(dto.EmailInscricao);
            // An unknown user and a wrong password give the same message.
            if (usuario == null || !SenhaConfere(dto.Senha, usuario.Senha))
                throw new Exception("Usuário ou senha inválidos.");

            // This check comes after the password check, so only someone with correct credentials
            // learns that the e-mail is unverified.
            if (usuario.EmailVerificado != "S")
                throw new Exception("E-mail ainda não verificado.");

            return GerarToken(usuario, origem);
        }

        /// <summary>
        /// Session token with the units of the user's consumer and a parent protocol opened for the session.
        /// </summary>
        private TokenDTO GerarToken(Usuario usuario, EnumOrigemAtendimentoAgencia origem)
        {
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            // A user whose tax number has no units still gets a token, with an empty ListaUc.
            var ucs = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(helper.MontaUrlE2Comercial("Uc", "Listar"), new QueryParamsAv
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "Consumidor.Inscricao", Operator = "equal", Value = usuario.Inscricao } }
            }).Content;

            var protocolo = _aplicProtocolo.IniciaProtocoloPaiLogin((int)origem).Id;
            var token = TokenService.GetToken(new GerarTokenDTO
            {
                Id = usuario.Id,
                Nome = usuario.Nome,
                Email = usuario.Email,
                ListaUc = ucs.Select(x => (int)x.Id).ToList(),
                Protocolo = protocolo,
                OrigemAtendimento = (int)origem
            }, _configuracao);

            return new TokenDTO { Token = token, Protocolo = protocolo };
        }

        private void EnviarToken(Usuario usuario, EnumValidacaoToken tipo, string tema)
        {
            // A reset code is a six-digit number padded with zeros (0 gives "000000") so it can be
            // typed in; other kinds use 32 hex characters from 16 random bytes. Neither form can
            // contain ':', so the three-part split in ValidarToken holds.
            var segredo = tipo == EnumValidacaoToken.RedefinicaoSenha ? RandomNumberGenerator.GetInt32(1000000).ToString("D6") : Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            var token = $"{usuario.Id}:{(int)tipo}:{segredo}";
            // The timestamp is local server time, and ValidarToken compares it with DateTime.Now,
            // so both use the same clock.
            Salvar("UseUsuariosTokenRelatorio", new UseUsuariosTokenRelatorio { Id = usuario.Id, Token = token, DataHora = DateTime.Now });

            var empresa = _aplicEmpresa.BuscaInformacoesEmpresa();
            // The whole token text is handed to the mail helper, and the kind selects which
            // message it builds.
            _helperMensageria.MontaHtmlMensagemMensageria(usuario.Email, token, tipo, tema, empresa.UrlLogotipo, empresa.Nome);
        }

        /// <summary>
        /// The user of a token of that kind that was sent in the last day and not used yet.
        /// </summary>
        private Usuario ValidarToken(string token, EnumValidacaoToken tipo)
        {
            // A null token becomes an empty string and then a single part, so it fails. A token of
            // another kind is refused before any call to the back office.
            var partes = (token ?? "").Split(':');
            var registro = partes.Length == 3 && partes[1] == ((int)tipo).ToString() ? Listar<UseUsuariosTokenRelatorio>("UseUsuariosTokenRelatorio", "Token", token).FirstOrDefault() : null;
            // A token stored at 10:00 on one day fails after 10:00 on the next.
            if (registro == null || registro.DataHora.AddDays(1) < DateTime.Now)
                throw new Exception("Token inválido ou expirado.");

            return BuscarUsuario("Id", registro.Id) ?? throw new Exception("Token inválido ou expirado.");
        }

        private void InutilizarToken(Usuario usuario)
        {
            // Saves a record under the user's id with an empty Token. ValidarToken never searches
            // for an empty token, because an empty string splits into one part.
            Salvar("UseUsuariosTokenRelatorio", new UseUsuariosTokenRelatorio { Id = usuario.Id, Token = "", DataHora = DateTime.Now });
        }

        private Usuario BuscarUsuarioPorEmailInscricao(string emailInscricao)
        {
            // Any text containing "@" is treated as an e-mail; anything else is reduced to digits
            // and treated as a tax number.
            return (emailInscricao ?? "").Contains("@") ? BuscarUsuario("Email", emailInscricao) : BuscarUsuario("Inscricao", emailInscricao.TiraNaoNumerico());
        }

        private Usuario BuscarUsuario(string propriedade, object valor)
        {
            return Listar<Usuario>("Usuarios", propriedade, valor).FirstOrDefault();
        }

        private List<T> Listar<T>(string controller, string propriedade, object valor)
        {
            var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // Only the filter is sent, with no field list, so the whole record comes back.
            return helper.PostAsync<UseHttpResponse<List<T>>, QueryParamsAv>(helper.MontaUrlE2AgenciaVirtual(controller, "Listar"), new QueryParamsAv
            {
                Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = propriedade, Operator = "equal", Value = valor } }
            }).Content;
        }

        private void Salvar<T>(string controller, T registro)
        {
            var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // The answer is discarded; a failing status throws from the helper.
            helper.PostAsync<UseHttpResponse<object>, T>(helper.MontaUrlE2AgenciaVirtual(controller, "Salvar"), registro);
        }

        private static string GerarHashSenha(string senha)
        {
            var sal = RandomNumberGenerator.GetBytes(16);
            // Stored as two base64 parts, "salt.key": a 16-byte random salt and a 32-byte
            // PBKDF2-SHA256 key with 100000 iterations. SenhaConfere repeats these parameters, so
            // changing them here alone would make every existing hash fail.
            return Convert.ToBase64String(sal) + "." + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(senha, sal, 100000, HashAlgorithmName.SHA256, 32));
        }

        private static bool SenhaConfere(string senha, string hash)
        {
            var partes = (hash ?? "").Split('.');
            // A null password or a stored value that does not have exactly two parts gives false;
            // a part that is not valid base64 makes FromBase64String throw. The comparison takes
            // the same time wherever the bytes differ.
            return senha != null && partes.Length == 2 && CryptographicOperations.FixedTimeEquals(
                Convert.FromBase64String(partes[1]), Rfc2898DeriveBytes.Pbkdf2(senha, Convert.FromBase64String(partes[0]), 100000, HashAlgorithmName.SHA256, 32));
        }
    }
}
