/*
 * Creates customer requests of a given type in E2Comercial. GerarCrmSolicitacoes first resolves
 * the service for the type. To do this, TrazServicoPorTipo loads the ParamAtendimento row with its
 * service-code fields and hands it, with the type, to IServCrmSolicitacoes, whose result supplies
 * the service name and code. The method then fills Inscricao from IAplicUsuarios when the caller
 * left it empty, replaces empty text fields with a single space, and posts the record to "Salvar".
 * Nothing is returned, so callers get no Id back.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmSolicitacoes : IAplicCrmSolicitacoes
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IServCrmSolicitacoes _servCrmSolicitacoes;
        private readonly IAplicUsuarios _aplicUsuarios;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicCrmSolicitacoes(IConfiguration configuracao, IHttpContextAccessor context, IServCrmSolicitacoes servCrmSolicitacoes, IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _servCrmSolicitacoes = servCrmSolicitacoes;
            _aplicUsuarios = aplicUsuarios;
        }

        public void GerarCrmSolicitacoes(GerarCrmSolicitacoesDTO dto)
        {
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            // Resolved before the save, so an exception here means nothing is posted. It builds a
            // second helper of its own.
            RetServicoDTO retServicoDTO = TrazServicoPorTipo(dto.Tipo);

            // Only a null or empty Inscricao is replaced, and the new value is written into the
            // caller's DTO as well.
            if (string.IsNullOrEmpty(dto.Inscricao))
            {
                dto.Inscricao = _aplicUsuarios.BuscarInscricaoUsuario();
            }

            string urlSolicitacoes = helperE2Comercial.MontaUrlE2Comercial("CrmSolicitacoes", "Salvar");

            // Each text field falls back to a single space: a null or empty Fone becomes " ",
            // while "3333" passes through unchanged. CodigoRegiao takes dto.CodigoMunicipio. The
            // service name and code come from retServicoDTO, and DataHora is the server's local
            // time.
            CrmSolicitacoes crmSolicitacoes = new CrmSolicitacoes
            {
                Id = 0,
                Tipo = dto.Tipo,
                Status = dto.Status,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                Email = string.IsNullOrEmpty(dto.Email) ? " " : dto.Email,
                Descricao = string.IsNullOrEmpty(dto.Descricao) ? " " :  dto.Descricao,
                Endereco = string.IsNullOrEmpty(dto.Endereco) ? " " : dto.Endereco,
                Celular = string.IsNullOrEmpty(dto.Celular) ? " " : dto.Celular,
                Fone = string.IsNullOrEmpty(dto.Fone) ? " " : dto.Fone,
                Requerente = string.IsNullOrEmpty(dto.Requerente) ? " " : dto.Requerente,
                NomeServico = retServicoDTO.NomeServico,
                CodigoBairro = dto.CodigoBairro,
                CodigoRegiao = dto.CodigoMunicipio,
                CodigoUc = dto.CodigoUc,
                CodigoServico = retServicoDTO.CodigoServico,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                UsuarioAnalise = " ",
                Inscricao = dto.Inscricao
            };
            // The save response is not read, and no lookup follows.
            helperE2Comercial.PostAsync<UseHttpResponse<object>, CrmSolicitacoes>(urlSolicitacoes, crmSolicitacoes);
        }

        /// <summary>
        /// Each call re-reads ParamAtendimento; nothing is cached between calls.
        /// </summary>
        public RetServicoDTO TrazServicoPorTipo(EnumCrmSolicitacoesTipo tipo)
        {
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            ParamAtendimento paramAtendimento = BuscarParamAtendimento(helperE2Comercial);

            return _servCrmSolicitacoes.TrazServicoPorTipo(paramAtendimento, tipo);
        }

        // =============================================================================
        // MÉTODOS PRIVADOS AUXILIARES
        // =============================================================================

        /// <summary>
        /// Método responsável por buscar os parâmetros gerais do atendimento.
        /// </summary>
        /// <param name="helper">HttpHelperE2Comercial.</param>
        /// <returns>ParamAtendimento.</returns>
        private ParamAtendimento BuscarParamAtendimento(HttpHelperE2Comercial helper)
        {
            // Busca as informações de paramatendimento
            string urlAcesso = helper.MontaUrlE2Comercial("ParamAtendimento", "Listar");

            // Reads the row whose Id is 1 and requests only the five service-code fields.
            QueryParamsAv query = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string>
                {
                    "CodigoServicoCcVerifLeitMed",
                    "CodigoServicoCcFaltaEnergia",
                    "CodigoServicoCcIluminacaoPub",
                    "CodigoServicoCcPostes",
                    "CodigoServicoCcOutros"
                },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = 1 },
                },
            };

            // Returns null when no row matches, and TrazServicoPorTipo passes that null on to
            // IServCrmSolicitacoes unchanged.
            return helper.PostAsync<UseHttpResponse<System.Collections.Generic.List<ParamAtendimento>>, QueryParamsAv>(urlAcesso, query).Content.FirstOrDefault();
        }
    }
}
