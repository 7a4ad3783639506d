/*
 * Record of a due-day change, keeping the new CodigoDiaVencto beside the previous
 * CodigoDiaVenctoAnt, with status, analyst, phone, time, CodigoUc and optional attendance, web
 * attendance and login codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmTrocaDiaVcto
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public int? CodigoAtendimento { get; set; }
        /// <summary>
        /// A plain int with no range check here, so any value is accepted.
        /// </summary>
        public int CodigoDiaVencto { get; set; }
        public int CodigoDiaVenctoAnt { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public DateTime DataHora { get; set; }
    }
}
