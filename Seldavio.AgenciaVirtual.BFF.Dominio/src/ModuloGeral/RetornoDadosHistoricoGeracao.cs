/*
 * Describes one generation history row with its credit, balance, Canal and GrupoTransicaoLei14300,
 * and groups such rows into five named lists inside RetornoDadosHistoricoGeracaoCanais.
 */
using System;
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetornoDadosHistoricoGeracao
    {
        public string Operacao { get; set; }
        public DateTime MesFaturamento { get; set; }
        public DateTime MesGeracao { get; set; }
        public decimal ValorCreditado { get; set; }
        /// <summary>
        /// kWh counts and Saldo are int, so fractional kWh cannot be held, while ValorCreditado is
        /// decimal.
        /// </summary>
        public int KwhGerado { get; set; }
        public int kwhCreditado { get; set; }
        public int Saldo { get; set; }
        public EnumCanalUcMicroGeracaoHistorico Canal { get; set; }
        /// <summary>
        /// Kept as a string rather than a DateTime, so no parsing or format check happens here.
        /// </summary>
        public string AnoMesEntradaOriginal { get; set; }

        public EnumGrupoTransicaoLei14300 GrupoTransicaoLei14300 { get; set; }

    }

    /// <summary>
    /// Each of these five subclasses is a bare List&lt;RetornoDadosHistoricoGeracao&gt; with no
    /// added members.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoPonta : List<RetornoDadosHistoricoGeracao>
    {

    }

    public class RetornoDadosHistoricoGeracaoForaPonta : List<RetornoDadosHistoricoGeracao>
    {

    }

    public class RetornoDadosHistoricoGeracaoIrrigante : List<RetornoDadosHistoricoGeracao>
    {

    }

    public class RetornoDadosHistoricoGeracaoIntermediario : List<RetornoDadosHistoricoGeracao>
    {

    }

    public class RetornoDadosHistoricoGeracaoKwhNormal : List<RetornoDadosHistoricoGeracao>
    {

    }

    /// <summary>
    /// Properties are typed as plain List&lt;RetornoDadosHistoricoGeracao&gt;, so either a subclass
    /// instance or an ordinary list fits; all five are null until assigned.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoCanais
    {
        public List<RetornoDadosHistoricoGeracao> RetornoDadosHistoricoGeracaoPonta { get; set; }

        public List<RetornoDadosHistoricoGeracao> RetornoDadosHistoricoGeracaoForaPonta { get; set; }

        public List<RetornoDadosHistoricoGeracao> RetornoDadosHistoricoGeracaoIrrigante { get; set; }

        public List<RetornoDadosHistoricoGeracao> RetornoDadosHistoricoGeracaoIntermediario { get; set; }

        public List<RetornoDadosHistoricoGeracao> RetornoDadosHistoricoGeracaoKwhNormal { get; set; }
    }
}
