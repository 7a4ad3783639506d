/*
 * Holds one flag's price set: Tusd, Te and TarifaAplicada values, repeated for Fx1 to Fx3 and for
 * Ponta, ForaPonta and Intermediario, plus demand figures and special charges.
 * RetTarifasBandeirasDTO holds three of these, one per flag slot.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetTarifasBandeira
    {
        /// <summary>
        /// Each group is a Tusd, Te, TarifaAplicada triple; the class computes none of them, so
        /// TarifaAplicada is whatever the producer stored, and any unset value reads 0.
        /// </summary>
        public decimal ValorTusd { get; set; }
        public decimal ValorTe { get; set; }
        public decimal TarifaAplicada { get; set; }

        public decimal ValorTusdFx1 { get; set; }
        public decimal ValorTeFx1 { get; set; }
        public decimal TarifaAplicadaFx1 { get; set; }

        public decimal ValorTusdFx2 { get; set; }
        public decimal ValorTeFx2 { get; set; }
        public decimal TarifaAplicadaFx2 { get; set; }

        public decimal ValorTusdFx3 { get; set; }
        public decimal ValorTeFx3 { get; set; }
        public decimal TarifaAplicadaFx3 { get; set; }

        public decimal ValorTusdPonta { get; set; }
        public decimal ValorTePonta { get; set; }
        public decimal TarifaAplicadaPonta { get; set; }
        public decimal ValorTusdForaPonta { get; set; }
        public decimal ValorTeForaPonta { get; set; }
        public decimal TarifaAplicadaForaPonta { get; set; }
        public decimal ValorTusdIntermediario { get; set; }
        public decimal ValorTeIntermediario { get; set; }
        public decimal TarifaAplicadaIntermediario { get; set; }
        /// <summary>
        /// Demand figures sit beside the energy triples as plain decimals, so a 0 cannot be told
        /// apart from a missing value.
        /// </summary>
        public decimal Demanda { get; set; }
        public decimal DemandaPonta { get; set; }
        public decimal DemandaForaPonta { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool VigenciaNaCompetencia { get; set; }

        /// <summary>
        /// These six names match TarifasEspecial, and PercDescIrrigacaoAt matches TarifasIrrigacao;
        /// nothing in this class copies values across.
        /// </summary>
        public decimal InterruptivelEspecialTusd { get; set; }
        public decimal IncrementalEspecialTusd { get; set; }
        public decimal InterruptivelEspecialTe { get; set; }
        public decimal IncrementalEspecialTe { get; set; }
        public decimal InterruptivelEspecial { get; set; }
        public decimal IncrementalEspecial { get; set; }
        public decimal PercDescIrrigacaoAt { get; set; }

        public decimal EncargoContaCovid { get; set; }

        public decimal EscassezHidrica { get; set; }
    }

    /// <summary>
    /// The three subclasses add no members, so their runtime type is the only difference between
    /// them; RetTarifasBandeirasDTO types its slots as the base class, so any instance fits any
    /// slot.
    /// </summary>
    public class RetTarifasBandeiraVerde : RetTarifasBandeira
    {
    }

    public class RetTarifasBandeiraAmarela : RetTarifasBandeira
    {
    }

    public class RetTarifasBandeiraVermelha : RetTarifasBandeira
    {
    }
}
