/*
 * Three generation types, each shown to users through the label in its Descricao attribute.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumTipoGeracao
    {
        [Descricao("P/Q")]
        PQ,

        [Descricao("P/V")]
        PV,

        [Descricao("V/TETA")]
        VTETA
    }
}
