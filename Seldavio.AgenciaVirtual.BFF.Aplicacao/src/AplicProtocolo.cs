/*
 * Opens, reuses and removes service protocols (Atendimento records) through remote calls, maps CRM
 * request types to classification codes, and generates chat-bot protocols. Each start overload
 * builds an IniciaProtocoloDTO and ends in IniciaProtocolo(dto). That method first checks the
 * parent with PrimeiroProtocolo; if the parent has no TipoAtendWeb yet, it stamps the type through
 * AtualizaTipoAtendWeb and returns the parent instead of creating a new record. Nothing is shared
 * between calls beyond the injected configuration and HTTP context. Each remote call builds a new
 * helper, except that AtualizaTipoAtendWeb posts through the helper its caller passes in.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
      public class AplicProtocolo : IAplicProtocolo
      {                    
            private readonly IConfiguration _configuracao; 
            private readonly IHttpContextAccessor _context;

            public AplicProtocolo(IConfiguration configuracao, IHttpContextAccessor context)
            {
                _configuracao = configuracao;
                _context = context;
            }

            /// <summary>
            /// No type and no parent are set, so the parent check is skipped and a new protocol is
            /// always requested. The origem argument is only a fallback, because a positive origin
            /// in the token takes precedence.
            /// </summary>
            public Atendimento IniciaProtocoloPaiLogin(int origem)
            {
                IniciaProtocoloDTO dto = new IniciaProtocoloDTO()
                  {
                        AtendimentoWeb = true,
                        TipoAtendWeb = null,
                        CodigoAtendimentoPai = null,
                  OrigemAtendimentoAgencia = origem
                  };

                  return this.IniciaProtocolo(dto);
            }

            /// <summary>
            /// Passes a null parent, so like the login variant it always requests a new protocol.
            /// Here the given type is sent and no origin is set in the DTO, so only a positive
            /// token origin supplies one.
            /// </summary>
            public Atendimento IniciaProtocoloPaiAntesLogin(string tipoAtendWeb)
            {
                  return this.IniciaProtocolo(tipoAtendWeb, null);
            }

            /// <summary>
            /// Builds a web DTO with the type and the optional parent; Email, Requerente,
            /// FormaContatoEscolhida and the origin are left unset.
            /// </summary>
            public Atendimento IniciaProtocolo(string tipoAtendWeb, int? codigoAtendimentoPai)
            {                

                  IniciaProtocoloDTO dto = new IniciaProtocoloDTO()
                  {
                        AtendimentoWeb = true,
                        TipoAtendWeb = tipoAtendWeb,
                        CodigoAtendimentoPai = codigoAtendimentoPai
                  };

                  return this.IniciaProtocolo(dto);
            }

            public Atendimento IniciaProtocolo(IniciaProtocoloDTO dto)
            {
                var helper = new HttpHelperE2Comercial(_context, _configuracao, 1 , 1);
                  string url;
                  IniciaProtocoloDTO dtoIni;

                  //Faz pra atualizar tipoAtendWeb do protocolo pai com o pri do lançamento no servico atendimentoAtivo
                  if (dto.CodigoAtendimentoPai != null && PrimeiroProtocolo(dto.CodigoAtendimentoPai.Value))
                  {
                        // A parent found without a type is updated in place and returned as an
                        // Atendimento carrying only its Id, so no new protocol is created. A
                        // parent that already has a type, or is not found, leads to a new child
                        // protocol below.
                        this.AtualizaTipoAtendWeb(helper, dto.TipoAtendWeb, dto.CodigoAtendimentoPai.Value);
                        return new Atendimento {Id = dto.CodigoAtendimentoPai.Value };

                  }
                 
                  url = helper.MontaUrlE2Comercial("Atendimento", "IniciaProtocolo");

                  // Only these fields are copied into the request DTO. The origin comes from the
                  // token when it is positive and otherwise from the caller: a token origin of 3
                  // sends 3, and a token origin of 0 sends the DTO's value.
                  dtoIni = new IniciaProtocoloDTO()
                  {
                        AtendimentoWeb = dto.AtendimentoWeb,
                        TipoAtendWeb = dto.TipoAtendWeb,
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        Email = dto.Email,
                        Requerente = dto.Requerente,
                        FormaContatoEscolhida = dto.FormaContatoEscolhida,
                        OrigemAtendimentoAgencia = DadosTokenHelper.Dados().RecuperarOrigem() > 0 ? DadosTokenHelper.Dados().RecuperarOrigem() : dto.OrigemAtendimentoAgencia
                  };

                  var result = helper.PostAsync<UseHttpResponse<Atendimento>, IniciaProtocoloDTO>(url, dtoIni);

                  return result.Content;
            }

            /// <summary>
            /// Posts the whole Atendimento to the Remover action and ignores the response wrapper,
            /// so the caller gets no sign of the outcome.
            /// </summary>
            public void RemoverProtocolo(Atendimento atendimento)
            {
                var helper = new HttpHelperE2Comercial(_context, _configuracao, 1 , 1);

                  var url = helper.MontaUrlE2Comercial("Atendimento", "Remover");

                  var result = helper.PostAsync<UseHttpResponse<object>, Atendimento>(url, atendimento);
            }

            /// <summary>
            /// Returns true only when the parent with that Id is found and its TipoAtendWeb is null
            /// or empty. A missing parent gives false, which makes IniciaProtocolo create a new
            /// protocol.
            /// </summary>
            public bool PrimeiroProtocolo(int codigoAtendimentoPai)
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao, 1 , 1);

                  var url = helper.MontaUrlE2Comercial("Atendimento", "Listar");

                 

                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "TipoAtendWeb" },
                        Filters = new List<QueryParamsFilter>()
                        {
                              new QueryParamsFilter()
                              {
                                    Property = "Id",
                                    Operator = "equal",
                                    Value = codigoAtendimentoPai
                              }
                        }
                  };

                  var result = helper.PostAsync<UseHttpResponse<List<Atendimento>>, QueryParamsAv>(url, filters);

                  Atendimento atendimento = result.Content.ToList().FirstOrDefault();

                  return (atendimento != null && (string.IsNullOrEmpty(atendimento.TipoAtendWeb)  ) ) ;
            }

            public void AtualizaTipoAtendWeb(HttpHelperE2Comercial helper ,string tipoAtendWeb, int codigoAtendimentoPai)
            {
                  // The URL is built by the AgenciaVirtual helper for the Uc controller. The post
                  // itself goes through the Comercial helper passed in by the caller, using that
                  // full URL, and the response is not read.
                  var helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
                  var url = helperAv.MontaUrlE2AgenciaVirtual("Uc", "AtualizaTipoAtendWeb");

                  AtualizaTipoAtendWebDTO dto = new AtualizaTipoAtendWebDTO()
                  {
                        Id = codigoAtendimentoPai,
                        TipoAtendWeb = tipoAtendWeb,
                  };

                  var result = helper.PostAsync<UseHttpResponse<object>, AtualizaTipoAtendWebDTO>(url, dto);

            }

            //Traz a classificacao que ira ser utilizada para os casos da AV
            public ClassificacaoAtendimentoDTO TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo tipo)
            {
                  ClassificacaoAtendimentoDTO classificacaoAtendimento = new ClassificacaoAtendimentoDTO();

                  // Each listed type maps to a fixed pair of codes. Two types share classification
                  // 200 and differ only in subclassification (1 and 3), and any type not listed
                  // yields 0 and 0.
                  switch (tipo)
                  {
                        case EnumCrmSolicitacoesTipo.AtualizacaoCadastral:                             
                                                   classificacaoAtendimento.Classificacao = 30;
                                                   classificacaoAtendimento.SubClassificacao = 7;
                        break;
                       case EnumCrmSolicitacoesTipo.AtualizacaoCadastralFaltaDocum:                             
                                                   classificacaoAtendimento.Classificacao = 200;
                                                   classificacaoAtendimento.SubClassificacao = 1;
                        break;
                       case EnumCrmSolicitacoesTipo.SegundaViaFatura:                             
                                                   classificacaoAtendimento.Classificacao = 40;
                                                   classificacaoAtendimento.SubClassificacao = 0;
                        break;
                       case EnumCrmSolicitacoesTipo.NecessitaAjuste:                             
                                                   classificacaoAtendimento.Classificacao = 200;
                                                   classificacaoAtendimento.SubClassificacao = 3;
                        break;
                       case EnumCrmSolicitacoesTipo.SolicitacaoSemContestacao:                             
                                                   classificacaoAtendimento.Classificacao = 70;
                                                   classificacaoAtendimento.SubClassificacao = 99;
                        break;
                        default:
                                              classificacaoAtendimento.Classificacao = 0;
                                                  classificacaoAtendimento.SubClassificacao = 0;
                        break;
                  }

                  return classificacaoAtendimento;
            }

            /// <summary>
            /// Posts only CodigoUc to the GeraProtocoloInsereAtendChatBot action of the
            /// AgenciaVirtual service. It returns the long value from the response's Content.
            /// </summary>
            public long GerarProtocoloChatBot(long codigoUc)
            {
                  var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                  var url = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "GeraProtocoloInsereAtendChatBot");

                  Dominio.ChatBot.GeraProtocoloInsereAtendChatBotDTO dto = new Dominio.ChatBot.GeraProtocoloInsereAtendChatBotDTO()
                  {
                        CodigoUc = codigoUc
                  };

                  var result = helper.PostAsync<UseHttpResponse<long>, Dominio.ChatBot.GeraProtocoloInsereAtendChatBotDTO>(url, dto);
                  return result.Content;
            }
      }
}
