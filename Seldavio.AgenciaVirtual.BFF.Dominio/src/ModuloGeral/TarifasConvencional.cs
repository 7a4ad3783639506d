/*
 * Holds one tariff row: ICMS-net prices, Tusd prices split into Compl and FioB parts, Te prices
 * split into Encargos and Energia parts, the combined Tusd, Te and total prices, up to five
 * consumption bands, the Bandeira and CodigoTarifa. Every value is an independent auto-property,
 * so the class derives nothing and checks nothing: totals, parts and band counts agree only if the
 * producer filled them consistently. Non-nullable decimals and ints read 0 when unset, so a
 * missing price cannot be told apart from a zero price.
 */
using Seldavio.NetCore.Domain.Base;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasConvencional
    {
        /// <summary>
        /// Two separate FioB values for TipoI and TipoII; TarifasVerde keeps a single TusdGFioB
        /// instead.
        /// </summary>
        public decimal TusdGFiobTipoII { get; set; }
        public decimal TusdGFiobTipoI { get; set; }

        #region ICMS Líquido
        /// <summary>
        /// Most entries come in Gd and Normal pairs per post or band; LiquidaIcmsUfer has no pair.
        /// </summary>
        public decimal LiquidaFpIcmsGd { get; set; }
        public decimal LiquidaFpIcmsNormal { get; set; }
        public decimal LiquidaIntIcmsGd { get; set; }
        public decimal LiquidaIntIcmsNormal { get; set; }
        public decimal LiquidaNpICMSGd { get; set; }
        public decimal LiquidaNpICMSNormal { get; set; }
        public decimal Liquida5IcmsGd { get; set; }
        public decimal Liquida5IcmsNormal { get; set; }
        public decimal Liquida4IcmsGd { get; set; }
        public decimal Liquida4IcmsNormal { get; set; }
        public decimal Liquida3IcmsGd { get; set; }
        public decimal Liquida3IcmsNormal { get; set; }
        public decimal Liquida2IcmsGd { get; set; }
        public decimal Liquida2IcmsNormal { get; set; }
        public decimal Liquida1IcmsGd { get; set; }
        public decimal Liquida1IcmsNormal { get; set; }
        public decimal LiquidaIcmsUfer { get; set; }
        public decimal LiquidaIcmsGd { get; set; }
        public decimal LiquidaIcmsNormal { get; set; }
        public decimal LiquidaFpResIcmsNormal { get; set; }
        public decimal LiquidaFpResIcmsGd { get; set; }
        public decimal LiquidaResIcmsNormal { get; set; }
        public decimal LiquidaResIcmsGd { get; set; }
        #endregion

        #region Campos de Fio B na Tusd Complementar
        /// <summary>
        /// Each Tusd price appears here as a Compl and FioB pair; for example EnergiaNpTusdCompl
        /// and EnergiaNpTusdFioB are named after EnergiaNpTusd, which is stored separately below
        /// and is not summed from them.
        /// </summary>
        public decimal DemandaCompl { get; set; }
        public decimal DemandaFioB { get; set; }

        public decimal EnergiaIntTusdCompl { get; set; }
        public decimal EnergiaIntTusdFioB { get; set; }

        public decimal EnergiaNpTusdCompl { get; set; }
        public decimal EnergiaNpTusdFioB { get; set; }

        public decimal EnergiaFpTusdCompl { get; set; }
        public decimal EnergiaFpTusdFioB { get; set; }

        public decimal EnergiaTusdAbraceFioB { get; set; }
        public decimal EnergiaTusdAbraceCompl { get; set; }

        /// <summary>
        /// Preco1 to Preco5 follow the same Compl and FioB split, one pair per band.
        /// </summary>
        public decimal Preco5TusdCompl { get; set; }
        public decimal Preco5TusdFioB { get; set; }
        public decimal Preco4TusdCompl { get; set; }
        public decimal Preco4TusdFioB { get; set; }
        public decimal Preco3TusdCompl { get; set; }
        public decimal Preco3TusdFioB { get; set; }
        public decimal Preco2TusdCompl { get; set; }
        public decimal Preco2TusdFioB { get; set; }
        public decimal Preco1TusdCompl { get; set; }
        public decimal Preco1TusdFioB { get; set; }
        public decimal EnergiaTusdCompl { get; set; }
        public decimal EnergiaTusdFioB { get; set; }
        #endregion

        #region Campos de encargos
        /// <summary>
        /// Te counterpart of the region above: Encargos and Energia pairs per post, Abrace and
        /// band, stored apart from EnergiaNpTe and the other Te totals.
        /// </summary>
        public decimal EnergiaIntTeEncargos { get; set; }
        public decimal EnergiaIntTeEnergia { get; set; }

        public decimal EnergiaNpTeEncargos { get; set; }
        public decimal EnergiaNpTeEnergia { get; set; }

        public decimal EnergiaFpTeEncargos { get; set; }
        public decimal EnergiaFpTeEnergia { get; set; }

        public decimal EnergiaTeAbraceEncargos { get; set; }
        public decimal EnergiaTeAbraceEnergia { get; set; }

        public decimal Preco5TeEncargos { get; set; }
        public decimal Preco5TeEnergia { get; set; }
        public decimal Preco4TeEncargos { get; set; }
        public decimal Preco4TeEnergia { get; set; }
        public decimal Preco3TeEncargos { get; set; }
        public decimal Preco3TeEnergia { get; set; }
        public decimal Preco2TeEncargos { get; set; }
        public decimal Preco2TeEnergia { get; set; }
        public decimal Preco1TeEncargos { get; set; }
        public decimal Preco1TeEnergia { get; set; }
        public decimal EnergiaTeEncargos { get; set; }
        public decimal EnergiaTeEnergia { get; set; }
        #endregion

        /// <summary>
        /// For each post a Tusd, a Te and a total are stored side by side; EnergiaNp is not
        /// computed as EnergiaNpTusd plus EnergiaNpTe, so editing one leaves the others unchanged.
        /// </summary>
        public decimal EnergiaIntTusd { get; set; }
        public decimal EnergiaIntTe { get; set; }
        public decimal EnergiaInt { get; set; }
        public decimal EnergiaNpTusd { get; set; }
        public decimal EnergiaNpTe { get; set; }
        public decimal EnergiaNp { get; set; }
        public decimal EnergiaFpTusd { get; set; }
        public decimal EnergiaFpTe { get; set; }
        public decimal EnergiaFp { get; set; }
        /// <summary>
        /// PercDescEnergiaAbrace sits beside the Abrace prices; this class applies no discount with
        /// it.
        /// </summary>
        public decimal PercDescEnergiaAbrace { get; set; }
        public decimal EnergiaTeAbrace { get; set; }
        public decimal EnergiaTusdAbrace { get; set; }
        public decimal EnergiaAbrace { get; set; }
        public EnumBandeira Bandeira { get; set; }
        /// <summary>
        /// Each band carries its own Tusd and Te price; the combined PrecoN and its FaixaNKwh limit
        /// follow further down.
        /// </summary>
        public decimal Preco5Tusd { get; set; }
        public decimal Preco5Te { get; set; }
        public decimal Preco4Tusd { get; set; }
        public decimal Preco4Te { get; set; }
        public decimal Preco3Tusd { get; set; }
        public decimal Preco3Te { get; set; }
        public decimal Preco2Tusd { get; set; }
        public decimal Preco2Te { get; set; }
        public decimal Preco1Tusd { get; set; }
        public decimal Preco1Te { get; set; }
        public decimal EnergiaTusd { get; set; }
        /// <summary>
        /// Each PrecoN pairs with an int FaixaNKwh, so band limits are whole kWh; for example
        /// Preco2 belongs with Faixa2Kwh.
        /// </summary>
        public decimal Preco5 { get; set; }
        public int Faixa5Kwh { get; set; }
        public decimal Preco4 { get; set; }
        public int Faixa4Kwh { get; set; }
        public decimal Preco3 { get; set; }
        public int Faixa3Kwh { get; set; }
        public decimal Preco2 { get; set; }
        public int Faixa2Kwh { get; set; }
        public decimal Preco1 { get; set; }
        public int Faixa1Kwh { get; set; }
        /// <summary>
        /// NumFaixas is not checked against the five pairs: a value above 5 or below 0 is accepted,
        /// and bands beyond it still hold whatever was stored.
        /// </summary>
        public int NumFaixas { get; set; }
        public decimal EnergiaTe { get; set; }
        public decimal Demanda { get; set; }
        public decimal Energia { get; set; }
        /// <summary>
        /// Plain string with no enforced format.
        /// </summary>
        public string CodigoTarifa { get; set; }
    }
}
