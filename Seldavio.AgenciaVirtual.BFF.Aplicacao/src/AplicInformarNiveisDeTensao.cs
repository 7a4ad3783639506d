/*
 * Records a voltage-level complaint for a consumer unit. A service protocol is opened first under
 * the parent protocol read from the token. The complaint is then posted to the agency service with
 * that protocol's id and the inscription of the unit's consumer. If the post call throws, the
 * protocol is removed and a new exception is raised; otherwise the protocol id is returned.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Classe que representa a aplicação de Informar Níveis de Tensão.
    /// </summary>
    public class AplicInformarNiveisDeTensao : IAplicInformarNiveisDeTensao
    {
        private readonly IConfiguration _configuracao;
        /// <summary>
        /// Passed with the configuration to each HTTP helper the method builds for its own call.
        /// </summary>
        private readonly IHttpContextAccessor _context;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicUsuarios _aplicUsuarios;

        public AplicInformarNiveisDeTensao(IConfiguration configuracao, IHttpContextAccessor context, IAplicCrmSolicitacoes aplicCrmSolicitacoes, IAplicProtocolo aplicProtocolo, IAplicUc aplicUc, IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicProtocolo = aplicProtocolo;
            _aplicUc = aplicUc;
            _aplicUsuarios = aplicUsuarios;
        }

        /// <summary>
        /// Insere na tabela CRM_NIVELTENSAO_AV os dados de Informar Níveis de Tensão.
        /// </summary>
        public int InformarNiveisDeTensao(InformarNiveisDeTensaoDTO dto)
        {
            // Recupera o código do protocolo pai da token
            var codigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

            // Iniciar atendimento do protocolo
            var protocoloDto = new IniciaProtocoloDTO
            {
                TipoAtendWeb = EnumTipoAtendWeb.Servicos,
                CodigoAtendimentoPai = codigoAtendimentoPai,
                Email = dto.Email,
                Requerente = dto.Requerente
            };
            // The protocol is opened before the complaint is posted, because its id is the key of
            // the CRM_NIVELTENSAO_AV row.
            Atendimento protocoloAtendimento = _aplicProtocolo.IniciaProtocolo(protocoloDto);

            // The URL is built from the "Servicos" route and the "NiveisDeTensao" action on the
            // agency service.
            var http = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            string url = http.MontaUrlE2AgenciaVirtual("Servicos", "NiveisDeTensao");

            // The inscription of the unit's consumer.
            var inscricao = _aplicUc.BuscarDadosUc(dto.CodigoUc)?.Consumidor.Inscricao;

            // The occurrence date and time, phone and contact channel are copied from the input as
            // they are; unlike the power-outage flow, the phone keeps any non-digit characters.
            var niveisDeTensao = new InserirCrmNivelDeTensaoAVDTO
            {
                CodigoAtendimento = protocoloAtendimento.Id,
                CodigoUc = dto.CodigoUc,
                DataHoraOcorrencia = dto.DataHora,
                Descricao = dto.Observacao,
                Telefone = dto.Telefone,
                FormaComunicacaoCons = dto.FormaComunicacaoCons,
                Inscricao = inscricao
            };

            try
            {
                http.PostAsync<UseHttpResponse<object>, InserirCrmNivelDeTensaoAVDTO>(url, niveisDeTensao);
            }
            catch (Exception ex)
            {
                // Removing the protocol means a failed post leaves no protocol without its
                // complaint row. The new exception's message adds the original message after a
                // fixed prefix, but the original exception is not kept as its inner exception.
                _aplicProtocolo.RemoverProtocolo(protocoloAtendimento);
                throw new Exception("Erro ao salvar Níveis de Tensão. " + ex.Message);
            }

            // This is the same id stored as CodigoAtendimento in the posted complaint.
            return protocoloAtendimento.Id;
        }
    }
}
