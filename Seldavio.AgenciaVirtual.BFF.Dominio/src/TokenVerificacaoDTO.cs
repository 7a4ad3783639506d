/*
 * Wraps a single Token string, with no other fields.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class TokenVerificacaoDTO
    {
        public string Token { get; set; }
    }
}
