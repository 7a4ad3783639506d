/*
 * Holds Id, CodigoRegiao and Nome, with Perimetro and AtendServPostal kept as strings; RetBairros
 * uses CodigoMunicipio in place of CodigoRegiao.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Bairros
    {
        public int Id { get; set; }

        public int CodigoRegiao { get; set; }

        public string Nome { get; set; }

        public string Perimetro { get; set; }

        public string AtendServPostal { get; set; }
    }
}
