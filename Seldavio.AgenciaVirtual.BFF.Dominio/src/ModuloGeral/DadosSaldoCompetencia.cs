/*
 * Holds the balances of one AnoMes for a unit, as listed by
 * DadosUcMicrogeracaoDTO.DadosSaldoCompetencia; a null balance stays distinct from zero.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosSaldoCompetencia
    {
        public DateTime AnoMes { get; set; }

        public decimal? SaldoNp { get; set; }
                
        public decimal? SaldoInt { get; set; }
                
        public decimal? SaldoFp { get; set; }
                
        public decimal? SaldoIrrig { get; set; }

        /// <summary>
        /// Non-nullable, so when unset this reads DateTime.MinValue.
        /// </summary>
        public DateTime VencimentoSaldo { get; set; }
    }
}
