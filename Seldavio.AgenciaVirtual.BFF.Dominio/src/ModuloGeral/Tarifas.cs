/*
 * Two id and name shapes, TarifasDTO and Tarifas; Tarifas adds Inativo, and every field is an
 * unvalidated string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasDTO
    {
        public string Id { get; set; }
        public string Nome { get; set; }
    }

    public class Tarifas
    {
        public string Id { get; set; }
        public string Nome { get; set; }
        public string Inativo { get; set; }
    }
}
