/*
 * Serves the power-outage flow: it reads the outage message settings and registers an outage
 * report, either for a known consumer unit or for a free address without one. Both registration
 * paths follow the same order: create the CRM solicitation, open an attendance protocol, fetch its
 * classification, post the classification update carrying the solicitation and process codes,
 * record the request in the local requests table, then return the attendance id. The unit path
 * first checks for an open solicitation of the same service on that unit. If one exists, it skips
 * the CRM insert and sends the attendance update with GerarServico "N" and no service code.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Classe que representa a aplicação de Informar Falta de Energia.
    /// </summary>
    public class AplicInformarFaltaEnergia : IAplicInformarFaltaEnergia
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicUc _aplicUc;

        public AplicInformarFaltaEnergia(IConfiguration configuracao, IHttpContextAccessor context, IAplicCrmSolicitacoes aplicCrmSolicitacoes, IAplicProtocolo aplicProtocolo, IAplicUc aplicUc)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicProtocolo = aplicProtocolo;
            _aplicUc = aplicUc;
        }

        /// <summary>
        /// Busca as mensagens a serem exibidas em Falta de Energia.
        /// </summary>
        public RetDadosInformarFaltaEnergiaDTO DadosInformarFaltaEnergia()
        {
            var http = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            string url = http.MontaUrlE2AgenciaVirtual("ParamCrm", "RecuperarDadosMsgFaltaDeEnergia");

            // The three message settings are copied under the names the front end receives,
            // dropping the Av suffix.
            var resultado = http.GetAsync<UseHttpResponse<RetDadosMsgFaltaDeEnergiaDTO>>(url).Content;

            return new RetDadosInformarFaltaEnergiaDTO
            {
                ExibirMsgFaltaDeEnergia = resultado.ExibirMsgFaltaEnergiaAv,
                TituloMsgFaltaDeEnergia = resultado.TituloMsgFaltaEnergiaAv,
                CorpoMsgFaltaDeEnergia = resultado.CorpoMsgFaltaEnergiaAv
            };
        }

        /// <summary>
        /// Gera a solicitação de "Informar Falta de Energia" no CRM e gera o atendimento.
        /// </summary>
        public int InformarFaltaEnergia(InformarFaltaEnergiaDTO dto)
        {
            // Servico da solicitação
            var servico = _aplicCrmSolicitacoes.TrazServicoPorTipo(EnumCrmSolicitacoesTipo.FaltaDeEnergia);
            // The code is nullable so the open-interruption branch can clear it. Both the check
            // and the insert read .Value, which throws InvalidOperationException if the service
            // comes back without a code.
            int? codigoServicoCRM = servico.CodigoServico;
            string nomeServicoCRM = servico.NomeServico;

            // Busca os dados da UC
            var uc = _aplicUc.BuscarDadosUc(dto.CodigoUc);

            // Recupera o código do protocolo pai da token
            var codigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

            string NomeRequerente = "";

            // A chatbot request takes the name registered on the unit's consumer instead of the
            // typed requester. Either value goes through SubStr(0, 60) and is reused in the
            // insert, the attendance update and the local record.
            if (dto.AtendimentoChatBot)
                NomeRequerente = uc.Consumidor.Nome.SubStr(0, 60);
            else
                NomeRequerente = dto.Requerente.SubStr(0, 60);

            // Phone and mobile are cleaned once and reused below; wherever one ends up empty, a
            // single space is sent in its place.
            string telefone = dto.Telefone.TiraNaoNumerico();
            string celular = dto.Celular.TiraNaoNumerico();
            // The address is built from the unit's street type, street name and number, not from
            // user input. The CRM insert gets it through SubStr(0, 100); the local record gets it
            // in full.
            string Endereco = MetodosDeExtensao.TrazEndereco(uc.Ruas.Tipo, uc.Ruas.Nome, uc.NumeroEndereco);

            // Valor da flag gerarServico
            string gerarServico = "S";

            // Varíáveis auxiliares
            string DescricaoChamado = nomeServicoCRM;
            // These stay null when an open interruption exists, so the attendance update then
            // carries no solicitation or process code.
            int? CodigoSolicitacaoCRM = null;
            int? CodigoProcessoCRM = null;
            int? tipologia = null;

            var http = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            // For example, a unit that already has an open solicitation for this service takes
            // this branch, so no CRM solicitation is inserted. The attendance instead gets
            // tipologia 10112, GerarServico "N", no service code, and the user's observation
            // rather than the service name as its description.
            if (ExisteInterrupcaoEmAberto(dto.CodigoUc, codigoServicoCRM.Value))
            {
                tipologia = 10112;
                gerarServico = "N";
                codigoServicoCRM = null;
                DescricaoChamado = dto.Observacao;
            }
            // Inclui em Solicitacoes
            else
            {
                // This branch runs only when nothing is open; the returned solicitation and
                // process codes are kept for the attendance update below.
                string url = http.MontaUrlE2AgenciaVirtual("Uc", "InsereSolicitacaoCrmSolicitacoes");
                var insereSolicitacaoCrmSolicitacoes = new InsereSolicitacaoCrmSolicitacoesDTO
                {
                    CodigoServico = codigoServicoCRM.Value,
                    NomeServico = nomeServicoCRM,
                    Requerente = NomeRequerente,
                    Fone = string.IsNullOrEmpty(telefone) ? " " : telefone,
                    Celular = string.IsNullOrEmpty(celular) ? " " : celular,
                    Endereco = Endereco.SubStr(0, 100),
                    Descricao = dto.Observacao.SubStr(0, 255),
                    Email = dto.Email,
                    CodigoRegiao = uc.CodigoRegiao,
                    CodigoBairro = uc.CodigoBairro,
                    CodigoUc = dto.CodigoUc
                };
                var resultado = http.PostAsync<UseHttpResponse<RetInsereSolicitacaoCrmSolicitacoesDTO>, InsereSolicitacaoCrmSolicitacoesDTO>(url, insereSolicitacaoCrmSolicitacoes).Content;

                CodigoSolicitacaoCRM = resultado.CodigoSolicitacao;
                CodigoProcessoCRM = resultado.CodigoProcesso;
            }

            // Inicia o atendimento da solicitação
            Atendimento atendimentoSolicitacao = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, codigoAtendimentoPai);

            // Busca as informações de classificação do protocolo via CRM_SOLICITACOES
            ClassificacaoAtendimentoDTO classificacaoAtendimento = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.FaltaDeEnergia);

            // Atualiza no atendimento as informações da classificação do atendimento
            string url2 = http.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");
            // The update needs the attendance id and the classification and, on the insert branch,
            // the CRM codes, so it has to follow all three earlier steps. Detalhe 0 and Origem 3
            // are sent as fixed values on both paths.
            var atualizarAtendimento = new AtualizarAtendimentoCrmSolicitacoesDTO
            {
                CodigoAtendimento = atendimentoSolicitacao.Id,
                CodigoUc = dto.CodigoUc,
                Classificacao = classificacaoAtendimento.Classificacao,
                SubClassificacao = classificacaoAtendimento.SubClassificacao,
                Detalhe = 0,
                GerarServico = gerarServico,
                CodigoServico = codigoServicoCRM,
                Descricao = DescricaoChamado,
                Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                CodigoSolicitacaoOrigem = null,
                Origem = 3,
                CodigoSolicitacao = CodigoSolicitacaoCRM,
                CodigoProcesso = CodigoProcessoCRM,
                // variáveis que devem ser passadas pois sobrescreve o DAL om valores nulos
                CodigoConsumidor = uc.CodigoConsumidor,
                Requerente = NomeRequerente,
                InscricaoRequerente = uc.Consumidor.Inscricao,
                FoneRequerente = string.IsNullOrEmpty(telefone) ? " " : telefone,
                ServicoSemUc = "N",
                DataInicial = DateTime.Now,
                DataFinal = DateTime.Now,
                CodigoTipologia = tipologia
            };
            // The response is dropped through the discard; nothing from it feeds the later steps.
            _ = http.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(url2, atualizarAtendimento);

            // Inserir o Set na tabela SOLICITACOES_AW
            var crmSolicitacoes = new GerarCrmSolicitacoesDTO
            {
                Requerente = NomeRequerente,
                Email = dto.Email,
                Celular = string.IsNullOrEmpty(celular) ? " " : celular,
                Fone = string.IsNullOrEmpty(telefone) ? " " : telefone,
                CodigoUc = uc.Id,
                CodigoMunicipio = uc.CodigoRegiao,
                CodigoBairro = uc.CodigoBairro,
                Endereco = Endereco,
                Descricao = dto.Observacao,
                Tipo = EnumCrmSolicitacoesTipo.FaltaDeEnergia,
                Status = EnumStatusAtendWeb.SolicitacaoPendente,
                CodigoAtendimento = atendimentoSolicitacao.Id
            };
            // The local record stores uc.Id as the unit and the region code as the municipality,
            // with status pending and the new attendance id as the link.
            _aplicCrmSolicitacoes.GerarCrmSolicitacoes(crmSolicitacoes);

            // The result is the attendance id, not the CRM solicitation code, which does not exist
            // on the open-interruption branch.
            return atendimentoSolicitacao.Id;
        }

        /// <summary>
        /// Asks the commercial backend for solicitations that match the unit and service and whose
        /// Situacao is 0, 1 or 2, requesting only the Id field. Any returned row counts as an open
        /// interruption.
        /// </summary>
        private bool ExisteInterrupcaoEmAberto(long codigoUc, int codigoServico)
        {
            var http = new HttpHelperE2Comercial(_context, _configuracao);
            string urlComercial = http.MontaUrlE2Comercial("Solicitacoes", "Listar");

            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "CodigoUc", Operator = "equal", Value = codigoUc },
                    new QueryParamsFilter { Property = "CodigoServico", Operator = "equal", Value = codigoServico },
                    new QueryParamsFilter { Property = "Situacao", Operator = "in", Value = new int[]{ 0, 1, 2 } }
                }
            };

            var result = http.PostAsync<UseHttpResponse<List<Solicitacoes>>, QueryParamsAv>(urlComercial, paramsAv).Content;

            return result.Any();
        }

        /// <summary>
        /// Gera a solicitação de "Informar Falta de Energia SEM UC" no CRM e gera o atendimento.
        /// </summary>
        public int InformarFaltaEnergiaSemUc(InformarFaltaEnergiaSemUcDTO dto)
        {
            // Servico da solicitação
            var servico = _aplicCrmSolicitacoes.TrazServicoPorTipo(EnumCrmSolicitacoesTipo.FaltaDeEnergia);

            // There is no open-interruption check here, so every call inserts a new CRM
            // solicitation.
            string telefone = dto.Telefone.TiraNaoNumerico();
            string celular = dto.Celular.TiraNaoNumerico();
            string Endereco = dto.Endereco;

            var http = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            string url = http.MontaUrlE2AgenciaVirtual("Uc", "InsereSolicitacaoCrmSolicitacoes");
            // Region, district and address come straight from the request. CodigoUc is sent as 0
            // here, while the attendance update below sends a null unit with ServicoSemUc "S".
            var insereSolicitacaoCrmSolicitacoes = new InsereSolicitacaoCrmSolicitacoesDTO
            {
                CodigoServico = servico.CodigoServico,
                NomeServico = servico.NomeServico,
                Requerente = dto.Requerente.SubStr(0, 60),
                Fone = string.IsNullOrEmpty(telefone) ? " " : telefone,
                Celular = string.IsNullOrEmpty(celular) ? " " : celular,
                Endereco = Endereco.SubStr(0, 100),
                Descricao = dto.Observacao.SubStr(0, 255),
                Email = dto.Email,
                CodigoRegiao = dto.CodigoRegiao,
                CodigoBairro = dto.CodigoBairro,
                CodigoUc = 0
            };
            // The solicitation and process codes from this response are copied into the attendance
            // update below.
            var resultado = http.PostAsync<UseHttpResponse<RetInsereSolicitacaoCrmSolicitacoesDTO>, InsereSolicitacaoCrmSolicitacoesDTO>(url, insereSolicitacaoCrmSolicitacoes).Content;

            // Inicia o atendimento da solicitação
            Atendimento atendimentoSolicitacao = _aplicProtocolo.IniciaProtocoloPaiAntesLogin(EnumTipoAtendWeb.Servicos);

            // Busca as informações de classificação do protocolo via CRM_SOLICITACOES
            ClassificacaoAtendimentoDTO classificacaoAtendimento = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.FaltaDeEnergia);

            // Atualiza no atendimento as informações da classificação do atendimento
            string url2 = http.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");
            // The protocol was opened with IniciaProtocoloPaiAntesLogin, so no parent is taken
            // from the token. Unlike the unit path, the description is the service name, the
            // requester is sent uncut, and the consumer and inscription are null or blank because
            // there is no unit to read them from.
            var atualizarAtendimento = new AtualizarAtendimentoCrmSolicitacoesDTO
            {
                CodigoAtendimento = atendimentoSolicitacao.Id,
                CodigoUc = null,
                Classificacao = classificacaoAtendimento.Classificacao,
                SubClassificacao = classificacaoAtendimento.SubClassificacao,
                Detalhe = 0,
                GerarServico = "S",
                CodigoServico = servico.CodigoServico,
                Descricao = servico.NomeServico,
                Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                CodigoSolicitacaoOrigem = null,
                Origem = 3,
                CodigoSolicitacao = resultado.CodigoSolicitacao,
                CodigoProcesso = resultado.CodigoProcesso,
                CodigoConsumidor = null,
                Requerente = dto.Requerente,
                InscricaoRequerente = " ",
                FoneRequerente = string.IsNullOrEmpty(telefone) ? " " : telefone,
                ServicoSemUc = "S",
                DataInicial = DateTime.Now,
                DataFinal = DateTime.Now
            };
            _ = http.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(url2, atualizarAtendimento);

            // Inserir o Set na tabela SOLICITACOES_AW
            var crmSolicitacoes = new GerarCrmSolicitacoesDTO
            {
                Requerente = dto.Requerente,
                Email = dto.Email,
                Celular = string.IsNullOrEmpty(celular) ? " " : celular,
                Fone = string.IsNullOrEmpty(telefone) ? " " : telefone,
                CodigoMunicipio = dto.CodigoRegiao,
                CodigoBairro = dto.CodigoBairro,
                Endereco = dto.Endereco,
                Descricao = dto.Observacao + "\nCEP: " + dto.Cep,
                Tipo = EnumCrmSolicitacoesTipo.FaltaDeEnergia,
                Status = EnumStatusAtendWeb.SolicitacaoPendente,
                CodigoAtendimento = atendimentoSolicitacao.Id,
                Inscricao = " "
            };
            // The local record appends the postcode to the observation on a new line. For example,
            // observation "No power" with Cep "X" becomes "No power\nCEP: X"; Inscricao is a
            // single space.
            _aplicCrmSolicitacoes.GerarCrmSolicitacoes(crmSolicitacoes);

            // As on the unit path, the caller receives the new attendance id rather than any CRM
            // code.
            return atendimentoSolicitacao.Id;
        }
    }
}
