/*
 * Pairs a Token string with its EnumValidacaoToken verification type.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class TokenEVerificacaoDTO
    {
        public string Token { get; set; }
        public EnumValidacaoToken TipoVerificacao { get; set; }
    }
}
