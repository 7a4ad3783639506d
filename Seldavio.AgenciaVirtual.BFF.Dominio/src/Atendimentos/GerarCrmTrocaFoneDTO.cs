/*
 * Input for recording a phone change: attendance code, CodigoUc, and new and previous values for
 * both Fone and FoneCelular.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmTrocaFoneDTO
    {
        public int CodigoAtendimento { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public string FoneAnt { get; set; }
        public string FoneCelularAnt { get; set; }
        public long CodigoUc { get; set; }
    }
}
