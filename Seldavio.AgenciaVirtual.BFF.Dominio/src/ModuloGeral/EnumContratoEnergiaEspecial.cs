/*
 * Nao is 0, so an unset value means Nao; the other two members are 1 and 2.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumContratoEnergiaEspecial
    {
        [Descricao("Não")]
        Nao = 0,

        [Descricao("Incremental")]
        Incremental = 1,

        [Descricao("Interruptível")]
        Interruptivel = 2
    }
}
