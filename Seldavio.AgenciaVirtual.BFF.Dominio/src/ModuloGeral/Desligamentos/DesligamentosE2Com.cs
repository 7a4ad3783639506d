/*
 * Flat record for a disconnection request that mixes a decimal reading, several DateTime fields
 * and many string flags, plus a nested GravaAtendimentoGeralE2ComDTO. Its string flags accept any
 * text, unlike the validated setters of MotivoDesligamento. Unset DateTime fields hold
 * DateTime.MinValue.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos
{
    public class DesligamentosE2Com
    {
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataHora { get; set; }
        public DateTime DataVcto { get; set; }
        public decimal Leitura { get; set; }
        public string Observacao { get; set; }
        public string DesligamentoProgramado { get; set; }
        public DateTime AgendamentoDesligProg { get; set; }
        public DateTime AnoMesFatura { get; set; }
        public string CorrecaoCadastral { get; set; }
        public string SaldoConsumo { get; set; }
        public string SaldoConsumoCalc { get; set; }
        public string GerarServico { get; set; }
        public string DividasPagas { get; set; }
        public string Motivo { get; set; }
        public string AntecipaJurMulCorrSaldo { get; set; }
        /// <summary>
        /// Starts null, so a caller has to create it before writing to its members.
        /// </summary>
        public GravaAtendimentoGeralE2ComDTO GravaAtendimentoGeralDto { get; set; }
    }
}
