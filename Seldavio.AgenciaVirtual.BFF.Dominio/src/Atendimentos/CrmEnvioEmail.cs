/*
 * Request to email documents for an attendance, recording the target address, phone, requester,
 * the printed document, the send confirmation and the status.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmEnvioEmail
    {
        public int Id { get; set; }
        public string ConfirmacaoEnvioEmail { get; set; }
        public string DocumentoImpresso { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public DateTime DataHora { get; set; }
        public string Requerente { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Nullable here, unlike the long CodigoUc in EnvioEmailDTO, so a record can exist without
        /// a consumer unit.
        /// </summary>
        public long? CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
    }
}
