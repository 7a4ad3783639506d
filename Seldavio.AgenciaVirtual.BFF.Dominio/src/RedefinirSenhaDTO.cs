/*
 * Carries NovaSenha together with a separate Token string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class RedefinirSenhaDTO
    {
        public string NovaSenha { get; set; }
        public string Token { get; set; }
    }
}
