/*
 * SemIsencao is 0 and carries a single-space Descricao, so its label looks blank rather than being
 * empty.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumBandeiraPatamar
    {
        [Descricao(" ")]
        SemIsencao = 0,

        [Descricao("Patamar 1")]
        Patamar1 = 1,

        [Descricao("Patamar 2")]
        Patamar2 = 2
    }
}
