/*
 * Email dispatch result: attendance and sequence codes, ReceberFaturaPorEmail text, and an
 * Exception field holding text rather than an exception object.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetEnvioEmailDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public string Exception { get; set; }
        public string ReceberFaturaPorEmail { get; set; }
    }
}
