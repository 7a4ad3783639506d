/*
 * Five members are numbered 0 to 4; BaixaRenda is 0, so an unset value of this type reads as
 * BaixaRenda.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumTipoBeneficio
    {
        [Descricao("Baixa renda")]
        BaixaRenda = 0,

        [Descricao("BPC")]
        BPC = 1,

        [Descricao("Uso continuado de equipamento")]
        UsoContinuadoDeEquipamento = 2,

        [Descricao("Indígena")]
        Indigena = 3,

        [Descricao("Quilombola")]
        Quilombola = 4
    }
}
