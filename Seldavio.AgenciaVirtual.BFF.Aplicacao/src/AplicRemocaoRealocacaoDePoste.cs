/*
 * Registers a request to remove or relocate a pole, and reads the notice settings shown for that
 * service. `RemoverRealocarPoste` runs in a fixed order. It reads the unit's data, opens a service
 * protocol under the parent protocol held in the current token, and then creates a CRM request
 * tied to that protocol. It returns the protocol id. `DadosMsgRemocaoPostesAv` is independent of
 * that flow: it reads three message settings from the virtual agency service.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using System.Web;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicRemocaoRealocacaoDePoste : IAplicRemocaoRealocacaoDePoste
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicUc _aplicUc;

        public AplicRemocaoRealocacaoDePoste(IConfiguration configuracao, IHttpContextAccessor context, IAplicCrmSolicitacoes aplicCrmSolicitacoes,
            IAplicProtocolo aplicProtocolo, IAplicUc aplicUc)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicProtocolo = aplicProtocolo;
            _aplicUc = aplicUc;
        }

        /// <summary>
        /// Returns the protocol id, not an id for the CRM request. Callers use it as the number of
        /// the attendance that was opened.
        /// </summary>
        public int RemoverRealocarPoste(RemocaoRecolocacaoDePoste dto)
        {
            #region RECUPERA DADOS UC
                // The unit is read before any protocol is opened, so a failed lookup here ends the
                // call before anything is created. Its `Id`, `CodigoRegiao`, `CodigoBairro`,
                // `Ruas` and `NumeroEndereco` all feed the request below.
                var uc = _aplicUc.BuscarDadosUc(dto.CodigoUc);
            #endregion

            #region GERA ATENDIMENTO           
              // The parent protocol comes from the current request's token data. The new
              // attendance is opened under it as the service type.
              var protocoloPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();                    
              var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, protocoloPai);
            #endregion

            #region CRIA SOLICITAÇÃO
            // The request's address comes from the unit's street and number, not from the
            // submitted form. The description is the user's text, a line break, then the CEP. For
            // example, text "Poste torto" and CEP "00000000" give "Poste torto\nCEP: 00000000".
            // `CodigoAtendimento` must carry `atendimento.Id`, so the protocol has to exist before
            // this object is built.
            var solicitacao = new GerarCrmSolicitacoesDTO
            {
                CodigoUc = uc.Id,
                CodigoMunicipio = uc.CodigoRegiao,
                CodigoBairro = uc.CodigoBairro,
             
                //Endereco da UC
                Endereco = MetodosDeExtensao.TrazEndereco(uc.Ruas.Tipo, uc.Ruas.Nome, uc.NumeroEndereco),
                Descricao = dto.Descricao + "\nCEP: " + dto.Cep,              

                Tipo = EnumCrmSolicitacoesTipo.PedidosDeRemocaoRelocacaoDePoste,
                Status = EnumStatusAtendWeb.Pendente,

                Email = dto.Email,
                Requerente = dto.NomeRequerente,
                Celular = dto.CelularNumero,
                Fone = dto.TelefoneNumero,

                CodigoAtendimento = atendimento.Id
            };
            // The return value of `GerarCrmSolicitacoes` is not used. Any exception it throws
            // propagates out of the method after the protocol has already been opened.
            _aplicCrmSolicitacoes.GerarCrmSolicitacoes(solicitacao);
            #endregion

            return atendimento.Id;
        }


        #region RECUPERAR DADOS DA MENSAGEM DE REMOÇÃO OU REALOCAÇÃO DE POSTES AV
        /// <summary>
        /// Makes one GET to the virtual agency service and returns the display flag, body and title
        /// of the pole-removal notice.
        /// </summary>
        public RetDadosMsgRemocaoPostesAvDTO DadosMsgRemocaoPostesAv()
        {
            var helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlAv = helperAv.MontaUrlE2AgenciaVirtual("ParamCrm", "RecuperarDadosMsgRemocaoPostesAv");
            var dadosAv = helperAv.GetAsync<UseHttpResponse<RetDadosMsgRemocaoPostesAvDTO>>(urlAv).Content;

            // A fresh DTO is built by copying only these three members from the response. Any
            // other values in the response are not passed on.
            return new RetDadosMsgRemocaoPostesAvDTO
            {
                ExibirMsgRemocaoPostesAv = dadosAv.ExibirMsgRemocaoPostesAv,
                CorpoMsgRemocaoPostesAv = dadosAv.CorpoMsgRemocaoPostesAv,
                TituloMsgRemocaoPostesAv = dadosAv.TituloMsgRemocaoPostesAv
            };
        }
        #endregion
    }
}
