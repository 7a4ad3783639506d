/*
 * Describes one invoice selected for single printing, with its Pix codes, consumer name, amount
 * and dates, as plain properties.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosRetornoSelecionaFaturasImpressaoUnicaDTO
    {
        public string PixLinkQrCode { get; set; }
        public string Nome { get; set; }
        public string LocationEmvQrCode { get; set; }
        public string LocationLinkQrCode { get; set; }
        public string CodigoPixLocation { get; set; }
        public int CodigoFatura { get; set; }
        public long CodigoUc { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal ValorTotal { get; set; }
        public int NumeroFiscal { get; set; }
        /// <summary>
        /// Pagto is a non-nullable DateTime, so an unset payment date reads as DateTime.MinValue.
        /// </summary>
        public DateTime Pagto { get; set; }
        public int CodigoConsumidor { get; set; }
        public string PixEmvQrCode { get; set; }
        public DateTime Vencimento { get; set; }
    }
}
