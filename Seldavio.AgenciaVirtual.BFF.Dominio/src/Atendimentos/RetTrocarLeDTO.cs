/*
 * Plain data carrier for one address result, with service and sequence codes, address fields, and
 * an Exception held as a string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetTrocarLeDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public string Uf { get; set; }
        public string Municipio { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
        public string Exception { get; set; }
    }
}
