/*
 * EmAberto is 0, so an unset value of this type reads as EmAberto. The five other members run from
 * 1 to 5, each with its own Descricao.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumMotivoBaixa
    {
        [Descricao("Em aberto")]
        EmAberto = 0,

        [Descricao("Baixado normal")]
        BaixadoNormal = 1,

        [Descricao("Contábil (perda)")]
        ContabilPerda = 2,

        [Descricao("Por refaturamento")]
        PorRefaturamento = 3,

        [Descricao("Sem gerar nenhum lancto.")]
        SemGerarNenhumLancto = 4,

        [Descricao("Foi parcelada")]
        FoiParcelada = 5
    }
}
