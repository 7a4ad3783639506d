/*
 * Holds the inputs for a billing simulation and the type of its output lines.
 * SimulacaoFaturamentoDTO repeats every property of SimularFaturamentoDTO with the same types and
 * adds TipoBeneficioTsee. It groups the properties into UC, tariff and demand regions and
 * per-modality consumption regions: Verde, Azul, Branca and Baixa renda. ItensSimulacaoFatDTO
 * describes one computed line and is the element type of the list in RetSimularFaturamentoDTO.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SimulacaoFaturamentoDTO
    {
        #region Uc 
        public long CodigoUc { get; set; }
        public string Grupo { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubclasse { get; set; }
        #endregion

        #region Tarifas
        /// <summary>
        /// TipoBeneficioTsee is a non-nullable int, so an unset benefit reads as 0.
        /// </summary>
        public int TipoBeneficioTsee { get; set; }
        public string CodigoTarifa { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public EnumModalidadeTarifa Modalidade{ get; set; }
        public string PerdaTrans { get; set; } 
        public string Fase { get; set; } 
        #endregion
        #region Demanda 
        /// <summary>
        /// Considera na simulação de faturamento a DEMANDA COMPLEMENTAR DE PONTA.
        /// ATENÇÃO: Essa DEMANDA COMPLEMENTAR DE PONTA é uma demanda medida do período de PONTA.
        /// </summary>
        public int QtdeContratadaNp { get; set; }
        /// <summary>
        /// Np and Fp demand each come as a contracted quantity followed by its limit; all four are
        /// ints, so unset values read as 0.
        /// </summary>
        public int LimiteContratadaNp { get; set; }
        /// <summary>
        /// Considera na simulação de faturamento a DEMANDA COMPLEMENTAR DE NÃO PONTA.
        /// ATENÇÃO: Essa DEMANDA COMPLEMENTAR DE NÃO PONTA é uma demanda medida do período de NÃO PONTA.
        /// </summary>
        public int QtdeContratadaFp { get; set; }
        public int LimiteContratadaFp { get; set; }
        #endregion
        #region Verde
            #region Reservado
            /// <summary>
            /// The Reservado block mirrors the kWh, kW, Ufer and Dmcr figures of the Verde set
            /// below but has no Kvarh counterpart.
            /// </summary>
            public int ConsumoConvKwhReservado { get; set; }
            public int ConsumoConvKwReservado { get; set; }
            public int ConsumoConvUferReservado { get; set; }
            public int ConsumoConvDmcrReservado { get; set; }
            #endregion
        public int ConsumoConvKwh { get; set; }
        public int ConsumoConvKw { get; set; }
        public int ConsumoConvKvarh { get; set; }
        public int ConsumoConvUfer { get; set; }
        public int ConsumoConvDmcr { get; set; }
        #endregion
        #region Azul
            #region Reservado
            /// <summary>
            /// Azul follows the same pattern: four reserved totals, while the main block splits
            /// kWh, kW, Ufer and Dmcr into Np and Fp values and keeps a single Kvarh.
            /// </summary>
            public int ConsumoSazKwhReservado { get; set; }
            public int ConsumoSazKwReservado { get; set; }
            public int ConsumoSazUferReservado { get; set; }
            public int ConsumoSazDmcrReservado { get; set; }
            #endregion
        public int ConsumoSazKwhNp { get; set; }
        public int ConsumoSazKwNp { get; set; }
        public int ConsumoSazKwhFp { get; set; }
        public int ConsumoSazKwFp { get; set; }
        public int ConsumoSazKvarh { get; set; }
        public int ConsumoSazUferNp { get; set; }
        public int ConsumoSazUferFp { get; set; }
        public int ConsumoSazDmcrNp { get; set; }
        public int ConsumoSazDmcrFp { get; set; }
        #endregion
        #region Branca
        /// <summary>
        /// Branca consumption comes as ints, with matching Percentual decimals for Np, Int, Fp and
        /// Irrigacao only; Kwh and Reativo have no percentage.
        /// </summary>
        public int ConsumoBrancaKwh { get; set; }
        public int ConsumoBrancaNp { get; set; }
        public int ConsumoBrancaInt { get; set; }
        public int ConsumoBrancaFp { get; set; }
        public int ConsumoBrancaIrrigacao { get; set; }
        public int ConsumoBrancaReativo { get; set; }
        public decimal PercentualBrancaNp { get; set; }
        public decimal PercentualBrancaInt { get; set; }
        public decimal PercentualBrancaFp { get; set; }
        public decimal PercentualBrancaIrrigacao { get; set; }
        #endregion
        #region Baixa renda
        /// <summary>
        /// The Baixa renda inputs are total kWh, reactive and irrigation consumption.
        /// </summary>
        public int ConsumoBtKwh { get; set; }
        public int ConsumoBtReativo { get; set; }
        public int ConsumoBtIrrigacao { get; set; }
        

        #endregion
        
    }
    
    /// <summary>
    /// One simulated bill line: name, TusdTe type, tariff, action, classification, item type, ICMS
    /// value, optional ValorSemPcIcms and PisCofinsItem, reference, quantity, item number and
    /// sequence.
    /// </summary>
    public class ItensSimulacaoFatDTO
    {
        public string NomeItem { get; set; }
        public int TipoTusdTe { get; set; }
        public decimal TarifaRes { get; set; }
        public string Acao { get; set; }
        public int Classificacao { get; set; }
        public int TipoItem { get; set; }
        public decimal ValorIcms { get; set; }
        /// <summary>
        /// These two are nullable, so a line can omit them, while ValorIcms always holds a number,
        /// zero included.
        /// </summary>
        public decimal? ValorSemPcIcms { get; set; }
        public decimal? PisCofinsItem { get; set; }
        public string Referencia { get; set; }
        public decimal Qtde { get; set; }
        public int Item { get; set; }
        public int Sequencia { get; set; }
    }
}
