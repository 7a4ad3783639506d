/*
 * Returns one chargeable service item with its code, name and a decimal tariff for each of
 * single-phase, two-phase, three-phase and high-voltage supply.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetServicosCobraveis
    {
        public int CodigoItem { get; set; }
        public string NomeItem { get; set; }
        public decimal TarifaMonofasico { get; set; }
        public decimal TarifaBifasico { get; set; }
        public decimal TarifaTrifasico { get; set; }
        public decimal TarifaAltaTensao { get; set; }
    }
}
