/*
 * Registers a supply request for the signed-in consumer. It looks up the consumer code and opens a
 * service protocol under the parent protocol read from the token data. It stamps both onto the DTO
 * and posts it to the E2 virtual-agency service. The protocol is opened before the post, so a
 * failed post still leaves a started protocol behind.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicSolicitacaoDeFornecimento : IAplicSolicitacaoDeFornecimento
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicConsumidor _aplicConsumidor;

        public AplicSolicitacaoDeFornecimento(IConfiguration configuracao,
                                      IHttpContextAccessor context,
                                      IAplicProtocolo aplicProtocolo,
                                      IAplicConsumidor aplicConsumidor)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
            _aplicConsumidor = aplicConsumidor;
        }

        public void Inserir(InserirSolicitacaoFornecimentoDTO dto)
        {
            // Overwrites any consumer code the caller set, so the request is tied to the user's
            // own consumer record.
            dto.CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            //Iniciar um protocolo para a solicitação de fornecimento
            int protocoloPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            Atendimento novoProtocolo = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.SolicitacaoDeFornecimento, protocoloPai);
            // The posted DTO carries the new protocol id, which links the remote record to this
            // service contact.
            dto.CodigoAtendimento = novoProtocolo.Id;

            // Only the URL building and the post are inside the try; failures in the consumer
            // lookup or the protocol opening propagate unchanged.
            try
            {
                var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                var url = httpHelper.MontaUrlE2AgenciaVirtual(nameof(SolicitacaoDeFornecimento), nameof(Inserir));
                var retornoPost = httpHelper.PostAsync<UseHttpResponse, InserirSolicitacaoFornecimentoDTO>(url, dto);
            }
            catch (Exception ex)
            {
                // The new exception carries only a message built from ex.uTratar(); the caught
                // exception is not attached as its inner exception.
                throw new Exception("Erro ao salvar Solicitação de fornecimento. " + ex.uTratar());
            }
        }
    }
}
