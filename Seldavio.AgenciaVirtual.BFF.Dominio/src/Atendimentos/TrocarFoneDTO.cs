/*
 * Phone change request like GerarCrmTrocaFoneDTO, with a nullable CodigoAtendimentoPai instead of
 * a required CodigoAtendimento; null means no parent code is given.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class TrocarFoneDTO
    {
        public int? CodigoAtendimentoPai { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public long CodigoUc { get; set; }
        public string FoneAnt { get; set; }
        public string FoneCelularAnt { get; set; }
    }
}
