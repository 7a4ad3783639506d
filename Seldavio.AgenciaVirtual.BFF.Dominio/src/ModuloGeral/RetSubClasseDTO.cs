/*
 * Returns a subclass with its class code, name and related Classe object.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetSubClasseDTO
    {
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; } 
        public string NomeClasse { get; set; } 

        public Classe Classe { get; set; }
    }
}
