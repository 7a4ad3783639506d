/*
 * Marks a linked UC as internal (1) or external (2); there is no zero member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumTipoUcVinculada
    {
        [Descricao("Interna")]
        Interna = 1,

        [Descricao("Externa")]
        Externa = 2
    }
}
