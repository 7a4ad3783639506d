/*
 * Links a tariff code to a class code and to its SubClasse and Tarifas objects by Id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasClasse
    {
        public int Id { get; set; }
        public string CodigoTarifa { get; set; }
        public int CodigoClasse { get; set; }
        public SubClasse SubClasse { get; set; }
        public Tarifas Tarifas { get; set; }
    }
}
