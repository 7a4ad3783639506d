/*
 * Holds the EmailInscricao and Senha strings, with no validation or defaults.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AutenticarDTO
    {
        public string EmailInscricao { get; set; }
        public string Senha { get; set; }
    }
}
