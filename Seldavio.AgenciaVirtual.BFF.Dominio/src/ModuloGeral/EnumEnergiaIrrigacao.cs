/*
 * Nao is 1, not 0, so the default value 0 names no member and is not Nao.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumEnergiaIrrigacao
    {
        [Descricao("Não")]
        Nao = 1,

        [Descricao("Sim - Irrigante")]
        SimIrrigante = 2,

        [Descricao("Sim - Aquicultor")]
        SimAquicultor = 3,

        [Descricao("Sim - Específico")]
        SimEspecifico = 4
    }
}
