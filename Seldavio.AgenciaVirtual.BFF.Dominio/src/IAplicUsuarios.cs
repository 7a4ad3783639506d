/*
 * Contract for user accounts. It covers account creation and several sign-in routes (credentials,
 * social, app and chatbot), each returning a TokenDTO. It also covers password reset, e-mail and
 * token verification, privacy-policy acceptance and profile or e-mail changes. Only
 * AutenticarSocial is asynchronous, returning Task<TokenDTO>.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using System;
using System.Threading.Tasks;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public interface IAplicUsuarios
    {
        TokenDTO CriarUsuario(InserirUsuarioDTO dto);
        RetUsuarioDTO RecuperarUsuario(Guid id);
        TokenDTO Autenticar(AutenticarDTO dto);
        Task<TokenDTO> AutenticarSocial(AutenticarSocialDTO dto);
        TokenDTO AutenticarApp(AutenticarDTO dto);
        TokenDTO AutenticarChatBot(AutenticarChatBotDTO dto);
        void RedefinirSenha(RedefinirSenhaDTO dto);
        void ValidarTokenEmail(TokenEVerificacaoDTO dto);
        void LiberarAutenticacao(TokenVerificacaoDTO dto);
        string RecuperarAceitePoliticaPrivacidade(string emailInscricao);
        void AceitarPoliticaPrivacidade(AceitarPoliticaPrivacidadeDTO dto);
        void ValidarUsuarioLogadoPorEmail(string email);
        /// <summary>
        /// Takes no argument, so the implementation alone decides whose Inscricao it returns.
        /// </summary>
        string BuscarInscricaoUsuario();
        void AlterarEmail(AlterarEmailDTO dto);
        void VerificacaoEmail(VerificacaoEmailDTO dto);
        void AlteracaoCadastral(AlteracaoCadastralDTO dto);
        bool ExisteConsumidorPorInscricao(string inscricao);
        string ValidarCodigoRedefinicaoSenha(ValidarCodigoRedefinicaoSenhaDTO dto);
    }
}
