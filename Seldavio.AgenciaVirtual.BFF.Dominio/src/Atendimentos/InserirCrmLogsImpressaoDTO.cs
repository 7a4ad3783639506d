/*
 * Print-log insert shape: the fields of CrmLogsImpressao plus a CodigoAtendimento, which
 * CrmLogsImpressao itself does not hold.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class InserirCrmLogsImpressaoDTO
    {
        public int Id { get; set; }
        public int CodigoAtendimento { get; set; }
        public EnumOrigemLogsConexao Origem { get; set; }
        public int Tipo { get; set; }
        public int Codigo { get; set; }
        /// <summary>
        /// No default here, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime DataHora { get; set; }
        public long CodigoUc { get; set; }

    }
}
