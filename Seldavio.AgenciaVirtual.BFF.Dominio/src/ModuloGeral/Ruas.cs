/*
 * Describes a street by Id, Cep, Nome and Tipo, linked to its Bairros and Regiao objects.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Ruas
    {
        public int Id { get; set;}
        public string Cep { get; set;}
        public string Nome { get; set;}
        public string Tipo { get; set;}
        public Bairros Bairros { get; set; }   
        public Regiao Regiao { get; set; }  
    }
}
