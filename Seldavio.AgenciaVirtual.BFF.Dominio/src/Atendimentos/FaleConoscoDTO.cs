/*
 * Contact-form shape with requester, email, phone, free-text Observacao and string Tipo, plus
 * status, analyst, time and optional CodigoUc, attendance, web attendance and consumer codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class FaleConoscoDTO
    {
        public string Email { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public string Requerente { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Observacao { get; set; }
        public long? CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        /// <summary>
        /// A string here, unlike the int? used in the Crm record types.
        /// </summary>
        public string CodigoLogin { get; set; }
        public int? CodigoConsumidor { get; set; }
        /// <summary>
        /// Free text, not an EnumCrmSolicitacoesTipo.
        /// </summary>
        public string Tipo { get; set; }
        public string Inscricao { get; set; }
    }
}
