/*
 * Four statuses run from 1 to 4; Fila is 1 here but 2 in EnumStatusExportacaoQueryExecucao.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumStatusQueryExecucao
    {
        Fila = 1,
        Executando = 2,
        ExecutadoComErro = 3,
        ExecutadoComSucesso = 4
    }
}
