/*
 * Returns a unit's latest invoice, with its amount, cost breakdown, reading dates, kWh figures and
 * grouped items, held as plain properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosRetornoUltimaFaturaUc
    {
        public DateTime AnoMes { get; set; }
        public DateTime DataPagto { get; set; }
        public int CodigoFatura { get; set; }
        public int DiasConsumo { get; set; }
        public decimal ValorFatura { get; set; }
        /// <summary>
        /// The seven Abertura decimals are set independently, and no code here ties their sum to
        /// ValorFatura.
        /// </summary>
        public decimal AberturaTributos { get; set; }
        public decimal AberturaTransmissao  { get; set; }
        public decimal AberturaDistribuicao { get; set; }
        public decimal AberturaEncargos { get; set; }
        public decimal AberturaEnergia { get; set; }
        public decimal AberturaPerdas { get; set; }
        public decimal  AberturaOutros { get; set; }
        /// <summary>
        /// The three reading dates are non-nullable, so a missing date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataLProxima { get; set; }
        public DateTime DataLAtual { get; set; }
        public DateTime DateLAnterior { get; set; }
        public decimal ConstanteKwh { get; set; }
        public int QkwhIrrigacao { get; set; }
        public int KwhReal { get; set; }
        public int KwhFaturado { get; set; }
        public int KwhRealConvencional { get; set; }
        public int KwhRealBrancaFp { get; set; }
        public int KwhRealBrancaInt { get; set; }
        public int KwhRealBrancaNp { get; set; }
        /// <summary>
        /// The list is null until assigned.
        /// </summary>
        public List<AgrupamentoItensFatura> AgrupamentoItensFatura { get; set; }
    }
}
