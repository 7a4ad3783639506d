/*
 * Describes a subclass by Id and Nome, linked to its Classe.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SubClasse
    {
        public  int Id { get; set; }
        public string Nome { get; set; }
        public Classe Classe { get; set; }
    }
}
