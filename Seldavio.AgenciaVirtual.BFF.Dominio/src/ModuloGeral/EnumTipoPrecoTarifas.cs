/*
 * Tariff price types, each paired with the display text in its Descricao attribute; the numbers
 * run from 1 to 10 in order.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Numbering starts at 1 and no member uses 0, so an uninitialised field of this enum matches
    /// none of the listed types.
    /// </summary>
    public enum EnumTipoPrecoTarifas
    {
        [Descricao("Convencional BT")]
        ConvencionalBt = 1,

        [Descricao("Convencional AT")]
        ConvencionalAt = 2,

        [Descricao("Horo-Sazonal Verde")]
        HoroSazonalVerde = 3,

        [Descricao("Horo-Sazonal Azul")]
        HoroSazonalAzul = 4,

        [Descricao("Especial")]
        Especial = 5,

        [Descricao("Irrigação")]
        Irrigação = 6,

        [Descricao("Livre")]
        Livre = 7,

        [Descricao("Livre (Concessionária)")]
        LivreConcessionaria = 8,

        [Descricao("Tarifa Branca")]
        TarifaBranca = 9,

        [Descricao("Baixa Renda")]
        BaixaRenda = 10
    }
}
