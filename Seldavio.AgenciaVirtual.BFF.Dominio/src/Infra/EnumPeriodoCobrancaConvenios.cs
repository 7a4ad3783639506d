/*
 * Lists how often an agreement charge recurs as codes 1 to 4, each with a Descricao label. No
 * member is 0, so a default-initialized value names no period.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// How long an agreement charge recurs.
    /// </summary>
    public enum EnumPeriodoCobrancaConvenios
    {
        [Descricao("Até solicitação de exclusão")]
        AteSolicitacaoDeExclusao = 1,

        [Descricao("Mês definido")]
        MesDefinido = 2,

        [Descricao("Um único mês")]
        UmUnicoMes = 3,

        [Descricao("Anual")]
        Anual = 4
    }
}
