/*
 * Print-log save input: attendance code, EnumOrigemLogsConexao origin, numeric Tipo and Codigo,
 * and CodigoUc; it has no Id or DataHora.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrmLogsImpressaoDTO
    {
        public int CodigoAtendimento { get; set; }
        public EnumOrigemLogsConexao Origem { get; set; }
        public int Tipo { get; set; }
        public int Codigo { get; set; }
        public long CodigoUc { get; set; }
    }
}
