/*
 * SemBandeira is 0 and therefore the default; the other three members run from 1 to 3.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumBandeira
    {
        [Descricao("Sem bandeira")]
        SemBandeira = 0,

        [Descricao("Verde")]
        Verde = 1,

        [Descricao("Amarela")]
        Amarela = 2,

        [Descricao("Vermelha")]
        Vermelha = 3
    }
}
