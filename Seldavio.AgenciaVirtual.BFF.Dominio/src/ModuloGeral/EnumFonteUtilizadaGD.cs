/*
 * SemGd is 0 and the default, labeled "Sem Microgeração"; the six other members run from 1 to 6.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumFonteUtilizadaGD
    {
        [Descricao("Sem Microgeração")]
        SemGd = 0,

        [Descricao("Hidráulica")]
        Hidraulica = 1,

        [Descricao("Solar")]
        Solar = 2,

        [Descricao("Eólica")]
        Eolica = 3,

        [Descricao("Térmica")]
        Termica = 4,

        [Descricao("Híbrida")]
        Hibrida = 5,

        [Descricao("Biogás")]
        Biogas = 6
    }
}
