/*
 * Payload to insert a CRM request: service code and name, requester contacts, address,
 * description, and region and neighbourhood codes. CodigoUc is nullable, so a request can be made
 * without a UC.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class InsereSolicitacaoCrmSolicitacoesDTO
    {
        public int CodigoServico { get; set; }
        public string NomeServico { get; set; }
        public string Requerente { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
        public string Email { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public long? CodigoUc { get; set; }
    }
}
