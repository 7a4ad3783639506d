/*
 * Handles a change of account holder for a consumer unit (UC). TrocarTitularidade opens an
 * attendance protocol and looks up the UC and its current consumer through the commercial service.
 * It then posts a holder-change record marked as under analysis, and uploads the attached
 * documents to the virtual-agency service under the same attendance id.
 * VerificarUcTrocaTitularidade is the lookup step a caller can run first: it rejects UCs the
 * logged-in user already holds, UCs that don't exist and UCs that are off with
 * DesligamentoProgramado "N", and returns address data with the current holder's name masked by
 * OfuscarNome. Each public method builds a fresh HTTP helper from the injected configuration and
 * request context, so nothing is kept between calls beyond the injected services.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.AuthApp;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmTrocaTitularidade : IAplicCrmTrocaTitularidade
    {
        /// <summary>
        /// Configuration and request context are only handed on to the HTTP helpers built inside
        /// each method.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicUsuarios _usuarios;
        private readonly IAplicConsumidor _aplicConsumidor;

        public AplicCrmTrocaTitularidade(IConfiguration configuracao, IHttpContextAccessor context,
            IAplicProtocolo aplicProtocolo, IAplicUsuarios aplicUsuarios, IAplicConsumidor aplicConsumidor)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
            _usuarios = aplicUsuarios;
            _aplicConsumidor = aplicConsumidor;
        }
        public void TrocarTitularidade(SalvarCrmTrocaTitularidade dto)
        {
            // The attendance is created before anything else because its id links the saved record
            // and every uploaded document. If a later check throws, the protocol has still been
            // started but no record or document has been posted.
            Atendimento atendimento = _aplicProtocolo.IniciaProtocoloPaiAntesLogin(EnumTipoAtendWeb.TrocaTitularidade);

            HttpHelperE2Comercial httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            #region Busca dados do novo titular
            // Looks up the UC named in the request. Only its consumer code and tariff code are
            // used afterwards.
            string url = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            QueryParamsAv queryParams = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string> { "Id", "CodigoConsumidor", "CodigoTarifa" },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        Property = "Id",
                        Operator = "equal",
                        Value = dto.CodigoUc
                    },
                },
            };
            
            Uc ucNovaTitularidade = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<System.Collections.Generic.List<Uc>>, QueryParamsAv>(url, queryParams).Content.FirstOrDefault();

            // An unknown UC code ends the request here, before the holder-change record or any
            // document is posted.
            if (ucNovaTitularidade == null)
            {
                throw new Exception("Novo titular não é um consumidor cadastrado");
            }

            // Fetches the consumer currently linked to the UC. Its name and registration fill Nome
            // and Inscricao of the record, while the logged-in user's registration and the
            // request's name fill the fields for the new consumer.
            url = httpHelperE2Comercial.MontaUrlE2Comercial("Consumidor", "Listar");
            queryParams = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string> { "Id", "Ativo", "Nome", "Inscricao" },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        Property = "Id",
                        Operator = "equal",
                        Value = ucNovaTitularidade.CodigoConsumidor
                    },
                },
            };
            ResCodigoNovoConsumidor rsnovoConsumidor = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<System.Collections.Generic.List<ResCodigoNovoConsumidor>>, QueryParamsAv>(url, queryParams).Content.FirstOrDefault();

            #endregion

            #region Salvar

            url = httpHelperE2Comercial.MontaUrlE2Comercial("CrmTrocaTitularidade", "Salvar");

            // Registration number and consumer code of the logged-in user, who is recorded as the
            // incoming holder.
            string inscricaoUsuario = _usuarios.BuscarInscricaoUsuario();

            int codigoConsumidorUsuario = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            // A null or empty Celular or Email becomes a single space, an empty NumeroProdutor
            // becomes "0", and an unset Validade (DateTime.MinValue) becomes 1 Jan 1900. The
            // posted record therefore never carries an empty value or MinValue in these fields.
            // These writes also change the caller's dto.
            dto.Celular = !string.IsNullOrEmpty(dto.Celular) ? dto.Celular : " ";
            dto.Email = !string.IsNullOrEmpty(dto.Email) ? dto.Email : " ";
            dto.NumeroProdutor = !string.IsNullOrEmpty(dto.NumeroProdutor) ? dto.NumeroProdutor : "0";
            dto.Validade = dto.Validade == DateTime.MinValue ? new DateTime(1900, 1, 1) : dto.Validade;

            // Status is fixed to EmAnalise and UsuarioAnalise to a constant text. CodigoTarifa
            // comes from the looked-up UC rather than the request, and DataHora is the server's
            // local time.
            CrmTrocaTitularidade crmTrocaTitularidade = new CrmTrocaTitularidade
            {
                CodigoUsuario = DadosTokenHelper.Dados().RecuperarId(),
                CodigoAtendimento = atendimento.Id,
                CodigoUc = dto.CodigoUc,
                Celular = dto.Celular,
                Cep = dto.Cep,
                CodigoBairro = dto.CodigoBairro,
                CodigoClasse = dto.CodigoClasse,
                CodigoRegiao = dto.CodigoRegiao,
                CodigoSubClasse = dto.CodigoSubClasse,
                CodigoTarifa = ucNovaTitularidade.CodigoTarifa,
                Complemento = dto.Complemento,
                Email = dto.Email,
                Endereco = dto.Endereco,
                EntregaFatura = dto.EntregaFatura,
                Validade = dto.Validade,
                DataHora = DateTime.Now,
                InscricaoNovoConsumidor = inscricaoUsuario,
                Inscricao = rsnovoConsumidor.Inscricao,
                Status = EnumStatusAtendWeb.EmAnalise,
                UsuarioAnalise = "AGENCIAVIRTUAL",
                TipoInscricao = dto.TipoInscricao,
                Nome = rsnovoConsumidor.Nome,
                NomeConsumidorNovo = dto.Nome,
                LeituraGeracao = dto.LeituraGeracao,
                LeituraGeracaoForaPonta = dto.LeituraGeracaoForaPonta,
                LeituraGeracaoIntermediario = dto.LeituraGeracaoIntermediario,
                LeituraGeracaoNaPonta = dto.LeituraGeracaoNaPonta,
                LeituraGeracaoReservado = dto.LeituraGeracaoReservado,
                LeituraKwh = dto.LeituraKwh,
                LeituraKwhForaPonta = dto.LeituraKwhForaPonta,
                LeituraKwhIntermediario = dto.LeituraKwhIntermediario,
                LeituraKwhNaPonta = dto.LeituraKwhNaPonta,
                LeituraKwhReservado = dto.LeituraKwhReservado,
                EstadoCivil = dto.EstadoCivil,
                Nacionalidade = dto.Nacionalidade,
                Sexo = dto.Sexo,
                SemAcessoMedidor = dto.SemAcessoMedidor,
                NumeroProdutor = dto.NumeroProdutor,
                BairroEntrega = dto.BairroEntrega,
                CepEntrega = dto.CepEntrega,
                CidadeEntrega = dto.CidadeEntrega,
                ComplementoEntrega = dto.ComplementoEntrega,
                EnderecoEntrega = dto.EnderecoEntrega,
                FormaEntrega = dto.FormaEntrega,
                UfEntrega = dto.UfEntrega,
                DiaVencimento = dto.DiaVencimento,
                
            };

            // A code of 0 or below leaves CodigoConsumidorNovo at its default value.
            if(codigoConsumidorUsuario > 0)
            {
                crmTrocaTitularidade.CodigoConsumidorNovo = codigoConsumidorUsuario;
            }

            // Extra e-mails are attached only when the list is non-empty and its first entry has
            // an address. Entries are numbered from 1 in list order, so three entries get
            // CodigoSequencial 1, 2 and 3; the numbers are written into the dto's own items.
            if(dto.EmailsAdicionais.Count() > 0 && !string.IsNullOrEmpty(dto.EmailsAdicionais[0].Email))
            {
                for(int i = 0; i < dto.EmailsAdicionais.Count; i++)
                {
                    dto.EmailsAdicionais[i].CodigoSequencial = i + 1;
                }
                crmTrocaTitularidade.EmailsAdicionais = dto.EmailsAdicionais;
            }

            // Equipment is attached only when at least one item was sent.
            if(dto.Equipamentos.Count() > 0)
                crmTrocaTitularidade.Equipamentos = dto.Equipamentos;

            // The response of the save call is not inspected before documents are sent.
            httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<object>, CrmTrocaTitularidade>(url, crmTrocaTitularidade);

            #endregion

            #region Inserir docs
            // Documents go to a different service from the record and are linked to it only by the
            // attendance id; CodigoConsumidor is sent as 0.
            HttpHelperE2AgenciaVirtual httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            url = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Uc", "InserirDocsServicos");

            // Both attachment lists post to the same endpoint with the same fields, one request
            // per item. A null list is skipped.
            if (dto.AnexosComprovantesCarga != null)
            {
                foreach (var anexo in dto.AnexosComprovantesCarga)
                {
                    Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO inserirDocsDTO = new Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO
                    {
                        Titulo = anexo.Titulo,
                        NomeArquivo = anexo.NomeArquivo,
                        CodigoAtendimento = atendimento.Id,
                        CodigoConsumidor = 0,
                        Foto = anexo.Foto
                    };
                    httpHelperE2AgenciaVirtual.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<object>, Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO>(url, inserirDocsDTO);
                }
            }

            if(dto.CrmTrocaTitularidadeAnexosDTO != null)
            {
                foreach (var doc in dto.CrmTrocaTitularidadeAnexosDTO)
                {
                    Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO inserirDocsDTO = new Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO
                    {
                        Titulo = doc.Titulo,
                        NomeArquivo = doc.NomeArquivo,
                        CodigoAtendimento = atendimento.Id,
                        CodigoConsumidor = 0,
                        Foto = doc.Foto
                    };
                    httpHelperE2AgenciaVirtual.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<object>, Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.InserirDocsDTO>(url, inserirDocsDTO);
                }
            }

            #endregion
        }

        /// <summary>
        /// The try covers every check, so each message thrown below reaches the caller prefixed
        /// with the generic lookup error text.
        /// </summary>
        public UcTrocaTitularidadeDTO VerificarUcTrocaTitularidade(long codigoUc)
        {
            try
            {
                // UC ids carried in the user's token. A match means the user already holds this
                // UC, and it is rejected before any request is made.
                var ucs = DadosTokenHelper.Dados().RecuperarUCs();
                if (ucs.Count() > 0 && ucs.Contains(codigoUc))
                {
                    throw new Exception("Essa UC já pertence ao usuario");
                }

                HttpHelperE2Comercial httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

                string url = httpHelperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");

                QueryParamsAv queryParams = new QueryParamsAv
                {
                    Fields = new System.Collections.Generic.List<string> { "Id", "Cep", "Consumidor.Nome", "Complemento", "CodigoDiaVencto", "NumeroEndereco", "CodigoRegiao", "CodigoBairro", "Ruas.Nome", "Bairros.Nome", "Regiao.Nome", "Ligado", "MotivoDesligamento.DesligamentoProgramado" },
                    Filters = new System.Collections.Generic.List<QueryParamsFilter>
                    {
                        new QueryParamsFilter{
                            Property = "Id",
                            Operator = "equal",
                            Value = codigoUc
                        },
                    },
                };
                
                var uc = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<System.Collections.Generic.List< UcModel>>, QueryParamsAv>(url, queryParams).Content.FirstOrDefault();

                if (uc == null)
                {
                    throw new Exception("Unidade consumidora informada não encontrada, verifique se digitou o numero corretamente");
                }

                // Called before the Ligado and DesligamentoProgramado comparisons that follow,
                // which call Equals on those values.
                uc.SubstituirStringsNulasPorEspaco();

                // A UC is rejected only when both Ligado and DesligamentoProgramado are "N". A UC
                // that is off but whose DesligamentoProgramado has any other value still passes.
                if (uc.Ligado.Equals("N") && uc.MotivoDesligamento.DesligamentoProgramado.Equals("N"))
                {
                    throw new Exception("Uc desligada por encerramento de contrato");
                }

                // Only the holder's name is masked. Address parts and the region and neighborhood
                // codes are returned as stored.
                UcTrocaTitularidadeDTO ucTrocaTitularidadeDTO = new UcTrocaTitularidadeDTO
                {
                    Cep = uc.Cep,
                    Nome = OfuscarNome(uc.Consumidor.Nome),
                    CodigoUc = uc.Id,
                    NomeBairro = uc.Bairros.Nome,
                    NomeRegiao = uc.Regiao.Nome,
                    NomeRua = uc.Ruas.Nome,
                    Complemento = uc.Complemento,
                    Numero = uc.NumeroEndereco,
                    CodigoBairro = uc.CodigoBairro,
                    CodigoRegiao = uc.CodigoRegiao
                };

                return ucTrocaTitularidadeDTO;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar unidade consumidora: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the first character of each space-separated word and replaces the rest with
        /// asterisks, so "Ana Souza" becomes "A** S****". One-letter words become "*". Null, empty
        /// or whitespace-only input is returned unchanged.
        /// </summary>
        private string OfuscarNome(string nomeCompleto)
        {
            if (string.IsNullOrWhiteSpace(nomeCompleto))
                return nomeCompleto;

            // Splitting on single spaces keeps empty entries, so "Ana  Souza" (two spaces) yields
            // "A** * S****".
            var partes = nomeCompleto.Split(' ', StringSplitOptions.None).Select(p =>
            {
                if (p.Length <= 1)
                    return "*";

                return p[0] + new string('*', p.Length - 1);
            });

            return string.Join(" ", partes);
        }

    }
}
