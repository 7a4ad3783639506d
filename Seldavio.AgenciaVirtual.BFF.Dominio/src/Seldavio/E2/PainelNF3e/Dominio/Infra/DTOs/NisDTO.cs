/*
 * Wraps a single Nome string, with no other fields.
 */
namespace Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs
{
    public class NisDTO
    {
        public string Nome { get; set; }
    }
}
