/*
 * Reads consumer and consumption-unit (UC) data for the logged-in user from the remote commercial
 * service and shapes it into response DTOs. Each method builds a HttpHelperE2Comercial and posts a
 * QueryParamsAv, listing the fields to return and the filters to apply, to an entity's Listar URL,
 * then reads the rows from Content. BuscarCodigoConsumidorUsuario turns the user's inscription
 * into the single active consumer code, and most other public methods start from that code. Data
 * held outside the remote service comes from IAplicUc (UC carousel, icon and nickname, invoice
 * e-mail) and IAplicUsuarios (user record and inscription). No state is kept between calls beyond
 * the injected dependencies.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicConsumidor : IAplicConsumidor
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicUsuarios _aplicUsuarios;

        public AplicConsumidor(IConfiguration configuracao, IHttpContextAccessor context, IAplicUc aplicUc, IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUc = aplicUc;
            _aplicUsuarios = aplicUsuarios;
        }

        /// <summary>
        /// Returns the consumer whose Id equals codigoConsumidor, with contact, document and
        /// address-code fields plus the region, district and street names reached through dotted
        /// paths. When the service returns no row the result is null, which
        /// BuscarInformacoesConsumidor turns into an error.
        /// </summary>
        public Consumidor BuscarConsumidor(int codigoConsumidor)
        {
            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao);
            var url = http.MontaUrlE2Comercial("Consumidor", "Listar");
            var query = new QueryParamsAv()
            {
                Fields = new List<string> {
                    "Id",
                    "Nome",
                    "NumeroProdutorRural",
                    "CodigoAssociadoVinc",
                    "Nacionalidade",
                    "Sexo",
                    "EstadoCivil",
                    "Profissao",
                    "Associado",
                    "EnderecoCorresp",
                    "CodigoCnae",
                    "UfNascimento",
                    "DataNascimento",
                    "FoneCelular",
                    "Fone2",
                    "Fone1",
                    "InscEstadual",
                    "Inscricao",
                    "TipoInscricao",
                    "ContaDebito",
                    "CodigoAgencia",
                    "CodigoAgente",
                    "Lote",
                    "Quadra",
                    "Email",
                    "Complemento",
                    "Cep",
                    "NumeroEndereco",
                    "CodigoRua",
                    "CodigoBairro",
                    "CodigoRegiao",
                    "Regiao.Nome",
                    "Bairros.Nome",
                    "Ruas.Nome"
                },
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoConsumidor
                    }
                }
            };
            // Only the first row is returned, so any further rows matching the same Id are
            // dropped.
            var response = http.PostAsync<UseHttpResponse<List<Consumidor>>, QueryParamsAv>(url, query);
            var result = response.Content.ToList();
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Builds the profile header for the logged-in user. When an active consumer is found
        /// through BuscarCodigoConsumidorUsuario, it supplies the code, name, inscription and birth
        /// date. Otherwise the name, inscription and birth date come from the user record
        /// identified by the token id, CodigoConsumidor stays unset, and the method returns without
        /// the UC carousel.
        /// </summary>
        public RetBuscarPerfilUsuarioDTO BuscarPerfilUsuario()
        {
            var retorno = new RetBuscarPerfilUsuarioDTO();

            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao);
            // The consumer code is resolved before the query, so the exception for several active
            // consumers sharing one inscription surfaces from here.
            var codigoConsumidor = BuscarCodigoConsumidorUsuario();
            var urlConsumidor = http.MontaUrlE2Comercial("Consumidor", "Listar");
            var queryConsumidor = new QueryParamsAv()
            {
                Fields = new List<string> {
                    "Id",
                    "Nome",
                    "Inscricao",
                    "DataNascimento",
                    "Ativo",
                },
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoConsumidor
                    }
                }
            };
            var responseConsumidor = http.PostAsync<UseHttpResponse<List<Consumidor>>, QueryParamsAv>(urlConsumidor, queryConsumidor);
            // Find picks the first row whose Ativo is "S". Inactive rows are skipped, and a list
            // with no active row gives null and leads to the fallback branch below.
            var resultadoConsumidor = responseConsumidor.Content.Find(x => x.Ativo == "S");
            if (resultadoConsumidor != null)
            {
                retorno.CodigoConsumidor = resultadoConsumidor.Id;
                retorno.Nome = resultadoConsumidor.Nome;
                retorno.Inscricao = resultadoConsumidor.Inscricao;
                retorno.DataNascimento = resultadoConsumidor.DataNascimento;
            }
            else
            {
                // The user id is read from the request token and resolved through IAplicUsuarios,
                // so a user without a consumer record still gets a profile.
                var idPerfilUsuario = DadosTokenHelper.Dados().RecuperarId();
                var dadosPerfilUsuario = _aplicUsuarios.RecuperarUsuario(idPerfilUsuario);
                retorno.Nome = dadosPerfilUsuario.Nome;
                retorno.Inscricao = dadosPerfilUsuario.Inscricao;
                retorno.DataNascimento = dadosPerfilUsuario.DataNascimento;
                return retorno;
            }
            var perfilUsuarioUc = _aplicUc.BuscarPerfilUsuarioUcCarrossel(codigoConsumidor);
            // The carousel is attached only when it has at least one item; otherwise the DTO keeps
            // its own initial value for that property.
            if (perfilUsuarioUc.Any())
            {
                retorno.RetPerfilUsuarioUcCarrosselDto = perfilUsuarioUc;
            }
            return retorno;
        }

        /// <summary>
        /// Builds the detail view of one UC in three steps. It loads the UC by id, looks up the
        /// benefit holder's name in Nis, then maps the UC fields into the DTO. It also adds the
        /// icon and nickname kept by IAplicUc and whether an invoice e-mail record exists.
        /// </summary>
        public RetBuscarPerfilUsuarioUcDTO BuscarPerfilUsuarioUc(long codigoUc)
        {
            var retorno = new RetBuscarPerfilUsuarioUcDTO();

            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao);
            
            #region UC
            var urlUc = http.MontaUrlE2Comercial("Uc", "Listar");
            var queryUc = new QueryParamsAv()
            {
                Fields = new List<string> {
                    "CodigoClasse",
                    "CodigoSubclasse",
                    "CodigoDiaVencto",
                    "Grupo",
                    "TensaoFornecCom.Descricao",
                    "Fase",
                    "Disjuntor",
                    "NrMedidorKwh",
                    "CodigoMarcaMedidorKwh",
                    "Id",
                    "CodigoRegiao",
                    "Cep",
                    "CodigoBairro",
                    "Ruas",
                    "NumeroEndereco",
                    "EndFatura",
                    "Complemento",
                    "Email",
                    "Fone",
                    "FoneCelular",
                    "UcEntrega",
                    "Regiao",
                    "Bairros",
                    "NumeroProdutorRuralValidade",
                    "Nis",
                    "NumeroProdutorRural",
                    "Consumidor",
                    "TipoBeneficio"
                },
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoUc
                    }
                }
            };
            // The UC query asks for related objects such as Regiao, Bairros, Ruas, UcEntrega and
            // Consumidor, which the mapping below reads through.
            var responseUc = http.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryUc);
            var resultUc = responseUc.Content.ToList().FirstOrDefault();
            // A missing UC stops the method with an exception naming the code, because every later
            // step dereferences resultUc.
            if (resultUc == null)
            {
                throw new Exception($"Erro ler dados da UC {codigoUc}.");
            }
            #endregion


            #region Nis 
            var queryNis = new QueryParamsAv()
            {
                Fields = new List<string> {
                    "Nome",

                },
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        // The Nis lookup filters on the UC's Nis as Id, the consumer's Inscricao
                        // as Cpf and the benefit type as an integer. Consumidor and TipoBeneficio
                        // are in the UC field list above, so these values are loaded.
                        Property = "Id",
                        Operator = "equal",
                        Value = resultUc.Nis
                    },
                     new QueryParamsFilter()
                    {
                        Property = "Cpf",
                        Operator = "equal",
                        Value = resultUc.Consumidor.Inscricao
                    },
                    new QueryParamsFilter()
                    {
                        Property = "TipoBeneficio",
                        Operator = "equal",
                        Value = (int)resultUc.TipoBeneficio
                    }
                }
            };

            var urlNis = http.MontaUrlE2Comercial("Nis", "Listar");
            var responseNis = http.PostAsync<UseHttpResponse<List<Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs.NisDTO>>, QueryParamsAv>(urlNis, queryNis);
            var resultNis = responseNis.Content.ToList().FirstOrDefault();
            // When no Nis row matches, the name becomes a single space, the same placeholder this
            // method uses for other missing text.
            var nomeBeneficiario = resultNis != null ? resultNis.Nome : " ";
            #endregion


            #region retorno da rota 

            retorno.CodigoClasse = resultUc.CodigoClasse;
            retorno.CodigoSubClasse = resultUc.CodigoSubclasse;
            retorno.CodigoDiaVencto = resultUc.CodigoDiaVencto;
            retorno.Grupo = resultUc.Grupo;
            retorno.TensaoFornec = resultUc.TensaoFornecCom.Descricao;
            retorno.Fase = resultUc.Fase;
            retorno.Disjuntor = resultUc.Disjuntor;
            retorno.NrMedidorKwh = resultUc.NrMedidorKwh;
            retorno.CodigoMarcaMedidorKwh = resultUc.CodigoMarcaMedidorKwh;
            retorno.CodigoUc = resultUc.Id;
            retorno.CodigoMunicipio = resultUc.CodigoRegiao;
            retorno.Cep = resultUc.Cep;
            retorno.CodigoBairro = resultUc.CodigoBairro;
            retorno.Complemento = resultUc.Complemento;
            retorno.Email = resultUc.Email;
            retorno.Fone = resultUc.Fone;
            retorno.FoneCelular = resultUc.FoneCelular;
            // An EndFatura of "S" takes the delivery (Ent) fields from the separate UcEntrega
            // record, using a single space when that record is null. Any other value copies the
            // UC's own address, so with "N" NomeMunicipioEnt is Regiao.Nome, CepEnt is Cep and
            // UfEnt is Regiao.Uf.
            retorno.NomeMunicipioEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Cidade : " " : resultUc.Regiao.Nome;
            retorno.CepEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Cep : " " : resultUc.Cep;
            retorno.NomeBairroEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Bairro : " " : resultUc.Bairros.Nome;
            retorno.UfEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Uf : " " : resultUc.Regiao.Uf;
            retorno.ComplementoEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Complemento : " " : resultUc.Complemento;
            // The street line is built by the street type's TrazEndereco from the street name and
            // number. It always fills Endereco, and it also fills EnderecoEnt when EndFatura is
            // not "S".
            var endereco = resultUc.Ruas.Tipo.TrazEndereco(resultUc.Ruas.Nome, resultUc.NumeroEndereco);
            retorno.EnderecoEnt = resultUc.EndFatura.Equals("S") ? resultUc.UcEntrega != null ? resultUc.UcEntrega.Endereco : " " : endereco;
            retorno.Endereco = endereco;
            // Fase is rewritten from its length: three characters give Trifásico, two give
            // Bifásico, and any other length, one included, gives Monofásico.
            retorno.Fase = retorno.Fase.Length == 3 ? "Trifásico" : retorno.Fase.Length == 2 ? "Bifásico" : "Monofásico";
            retorno.Nis = resultUc.Nis;
            retorno.NumeroProdutorRuralValidade = resultUc.NumeroProdutorRuralValidade;
            retorno.NumeroProdutorRural = resultUc.NumeroProdutorRural;
            retorno.NomeBeneficiario = nomeBeneficiario;

            // When IAplicUc has no local record for the UC, icon 1 and a single-space nickname are
            // used.
            var uc = _aplicUc.BuscarAvUc(codigoUc);
            if (uc != null)
            {
                retorno.Icone = uc.Icone;
                retorno.Apelido = uc.Apelido;
            }
            else
            {
                retorno.Icone = 1;
                retorno.Apelido = " ";
            }

            var ucEmail = _aplicUc.BuscarUcEmail(codigoUc);
            // Only existence matters: any UC e-mail record yields "S", and none yields "N".
            retorno.ReceberFaturaPorEmail = ucEmail != null ? "S": "N";
            #endregion

            return retorno;
        }

        /// <summary>
        /// Returns the UC carousel for the logged-in user's consumer code, which is 0 when no
        /// active consumer exists.
        /// </summary>
        public List<RetPerfilUsuarioUcCarrosselDTO> BuscarPerfilUsuarioUcCarrossel()
        {
            var codigoConsumidor = BuscarCodigoConsumidorUsuario();
            return _aplicUc.BuscarPerfilUsuarioUcCarrossel(codigoConsumidor);
        }

        /// <summary>
        /// Maps the logged-in user's inscription to a consumer code. Consumers are requested with
        /// Inscricao filtered by the containsall operator, then narrowed here to rows with Ativo
        /// "S". Two or more active rows throw, none returns 0, and exactly one returns its Id.
        /// </summary>
        public int BuscarCodigoConsumidorUsuario()
        {
            string inscricao = _aplicUsuarios.BuscarInscricaoUsuario();
            // This helper is built with two extra integer arguments, unlike the other calls in
            // this class.
            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = http.MontaUrlE2Comercial("Consumidor", "Listar");
            var query = new QueryParamsAv()
            {
                Fields = new List<string> {
                    "Id",
                    "Ativo"
                },
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        Property = "Inscricao",
                        Operator = "containsall",
                        Value = inscricao
                    }
                }
            };
            var response = http.PostAsync<UseHttpResponse<List<Consumidor>>, QueryParamsAv>(url, query);
            // The active filter runs locally on the returned list, so inactive rows with the same
            // inscription are fetched but ignored.
            var result = response.Content.ToList().Where(x => x.Ativo == "S").ToList();
            if (result.Count > 1)
            {
                throw new Exception("Existe mais de um consumidor ativo com a mesma inscrição.");
            }
            var consumidor = result.FirstOrDefault();
            if (consumidor == null)
            {
                // Callers get 0 instead of an exception and pass it on as a consumer code.
                return 0;
            }
            return consumidor.Id;
        }

        /// <summary>
        /// Returns the logged-in user's personal data. An exception is thrown when the consumer
        /// lookup returns null, and only a subset of the fetched fields is copied.
        /// </summary>
        public InformacoesConsumidorDTO BuscarInformacoesConsumidor()
        {
            var codigoConsumidor = BuscarCodigoConsumidorUsuario();
            var dadosConsumidor = BuscarConsumidor(codigoConsumidor);
            if (dadosConsumidor == null)
            {
                throw new Exception("Usuário não possui cadastro de consumidor.");
            }
            return new InformacoesConsumidorDTO()
            {
                Nome = dadosConsumidor.Nome,
                DataNascimento = dadosConsumidor.DataNascimento,
                Email = dadosConsumidor.Email,
                Fone1 = dadosConsumidor.Fone1,
                Fone2 = dadosConsumidor.Fone2,
                FoneCelular = dadosConsumidor.FoneCelular,
                Inscricao = dadosConsumidor.Inscricao,
                Sexo = dadosConsumidor.Sexo,
                TipoInscricao = dadosConsumidor.TipoInscricao,
                Nacionalidade = dadosConsumidor.Nacionalidade,
                EstadoCivil = dadosConsumidor.EstadoCivil
            };
        }

        /// <summary>
        /// Reports which of the logged-in consumer's UCs have a meter-check (aferição) record
        /// matching either of two filter sets. It lists the consumer's UCs and queries
        /// BoletimAfericao for each one. It returns an empty string when none match, or a message
        /// followed by the matching UC codes.
        /// </summary>
        public string RecuperarRetornoAfericao()
        {
            var codigoConsumidor = BuscarCodigoConsumidorUsuario();
            
            #region Busca UCs
            HttpHelperE2Comercial http = new HttpHelperE2Comercial(_context, _configuracao);
            var urlUc = http.MontaUrlE2Comercial("Uc", "Listar");
            var queryUc = new QueryParamsAv()
            {
                Fields = new List<string>{"Id"},
                Filters = new List<QueryParamsFilter> {
                     new QueryParamsFilter()
                    {
                        Property = "CodigoConsumidor",
                        Operator = "equal",
                        Value = codigoConsumidor,
                    }
                }
            };
            // Only Id is requested for each UC, since the loop needs nothing else.
            var responseUc = http.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlUc, queryUc);
            var resultUc = responseUc.Content.ToList();
            #endregion

            #region Loop em cada UC aplicando os filtros para identificar se o consumidor retornou ou não
            // The boletim URL is built once and reused for every UC in the loop.
            var urlBoletimAfericao = http.MontaUrlE2Comercial("BoletimAfericao", "Listar");
            string ucPendente = string.Empty;
            // count is the 1-based position of the current UC and decides the separator: every UC
            // except the last in resultUc gets a comma and the last gets a period. For example,
            // three matching UCs 10, 20 and 30 yield " 10, 20, 30.".
            int count = 0;
            foreach (var uc in resultUc)
            {
                count++;
                // The first filter set asks for a closed check with FormaAfericao 1 whose internal
                // report situation is MedidorProprio or LaudoEnviadoConsumidor; all four filters
                // carry And = true.
                var queryAfericao = new QueryParamsAv()
                {
                    Fields = new List<string> { "CodigoUc" },
                    Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter()
                        {
                            Property="CodigoUc",
                            Operator="equal",
                            Value=uc.Id,
                            And = true,
                        },
                        new QueryParamsFilter()
                        {
                            Property="FormaAfericao",
                            Operator="in",
                            Value=new int[]{1},
                            And = true,
                        },
                        new QueryParamsFilter()
                        {
                            Property="SituacaoAfericao",
                            Operator="in",
                            Value=new int[]{ (int)SituacaoAfericaoENUM.EncerradaAfericao },
                            And = true,
                        },
                        new QueryParamsFilter()
                        {
                            Property="SituacaoLaudoInterno",
                            Operator="in",
                            Value=new int[]{(int)SituacaoLaudoInternoENUM.MedidorProprio, (int)SituacaoLaudoInternoENUM.LaudoEnviadoConsumidor},
                            And = true,
                        }
                    }
                };
                // Only whether a row exists matters: CodigoUc is the sole field requested, and
                // only the first row is read.
                var resultAfericao = http.PostAsync<UseHttpResponse<List<RecuperarRetornoAfericaoDTO>>, QueryParamsAv>(urlBoletimAfericao, queryAfericao).Content.FirstOrDefault();
                // The second set, with FormaAfericao 2 and the series report situation, is queried
                // only when the first found nothing, so each UC is appended at most once.
                if (resultAfericao == null)
                {
                    queryAfericao = new QueryParamsAv()
                    {
                        Fields = new List<string> { "CodigoUc" },
                        Filters = new List<QueryParamsFilter>()
                        {
                            new QueryParamsFilter()
                            {
                                Property="CodigoUc",
                                Operator="equal",
                                Value=uc.Id,
                                And = true,
                            },
                            new QueryParamsFilter()
                            {
                                Property="FormaAfericao",
                                Operator="in",
                                Value=new int[]{2},
                                And = true,
                            },
                            new QueryParamsFilter()
                            {
                                Property="SituacaoAfericao",
                                Operator="in",
                                Value=new int[]{(int)SituacaoAfericaoENUM.EncerradaAfericao},
                                And = true,
                            },
                            new QueryParamsFilter()
                            {
                                Property="SituacaoLaudoEmSerie",
                                Operator="in",
                                Value=new int[]{(int)SituacaoLaudoEmSerieENUM.LaudoEnviadoConsumidor, (int)SituacaoLaudoEmSerieENUM.MedidorProprio},
                                And = true,
                            }
                        }
                    };
                    resultAfericao = http.PostAsync<UseHttpResponse<List<RecuperarRetornoAfericaoDTO>>, QueryParamsAv>(urlBoletimAfericao, queryAfericao).Content.FirstOrDefault();
                    if (resultAfericao != null)
                    {
                        ucPendente += $" {(count != resultUc.Count ? resultAfericao.CodigoUc + "," : resultAfericao.CodigoUc + ".")}";
                    }
                }
                else
                {
                    ucPendente += $" {(count != resultUc.Count ? resultAfericao.CodigoUc + "," : resultAfericao.CodigoUc + ".")}";
                }
            }
            // The explanatory prefix is added only when at least one UC was appended.
            if (!string.IsNullOrEmpty(ucPendente))
            {
                ucPendente = "Existe retorno do consumidor pendente no processo de aferição de medidor para as UCs:" + ucPendente;
            }
            return ucPendente;
        }
        #endregion
    }
}
