/*
 * Periods for the continuity indices, with display labels.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade
{
    /// <summary>
    /// The values are 1 to 3, and no member uses 0, so a default value matches no period.
    /// </summary>
    public enum EnumIndicesContinuidadePeriodo
    {
        [Descricao("Mensal")]
        Mensal=1,

        [Descricao("Trimestral")]
        Trimestral=2,

        [Descricao("Anual")]
        Anual = 3
    }
}
