/*
 * Three groups are numbered 1 to 3, each with a Descricao citing an article; 0 is unnamed.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumGrupoTransicaoLei14300
    {
        [Descricao("GD I - Art. 126")]
        GDI = 1,

        [Descricao("GD II - Caput do art. 27")]
        GDII = 2,

        [Descricao("GD  III - §1º do art. 27")]
        GDIII = 3
    }
}
