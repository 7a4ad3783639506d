/*
 * Input for an email dispatch tied to a required attendance code and CodigoUc, carrying requester,
 * note, phone, email address and DocumentoImpresso text.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmEnvioEmailDTO
    {
        public int CodigoAtendimento { get; set; }
        public string Requerente { get; set; }
        public string Observacao { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public string DocumentoImpresso { get; set; }
        public long CodigoUc { get; set; }
    }
}
