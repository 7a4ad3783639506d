/*
 * Carries a pole removal or relocation request: CodigoUc, requester name and contacts, region,
 * neighbourhood, CEP, street, house number and description, with NumeroCasa held as a string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RemocaoRecolocacaoDePoste
    {
        public long CodigoUc { get; set; }
        public string NomeRequerente { get; set; }
        public int CodigoRegiao { get; set; }
        public string Cep { get; set; }
        public int CodigoBairro { get; set; }
        public string Endereco { get; set; }
        public string NumeroCasa { get; set; }
        public string Email { get; set; }
        public string CelularNumero { get; set; }
        public string TelefoneNumero { get; set; }
        public string Descricao { get; set; }
    }
}
