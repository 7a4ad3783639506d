/*
 * Carries NovoEmail together with a separate Token string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AlterarEmailDTO
    {
        public string NovoEmail { get; set; }
        public string Token { get; set; }
    }
}
