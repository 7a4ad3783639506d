/*
 * Unlike the Descricao-tagged enums, this uses the System.ComponentModel Description attribute
 * plus a HexColors attribute carrying two Cores constants per member.
 */
using System.ComponentModel;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumCorG2
    {
        [Description("Azul")]
        [HexColors(Cores.AzulForte, Cores.Azul)]
        Azul = 1,

        [Description("Verde")]
        [HexColors(Cores.VerdeForte, Cores.Verde)]
        Verde = 2
    }
}
