/*
 * Describes a region by Id, Nome and Uf; Ruas refers to it.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Regiao
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Uf { get; set; } 
    }
}
