/*
 * Holds the Pix and invoice data for one bill as plain properties. Unset strings stay null and
 * unset dates read as DateTime.MinValue, so callers must check them before use.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosRecuperarPixFaturaDTO
    {
        public string LocationEmvQrCode { get; set; }
        public string LocationLinkQrCode { get; set; }
        public string CodigoPixLocation { get; set; }
        public long CodigoUc { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal ValorTotal { get; set; }
        public string Barra { get; set; }
        public int NumeroFiscal { get; set; }
        public int CodigoConsumidor { get; set; }
        public string PixEmvQrCode { get; set; }
        public DateTime Vencimento { get; set; }
    }
}
