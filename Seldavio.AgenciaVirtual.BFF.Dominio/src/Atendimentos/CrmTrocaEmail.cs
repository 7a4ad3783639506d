/*
 * Record of an email change holding the new Email and the previous EmailAnt, plus status, analyst,
 * phone, time, CodigoUc and optional attendance, web attendance and login codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmTrocaEmail
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Stays null unless set, so a missing previous address is null rather than empty.
        /// </summary>
        public string EmailAnt { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
    }
}
