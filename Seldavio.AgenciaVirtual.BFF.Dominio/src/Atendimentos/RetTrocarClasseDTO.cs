/*
 * Class-change result: attendance and sequence codes, the resulting class and subclass codes, and
 * error text in the string Exception.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetTrocarClasseDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoSequencia { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoClasse { get; set; }
        public string Exception { get; set; }
    }
}
