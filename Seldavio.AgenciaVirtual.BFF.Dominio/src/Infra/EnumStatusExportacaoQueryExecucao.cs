/*
 * Five statuses run from 1 to 5 with no Descricao labels; 0 is unnamed.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumStatusExportacaoQueryExecucao
    {
        NaoExportado = 1,
        Fila = 2,
        Exportando = 3,
        ExportadoComErro = 4,
        ExportadoComSucesso = 5
    }
}
