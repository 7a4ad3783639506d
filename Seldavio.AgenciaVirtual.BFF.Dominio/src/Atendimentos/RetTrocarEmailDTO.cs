/*
 * Email change result: attendance and sequence codes, the resulting Email, and error text in
 * Exception.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetTrocarEmailDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public string Email { get; set; }
        public string Exception { get; set; }
    }
}
