/*
 * Member names use Roman numerals while the Descricao labels use digits; 0 is unnamed.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumClasseGeracao
    {
        [Descricao("Tipo 1")]
        TipoI = 1,

        [Descricao("Tipo 2")]
        TipoII = 2
    }
}
