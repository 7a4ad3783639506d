using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// One bill's row in the consumption history; the dates are non-nullable, so an unpaid bill
    /// still carries a DataPagamento value.
    /// </summary>
    public class DadosRecuperarHistoricoFaturaConsumoDTO
    {
        /// <summary>
        /// Código da Fatura
        /// </summary>
        public int CodigoFatura { get; set; }
        /// <summary>
        /// Competência
        /// </summary>
        public DateTime Competencia { get; set; }
        /// <summary>
        /// Vencimento
        /// </summary>
        public DateTime Vencimento { get; set; }
        /// <summary>
        /// DataPagamento
        /// </summary>
        public DateTime DataPagamento { get; set; }       
        /// <summary>
        /// Consumo em Kwh
        /// </summary>
        public int ConsumoKwh { get; set; }
        /// <summary>
        /// Valor Total
        /// </summary>
        public decimal ValorTotal { get; set; }
    }
}
