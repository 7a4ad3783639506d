/*
 * Input for creating a request record of a given EnumCrmSolicitacoesTipo, with status, attendance
 * code, optional CodigoUc, and contact, address and description data.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmSolicitacoesDTO
    {
        public EnumCrmSolicitacoesTipo Tipo { get; set; }

        public EnumStatusAtendWeb Status { get; set; }
        public int CodigoAtendimento { get; set; }
        public long? CodigoUc { get; set; }
        public string Email { get; set; }

        public string Descricao { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public string Requerente { get; set; }
        /// <summary>
        /// CodigoMunicipio and CodigoBairro are non-nullable here, so unset values arrive as 0;
        /// CrmSolicitacoes has no CodigoMunicipio field.
        /// </summary>
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Endereco { get; set; }
        public string Inscricao { get; set; }
    }
}
