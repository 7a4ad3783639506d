/*
 * Print-log entry shape: an Id, an EnumOrigemLogsConexao origin, numeric Tipo and Codigo, a
 * timestamp and the CodigoUc it refers to.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmLogsImpressao
    {
        public int Id { get; set; }
        public EnumOrigemLogsConexao Origem { get; set; }
        /// <summary>
        /// A plain int, not an enum, so any value is accepted.
        /// </summary>
        public int Tipo { get; set; }
        public int Codigo { get; set; }
        public DateTime DataHora { get; set; }
        public long CodigoUc { get; set; }
    }
}
