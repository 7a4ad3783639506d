/*
 * Serves the service-request screens. It lists the requests a user has made and records new
 * requests of several kinds: other services, call-recording copies, electrical damage, meter
 * calibration, self-reading and public lighting repair. Each remote call builds a fresh
 * HttpHelperE2AgenciaVirtual or HttpHelperE2Comercial from the injected configuration and HTTP
 * context, then reads the response's Content directly. The listing methods also fetch the
 * attendance-type catalogue and copy group and description onto each matching entry. Most save
 * methods open a protocol through IAplicProtocolo, write the CRM record inside a try block and, on
 * failure, remove what was written and throw a new Exception carrying the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos
{
    /// <summary>
    /// Holds no per-request state of its own; every method reads whatever it needs through the
    /// injected services and HTTP helpers on each call.
    /// </summary>
    public class AplicServicos : Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicServicos
    {
        /// <summary>
        /// Configuration and HTTP context are never used directly here; they are handed to every
        /// HTTP helper built inside the methods so that helper can form URLs and requests.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// Opens protocols before CRM writes, removes them again on failure, and supplies the
        /// classification used by the public lighting flow.
        /// </summary>
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IAplicProtocolo _aplicProtocolo;
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IAplicConsumidor _aplicConsumidor;
        /// <summary>
        /// The damage header service and the equipment service are used as a pair: equipment rows
        /// reference the header Id, and rollback removes the equipment before the header.
        /// </summary>
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmDanosEletricos _aplicCrmDanosEletricos;
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmDanosEletricosEquiptos _aplicCrmDanosEletricosEquiptos;
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmUcAutoleitura _aplicCrmUcAutoleitura;
        /// <summary>
        /// Supplies the logged-in user's inscrição, which every listing query except the
        /// child-attendance one sends as its first query parameter.
        /// </summary>
        private readonly Seldavio.AgenciaVirtual.BFF.Dominio.IAplicUsuarios _aplicUsuarios;

        /// <summary>
        /// Every dependency is stored as given; HTTP helpers are not injected but built inside each
        /// method from _context and _configuracao.
        /// </summary>
        public AplicServicos(IConfiguration configuracao,
                             IHttpContextAccessor context,
                             Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IAplicProtocolo aplicProtocolo,
                             Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmSolicitacoes aplicCrmSolicitacoes,
                             Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IAplicConsumidor aplicConsumidor,
                             Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmDanosEletricos aplicCrmDanosEletricos,
                             Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmDanosEletricosEquiptos aplicCrmDanosEletricosEquiptos,
                             Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.IAplicCrmUcAutoleitura aplicCrmUcAutoleitura,
                             Seldavio.AgenciaVirtual.BFF.Dominio.IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicConsumidor = aplicConsumidor;
            _aplicCrmDanosEletricos = aplicCrmDanosEletricos;
            _aplicCrmDanosEletricosEquiptos = aplicCrmDanosEletricosEquiptos;
            _aplicCrmUcAutoleitura = aplicCrmUcAutoleitura;
            _aplicUsuarios = aplicUsuarios;
        }

        /// <summary>
        /// Returns at most four entries in the order the remote service sends them; fewer come back
        /// when the list is shorter, and an empty list gives an empty result. Unlike the paged
        /// listing, nothing here sorts the entries or copies type names onto them.
        /// </summary>
        public List<RetServicosDTO> RecuperarServicosSolicitadosHome()
        {
            // A new helper per call, so no connection or URL state carries over between calls.
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("Usuarios", "RecuperarServicosSolicitados");

            // The inscrição restricts the query to the current user's requests; it is concatenated
            // into the query string exactly as returned.
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();
            var queryParams = "?Inscricao=" + inscricao;

            // The result is used directly through its Content, so the request has finished before
            // the list is read below.
            var resposta = httpHelper.GetAsync<UseHttpResponse<RetServicosSolicitadosDTO>>(url + queryParams);

            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
            var urlComercial = httpHelperComercial.MontaUrlE2Comercial("TipoAtendimento", "RecuperarTiposAtendimento");
            var queryParamsComercial = new QueryParamsAv();
            var respostaTipoAtendimento = httpHelper.PostAsync<UseHttpResponse<List<TipoAtendimento>>, QueryParamsAv>(urlComercial, queryParamsComercial);

            var listaResposta = resposta.Content.ListaRetServicosDto;

            // Take(4) keeps the first four items of the remote order; no sorting happens before
            // it.
            return listaResposta.Take(4).ToList();
        }

        /// <summary>
        /// Builds a paged, optionally filtered query, sorts the result newest first by DataAbertura
        /// and fills NomeTipo and Observacao from the attendance-type catalogue. Example query:
        /// inscrição 123, CodigoUc 45, Pagina 2, LimitePagina 10 and Status "A" give
        /// "?Inscricao=123&amp;CodigoUc=45&amp;Pagina=2&amp;LimitePagina=10&amp;Status=A".
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("Usuarios", "RecuperarServicosSolicitados");

            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();
            var queryParams = "?Inscricao=" + inscricao;

            // CodigoUc is nullable; when it is null the parameter is left out and all of the
            // user's UCs are queried.
            if (dto.CodigoUc != null)
            {
                queryParams += "&CodigoUc=" + dto.CodigoUc.Value.ToString();
            }

            // queryParams already begins with "?Inscricao=", so this test always picks "&" as the
            // separator.
            queryParams += string.IsNullOrEmpty(queryParams) ? "?" : "&";
            queryParams += "Pagina=" + dto.Pagina.ToString() + "&LimitePagina=" + dto.LimitePagina.ToString();

            // Status is sent only when it is non-empty; null and "" both mean no status filter.
            if (!string.IsNullOrEmpty(dto.Status))
            {
                queryParams += string.IsNullOrEmpty(queryParams) ? "?" : "&";
                queryParams += "Status=" + dto.Status;
            }

            // The full URL is the endpoint plus the assembled query string; the response's Content
            // holds the list used below.
            var resposta = httpHelper.GetAsync<UseHttpResponse<RetServicosSolicitadosDTO>>(url + queryParams);

            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
            var urlComercial = httpHelperComercial.MontaUrlE2Comercial("TipoAtendimento", "RecuperarTiposAtendimento");
            var queryParamsComercial = new QueryParamsAv();
            // Loads the whole attendance-type catalogue in one call, so the matching below runs in
            // memory without one request per entry.
            var respostaTipoAtendimento = httpHelper.PostAsync<UseHttpResponse<List<TipoAtendimento>>, QueryParamsAv>(urlComercial, queryParamsComercial);

            // Sorting happens here in memory, after paging was applied by the remote service, so
            // only the current page is reordered.
            var listaRetorno = resposta.Content.ListaRetServicosDto.OrderByDescending(a => a.DataAbertura).ToList();
            foreach (var atendimento in listaRetorno)
            {
                var tipoAtendimento = new TipoAtendimento();
                // An entry matches when CodigoTipologia is equal and either
                // CodigoTipoServicoIndger equals the entry's TipoServico or SubClassificacao
                // equals its Subclassificacao; when several catalogue rows match, the first in
                // catalogue order wins.
                tipoAtendimento = respostaTipoAtendimento.Content.Where(x => (x.CodigoTipologia == atendimento.CodigoTipologia && x.CodigoTipoServicoIndger == atendimento.TipoServico) || (x.CodigoTipologia == atendimento.CodigoTipologia && x.SubClassificacao == atendimento.Subclassificacao)).FirstOrDefault();
                // Without a match, NomeTipo and Observacao keep whatever values the listing
                // service returned.
                if (tipoAtendimento != null)
                {
                    atendimento.NomeTipo = tipoAtendimento.Grupo;
                    atendimento.Observacao = tipoAtendimento.Descricao;
                }
            }
            // The sorted and enriched list replaces the original in the response object, which is
            // returned with its other properties unchanged.
            resposta.Content.ListaRetServicosDto = listaRetorno;

            return resposta.Content;
        }

        /// <summary>
        /// Lists the child attendances of one parent attendance. The parent id goes into the URL
        /// path rather than the query string, and no inscrição filter is sent.
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            // Example: atendimentoPai 987 gives the action segment
            // "RecuperarAtendimentosFilhoApp/987".
            var url = httpHelper.MontaUrlE2AgenciaVirtual("Usuarios", $"RecuperarAtendimentosFilhoApp/{atendimentoPai}");

            var resposta = httpHelper.GetAsync<UseHttpResponse<RetServicosSolicitadosDTO>>(url);

            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
            var urlComercial = httpHelperComercial.MontaUrlE2Comercial("TipoAtendimento", "RecuperarTiposAtendimento");
            var queryParamsComercial = new QueryParamsAv();
            var respostaTipoAtendimento = httpHelper.PostAsync<UseHttpResponse<List<TipoAtendimento>>, QueryParamsAv>(urlComercial, queryParamsComercial);
            var listaRetorno = resposta.Content.ListaRetServicosDto;

            // Entries keep the order the service returned them in; this listing is not sorted by
            // date.
            foreach (var atendimento in listaRetorno)
            {
                var tipoAtendimento = new TipoAtendimento();
                tipoAtendimento = respostaTipoAtendimento.Content.Where(x => (x.CodigoTipologia == atendimento.CodigoTipologia && x.CodigoTipoServicoIndger == atendimento.TipoServico) || (x.CodigoTipologia == atendimento.CodigoTipologia && x.SubClassificacao == atendimento.Subclassificacao)).FirstOrDefault();
                if (tipoAtendimento != null)
                {
                    // Unlike the other listings, this one also sets NomeServico from the
                    // catalogue's DescricaoAtendimento.
                    atendimento.NomeServico = tipoAtendimento.DescricaoAtendimento;
                    atendimento.NomeTipo = tipoAtendimento.Grupo;
                    atendimento.Observacao = tipoAtendimento.Descricao;
                }
            }
            resposta.Content.ListaRetServicosDto = listaRetorno;

            return resposta.Content;
        }

        /// <summary>
        /// Same query building, date sort and catalogue enrichment as RecuperarServicosSolicitados,
        /// but it calls the RecuperarServicosSolicitadosApp endpoint.
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarServicosSolicitadosApp(RecuperarServicosSolicitadosDTO dto)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("Usuarios", "RecuperarServicosSolicitadosApp");

            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();
            var queryParams = "?Inscricao=" + inscricao;

            if (dto.CodigoUc != null)
            {
                queryParams += "&CodigoUc=" + dto.CodigoUc.Value.ToString();
            }

            // As in the other listing, the query already starts with "?Inscricao=", so "&" is
            // always chosen.
            queryParams += string.IsNullOrEmpty(queryParams) ? "?" : "&";
            queryParams += "Pagina=" + dto.Pagina.ToString() + "&LimitePagina=" + dto.LimitePagina.ToString();

            if (!string.IsNullOrEmpty(dto.Status))
            {
                queryParams += string.IsNullOrEmpty(queryParams) ? "?" : "&";
                queryParams += "Status=" + dto.Status;
            }

            var resposta = httpHelper.GetAsync<UseHttpResponse<RetServicosSolicitadosDTO>>(url + queryParams);

            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
            var urlComercial = httpHelperComercial.MontaUrlE2Comercial("TipoAtendimento", "RecuperarTiposAtendimento");
            var queryParamsComercial = new QueryParamsAv();
            var respostaTipoAtendimento = httpHelper.PostAsync<UseHttpResponse<List<TipoAtendimento>>, QueryParamsAv>(urlComercial, queryParamsComercial);
            // Newest first by DataAbertura, sorted in memory over the page returned.
            var listaRetorno = resposta.Content.ListaRetServicosDto.OrderByDescending(a => a.DataAbertura).ToList();
            foreach (var atendimento in listaRetorno)
            {
                var tipoAtendimento = new TipoAtendimento();
                tipoAtendimento = respostaTipoAtendimento.Content.Where(x => (x.CodigoTipologia == atendimento.CodigoTipologia && x.CodigoTipoServicoIndger == atendimento.TipoServico) || (x.CodigoTipologia == atendimento.CodigoTipologia && x.SubClassificacao == atendimento.Subclassificacao)).FirstOrDefault();
                if (tipoAtendimento != null)
                {
                    atendimento.NomeTipo = tipoAtendimento.Grupo;
                    atendimento.Observacao = tipoAtendimento.Descricao;
                }
            }
            resposta.Content.ListaRetServicosDto = listaRetorno;

            return resposta.Content;
        }

        /// <summary>
        /// Recupera dados para a tela de solicitar outros serviços.
        /// Atendimento 11.
        /// </summary>
        public RetDadosSolicitarOutrosServicosDTO DadosSolicitarOutrosServicos(long codigoUc)
        {
            // Loads one UC by Id to prefill the form; only the fields named in Fields are
            // requested.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            // Related values such as Consumidor.Nome and Ruas.Tipo are requested through dotted
            // paths, and the code below reads them from the nested objects uc.Consumidor and
            // uc.Ruas.
            var queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string>() { "Consumidor.Nome", "CodigoRegiao", "CodigoBairro", "Cep",
                                              "Ruas.Tipo", "Ruas.Nome", "NumeroEndereco", "Complemento",
                                              "Email", "Fone", "FoneCelular" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            // The filter is on Id, so at most one match is used; FirstOrDefault yields null when
            // the list is empty.
            var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
            // A missing UC is reported as an exception that names the requested code instead of
            // returning an empty DTO.
            if (uc == null) throw new Exception($"Erro ao ler dados da UC {codigoUc}.");

            var dadosSolicitarOutrosServicos = new RetDadosSolicitarOutrosServicosDTO
            {
                Requerente = uc.Consumidor.Nome,
                CodigoMunicipio = uc.CodigoRegiao,
                CodigoBairro = uc.CodigoBairro,
                Cep = uc.Cep,
                Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco),
                Complemento = uc.Complemento,
                Email = uc.Email,
                Fone = uc.Fone,
                Celular = uc.FoneCelular
            };
            return dadosSolicitarOutrosServicos;
        }

        /// <summary>
        /// Solicitar outros serviços.
        /// Atendimento 11.
        /// </summary>
        public RetSolicitarOutrosServicosDTO SolicitarOutrosServicos(SolicitarOutrosServicosDTO dto)
        {
            // The protocol is opened before the try block, so a failure while opening it
            // propagates without any rollback; failures after it remove the protocol.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, dto.CodigoAtendimentoPai);
            try
            {
                var gerarCrmSolicitacoesDTO = new GerarCrmSolicitacoesDTO
                {
                    Tipo = EnumCrmSolicitacoesTipo.Outros,
                    Status = EnumStatusAtendWeb.Aberto,
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Email = dto.Email,
                    Descricao = dto.Descricao,
                    Celular = dto.Celular,
                    Fone = dto.Fone,
                    Requerente = dto.Requerente,
                    CodigoMunicipio = dto.CodigoMunicipio,
                    CodigoBairro = dto.CodigoBairro,
                    Endereco = dto.Endereco
                };
                // Writes the CRM request of type Outros with status Aberto, linked to the new
                // protocol's Id.
                _aplicCrmSolicitacoes.GerarCrmSolicitacoes(gerarCrmSolicitacoesDTO);
            }
            catch (Exception errCrm)
            {
                // Removes the protocol so that no protocol is left without a CRM request behind
                // it.
                _aplicProtocolo.RemoverProtocolo(atendimento);
                // The new exception keeps only the original message text, not the original
                // exception object or its stack trace.
                throw new Exception($"Erro ao salvar Outros serviços. {errCrm.Message}");
            }
            // The caller receives the protocol Id as the attendance code.
            return new RetSolicitarOutrosServicosDTO { CodigoAtendimento = atendimento.Id };
        }

        /// <summary>
        /// Solicitar o serviço de solicitar copia da gravacao da ligação telefonica.
        /// Atendimento 12.
        /// </summary>
        public RetSolicitarCopiaGravacaoTelefonica SolicitarCopiaGravacaoTelefonica(SolicitarCopiaGravacaoTelefonicaDTO dto)
        {
            // Same protocol-then-CRM pattern as SolicitarOutrosServicos, with type
            // PedidoDeCopiaGravacaoTelefonica.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, dto.CodigoAtendimentoPai);
            try
            {
                // The call date and time are appended to the description with the default string
                // formatting, giving text such as "<descrição> - Data e hora da ligação:
                // <DataHoraLigacao>".
                var gerarCrmSolicitacoesDTO = new GerarCrmSolicitacoesDTO
                {
                    Tipo = EnumCrmSolicitacoesTipo.PedidoDeCopiaGravacaoTelefonica,
                    Status = EnumStatusAtendWeb.Aberto,
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Email = dto.Email,
                    Descricao = dto.Descricao + $" - Data e hora da ligação: {dto.DataHoraLigacao}",
                    Celular = dto.Celular,
                    Fone = dto.Fone,
                    Requerente = dto.Requerente,
                    CodigoMunicipio = dto.CodigoMunicipio,
                    CodigoBairro = dto.CodigoBairro,
                    Endereco = dto.Endereco
                };
                _aplicCrmSolicitacoes.GerarCrmSolicitacoes(gerarCrmSolicitacoesDTO);
            }
            catch (Exception errCrm)
            {
                _aplicProtocolo.RemoverProtocolo(atendimento);
                throw new Exception($"Erro ao salvar  serviço de copia da gravação telefônica. {errCrm.Message}");
            }
            return new RetSolicitarCopiaGravacaoTelefonica { CodigoAtendimento = atendimento.Id };
        }

        /// <summary>
        /// Recupera dados para a tela de salvar danos elétricos.
        /// Atendimento 14.
        /// </summary>
        public RetDadosSalvarDanosEletricosDTO DadosSalvarDanosEletricos(long codigoUc)
        {
            // Only the consumer name is needed for this form, so Fields asks for that single path.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            var queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string>() { "Consumidor.Nome" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            // FirstOrDefault gives null for an empty result list, which the next line turns into
            // an exception.
            var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
            if (uc == null) throw new Exception($"Erro ao ler dados da UC {codigoUc}.");

            var dadosSalvarDanosEletricos = new RetDadosSalvarDanosEletricosDTO
            {
                Nome = uc.Consumidor.Nome
            };
            return dadosSalvarDanosEletricos;
        }

        /// <summary>
        /// Solicitar o serviço de danos eletricos.
        /// Atendimento 14.
        /// </summary>
        public RetSalvarDanosEletricosDTO SalvarDanosEletricos(SalvarDanosEletricosDTO dto)
        {
            // Starts out as an unsaved instance so the catch block can tell, through its Id,
            // whether the header record was written.
            var crmDanosEletricos = new CrmDanosEletricos();

            // Validation happens before any protocol is opened: a null or empty equipment list
            // throws at once and leaves nothing to roll back.
            if (dto.ListaDanosEletricosEquiptoDto == null || !dto.ListaDanosEletricosEquiptoDto.Any()) throw new Exception($"Informe os equipamentos danificados.");

            // Electrical damage uses its own attendance type, DanosEletricos, not Servicos.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.DanosEletricos, dto.CodigoAtendimentoPai);
            try
            {
                var salvarCrmDanosEletricosDTO = new SalvarCrmDanosEletricosDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Requerente = dto.Nome,
                    DataOcorrencia = dto.DataOcorrencia,
                    Fone = dto.Fone,
                    Descricao = dto.Descricao,
                    ListaDanosEletricosEquiptoDto = dto.ListaDanosEletricosEquiptoDto
                };
                // The returned entity supplies the Id that every equipment row below is attached
                // to and that rollback uses.
                crmDanosEletricos = _aplicCrmDanosEletricos.SalvarCrmDanosEletricos(salvarCrmDanosEletricosDTO);

                // Equipment codes are numbered 1, 2, 3 and so on in list order; three items get
                // CodigoEquipamento 1, 2 and 3 under the same header Id.
                var codigoIncremental = 0;
                foreach (var item in dto.ListaDanosEletricosEquiptoDto)
                {
                    codigoIncremental++;
                    var salvarCrmDanosEletricosEquiptosDTO = new SalvarCrmDanosEletricosEquiptosDTO
                    {
                        Id = crmDanosEletricos.Id,
                        CodigoEquipamento = codigoIncremental,
                        NumeroSerie = item.NumeroSerie,
                        Ano = item.Ano,
                        Modelo = item.Modelo,
                        Marca = item.Marca,
                        Qtde = item.Qtde,
                        Descricao = item.TipoEquipamento,
                        AcondiMedico = item.AcondicionamentoPerecivel,
                        ProblemaApresentado = item.ProblemaApresentado
                    };
                    // Each equipment row is saved in its own call; if one of them fails, the rows
                    // already saved are removed in the catch block.
                    _aplicCrmDanosEletricosEquiptos.SalvarCrmDanosEletricosEquiptos(salvarCrmDanosEletricosEquiptosDTO);
                }
            }
            catch (Exception errDanosEletricos)
            {
                // An Id still at 0 means the header save did not finish, so only the protocol has
                // to be removed.
                if (crmDanosEletricos.Id == 0)
                {
                    _aplicProtocolo.RemoverProtocolo(atendimento);
                }
                else
                {
                    // Removal runs child rows first, then the header, then the protocol, the
                    // reverse of the order in which they were created.
                    _aplicCrmDanosEletricosEquiptos.RemoverCrmDanosEletricosEquiptosPorId(crmDanosEletricos.Id);
                    _aplicCrmDanosEletricos.RemoverCrmDanosEletricos(new CrmDanosEletricos { Id = crmDanosEletricos.Id });
                    _aplicProtocolo.RemoverProtocolo(atendimento);
                }
                // The original message is appended after a fixed prefix; the original exception
                // object is not passed on.
                throw new Exception($"Erro ao salvar Danos elétricos. {errDanosEletricos.Message}");
            }
            return new RetSalvarDanosEletricosDTO { CodigoAtendimento = atendimento.Id };
        }

        /// <summary>
        /// Recupera dados para a tela de salvar a aferição de medidor.
        /// Atendimento 13.
        /// </summary>
        public RetDadosSalvarAfericaoDeMedidorDTO DadosSalvarAfericaoDeMedidor(long codigoUc)
        {
            // Requests the contact, address and tariff fields the calibration form shows;
            // Modalidade, EnergiaIrrigacao and MicroGeracao let the form decide which reading
            // inputs to offer.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            var queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string>() { "Consumidor.Nome", "Email", "FoneCelular", "Fone", "Regiao.Nome", "Cep",
                                              "Bairros.Nome", "Ruas.Tipo", "Ruas.Nome", "NumeroEndereco", "Complemento", "Modalidade", "EnergiaIrrigacao", "MicroGeracao" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            // FirstOrDefault over the filtered list; an empty list leads to the exception below.
            var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
            if (uc == null) throw new Exception($"Erro ao ler dados da UC {codigoUc}.");

            // Municipality and neighbourhood are returned by name here, while the save method
            // later uses the UC's codes.
            var dadosSalvarAfericaoDeMedidor = new RetDadosSalvarAfericaoDeMedidorDTO
            {
                Requerente = uc.Consumidor.Nome,
                Email = uc.Email,
                FoneCelular = uc.FoneCelular,
                Fone = uc.Fone,
                Municipio = uc.Regiao.Nome,
                Cep = uc.Cep,
                Bairro = uc.Bairros.Nome,
                Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco),
                Complemento = uc.Complemento,
                Modalidade = uc.Modalidade,
                EnergiaIrrigacao = uc.EnergiaIrrigacao,
                MicroGeracao = uc.MicroGeracao
            };
            return dadosSalvarAfericaoDeMedidor;
        }

        /// <summary>
        /// Solicitar o serviço de aferição de medidor.
        /// Atendimento 13.
        /// </summary>
        public RetSalvarAfericaoDeMedidorDTO SalvarAfericaoDeMedidor(SalvarAfericaoDeMedidorDTO dto)
        {
            // Calibration is recorded under the general Servicos attendance type.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, dto.CodigoAtendimentoPai);
            try
            {
                // The UC is read again inside the try block, so a lookup failure also removes the
                // protocol just opened.
                var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
                var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
                var queryParamsUc = new QueryParamsAv
                {
                    Fields = new List<string>() { "CodigoRegiao", "CodigoBairro", "Ruas.Tipo", "Ruas.Nome",
                                                  "NumeroEndereco", "Modalidade", "EnergiaIrrigacao", "MicroGeracao" },
                    Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = dto.CodigoUc } }
                };

                // FirstOrDefault gives null when no UC matches dto.CodigoUc, which triggers the
                // rollback through the throw below.
                var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
                if (uc == null) throw new Exception($"Erro ao ler dados da UC {dto.CodigoUc.ToString()}.");

                // The UC's tariff settings decide which of the submitted readings end up in the
                // description text.
                var leituraKwhDTO = new MontaDescricaoLeituraDTO
                {
                    Modalidade = uc.Modalidade,
                    EnergiaIrrigacao = uc.EnergiaIrrigacao,
                    MicroGeracao = uc.MicroGeracao,
                    Leitura = dto.Leitura,
                    LeituraNaPonta = dto.LeituraNaPonta,
                    LeituraIntermediario = dto.LeituraIntermediario,
                    LeituraForaPonta = dto.LeituraForaPonta,
                    LeituraReservado = dto.LeituraReservado,
                    LeituraInjetada = dto.LeituraInjetada,
                    LeituraInjetadaNaPonta = dto.LeituraInjetadaNaPonta,
                    LeituraInjetadaIntermediario = dto.LeituraInjetadaIntermediario,
                    LeituraInjetadaForaPonta = dto.LeituraInjetadaForaPonta,
                    LeituraInjetadaReservado = dto.LeituraInjetadaReservado
                };
                // Returns an empty string when no reading qualifies.
                var descricaoLeitura = MontaDescricaoLeitura(leituraKwhDTO);
                // Dto.Descricao must not be null, since it is trimmed. Example: "Medidor
                // acelerado" with readings gives "Medidor acelerado. Leitura: 1,234.500."; text
                // ending in "." gets only a space. With no readings, "Medidor acelerado" becomes
                // "Medidor acelerado." after the final Trim.
                dto.Descricao = (dto.Descricao.Trim().EndsWith(".") ? dto.Descricao.Trim() + " " + descricaoLeitura : dto.Descricao.Trim() + ". " + descricaoLeitura).Trim();

                // Municipality, neighbourhood and address come from the stored UC, not from the
                // form, while the contact fields come from the dto.
                var gerarCrmSolicitacoesDTO = new GerarCrmSolicitacoesDTO
                {
                    Tipo = EnumCrmSolicitacoesTipo.AfericaoDoMedidor,
                    Status = EnumStatusAtendWeb.Aberto,
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Email = dto.Email,
                    Descricao = dto.Descricao,
                    Celular = dto.FoneCelular,
                    Fone = dto.Fone,
                    Requerente = dto.Requerente,
                    CodigoMunicipio = uc.CodigoRegiao,
                    CodigoBairro = uc.CodigoBairro,
                    Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco)
                };
                // Written after the description has been rewritten, so the CRM request stores the
                // text with the readings appended.
                _aplicCrmSolicitacoes.GerarCrmSolicitacoes(gerarCrmSolicitacoesDTO);
            }
            catch (Exception errCrm)
            {
                // The protocol is removed for any failure in the block, including the UC lookup
                // and the description building.
                _aplicProtocolo.RemoverProtocolo(atendimento);
                throw new Exception($"Erro ao salvar Aferição de medidor. {errCrm.Message}");
            }
            return new RetSalvarAfericaoDeMedidorDTO { CodigoAtendimento = atendimento.Id };
        }

        /// <summary>
        /// Monta a descrição da leitura.
        /// </summary>
        private string MontaDescricaoLeitura(MontaDescricaoLeituraDTO dto)
        {
            // Builds one line of text from the readings. Only values greater than zero are
            // included, irrigation values only when EnergiaIrrigacao is not Nao, and injected
            // values only when MicroGeracao is Sim. Example: non-Branca with only
            // LeituraIntermediario 10 gives " Leitura int.: 10.000", which the final step turns
            // into "Leitura int.: 10.000.".
            string leitura = String.Empty;
            // The Branca tariff uses the single Leitura value, while every other modality uses the
            // split ponta, intermediário and fora ponta values.
            if (dto.Modalidade == EnumModalidadeTarifa.Branca)
            {
                // The format always shows three decimals and groups thousands, with separators
                // taken from the current culture; 1234.5 shows as "1,234.500" under an English
                // culture.
                if (dto.Leitura > 0) { leitura = "Leitura: " + dto.Leitura.ToString("###,###,##0.000"); }
                // The irrigation reading comes from LeituraReservado.
                if (dto.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao)
                {
                    if (dto.LeituraReservado > 0) { leitura += " Leitura irrig.: " + dto.LeituraReservado.ToString("###,###,##0.000"); }
                }
                // Injected readings appear only for micro-generation UCs; for Branca only the
                // single injected value and its irrigation counterpart are used.
                if (dto.MicroGeracao.Equals(EnumMicroGeracao.Sim))
                {
                    if (dto.LeituraInjetada > 0) { leitura += " Leitura injetada: " + dto.LeituraInjetada.ToString("###,###,##0.000"); }
                    if (dto.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao)
                    {
                        if (dto.LeituraInjetadaReservado > 0) { leitura += " Leitura injetada irrig.: " + dto.LeituraInjetadaReservado.ToString("###,###,##0.000"); }
                    }
                }
            }
            else
            {
                // When LeituraNaPonta is zero, leitura stays empty and the next appended part
                // starts with a space, which the final Trim removes.
                if (dto.LeituraNaPonta > 0) { leitura = "Leitura na ponta: " + dto.LeituraNaPonta.ToString("###,###,##0.000"); }
                if (dto.LeituraIntermediario > 0) { leitura += " Leitura int.: " + dto.LeituraIntermediario.ToString("###,###,##0.000"); }
                if (dto.LeituraForaPonta > 0) { leitura += " Leitura fora ponta: " + dto.LeituraForaPonta.ToString("###,###,##0.000"); }
                // Irrigation is checked inside the non-Branca branch too, so LeituraReservado
                // behaves the same for both modalities.
                if (dto.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao)
                {
                    if (dto.LeituraReservado > 0) { leitura += " Leitura irrig.: " + dto.LeituraReservado.ToString("###,###,##0.000"); }
                }
                // Three injected values plus an optional irrigation value, each appended only when
                // greater than zero.
                if (dto.MicroGeracao.Equals(EnumMicroGeracao.Sim))
                {
                    if (dto.LeituraInjetadaNaPonta > 0) { leitura += " Leitura injetada na ponta: " + dto.LeituraInjetadaNaPonta.ToString("###,###,##0.000"); }
                    if (dto.LeituraInjetadaIntermediario > 0) { leitura += " Leitura injetada int.: " + dto.LeituraInjetadaIntermediario.ToString("###,###,##0.000"); }
                    if (dto.LeituraInjetadaForaPonta > 0) { leitura += " Leitura injetada fora ponta: " + dto.LeituraInjetadaForaPonta.ToString("###,###,##0.000"); }
                    if (dto.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao)
                    {
                        if (dto.LeituraInjetadaReservado > 0) { leitura += " Leitura injetada irrig.: " + dto.LeituraInjetadaReservado.ToString("###,###,##0.000"); }
                    }
                }
            }
            // Appends the closing period and trims the leading space left when the first part was
            // skipped; an empty result stays empty, with no lone period.
            if (!string.IsNullOrEmpty(leitura))
            {
                leitura += ".";
                leitura = leitura.Trim();
            }
            return leitura;
        }

        /// <summary>
        /// Recupera dados para a tela de salvar auto leitura.
        /// Atendimento 8.
        /// </summary>
        public RetDadosSalvarAutoLeituraDTO DadosSalvarAutoLeitura(long codigoUc)
        {
            // Fetches the tariff code and name, phase and tariff settings; the form uses them to
            // show which readings to enter.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            var queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string>() { "CodigoTarifa", "Fase", "Tarifas.Nome", "Modalidade", "EnergiaIrrigacao", "MicroGeracao" },

                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            // FirstOrDefault yields null for an empty list, which the next line reports with the
            // requested code.
            var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
            if (uc == null) throw new Exception($"Erro ao ler dados da UC {codigoUc}.");

            // Fase must not be null, since its Length is read. A three-character value gives
            // "Trifásico", two characters give "Bifásico", and any other length, including 0,
            // gives "Monofásico".
            var dadosSalvarAutoLeitura = new RetDadosSalvarAutoLeituraDTO
            {
                Tarifa = uc.CodigoTarifa + " - " + uc.Tarifas.Nome,
                Fase = uc.Fase.Length == 3 ? "Trifásico" : uc.Fase.Length == 2 ? "Bifásico" : "Monofásico",
                Modalidade = uc.Modalidade,
                EnergiaIrrigacao = uc.EnergiaIrrigacao,
                MicroGeracao = uc.MicroGeracao
            };
            return dadosSalvarAutoLeitura;
        }

        /// <summary>
        /// Solicitar o serviço de auto leitura.
        /// Atendimento 8.
        /// </summary>
        public RetSalvarAutoLeituraDTO SalvarAutoLeitura(SalvarAutoLeituraDTO dto)
        {
            // Self-reading has its own attendance type, InformacaoDeAutoLeitura.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.InformacaoDeAutoLeitura, dto.CodigoAtendimentoPai);
            try
            {
                // The UC is reloaded inside the try block for its stored phone and its modality; a
                // failed lookup removes the protocol.
                var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
                var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
                var queryParamsUc = new QueryParamsAv
                {
                    Fields = new List<string>() { "Fone", "Modalidade" },
                    Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = dto.CodigoUc } }
                };

                var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();
                if (uc == null) throw new Exception($"Erro ao ler dados da UC {dto.CodigoUc.ToString()}.");

                // The phone saved is the one stored on the UC, not a form value. Generation slot
                // C1 takes LeituraGeracao for Branca and LeituraGeracaoNaPonta otherwise; C2, C3
                // and C4 take reservado, fora ponta and intermediário in that order.
                var salvarCrmUcAutoleituraDTO = new SalvarCrmUcAutoleituraDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Fone = uc.Fone,
                    LeituraKwh = dto.LeituraKwh,
                    LeituraKwhNp = dto.LeituraKwhNaPonta,
                    LeituraKwhInt = dto.LeituraKwhIntermediario,
                    LeituraKwhFp = dto.LeituraKwhForaPonta,
                    LeituraKwhIrrig = dto.LeituraKwhReservado,
                    DataLeitura = dto.DataLeitura,
                    LeituraGeracaoC1 = uc.Modalidade == EnumModalidadeTarifa.Branca ? dto.LeituraGeracao : dto.LeituraGeracaoNaPonta,
                    LeituraGeracaoC2 = dto.LeituraGeracaoReservado,
                    LeituraGeracaoC3 = dto.LeituraGeracaoForaPonta,
                    LeituraGeracaoC4 = dto.LeituraGeracaoIntermediario
                };
                // Last step inside the try block; only failures up to and including this call
                // remove the protocol.
                _aplicCrmUcAutoleitura.SalvarCrmUcAutoleitura(salvarCrmUcAutoleituraDTO);
            }
            catch (Exception errCrm)
            {
                // Removes the protocol and rethrows with a fixed prefix plus the original message.
                _aplicProtocolo.RemoverProtocolo(atendimento);
                throw new Exception($"Erro ao salvar Auto leitura. {errCrm.Message}");
            }

            // Photo uploads run after the try block, so a failure during an upload leaves the
            // protocol and the reading record in place.
            var httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var urlInserirDocs = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Uc", "InserirDocsServicos");
            // Each photo is optional and uploaded only when present, in its own request, so the
            // number of uploads equals the number of non-null photos.
            if (dto.FotoLeituraKwh != null)
            {
                // Each document is tagged with the protocol Id and the current user's consumer
                // code, which is fetched again for every photo.
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura Kwh",
                    NomeArquivo = dto.FotoLeituraKwh.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraKwh)
                };
                // The response is not inspected; the next photo is uploaded regardless of what
                // this call returned.
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraKwhNaPonta != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura Kwh na ponta",
                    NomeArquivo = dto.FotoLeituraKwhNaPonta.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraKwhNaPonta)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraKwhIntermediario != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura Kwh intermediario",
                    NomeArquivo = dto.FotoLeituraKwhIntermediario.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraKwhIntermediario)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraKwhForaPonta != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura Kwh fora ponta",
                    NomeArquivo = dto.FotoLeituraKwhForaPonta.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraKwhForaPonta)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraKwhReservado != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura Kwh reservado",
                    NomeArquivo = dto.FotoLeituraKwhReservado.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraKwhReservado)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            // Generation photos follow the same upload pattern as the consumption photos, each
            // with its own fixed title.
            if (dto.FotoLeituraGeracao != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura geracao",
                    NomeArquivo = dto.FotoLeituraGeracao.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraGeracao)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraGeracaoNaPonta != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura geracao na ponta",
                    NomeArquivo = dto.FotoLeituraGeracaoNaPonta.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraGeracaoNaPonta)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraGeracaoIntermediario != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura geracao intermediario",
                    NomeArquivo = dto.FotoLeituraGeracaoIntermediario.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraGeracaoIntermediario)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraGeracaoForaPonta != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura geracao fora ponta",
                    NomeArquivo = dto.FotoLeituraGeracaoForaPonta.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraGeracaoForaPonta)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }

            if (dto.FotoLeituraGeracaoReservado != null)
            {
                var inserirDocsDTO = new InserirDocsDTO
                {
                    Titulo = "Foto leitura geracao reservado",
                    NomeArquivo = dto.FotoLeituraGeracaoReservado.FileName,
                    CodigoAtendimento = atendimento.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = httpHelperE2AgenciaVirtual.ConvertIFormFileToByteArray(dto.FotoLeituraGeracaoReservado)
                };
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(urlInserirDocs, inserirDocsDTO);
            }
            return new RetSalvarAutoLeituraDTO { CodigoAtendimento = atendimento.Id };
        }

        /// <summary>
        /// Recupera dados para a tela de salvar reparo de iluminação pública.
        /// Atendimento 30.
        /// </summary>
        public RetDadosSalvarIluminacaoPublicaDTO DadosSalvarIluminacaoPublica(long codigoUc)
        {
            // Two helpers are used: the commercial one for the UC lookup and the agência virtual
            // one to build the message URL.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            // This helper is built without the two extra arguments the other helpers in this
            // method receive.
            var httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            var queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string>() { "Consumidor.Nome", "Email", "FoneCelular", "Fone", "CodigoRegiao",
                                              "Regiao.Nome", "Cep", "CodigoBairro", "Bairros.Nome", "Ruas.Tipo",
                                              "Ruas.Nome", "NumeroEndereco", "Complemento" },

                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };
            var uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();

            // A missing UC stops the method before the region message is requested, since that
            // request needs uc.CodigoRegiao.
            if (uc == null) throw new Exception($"Erro ao ler dados da UC {codigoUc}.");

            // The message shown on the form depends on the UC's region code.
            var urlMensagem = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("TarifasIlpParam", "RecuperarDadosMsgIluminacaoPublica");
            var queryStringMensagem = $"?codigoRegiao={uc.CodigoRegiao}";
            // Content is read directly below, so a response without content would fail when
            // TituloMensagemAv is read.
            var respRetDadosMsgIluminacaoPublica = httpHelperE2Comercial.GetAsync<UseHttpResponse<RetDadosMsgIluminacaoPublicaDTO>>(urlMensagem + queryStringMensagem);
            var mensagemIluminacao = respRetDadosMsgIluminacaoPublica.Content;

            // Address fields come from the UC, and the form's title and body come from the region
            // message.
            var dadosSalvarIluminacaoPublica = new RetDadosSalvarIluminacaoPublicaDTO
            {
                Requerente = uc.Consumidor.Nome,
                Email = uc.Email,
                Celular = uc.FoneCelular,
                Fone = uc.Fone,
                CodigoMunicipio = uc.CodigoRegiao,
                NomeMunicipio = uc.Regiao.Nome,
                Cep = uc.Cep,
                CodigoBairro = uc.CodigoBairro,
                NomeBairro = uc.Bairros.Nome,
                Endereco = uc.Ruas.Tipo.TrazEndereco(uc.Ruas.Nome, uc.NumeroEndereco),
                Complemento = uc.Complemento,
                TituloMensagem = mensagemIluminacao.TituloMensagemAv,
                CorpoMensagem = mensagemIluminacao.CorpoMensagemAv
            };
            return dadosSalvarIluminacaoPublica;
        }

        /// <summary>
        /// Solicitar o serviço de reparo de iluminação pública.
        /// Atendimento 30.
        /// </summary>
        public RetSalvarIluminacaoPublicaDTO SalvarIluminacaoPublica(SalvarIluminacaoPublicaDTO dto)
        {
            // The UC is optional here. The order is: optional UC lookup, optional external request
            // insertion, protocol, attendance update, local CRM record.
            var httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // A fresh Atendimento stands in until IniciaProtocolo runs, so the catch block can
            // test its Id to see whether a protocol exists.
            var atendimento = new Atendimento();
            // Stay null unless the external insertion below runs; they are then passed on to the
            // attendance update.
            int? codigoSolicitacao = null;
            int? codigoProcesso = null;

            try
            {
                // Used with dto.CodigoUc null too; its fields are read below only when a UC code
                // was given.
                Uc uc = new Uc();
                //UC pode vir vazia no atendimento 30, sendo assim podemos ir direto para gerar a solicitação.
                if (dto.CodigoUc != null)
                {
                    //Busca inscricao do usuario na UC para passar para tarifa.
                    var urlUc = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
                    var queryParamsUc = new QueryParamsAv
                    {
                        Fields = new List<string>() { "CodigoConsumidor", "Consumidor.Inscricao" },
                        Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = dto.CodigoUc } }
                    };
                    // Only the consumer code and inscrição are requested, as those are all the
                    // attendance update needs from the UC.
                    uc = httpHelperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryParamsUc).Content.ToList().FirstOrDefault();

                    if (uc == null) throw new Exception($"Erro ao ler dados da UC {dto.CodigoUc.ToString()}.");
                }

                //integração tarifas
                var servicoDTO = _aplicCrmSolicitacoes.TrazServicoPorTipo(EnumCrmSolicitacoesTipo.ReparoNaIluminacaoPublica);
                // Both values go through TiraNaoNumerico; an empty result is later sent as a
                // single space instead of an empty string.
                var fone = dto.Fone.TiraNaoNumerico();
                var cellphone = dto.Celular.TiraNaoNumerico();

                // When a CEP is given it prefixes the text: Cep "12345-000" and Descricao "Poste
                // apagado" give "CEP: 12345-000. Poste apagado".
                var descricao = (!string.IsNullOrEmpty(dto.Cep) ? "CEP: " + dto.Cep + ". " : string.Empty) + dto.Descricao;
                // Text longer than 254 characters is cut to its first 254; shorter text is
                // unchanged.
                descricao = descricao.Length > 254 ? descricao.Substring(0, 254) : descricao;

                var urlIluminacao = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("TarifasIlpParam", "RecuperarGerarServicoIluminacaoPublica");
                var queryString = $"?codigoRegiao={dto.CodigoMunicipio.ToString()}";
                // The region-specific flag decides whether an external service request is created;
                // the value is also passed on unchanged as GerarServico.
                var respGerarServicoIluminacaoPublica = httpHelperE2AgenciaVirtual.GetAsync<UseHttpResponse<string>>(urlIluminacao + queryString);
                var gerarServicoIluminacaoPublica = respGerarServicoIluminacaoPublica.Content;

                // Only the exact value "S" triggers the external insertion; any other value skips
                // it and leaves both codes null.
                if (gerarServicoIluminacaoPublica.Equals("S"))
                {
                    var urlSolicitarServicoIlp = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Uc", "InsereSolicitacaoCrmSolicitacoes");
                    // Empty phone values are sent as a single space, and the service code and name
                    // come from the catalogue entry for ReparoNaIluminacaoPublica.
                    var insereSolicitacaoCrmSolicitacoesDTO = new InsereSolicitacaoCrmSolicitacoesDTO
                    {
                        CodigoServico = servicoDTO.CodigoServico,
                        NomeServico = servicoDTO.NomeServico,
                        Requerente = dto.Requerente.SubStr(0, 60),
                        Fone = string.IsNullOrEmpty(fone) ? " " : fone,
                        Celular = string.IsNullOrEmpty(cellphone) ? " " : cellphone,
                        Endereco = dto.Endereco.SubStr(0, 100),
                        Descricao = descricao.SubStr(0, 255),
                        Email = dto.Email,
                        CodigoRegiao = dto.CodigoMunicipio,
                        CodigoBairro = dto.CodigoBairro,
                        CodigoUc = dto.CodigoUc
                    };

                    // The returned request and process codes link the attendance update below to
                    // the external request.
                    var respSolicitarServicoIlp = httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<RetInsereSolicitacaoCrmSolicitacoesDTO>, InsereSolicitacaoCrmSolicitacoesDTO>(urlSolicitarServicoIlp, insereSolicitacaoCrmSolicitacoesDTO);
                    var insereSolicitacaoCrmSolicitacao = respSolicitarServicoIlp.Content;
                    codigoSolicitacao = insereSolicitacaoCrmSolicitacao.CodigoSolicitacao;
                    codigoProcesso = insereSolicitacaoCrmSolicitacao.CodigoProcesso;
                }

                // The protocol is opened only after the external steps, so a failure before this
                // point leaves atendimento.Id at its initial value and the catch block removes
                // nothing.
                atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Servicos, dto.CodigoAtendimentoPai);

                // The classification and subclassification for this request type are read from the
                // protocol service.
                var classificacao = _aplicProtocolo.TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo.ReparoNaIluminacaoPublica);
                var urlAtualizar = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoCrmSolicitacoes");
                // The service name prefixes the description: "Reparo" plus "Poste apagado" gives
                // "Reparo - Poste apagado", again cut to 254 characters.
                var descricaoCrmSolicitacoes = servicoDTO.NomeServico + " - " + descricao;
                descricaoCrmSolicitacoes = descricaoCrmSolicitacoes.Length > 254 ? descricaoCrmSolicitacoes.Substring(0, 254) : descricaoCrmSolicitacoes;
                // Without a UC the consumer code is null and the inscrição is a single space; with
                // a UC both come from the lookup above.
                var codigoConsumidor = dto.CodigoUc == null ? (int?)null : uc.CodigoConsumidor;
                var inscricao = dto.CodigoUc == null ? " " : uc.Consumidor.Inscricao;

                // Both dates are set to the current local time, and ServicoSemUc is always "N"
                // whether or not a UC was given.
                var atualizarAtendimentoCrmSolicitacoesDTO = new AtualizarAtendimentoCrmSolicitacoesDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Classificacao = classificacao.Classificacao,
                    SubClassificacao = classificacao.SubClassificacao,
                    Detalhe = 000,
                    GerarServico = gerarServicoIluminacaoPublica,
                    CodigoServico = servicoDTO.CodigoServico,
                    Descricao = descricaoCrmSolicitacoes,
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    CodigoSolicitacaoOrigem = null,
                    Origem = 3,
                    CodigoSolicitacao = codigoSolicitacao,
                    CodigoProcesso = codigoProcesso,
                    CodigoConsumidor = codigoConsumidor,
                    Requerente = dto.Requerente,
                    InscricaoRequerente = inscricao,
                    FoneRequerente = string.IsNullOrEmpty(fone) ? " " : fone,
                    ServicoSemUc = "N",
                    DataInicial = DateTime.Now,
                    DataFinal = DateTime.Now
                };
                // The response is not checked; an exception thrown by the call still reaches the
                // catch block.
                httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoCrmSolicitacoesDTO>(urlAtualizar, atualizarAtendimentoCrmSolicitacoesDTO);

                // Unlike the other request types, this one is recorded with status Encaminhado.
                var gerarCrmSolicitacoesDTO = new GerarCrmSolicitacoesDTO
                {
                    Tipo = EnumCrmSolicitacoesTipo.ReparoNaIluminacaoPublica,
                    Status = EnumStatusAtendWeb.Encaminhado,
                    CodigoAtendimento = atendimento.Id,
                    CodigoUc = dto.CodigoUc,
                    Email = dto.Email,
                    Descricao = descricao,
                    Celular = dto.Celular,
                    Fone = dto.Fone,
                    Requerente = dto.Requerente,
                    CodigoMunicipio = dto.CodigoMunicipio,
                    CodigoBairro = dto.CodigoBairro,
                    Endereco = dto.Endereco
                };

                // Written last, after the remote attendance update, using the description already
                // cut to 254 characters.
                _aplicCrmSolicitacoes.GerarCrmSolicitacoes(gerarCrmSolicitacoesDTO);
            }
            catch (Exception errCrm)
            {
                // The protocol is removed only if IniciaProtocolo had assigned an Id; the rollback
                // does not touch the external request or the attendance update.
                if (atendimento.Id != 0)
                {
                    _aplicProtocolo.RemoverProtocolo(atendimento);
                }
                // Rethrows with a fixed prefix plus the original message.
                throw new Exception($"Erro ao salvar Reparo de iluminação pública. {errCrm.Message}");
            }
            // Returns the protocol Id, which stays set because the method only reaches this line
            // when no exception was thrown.
            return new RetSalvarIluminacaoPublicaDTO { CodigoAtendimento = atendimento.Id };
        }
    }
}
