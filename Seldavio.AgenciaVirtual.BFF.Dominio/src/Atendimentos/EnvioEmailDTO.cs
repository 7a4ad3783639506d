/*
 * Input for an email request: CodigoAtendimentoPai optionally links a parent attendance, and the
 * other fields are contact, document and unit data.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class EnvioEmailDTO
    {
        public int? CodigoAtendimentoPai { get; set; }
        public string Requerente { get; set; }
        public string Observacao { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public string DocumentoImpresso { get; set; }
        public long CodigoUc { get; set; }
    }
}
