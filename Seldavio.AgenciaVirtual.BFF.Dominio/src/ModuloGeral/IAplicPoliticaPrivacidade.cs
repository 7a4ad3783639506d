/*
 * Contract that returns the URL of the privacy policy.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicPoliticaPrivacidade
    {
        string RecuperarUrlPoliticaPrivacidade();
    }
}
