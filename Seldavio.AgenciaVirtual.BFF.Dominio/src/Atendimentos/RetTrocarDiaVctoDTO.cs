/*
 * Due-day change result: attendance and sequence codes, the resulting due-day code, and error text
 * in Exception.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetTrocarDiaVctoDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public int CodigoDiaVencto { get; set; }
        public string Exception { get; set; }
    }
}
