/*
 * Carries the address of a unit by CodigoUc, both as display names (NomeBairro, NomeRegiao,
 * NomeRua) and as CodigoRegiao and CodigoBairro codes, plus a Nome.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcTrocaTitularidadeDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string NomeBairro { get; set; }
        public string NomeRegiao { get; set; }
        public string NomeRua { get; set; }
        public int Numero { get; set; }
        public string Cep { get; set; }
        public string Complemento { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
    }
}
