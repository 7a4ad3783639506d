/*
 * Holds a single EmailInscricao string, with no validation or default.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class EmailDTO
    {
        public string EmailInscricao { get; set; }
    }
}
