/*
 * Carries a single ControleVctoGrupoFat string, with no logic or validation.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ControleVencimentoDTO
    {
        public string ControleVctoGrupoFat { get; set; }
    }
}
