/*
 * Input for recording an email change: phone, attendance code, CodigoUc, and the new and previous
 * email addresses.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmTrocaEmailDTO
    {
        public string Fone { get; set; }

        public int CodigoAtendimento { get; set; }

        public string Email { get; set; }

        public string EmailAnt { get; set; }

        public long CodigoUc { get; set; }
    }
}
