/*
 * Self-reading submission for a UC under a parent attendance. It holds consumption (LeituraKwh)
 * and generation (LeituraGeracao) values for the total and the four time slots, plus the reading
 * date. It also holds one uploaded photo per value as IFormFile, which ties the type to ASP.NET
 * Core form binding.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Microsoft.AspNetCore.Http;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarAutoLeituraDTO
    {
        public int CodigoAtendimentoPai { get; set; }

        public long CodigoUc { get; set; }

        public decimal LeituraKwh { get; set; }

        public decimal LeituraKwhNaPonta { get; set; }

        public decimal LeituraKwhIntermediario { get; set; }

        public decimal LeituraKwhForaPonta { get; set; }

        public decimal LeituraKwhReservado { get; set; }

        public decimal LeituraGeracao { get; set; }

        public decimal LeituraGeracaoNaPonta { get; set; }

        public decimal LeituraGeracaoIntermediario { get; set; }

        public decimal LeituraGeracaoForaPonta { get; set; }

        public decimal LeituraGeracaoReservado { get; set; }

        public DateTime DataLeitura { get; set; }

        /// <summary>
        /// Each photo pairs by suffix with a reading, for example FotoLeituraKwhNaPonta with
        /// LeituraKwhNaPonta. A photo left out of the form stays null, while its decimal reading
        /// defaults to 0.
        /// </summary>
        public IFormFile FotoLeituraKwh { get; set; }

        public IFormFile FotoLeituraKwhNaPonta { get; set; }

        public IFormFile FotoLeituraKwhIntermediario { get; set; }

        public IFormFile FotoLeituraKwhForaPonta { get; set; }

        public IFormFile FotoLeituraKwhReservado { get; set; }

        public IFormFile FotoLeituraGeracao { get; set; }

        public IFormFile FotoLeituraGeracaoNaPonta { get; set; }

        public IFormFile FotoLeituraGeracaoIntermediario { get; set; }

        public IFormFile FotoLeituraGeracaoForaPonta { get; set; }

        public IFormFile FotoLeituraGeracaoReservado { get; set; }

    }
}
