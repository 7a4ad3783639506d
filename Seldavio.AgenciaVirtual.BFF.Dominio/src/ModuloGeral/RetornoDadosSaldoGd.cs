/*
 * Snapshot of a unit's nullable balances plus ProximoSaldoVencer and its value; UcMicroVinc and
 * UcMicrogeracaoVinc carry one as DadosSaldoGdVinculada.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetornoDadosSaldoGd
    {
        public decimal? SaldoNp { get; set; }

        public decimal? SaldoInt { get; set; }

        public decimal? SaldoFp { get; set; }

        public decimal? SaldoIrrig { get; set; }

        public decimal? SaldoVencer { get; set; }

        /// <summary>
        /// Unset dates read DateTime.MinValue.
        /// </summary>
        public DateTime ProximoSaldoVencer { get; set; }

        public DateTime AnoMes { get; set; }

        public decimal ValorProximoSaldoVencer { get; set; }
    }
}
