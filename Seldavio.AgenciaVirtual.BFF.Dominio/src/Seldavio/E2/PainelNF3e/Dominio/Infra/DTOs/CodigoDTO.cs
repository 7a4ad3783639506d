/*
 * Wraps a single long Codigo value, with no other fields.
 */
namespace Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs
{
    public class CodigoDTO
    {
        public long Codigo { get; set; }
    }
}
