/*
 * Email change request like GerarCrmTrocaEmailDTO, but its CodigoAtendimentoPai is nullable, so
 * null means no parent code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class TrocarEmailDTO
    {
        public int? CodigoAtendimentoPai { get; set; }
        public string Email { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string EmailAnt { get; set; }
    }
}
