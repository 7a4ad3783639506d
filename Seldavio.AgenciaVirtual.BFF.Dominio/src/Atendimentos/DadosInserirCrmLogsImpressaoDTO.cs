/*
 * Carries a single int Id, which reads 0 when unset.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class DadosInserirCrmLogsImpressaoDTO
    {
        public int Id { get; set; }
    }
}
