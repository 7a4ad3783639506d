/*
 * Summarizes consumption over a range of billing months: monthly and daily averages, and the
 * lowest and highest consumption with their months and values.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosInfoConsumoHistorico
    {
        public DateTime MesFaturamentoInicial { get; set; }
        public DateTime MesFaturamentoFinal { get; set; }
        public decimal MediaMensal { get; set; }
        public decimal MediaDiaria { get; set; }
        /// <summary>
        /// Nothing here checks that MenorConsumo is not above MaiorConsumo.
        /// </summary>
        public decimal MenorConsumo { get; set; }
        public decimal MaiorConsumo { get; set; }
        public DateTime MesMenorConsumo { get; set; }
        public DateTime MesMaiorConsumo { get; set; }
        public decimal ValorMaiorConsumo { get; set; }
        public decimal ValorMenorConsumo { get; set; }
    }
}
