/*
 * Shape of a request record of one EnumCrmSolicitacoesTipo kind, carrying status, contact and
 * address data, the chosen service's code and name, and optional links to attendance, web
 * attendance, login and CodigoUc.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmSolicitacoes
    {
        public int Id { get; set; }
        public EnumCrmSolicitacoesTipo Tipo { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Email { get; set; }
        public string Descricao { get; set; }
        public string Endereco { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public string Requerente { get; set; }
        /// <summary>
        /// Same names as the RetServicoDTO pair built by ServCrmSolicitacoes.TrazServicoPorTipo;
        /// CodigoServico is non-nullable and reads 0 when unset.
        /// </summary>
        public string NomeServico { get; set; }
        public int? CodigoBairro { get; set; }
        public int? CodigoRegiao { get; set; }
        public long? CodigoUc { get; set; }
        public int CodigoServico { get; set; }
        public int? CodigoAtendWeb { get; set; }
        /// <summary>
        /// An int? here but a string in CriarReclamacaoDTO and FaleConoscoDTO, so moving values
        /// between them needs conversion.
        /// </summary>
        public int? CodigoLogin { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Inscricao { get; set; }
    }
}
