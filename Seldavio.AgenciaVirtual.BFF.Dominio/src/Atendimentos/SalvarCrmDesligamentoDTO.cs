/*
 * Save input for a disconnection request. Here DesligamentoProgramado accepts any string, and the
 * setter check runs only when a value is assigned to CrmDesligamento.DesligamentoProgramado.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrmDesligamentoDTO
    {
        public int CodigoAtendimento { get; set; }
        public string Requerente { get; set; }
        public string Observacao { get; set; }
        public string Fone { get; set; }
        public long CodigoUc { get; set; }
        public DateTime DataDesligamento { get; set; }
        public decimal LeituraKwh { get; set; }
        public string DesligamentoProgramado { get; set; }
        public string Inscricao { get; set; }
    }
}
