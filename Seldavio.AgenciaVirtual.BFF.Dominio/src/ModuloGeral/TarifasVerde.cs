/*
 * Holds one row of Verde tariff values for a CodigoTabela and Bandeira: Energia prices for Fs, Fu,
 * Ps and Pu, a Demanda, ICMS-net Liquida prices and a single TusdGFioB. No value is computed or
 * validated here.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasVerde
    {
        public int Id { get; set; }
        public int CodigoTabela { get; set; }
        public EnumBandeira Bandeira { get; set; }
        /// <summary>
        /// Each of Fs, Fu, Ps and Pu has a total plus Tusd and Te parts, stored independently;
        /// EnergiaFs is not summed from EnergiaFsTusd and EnergiaFsTe.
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
        public decimal Demanda { get; set; }
        /// <summary>
        /// Liquida values come in Normal and Gd pairs, except LiquidaDemandaIcms, which has a
        /// single value.
        /// </summary>
        public decimal LiquidaFIcmsNormal { get; set; }
        public decimal LiquidaFIcmsGd { get; set; }
        public decimal LiquidaPAbraceIcmsNormal { get; set; }
        public decimal LiquidaPAbraceIcmsGd { get; set; }
        public decimal LiquidaFAbraceIcmsNormal { get; set; }
        public decimal LiquidaFAbraceIcmsGd { get; set; }
        public decimal LiquidaDemandaIcms { get; set; }
        public decimal LiquidaPIcmsNormal { get; set; }
        public decimal LiquidaPIcmsGd { get; set; }

        public decimal LiquidaResIcmsNormal { get; set; }
        public decimal LiquidaResIcmsGd { get; set; }
        /// <summary>
        /// One FioB value, where TarifasConvencional keeps TipoI and TipoII apart.
        /// </summary>
        public decimal TusdGFioB { get; set; }
       
    }
}
