using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// One bill returned by the per-year query, with its consumption split by tariff type.
    /// </summary>
    public class DadosRecuperarFaturasPorAnoDTO
    {
        /// <summary>
        /// Código da Fatura
        /// </summary>
        public int Id { get; set; }        
        /// <summary>
        /// Valor a pagar na Fatura
        /// </summary>
        public decimal ValorTotal { get; set; }
        /// <summary>
        /// Data de vencimento da Fatura
        /// </summary>
        public DateTime Vcto { get; set; }
        /// <summary>
        /// Situação da Fatura (Paga, Cancelada)
        /// </summary>
        public EnumMotivoBaixa MotivoBaixa { get; set; }
        /// <summary>
        /// Competência
        /// </summary>
        public DateTime AnoMes { get; set; }
        /// <summary>
        /// Data de Pagamento
        /// </summary>
        public DateTime Pagto { get; set; }
        /// <summary>
        /// Média de Consumo em Kwh
        /// </summary>
        public decimal Media { get; set; }
        /// <summary>
        /// Consumo da Fatura em Kwh
        /// </summary>
        public decimal ConsumoKwh { get; set; }
        /// <summary>
        /// Consumo da Fatura em Kwh
        /// </summary>
        public decimal ConsumoFaturado { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Convencional
        /// </summary>
        public decimal ConsumoFaturaConvencional { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Na Ponta
        /// </summary>
        public decimal ConsumoBrancaPonta { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Intermediário
        /// </summary>
        public decimal ConsumoBrancaIntermediario { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Fora Ponta
        /// </summary>
        public decimal ConsumoBrancaForaPonta { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Irrigação
        /// </summary>
        public decimal ConsumoIrrigacao { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Demanda Fora Ponta
        /// </summary>
        public decimal DemandaForaPonta { get; set; }
        /// <summary>
        /// Consumo da Fatura do tipo Demanda Ponta
        /// </summary>
        public decimal DemandaPonta { get; set; }

        /// <summary>
        /// Tipo do Calculo (Convencional, Branca)
        /// </summary>
        public int TipoCalculo { get; set; }
        /// <summary>
        /// ICMS 1
        /// </summary>
        public decimal Icms1 { get; set; }
        /// <summary>
        /// ICMS2
        /// </summary>
        public decimal Icms2 { get; set; }
    }
}
