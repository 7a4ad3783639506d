/*
 * Record of a class change, holding the new CodigoClasse and CodigoSubClasse beside the previous
 * values in the Ant fields, with status, analyst, phone, time, CodigoUc and optional attendance,
 * web attendance and login codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmTrocaClasse
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoClasse { get; set; }
        /// <summary>
        /// The Ant pair keeps the values from before the change, so both states stay on the record.
        /// </summary>
        public int CodigoSubClasseAnt { get; set; }
        public int CodigoClasseAnt { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
    }
}
