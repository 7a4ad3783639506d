/*
 * The two states are numbered 1 and 2, leaving 0 outside the named values.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumRestricaoCorteSituacao
    {
        [Descricao("Bloqueado")]
        Bloqueado = 1,

        [Descricao("Liberado")]
        Liberado = 2
    }
}
