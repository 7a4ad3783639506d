/*
 * Lists tariff modality codes 1 to 3 with Descricao labels. No member is 0, so a default value
 * matches none of them.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Tariff modality codes.
    /// </summary>
    public enum EnumModalidadeTarifa
    {
        [Descricao("Convencional")]
        Convencional = 1,

        [Descricao("Branca")]
        Branca = 2,

        [Descricao("Verde")]
        Verde = 3
    }
}
