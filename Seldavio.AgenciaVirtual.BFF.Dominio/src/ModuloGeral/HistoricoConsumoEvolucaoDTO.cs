using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// One month of the consumption evolution; KwhReal and LeituraLida are nullable so a month
    /// without a reading can still be listed.
    /// </summary>
    public class HistoricoConsumoEvolucaoDTO
    {
        /// <summary>
        /// Data de Competência
        /// </summary>
        public DateTime Competencia { get; set; }
        /// <summary>
        /// Consumo faturado em KWh
        /// </summary>
        public int? KwhReal { get; set; }
        /// <summary>
        /// Leitura lida
        /// </summary>
        public decimal? LeituraLida { get; set; }
        /// <summary>
        /// Bandeira vigente em Ano Mês
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Ano Mês
        /// </summary>
        public DateTime AnoMes { get; set; }
        /// <summary>
        /// Valor total da fatura
        /// </summary>
        public decimal ValorTotal { get; set; }
        /// <summary>
        /// Consumidor
        /// </summary>
        public NomeConsumidor Consumidor { get; set; }
        /// <summary>
        /// Leituras calculadas da Unidade Consumidora
        /// </summary>
        public CalculoLeiturasUcb CalculoLeiturasUcb { get; set; }
    }
}
