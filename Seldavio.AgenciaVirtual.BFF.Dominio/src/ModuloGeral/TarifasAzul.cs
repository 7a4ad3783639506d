/*
 * Holds one row of Azul tariff values for a CodigoTabela and an EnumBandeira: energy prices in Fs,
 * Fu, Ps and Pu groups, P and F demand, Liquida values by ICMS case, and TusdGFioB, all as
 * decimals.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasAzul
    {
        public int Id { get; set; }
        public int CodigoTabela { get; set; }
        public EnumBandeira Bandeira { get; set; }
        /// <summary>
        /// Each Energia group gives a plain value followed by its Tusd and Te values, in the order
        /// Fs, Fu, Ps, Pu.
        /// </summary>
        public decimal EnergiaFs { get; set; }
        public decimal EnergiaFsTusd { get; set; }
        public decimal EnergiaFsTe { get; set; }
        public decimal EnergiaFu { get; set; }
        public decimal EnergiaFuTusd { get; set; }
        public decimal EnergiaFuTe { get; set; }
        public decimal EnergiaPs { get; set; }
        public decimal EnergiaPsTusd { get; set; }
        public decimal EnergiaPsTe { get; set; }
        public decimal EnergiaPu { get; set; }
        public decimal EnergiaPuTusd { get; set; }
        public decimal EnergiaPuTe { get; set; }
        public decimal DemandaP { get; set; }
        public decimal DemandaF { get; set; }
        /// <summary>
        /// Liquida values pair IcmsNormal with IcmsGd for P, F, their Abrace variants and Res,
        /// while LiquidaDemandaIcms has only one form.
        /// </summary>
        public decimal LiquidaPIcmsNormal { get; set; }
        public decimal LiquidaPIcmsGd { get; set; }
        public decimal LiquidaFIcmsNormal { get; set; }
        public decimal LiquidaFIcmsGd { get; set; }
        public decimal LiquidaPAbraceIcmsNormal { get; set; }
        public decimal LiquidaPAbraceIcmsGd { get; set; }
        public decimal LiquidaFAbraceIcmsNormal { get; set; }
        public decimal LiquidaFAbraceIcmsGd { get; set; }
        public decimal LiquidaDemandaIcms { get; set; }
        public decimal LiquidaResIcmsGd { get; set; }
        public decimal LiquidaResIcmsNormal { get; set; }
        public decimal TusdGFioB { get; set; }
    }
}
