using System.ComponentModel;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Each value carries two hex colors through HexColors and uses System.ComponentModel
    /// Description instead of Descricao.
    /// </summary>
    public enum EnumCorG2
    {
        [Description("Azul")]
        [HexColors("#022840", "#074770")]
        Azul = 1,

        [Description("Verde")]
        [HexColors("#2C5739", "#007511")]
        Verde = 2
    }
}
