/*
 * Record shape for an irregularity report: who analysed it, when, its EnumStatusAtendWeb status,
 * an optional attendance code, and the reporter's address, district, region, phone and name data.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmDenunciaIrregularidade
    {
        public string UsuarioAnalise { get; set; }
        public DateTime DataHora { get; set; }
        /// <summary>
        /// An unset Status holds the enum value 0.
        /// </summary>
        public EnumStatusAtendWeb Status { get; set; }
        /// <summary>
        /// Nullable, so no code is null and is told apart from 0.
        /// </summary>
        public int? CodigoAtendimento { get; set; }
        public string Observacao { get; set; }
        public string Endereco { get; set; }
        public int? CodigoBairro { get; set; }
        public int? CodigoRegiao { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Requerente { get; set; }
        public string Inscricao { get; set; }
    }
}
