/*
 * Gathers a unit's Microgeracao settings, its linked units, a balance snapshot for a linked unit
 * and a per-month balance list of DadosSaldoCompetencia for the generating unit.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosUcMicrogeracaoDTO
    {
        public long CodigoUc { get; set; }

        public EnumGrupoTransicaoLei14300 GrupoTransicaoLei14300 { get; set; }

        public decimal PotenciaInstalada { get; set; }

        public EnumModalidadeMicroGeracao Modalidade { get; set; }
        public EnumFonteUtilizadaGD FonteUtilizadaGd { get; set; }
        public EnumFormaCreditoMicrogeracao FormaCreditoMicrogeracao { get; set; }

        public decimal PercentualFatUcGeradora { get; set; }

        /// <summary>
        /// Null until a caller assigns it; nothing here creates an empty list, so iterate only
        /// after a null check.
        /// </summary>
        public List<UcMicrogeracaoVinc> UcMicrogeracaoVinc { get; set; }

        #region Saldo Unidade Vinculada

        /// <summary>
        /// Same nullable balance fields as RetornoDadosSaldoGd, without AnoMes; null means no
        /// value, not zero.
        /// </summary>
        public decimal? SaldoNp { get; set; }

        public decimal? SaldoInt { get; set; }

        public decimal? SaldoFp { get; set; }

        public decimal? SaldoIrrig { get; set; }

        public decimal? SaldoVencer { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ProximoSaldoVencer { get; set; }

        public decimal ValorProximoSaldoVencer { get; set; }

        #endregion

        #region Saldo da Unidade Geradora

        /// <summary>
        /// Also null until assigned.
        /// </summary>
        public List<DadosSaldoCompetencia> DadosSaldoCompetencia { get; set; }

        #endregion
    }
}
