/*
 * Carries the flat request for a billing simulation: UC and class codes, tariff settings,
 * contracted demand for Fp and Np, and consumption figures for the conventional, seasonal, Bt and
 * Branca sets. Every property is a value type or a string with no default, so absent numbers
 * arrive as 0 and absent strings as null.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SimularFaturamentoDTO
    {
        public long CodigoUc { get; set; }
        public string Grupo { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubclasse { get; set; }
        public string CodigoTarifa { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public EnumModalidadeTarifa Modalidade{ get; set; }
        public string PerdaTrans { get; set; } 
        public string Fase { get; set; } 
        /// <summary>
        /// Considera na simulação de faturamento a DEMANDA COMPLEMENTAR DE PONTA.
        /// ATENÇÃO: Essa DEMANDA COMPLEMENTAR DE PONTA é uma demanda medida do período de PONTA.
        /// </summary>
        public int QtdeContratadaFp { get; set; }
        public int LimiteContratadaFp { get; set; }
        /// <summary>
        /// Considera na simulação de faturamento a DEMANDA COMPLEMENTAR DE NÃO PONTA.
        /// ATENÇÃO: Essa DEMANDA COMPLEMENTAR DE NÃO PONTA é uma demanda medida do período de NÃO PONTA.
        /// </summary>
        public int QtdeContratadaNp { get; set; }
        public int LimiteContratadaNp { get; set; }
        /// <summary>
        /// Conventional consumption has five main figures followed by four Reservado ones, with no
        /// Kvarh among the Reservado figures.
        /// </summary>
        public int ConsumoConvKwh { get; set; }
        public int ConsumoConvKw { get; set; }
        public int ConsumoConvKvarh { get; set; }
        public int ConsumoConvUfer { get; set; }
        public int ConsumoConvDmcr { get; set; }
        public int ConsumoConvKwhReservado { get; set; }
        public int ConsumoConvKwReservado { get; set; }
        public int ConsumoConvUferReservado { get; set; }
        public int ConsumoConvDmcrReservado { get; set; }
        /// <summary>
        /// Seasonal figures split kWh, kW, Ufer and Dmcr into Np and Fp with one shared Kvarh,
        /// followed by four Reservado totals.
        /// </summary>
        public int ConsumoSazKwhNp { get; set; }
        public int ConsumoSazKwNp { get; set; }
        public int ConsumoSazKwhFp { get; set; }
        public int ConsumoSazKwFp { get; set; }
        public int ConsumoSazKvarh { get; set; }
        public int ConsumoSazUferNp { get; set; }
        public int ConsumoSazUferFp { get; set; }
        public int ConsumoSazDmcrNp { get; set; }
        public int ConsumoSazDmcrFp { get; set; }
        public int ConsumoSazKwhReservado { get; set; }
        public int ConsumoSazKwReservado { get; set; }
        public int ConsumoSazUferReservado { get; set; }
        public int ConsumoSazDmcrReservado { get; set; }
        /// <summary>
        /// Bt holds kWh, reactive and irrigation consumption as ints.
        /// </summary>
        public int ConsumoBtKwh { get; set; }
        public int ConsumoBtReativo { get; set; }
        public int ConsumoBtIrrigacao { get; set; }
        /// <summary>
        /// Branca lists six consumption ints, then four decimal percentages for Np, Int, Fp and
        /// Irrigacao only.
        /// </summary>
        public int ConsumoBrancaKwh { get; set; }
        public int ConsumoBrancaNp { get; set; }
        public int ConsumoBrancaInt { get; set; }
        public int ConsumoBrancaFp { get; set; }
        public int ConsumoBrancaIrrigacao { get; set; }
        public int ConsumoBrancaReativo { get; set; }
        /// <summary>
        /// The percentages are decimals, so a fractional share such as 12.5 is kept exactly.
        /// </summary>
        public decimal PercentualBrancaNp { get; set; }
        public decimal PercentualBrancaInt { get; set; }
        public decimal PercentualBrancaFp { get; set; }
        public decimal PercentualBrancaIrrigacao { get; set; }
    }
}
