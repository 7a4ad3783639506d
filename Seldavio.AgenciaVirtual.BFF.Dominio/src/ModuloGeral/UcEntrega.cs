/*
 * Address parts as strings; Cep and Uf have no format check, and any field may be null.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcEntrega
    {
        public string Cidade { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Uf { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
    }
}
