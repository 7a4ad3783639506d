/*
 * Defines three mobile shapes. The summarized invoice carries amounts, dates, address and Pix
 * data. The listing variant keeps only reading dates, items and address. The item type holds a
 * classification, a value and a name. Both invoice shapes keep their items in a list of the item
 * type, which is null until set.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FaturaResumidaAgenciaMobileDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// The nullable dates, days and amount can stay null when missing. DataLAtual and
        /// DateLAnterior are non-nullable, so they read as DateTime.MinValue when unset.
        /// </summary>
        public DateTime? DataLProxima { get; set; }
        public DateTime? DataApresentacao { get; set; }
        public int? DiasConsumo { get; set; }
        public DateTime DataLAtual { get; set; }
        public DateTime DateLAnterior { get; set; }
        public decimal? ValorFatura { get; set; }
        public DateTime? DataVencimento { get; set; }
        /// <summary>
        /// NumeroFiscalStr and NumeroFiscal are set separately, and nothing here keeps the string
        /// and the number consistent.
        /// </summary>
        public string NumeroFiscalStr { get; set; }
        public int NumeroFiscal { get; set; }
        public long CodigoUc { get; set; }
        public DateTime AnoMesOriginal { get; set; }
        public DateTime DataPagto { get; set; }
        public List<HistoricoFaturasItensMobileDTO> Itens { get; set; }
        public string UsaPix { get; set; }
        public string Nome { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public int CodigoRegiao { get; set; }
        public string Municipio { get; set; }
        public string Complemento { get; set; }
        public string CodigoPixLocation { get; set; }
        public string PixLinkQrCode { get; set; }
        public string PixEmvQrCodeto { get; set; }
    }
    public class FaturaResumidaAgenciaMobileListarDTO
    {
        public DateTime? DataLProxima { get; set; }
        public DateTime? DataApresentacao { get; set; }
        public int? DiasConsumo { get; set; }
        public DateTime DataLAtual { get; set; }
        public DateTime DateLAnterior { get; set; }
        public DateTime DataPagto { get; set; }
        public List<HistoricoFaturasItensMobileDTO> Itens { get; set; }
        public string UsaPix { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public int CodigoRegiao { get; set; }
        public string Municipio { get; set; }
        public string Complemento { get; set; }
    }

    public class HistoricoFaturasItensMobileDTO
    {
        /// <summary>
        /// Classificacao and Valor are nullable, so an item can carry only a name.
        /// </summary>
        public int? Classificacao { get; set; }
        public decimal? Valor { get; set; }
        public string NomeItem { get; set; }
    }
}
