/*
 * Pairs a ProviderType value with an AccessToken string, with no defaults.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AutenticarSocialDTO
    {
        public ProviderType Provider { get; set; }
        public string AccessToken { get; set; }
    }
}
