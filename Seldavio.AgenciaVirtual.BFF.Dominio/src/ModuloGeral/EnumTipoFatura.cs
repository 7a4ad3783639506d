/*
 * Declares two enums: an invoice filter whose members carry Descricao labels, and a two-value
 * mobile invoice grouping.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumTipoFaturaFiltroImprimirFatura2a
    {
        [Descricao("Todos")]
        Todos = 0,

        /// <summary>
        /// Later members take implicit values in order: FaturaMensal 1, FaturaDeSaldo 2,
        /// FaturaEventual 3, FaturaDeIrrigularidade 4, EmAberto 5. Inserting a member shifts every
        /// value after it.
        /// </summary>
        [Descricao("Fatura mensal")]
        FaturaMensal ,

        [Descricao("Fatura de saldo")]
        FaturaDeSaldo ,

        [Descricao("Fatura eventual")]
        FaturaEventual ,

        [Descricao("Fatura de irregularidade")]
        FaturaDeIrrigularidade ,

        [Descricao("Em aberto")]
        EmAberto ,
    }

    /// <summary>
    /// Two mobile invoice groups, 1 and 2.
    /// </summary>
    public enum TipoFaturaMobile
    {
        Energia = 1,
        Outras = 2
    }
}
