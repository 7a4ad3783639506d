/*
 * Has the same fields as Bairros, except that CodigoMunicipio replaces CodigoRegiao.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetBairros
    {
        public int Id { get; set; }

        public int CodigoMunicipio { get; set; }

        public string Nome { get; set; }

        public string Perimetro { get; set; }

        public string AtendServPostal { get; set; }
    }
}
