/*
 * Describes one invoice ready for printing: code, competence, unit, total, due date, payment
 * codes, group, payment date, fiscal number, four legend lines, calculation type, debit flag and
 * Pix codes.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ListaFaturasImpressaoDTO
    {
        /// <summary>
        /// Codigo do Fatura
        /// </summary>
        public int CodigoFatura { get; set; }

        /// <summary>
        /// Competência
        /// </summary>
        public DateTime AnoMes { get; set; }

        public long CodigoUc { get; set; }

        public decimal ValorTotal { get; set; }

        public DateTime Vencimento { get; set; }

        public string LinhaDigitavel { get; set; }

        public string Barra { get; set; }

        /// <summary>
        /// Grupo is a string here, while RecuperarListaFaturasImpressao2aViaDTO holds the group as
        /// a char.
        /// </summary>
        public string Grupo { get; set; }

        /// <summary>
        /// DataPagamento is non-nullable, so an unset payment date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataPagamento { get; set; }

        public int NumeroFiscal { get; set; }

        public string Legenda1 { get; set; }

        public string Legenda2 { get; set; }

        public string Legenda3 { get; set; }

        public string Legenda4 { get; set; }

        public Dominio.Infra.EnumeradoresHelper.EnumTipoCalculo TipoCalculo { get; set; }
        public string DebitoConta { get; set; }
        public string PixLinkQrCode { get; set; }
        public string PixEmvQrCode { get; set; }
    }
}
