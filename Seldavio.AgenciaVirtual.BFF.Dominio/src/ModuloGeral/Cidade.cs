/*
 * Holds a Nome and a Uf string, with no other fields.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Cidade
    {

        public string Nome { get; set; }


        public string Uf { get; set; }
    }
}
