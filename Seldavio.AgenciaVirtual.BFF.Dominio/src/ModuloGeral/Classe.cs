/*
 * Pairs an integer Id with a Nome; AliquotasIcms references it through its Classe property.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Classe
    {
        public int Id { get; set; }

        public string Nome { get; set; }
    }
}
