/*
 * Values run from 0 to 4 with KwhBt as 0, so KwhBt is also the default value. Each Descricao holds
 * the label text.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumCanalUcMicroGeracaoHistorico
    {
        [Descricao("kWh BT")]
        KwhBt = 0,

        [Descricao("kWh - NP")]
        KwhAtNp = 1,

        [Descricao("kWh - FP")]
        KwhAtFp = 2,

        [Descricao("kWh Irrig")]
        KwhIrrig = 3,

        [Descricao("kWh - INT")]
        KwhInterm = 4
    }
}
