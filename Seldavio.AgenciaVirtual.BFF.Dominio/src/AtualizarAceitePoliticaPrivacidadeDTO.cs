/*
 * Holds EmailInscricao, with AceitePoliticaPrivacidade kept as a string rather than a bool.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AtualizarAceitePoliticaPrivacidadeDTO
    {
        public string EmailInscricao { get; set; }

        public string AceitePoliticaPrivacidade { get; set; }
    }
}
