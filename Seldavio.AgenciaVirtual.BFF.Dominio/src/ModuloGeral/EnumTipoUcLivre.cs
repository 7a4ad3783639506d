/*
 * Kinds of free-market UC; Descricao carries the text shown for each.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumTipoUcLivre
    {
        /// <summary>
        /// Nao is the zero member, so a default value of this enum lands here, and its label is a
        /// single space.
        /// </summary>
        [Descricao(" ")]
        Nao = 0,

        [Descricao("TUSD - Geração")]
        TUSDGeracao = 1,

        [Descricao("TUSD - UC Livre")]
        TUSDUCLivre = 2,

        [Descricao("TUST")]
        TUST = 3,

        [Descricao("TUSD - Suprimento")]
        TUSDSuprimento = 4
    }
}
