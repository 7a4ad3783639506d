/*
 * Input for recording a due-day change: phone, attendance code, CodigoUc, and the new and previous
 * due-day codes.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmTrocaDiaVctoDTO
    {

        public string Fone { get; set; }

        public int CodigoAtendimento { get; set; }

        public int CodigoDiaVencto { get; set; }

        public int CodigoDiaVenctoAnt { get; set; }

        public long CodigoUc { get; set; }
    }
}
