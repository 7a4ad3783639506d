/*
 * Outros is 0, so it is the value an unset field of this type holds.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumTipoConvenioConvenios
    {
        [Descricao("Outros")]
        Outros = 0,

        [Descricao("Unimed")]
        Unimed = 1
    }
}
