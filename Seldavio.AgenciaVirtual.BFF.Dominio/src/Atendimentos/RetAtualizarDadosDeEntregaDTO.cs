/*
 * Delivery address returned for update as free-text street, complement, neighbourhood, postal
 * code, municipality and state fields, with the code of the delivery-change attendance.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetAtualizarDadosDeEntregaDTO
    {
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Municipio { get; set; }
        public string Uf { get; set; }
        public int CodigoAtendimentoTrocaEntrega { get; set; }
    }
}
