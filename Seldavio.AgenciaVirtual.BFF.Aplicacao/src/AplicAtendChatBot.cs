/*
 * Serves a chatbot channel by turning each chatbot request into calls on other application
 * services and on HTTP endpoints. Those endpoints are reached through helpers built from the
 * current HTTP context and configuration. Read methods mostly put a UC or fatura code in a query
 * string and return the response Content. Action methods read the chatbot protocol code from the
 * token data, create or obtain a web atendimento, then pass both codes to VincularChatBotAtendWeb.
 * The three GerarProtocolo methods share one sequence: load the UC, open a protocol under the
 * parent protocol from the token, fetch the WebChatBot classification, and post a CRM solicitation
 * update.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
  /// <summary>
  /// Keeps no state beyond the injected collaborators, and each method builds a fresh HTTP helper
  /// from _context and _configuracao for its own calls.
  /// </summary>
  public class AplicAtendChatBot : IAplicAtendChatBot
  {
    private readonly IConfiguration _configuracao;
    private readonly IHttpContextAccessor _context;
    private readonly IAplicUc _aplicUc;
    private readonly IAplicInformarFaltaEnergia _aplicInformarFaltaEnergia;
    private readonly IAplicServicos _aplicServicos;
    private readonly IAplicImprimirFaturas _aplicImprimirFaturas;
    private readonly IAplicConsumidor _aplicConsumidor;
    private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
    private readonly IAplicProtocolo _aplicProtocolo;

    public AplicAtendChatBot(
      IConfiguration configuracao,
      IHttpContextAccessor context,
      IAplicUc aplicUc,
      IAplicInformarFaltaEnergia aplicInformarFaltaEnergia,
      IAplicServicos aplicServicos,
      IAplicImprimirFaturas aplicImprimirFaturas,
      IAplicConsumidor aplicConsumidor,
      IAplicCrmSolicitacoes aplicCrmSolicitacoes,
      IAplicProtocolo aplicProtocolo
    )
    {
      _configuracao = configuracao;
      _context = context;
      _aplicUc = aplicUc;
      _aplicInformarFaltaEnergia = aplicInformarFaltaEnergia;
      _aplicServicos = aplicServicos;
      _aplicImprimirFaturas = aplicImprimirFaturas;
      _aplicConsumidor = aplicConsumidor;
      _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
      _aplicProtocolo = aplicProtocolo;
    }

    /// <summary>
    /// Queries Uc/Listar with two filters carrying the same number, one on Fone and one on
    /// FoneCelular, each with And set to false. Each UC returned is mapped to code, consumer name,
    /// inscription and formatted address.
    /// </summary>
    public List<DadosRecuperaUcFone> RecuperarUCsPeloFone(string fone)
    {
      var helper = new HttpHelperE2Comercial(_context, _configuracao);

      var endpoint = helper.MontaUrlE2Comercial("Uc", "Listar");

      // The loop below reads Ruas.Tipo, Ruas.Nome, NumeroEndereco and the Consumidor fields, so
      // this Fields list has to stay in step with that mapping.
      var parametros = new QueryParamsAv
      {
        Fields = new List<string> { "Id", "Ruas.Tipo", "Ruas.Nome", "NumeroEndereco", "CodigoConsumidor", "Consumidor.Inscricao", "Consumidor.Nome" },
        Filters = new List<QueryParamsFilter> {
              new QueryParamsFilter
              {
                Property = "Fone",
                Operator = "equal",
                Value = fone,
                And = false
              },
              new QueryParamsFilter
              {
                Property = "FoneCelular",
                Operator = "equal",
                Value = fone,
                And = false
              }
            }
      };

      // The null-conditional makes retorno null only when the response Content is null; an empty
      // list stays an empty list.
      var retorno = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(endpoint, parametros).Content?.ToList();
      var data = new List<DadosRecuperaUcFone>();

      // Only a null Content reaches the throw below. A query that matches nothing returns an empty
      // list to the caller instead of an error.
      if (retorno != null)
      {
        foreach (var uc in retorno)
        {
          // Endereco is composed by TrazEndereco on the street type, from the street name and the
          // house number.
          data.Add(new DadosRecuperaUcFone
          {
            CodigoUC = uc.Id,
            NomeConsumidor = uc.Consumidor.Nome,
            Inscricao = uc.Consumidor.Inscricao,
            Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco)
          });
        }
      }
      else
      {
        throw new Exception("UC Inexistente!");
      }

      return data;
    }

    public DadosUcChatBotDTO RecuperarDadosUC(long codigoUc)
    {
      // Pass-through: the UC code goes into the query string and Content is returned unchecked, so
      // a null Content reaches the caller as null.
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarDadosUc");
      var parametros = $"?codigoUc={codigoUc}";
      return helper.GetAsync<UseHttpResponse<DadosUcChatBotDTO>>(endpoint + parametros).Content;
    }

    public DadosDebitoChatBotDTO RecuperarDadosDebitos(long codigoUc, int codigoConsumidor)
    {
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarDadosDebitos");
      // Both codes come from the caller, unlike RecuperarUltimaFaturaUc, where the consumer code
      // is taken from the logged-in user.
      var parametros = $"?codigoUc={codigoUc}&codigoConsumidor={codigoConsumidor}";
      return helper.GetAsync<UseHttpResponse<DadosDebitoChatBotDTO>>(endpoint + parametros).Content;
    }

    public int GerarProtocoloConsultaDebitos(long codigoUc, int? qtdeFaturas = null, decimal? totalDebitos = null)
    {
      // Opens a debt-consultation protocol for the UC, registers it as a CRM solicitation and
      // returns the new protocol Id; RecuperarDadosTotalDebitos calls it after fetching totals.
      try
      {
        // 1. Recuperar dados da UC
        var dadosUc = _aplicUc.BuscarDadosUc(codigoUc);

        // 2. Gerar protocolo de atendimento
        var codAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

        // Consumer strings are treated before Nome is read, so requerente is taken from the
        // treated value.
        dadosUc.Consumidor.TratativaStringProperties();
        var requerente = dadosUc.Consumidor.Nome.SubStr(0, 60);

        // Descrição do atendimento com informações básicas
        var descricao = qtdeFaturas.HasValue && totalDebitos.HasValue
            ? $"Chatbot - Consulta de débitos totais. UC: {codigoUc}, {qtdeFaturas.Value} faturas, total: R$ {totalDebitos.Value:N2}"
            : $"Chatbot - Consulta de débitos. Uc: {codigoUc}";

        // The longer descricao above is used only when qtdeFaturas and totalDebitos both have
        // values. For example, 3 and 150.5 give "3 faturas, total: R$" followed by 150.5 formatted
        // N2, with two decimals in the current culture. If either value is null, only the UC code
        // is written. The protocol is opened with the billing type under codAtendimentoPai from
        // the token.
        var novoAtendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.TarifasFaturaFaturamentoCobranca, codAtendimentoPai);

        // Buscar classificação correta
        var classificacao = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.WebChatBot);

        // The CRM update goes to Uc/AtualizarAtendimentoCrmSolicitacoes, reached through its own
        // helper instance.
        var helperRegistroAtendimento = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
        var enderecoWebBFF = helperRegistroAtendimento.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");

        // Ties the new protocol to the UC, its consumer and the WebChatBot classification. Detalhe
        // 0, GerarServico "N" and NaoSeAplica are fixed here, and DataInicial and DataFinal both
        // take the current local time.
        var entidadeAtualizarCrmSolicitacao = new AtualizarAtendimentoCrmSolicitacoesDTO
        {
          CodigoAtendimento = novoAtendimento.Id,
          CodigoUc = codigoUc,
          Classificacao = classificacao.Classificacao,
          SubClassificacao = classificacao.SubClassificacao,
          Detalhe = 0,
          GerarServico = "N",
          Descricao = descricao,
          Procedente = EnumProcedenteAtendimento.NaoSeAplica,
          CodigoSolicitacaoOrigem = null,
          Origem = 13,
          CodigoSolicitacao = null,
          CodigoProcesso = null,
          CodigoConsumidor = dadosUc.CodigoConsumidor,
          Requerente = requerente,
          InscricaoRequerente = dadosUc.Consumidor.Inscricao,
          FoneRequerente = " ",
          ServicoSemUc = "N",
          DataInicial = DateTime.Now,
          DataFinal = DateTime.Now,
          CodigoTipologia = null
        };

        // The response of this post is not inspected, so the Id below is returned whatever the CRM
        // update answers, unless the call itself throws.
        helperRegistroAtendimento.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(enderecoWebBFF, entidadeAtualizarCrmSolicitacao);

        return novoAtendimento.Id;
      }
      catch (Exception ex)
      {
        // Any failure above, including a null UC or classification, is rethrown as a plain
        // Exception carrying only the original message with a debt-specific prefix. The original
        // exception type and stack trace are not kept.
        throw new Exception("Erro ao gerar protocolo para consulta de débitos: " + ex.Message);
      }
    }

    public DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc)
    {
      // Same pass-through pattern as RecuperarDadosUC, against the auto-reading calendar endpoint.
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperaDadosInformarAutoLeitura");
      var parametros = $"?codigoUc={codigoUc}";
      return helper.GetAsync<UseHttpResponse<DadosCalendarioLeituraChatBotDTO>>(endpoint + parametros).Content;
    }

    public DadosParaReligacaoChatBotDTO RecuperarDadosParaReligacao(long codigoUc)
    {
      // Same pass-through pattern, returning the reconnection data for the UC.
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarDadosParaReligacao");
      var parametros = $"?codigoUc={codigoUc}";
      return helper.GetAsync<UseHttpResponse<DadosParaReligacaoChatBotDTO>>(endpoint + parametros).Content;
    }

    public DadosSegundaViaChatBotDTO RecuperarDadosSegundaVia(long codigoUc, int codigoFatura)
    {
      //recuperar fatura
      var fatura = _aplicImprimirFaturas.RecuperarDetalhesFatura(codigoFatura);

      //validar se a fatura não existe
      if (fatura == null)
        throw new Exception("Fatura não encontrada.");

      //validar se a fatura informada pertence a uc
      if (fatura.CodigoUc != codigoUc)
        throw new Exception("A fatura informada não pertence à Unidade Consumidora autenticada.");

      // Passes false here, while RecuperarUltimaFaturaUc passes true to the same method.
      var urlFatura = _aplicImprimirFaturas.GerarLinkPdfFatura(codigoUc, codigoFatura, false);

      // Recuperar pix da fatura
      var pixFatura = _aplicImprimirFaturas.RecuperarPixFatura(codigoFatura);

      // Gerar protocolo ChatBot para segunda via
      var protocoloSegVia = _aplicImprimirFaturas.GerarProtocolo2ViaChatBot(codigoUc, codigoFatura);

      // Vincular ChatBot ao Web
      var codigoAtendChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();
      // The second-copy protocol is linked to the chatbot protocol from the token before the DTO
      // is built. If linking throws, the caller gets neither the barcode nor the link.
      VincularChatBotAtendWeb(codigoAtendChatBot, protocoloSegVia);

      // Only the PIX Barra value and the PDF link go back to the chatbot.
      return new DadosSegundaViaChatBotDTO
      {
        Barra = pixFatura.Barra,
        LinkFatura = urlFatura
      };
    }

    public bool InformarFaltaEnergia(InformarFaltaEnergiaChatBotDTO dto)
    {
      // Capturar protocolo pai do ChatBot
      var codigoAtendChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      // Criar o atendimento de falta de energia enviando código do ChatBot
      var codAtendWeb = _aplicInformarFaltaEnergia.InformarFaltaEnergia(new InformarFaltaEnergiaDTO
      {
        CodigoUc = dto.CodigoUc,
        Celular = dto.Fone,
        Telefone = dto.Fone,
        Requerente = "",
        Observacao = dto.Observacao,
        AtendimentoChatBot = true
      });

      // Vincular ChatBot ao Web
      VincularChatBotAtendWeb(codigoAtendChatBot, codAtendWeb);

      // Linking runs before this check, so it is attempted with whatever code came back, including
      // zero; the boolean only reports whether a positive code was produced.
      return codAtendWeb > 0;
    }

    public bool InformarAutoLeitura(InformarAutoLeituraChatBotDTO dto)
    {
      // 1. Capturar protocolo pai do ChatBot
      var codigoAtendChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      // 2. Gerar protocolo de atendimento para informação de auto leitura
      var codAtendimentoPai = GerarProtocoloAutoLeitura(dto.CodigoUc, dto.LeituraKwh);

      // 3. Vincular ChatBot ao Web
      VincularChatBotAtendWeb(codigoAtendChatBot, codAtendimentoPai);

      // 4. Salvar auto leitura
      var resultado = _aplicServicos.SalvarAutoLeitura(new SalvarAutoLeituraDTO
      {
        CodigoAtendimentoPai = codAtendimentoPai,
        CodigoUc = dto.CodigoUc,
        LeituraKwh = dto.LeituraKwh
      });

      // Success means SalvarAutoLeitura returned any non-null result; its content is not examined.
      return resultado != null;
    }

    public bool InformarServicoIluminacaoPublica(InformarServicoIluminacaoPublicaChatBotDTO dto)
    {
      // Here the parent protocol from the token becomes CodigoAtendimentoPai of the new request,
      // while the chatbot protocol is used only for linking.
      var codigoAtendPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

      // Capturar protocolo ChatBot
      var codigoAtendChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      // UC data supplies the requester name, email, municipality (from CodigoRegiao), CEP,
      // neighbourhood and formatted address; only the phone and description come from the chatbot
      // DTO.
      var uc = _aplicUc.BuscarDadosUc(dto.CodigoUc);

      var atendimento = _aplicServicos.SalvarIluminacaoPublica(new SalvarIluminacaoPublicaDTO
      {
        CodigoAtendimentoPai = codigoAtendPai,
        CodigoUc = dto.CodigoUc,
        Requerente = uc.Consumidor.Nome,
        Email = uc.Email,
        Celular = dto.Fone,
        Fone = dto.Fone,
        CodigoMunicipio = uc.CodigoRegiao,
        Cep = uc.Cep,
        CodigoBairro = uc.CodigoBairro,
        Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco),
        Descricao = dto.Observacao,
      });

      // Vincular ChatBot ao Web
      VincularChatBotAtendWeb(codigoAtendChatBot, atendimento.CodigoAtendimento);

      return atendimento != null;
    }

    public bool GerarReligacao(GerarReligacaoChatBotDTO dto)
    {
      // The reconnection is created by the AtendChatBot endpoint, whose integer Content is the new
      // atendimento code that gets linked below.
      var codigoAtendChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "GerarReligacaoChatBot");

      // Only CodigoUc, Urgencia and Observacao are copied into the request, so any other value set
      // on the incoming dto is not sent.
      var param = new GerarReligacaoChatBotDTO
      {
        CodigoUc = dto.CodigoUc,
        Urgencia = dto.Urgencia,
        Observacao = dto.Observacao
      };

      int id = helper.PostAsync<UseHttpResponse<int>, GerarReligacaoChatBotDTO>(endpoint, param).Content;

      // Vincular ao Web
      VincularChatBotAtendWeb(codigoAtendChatBot, id);

      // As in InformarFaltaEnergia, linking is attempted before the positivity check.
      return id > 0;
    }

    public RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(RecuperarLinkPagtoFlexpagChatBotDTO dto)
    {
      // Forwards the chatbot DTO unchanged and returns the payment-link DTO from the response
      // Content.
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarLinkPagtoFlexpag");
      return helper.PostAsync<UseHttpResponse<RecuperarLinkPagtoFlexpagDTO>, RecuperarLinkPagtoFlexpagChatBotDTO>(endpoint, dto).Content;
    }

    public void VincularChatBotAtendWeb(int codigoAtendChatBot, int codigoAtendimento)
    {
      // Posts the pair of codes so that the web atendimento is recorded against the chatbot
      // atendimento; the chatbot action methods call it once they hold their web code.
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "VincularChatBotAtendWeb");

      var param = new VincularChatBotAtendWebDTO
      {
        CodigoAtendChatBot = codigoAtendChatBot,
        CodigoAtendimento = codigoAtendimento
      };

      // The response is discarded, so callers learn nothing from this method beyond exceptions the
      // helper raises.
      helper.PostAsync<UseHttpResponse<object>, VincularChatBotAtendWebDTO>(endpoint, param);
    }

    public string RecuperarUltimaFaturaUc(long codigoUc)
    {
      // The consumer code comes from the logged-in user rather than a parameter. The endpoint
      // returns only the last fatura code, which is then turned into a PDF link.
      var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarUltimaFaturaUc");
      var parametros = $"?codigoUc={codigoUc}&codigoConsumidor={codigoConsumidor}";
      var codFatura = helper.GetAsync<UseHttpResponse<CodigoUltimaFaturaDTO>>(endpoint + parametros).Content.CodigoFatura;

      return _aplicImprimirFaturas.GerarLinkPdfFatura(codigoUc, codFatura, true);
    }

    public DadosTotalDebitosDTO RecuperarDadosTotalDebitos(long codigoUc, int codigoConsumidor)
    {
      // Reading totals also records an atendimento: the count and total returned here feed
      // GerarProtocoloConsultaDebitos, and its Id is linked to this chatbot protocol.
      var protocoloChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarDadosTotalDebitos");
      var parametros = $"?codigoUc={codigoUc}&codigoConsumidor={codigoConsumidor}";
      var resultado = helper.GetAsync<UseHttpResponse<DadosTotalDebitosDTO>>(endpoint + parametros);

      // Gerar protocolo de atendimento para consulta de débitos
      var protocoloAtendimento = GerarProtocoloConsultaDebitos(codigoUc, resultado.Content.QtdeFaturas, resultado.Content.TotalDebitos);

      // Vincular ChatBot ao Web
      VincularChatBotAtendWeb(protocoloChatBot, protocoloAtendimento);

      // The caller receives the same Content that supplied the numbers in the protocol
      // description.
      return resultado.Content;
    }

    public DadosPixDTO RecuperarDadosPix(long codigoUc, int codigoFatura)
    {
      // Only codigoFatura is sent to the PIX endpoint; codigoUc is used just for the protocol and
      // its CRM record.
      var protocoloChatBot = DadosTokenHelper.Dados().RecuperarProtocoloChatBot();

      var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
      var endpoint = helper.MontaUrlE2AgenciaVirtual("AtendChatBot", "RecuperarDadosPix");
      var parametros = $"?codigoFatura={codigoFatura}";
      // The PIX data is fetched before the protocol is generated, so a failure in
      // GerarProtocoloPix discards data already retrieved.
      var resultado = helper.GetAsync<UseHttpResponse<DadosPixDTO>>(endpoint + parametros);

      // Gerar protocolo de atendimento para PIX
      var protocoloAtendimento = GerarProtocoloPix(codigoUc, codigoFatura);

      // Vincular ChatBot ao Web
      VincularChatBotAtendWeb(protocoloChatBot, protocoloAtendimento);

      return resultado.Content;
    }

    /// <summary>
    /// Gera protocolo de atendimento para PIX
    /// </summary>
    public int GerarProtocoloPix(long codigoUc, int codigoFatura)
    {
      // Same sequence as GerarProtocoloConsultaDebitos, differing in the fixed description that
      // names UC and fatura, and in the PIX error prefix.
      try
      {
        // 1. Recuperar dados da UC
        var dadosUc = _aplicUc.BuscarDadosUc(codigoUc);

        // 2. Gerar protocolo de atendimento
        var codAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

        dadosUc.Consumidor.TratativaStringProperties();
        var requerente = dadosUc.Consumidor.Nome.SubStr(0, 60);

        // Descrição do atendimento informando que foi gerado pelo ChatBot
        var descricao = $"Chatbot - Pix Copia e Cola. Uc: {codigoUc} Fatura: {codigoFatura}";

        // Uses the same billing atendimento type as the debt consultation.
        var novoAtendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.TarifasFaturaFaturamentoCobranca, codAtendimentoPai);

        // Buscar classificação correta
        var classificacao = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.WebChatBot);

        var helperRegistroAtendimento = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
        var enderecoWebBFF = helperRegistroAtendimento.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");

        var entidadeAtualizarCrmSolicitacao = new AtualizarAtendimentoCrmSolicitacoesDTO
        {
          CodigoAtendimento = novoAtendimento.Id,
          CodigoUc = codigoUc,
          Classificacao = classificacao.Classificacao,
          SubClassificacao = classificacao.SubClassificacao,
          Detalhe = 0,
          GerarServico = "N",
          Descricao = descricao,
          Procedente = EnumProcedenteAtendimento.NaoSeAplica,
          CodigoSolicitacaoOrigem = null,
          Origem = 13,
          CodigoSolicitacao = null,
          CodigoProcesso = null,
          CodigoConsumidor = dadosUc.CodigoConsumidor,
          Requerente = requerente,
          InscricaoRequerente = dadosUc.Consumidor.Inscricao,
          FoneRequerente = " ",
          ServicoSemUc = "N",
          DataInicial = DateTime.Now,
          DataFinal = DateTime.Now,
          CodigoTipologia = null
        };

        helperRegistroAtendimento.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(enderecoWebBFF, entidadeAtualizarCrmSolicitacao);

        return novoAtendimento.Id;
      }
      catch (Exception ex)
      {
        // Wraps failures the same way as the debt protocol, keeping only the inner message.
        throw new Exception("Erro ao gerar protocolo para PIX: " + ex.Message);
      }
    }

    /// <summary>
    /// Gera protocolo de atendimento para informação de auto leitura
    /// </summary>
    public int GerarProtocoloAutoLeitura(long codigoUc, int leituraKwh)
    {
      // Same sequence again, but the protocol type is InformacaoDeAutoLeitura and the description
      // records the reading; for example, 450 gives "Leitura: 450 kWh".
      try
      {
        // 1. Recuperar dados da UC
        var dadosUc = _aplicUc.BuscarDadosUc(codigoUc);

        // 2. Gerar protocolo de atendimento
        var codAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();

        dadosUc.Consumidor.TratativaStringProperties();
        var requerente = dadosUc.Consumidor.Nome.SubStr(0, 60);

        // Descrição do atendimento informando que foi gerado pelo ChatBot
        var descricao = $"Chatbot - Informação de auto leitura. UC: {codigoUc}, Leitura: {leituraKwh} kWh";

        var novoAtendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.InformacaoDeAutoLeitura, codAtendimentoPai);

        // Buscar classificação correta
        var classificacao = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.WebChatBot);

        var helperRegistroAtendimento = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
        var enderecoWebBFF = helperRegistroAtendimento.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");

        var entidadeAtualizarCrmSolicitacao = new AtualizarAtendimentoCrmSolicitacoesDTO
        {
          CodigoAtendimento = novoAtendimento.Id,
          CodigoUc = codigoUc,
          Classificacao = classificacao.Classificacao,
          SubClassificacao = classificacao.SubClassificacao,
          Detalhe = 0,
          GerarServico = "N",
          Descricao = descricao,
          Procedente = EnumProcedenteAtendimento.NaoSeAplica,
          CodigoSolicitacaoOrigem = null,
          Origem = 13,
          CodigoSolicitacao = null,
          CodigoProcesso = null,
          CodigoConsumidor = dadosUc.CodigoConsumidor,
          Requerente = requerente,
          InscricaoRequerente = dadosUc.Consumidor.Inscricao,
          FoneRequerente = " ",
          ServicoSemUc = "N",
          DataInicial = DateTime.Now,
          DataFinal = DateTime.Now,
          CodigoTipologia = null
        };

        // InformarAutoLeitura uses the Id returned below as CodigoAtendimentoPai when saving the
        // reading, so this post completes before the reading is stored.
        helperRegistroAtendimento.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(enderecoWebBFF, entidadeAtualizarCrmSolicitacao);

        return novoAtendimento.Id;
      }
      catch (Exception ex)
      {
        // The auto-reading prefix tells callers which protocol step failed, since all three
        // generators rethrow plain Exceptions.
        throw new Exception("Erro ao gerar protocolo para auto leitura: " + ex.Message);
      }
    }
  }
}
