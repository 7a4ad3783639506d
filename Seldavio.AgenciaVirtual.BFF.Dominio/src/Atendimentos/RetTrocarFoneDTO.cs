/*
 * Phone change result: attendance and sequence codes, the resulting Fone and FoneCelular, and
 * error text in Exception.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetTrocarFoneDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public string Exception { get; set; }
    }
}
