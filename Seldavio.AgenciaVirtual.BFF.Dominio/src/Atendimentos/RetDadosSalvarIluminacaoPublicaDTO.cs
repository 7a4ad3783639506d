/*
 * Data returned for the public-lighting request. It holds requester contacts, municipality and
 * neighbourhood each as a code plus a name, postal code, address and complement. It also holds a
 * message title and body, the same pair RetDadosMsgIluminacaoPublicaDTO carries on its own.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosSalvarIluminacaoPublicaDTO
    {
        public string Requerente { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public int CodigoMunicipio { get; set; }
        public string NomeMunicipio { get; set; }
        public string Cep { get; set; }
        public int CodigoBairro { get; set; }
        public string NomeBairro { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string TituloMensagem { get; set; }
        public string CorpoMensagem { get; set; }
    }
}
