/*
 * Lists, cancels and reactivates a consumer unit's agreements through the E2Comercial
 * "ConveniosUc" endpoints. Each public method builds its own HttpHelperE2Comercial from the
 * injected configuration and HTTP context, so calls share no state beyond those two objects.
 * Listing queries by unit code and keeps only agreements that end up with Ativo "S". Cancel and
 * reactivate both follow the same steps: fetch one record by Id, edit Ativo, DataCancelamento and
 * MotivoCancelamento, then post the whole record back to "Salvar". The DataCancelamento that
 * ReativarConvenio writes is the same sentinel that RecuperarConvenios treats as "not cancelled".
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
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicConveniosUc : IAplicConveniosUc
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicConveniosUc(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Returns the agreements that still have Ativo "S" after the annual-cancellation rule
        /// below, mapped to ConvenioDTO. A unit with none gets an empty list.
        /// </summary>
        public List<ConvenioDTO> RecuperarConvenios(long codigoUc)
        {
            HttpHelperE2Comercial helper = new HttpHelperE2Comercial(_context, _configuracao);
            string url = helper.MontaUrlE2Comercial("ConveniosUc", "Listar");

            // The field list matches what the mapping below reads, including the nested paths
            // through Convenios and Uc.Consumidor.
            QueryParamsAv query = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "Convenios.Descricao",
                    "Uc.Consumidor.Nome",
                    "Convenios.TipoConvenio",
                    "Convenios.PeriodoCobranca",
                    "ValorAutorizado",
                    "NomeAutorizador",
                    "DataCancelamento",
                    "DataAdesao",
                    "Fim",
                    "Ativo",
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "CodigoUc", Operator = "equal", Value = codigoUc },
                },
            };

            // The filter is on CodigoUc alone, so Content holds every agreement of the unit,
            // active or not. The Ativo filtering happens locally in the loop.
            List<ConveniosUc> conveniosCadastrados = helper.PostAsync<UseHttpResponse<List<ConveniosUc>>, QueryParamsAv>(url, query).Content.ToList();

            List<ConvenioDTO> retorno = new List<ConvenioDTO>();

            foreach (ConveniosUc conveniosUc in conveniosCadastrados)
            {
                // An annual agreement whose DataCancelamento is later than the sentinel written by
                // ReativarConvenio counts as cancelled even while Ativo still says "S". For
                // example, an annual agreement with Ativo "S" that was cancelled last month is
                // switched to "N" and left out. The same agreement with any other billing period
                // keeps "S" and is listed.
                if (conveniosUc.DataCancelamento > new DateTime(1900, 01, 01) && conveniosUc.Convenios.PeriodoCobranca == EnumPeriodoCobrancaConvenios.Anual && conveniosUc.Ativo == "S")
                {
                    // This only changes the in-memory copy. Nothing is saved, so the stored record
                    // keeps "S".
                    conveniosUc.Ativo = "N";
                }

                // Because of this check, every returned DTO carries Ativo "S".
                if (conveniosUc.Ativo == "S")
                {
                    retorno.Add(new ConvenioDTO
                    {
                        CodigoConvenio = conveniosUc.Id,
                        Descricao = conveniosUc.Convenios.Descricao,
                        ResponsavelSolicitacao = conveniosUc.Uc.Consumidor.Nome,
                        TipoConvenio = conveniosUc.Convenios.TipoConvenio,
                        ValorContribuicao = conveniosUc.ValorAutorizado,
                        ResponsavelAutorizacao = conveniosUc.NomeAutorizador,
                        DataContratacao = conveniosUc.DataAdesao,
                        PrevisaoTermino = conveniosUc.Fim,
                        Ativo = conveniosUc.Ativo
                    });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Fetches the agreement by dto.CodigoConvenio, marks it inactive with today's date and a
        /// fixed reason, and saves it. An Id with no match ends silently, without any request to
        /// Salvar.
        /// </summary>
        public void CancelarConvenio(CancelarConvenioDTO dto)
        {
            // Instanciando os helpers
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            // Buscar convênio
            string urlAcesso = helperE2Comercial.MontaUrlE2Comercial("ConveniosUc", "Listar");

            // The full record is requested because this same object is posted back to Salvar after
            // editing. The save therefore carries these values alongside the changed ones.
            QueryParamsAv query = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "StatusEfi",
                    "CodigoRemessaEfi",
                    "JaFaturada",
                    "TotalParcelas",
                    "Parcela",
                    "FolhaAdesaoImpressa",
                    "Referencia",
                    "MotivoCancelamento",
                    "DataCancelamento",
                    "Contrato",
                    "DataAutorizacao",
                    "Usuario",
                    "NomeAutorizador",
                    "Autorizacao",
                    "ValorAutorizado",
                    "Fim",
                    "Inicio",
                    "Ativo",
                    "DataAdesao",
                    "CodigoUc",
                    "CodigoConvenio",
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = dto.CodigoConvenio },
                },
            };

            // Buscar convênio
            ConveniosUc conveniosUc = helperE2Comercial.PostAsync<UseHttpResponse<List<ConveniosUc>>, QueryParamsAv>(urlAcesso, query).Content.FirstOrDefault();

            if (conveniosUc != null)
            {
                conveniosUc.Ativo = "N";
                // DateTime.Now.Date drops the time part, so the stored cancellation date is
                // midnight of the server's local day.
                conveniosUc.DataCancelamento = DateTime.Now.Date;
                conveniosUc.MotivoCancelamento = "Cancelado pela AV";

                // This check runs after the edits above, but those edits exist only on the local
                // object. Throwing here means Salvar is never reached, so the stored agreement
                // stays untouched. A StatusEfi of "E" blocks cancellation, and the message is
                // passed to the caller.
                if (conveniosUc.StatusEfi.Equals("E"))
                {
                    throw new Exception("Convênio já está em rota para faturamento nesta competência. Favor entrar em contato com a cooperativa.");
                }

                string urlSalvarConvenio = helperE2Comercial.MontaUrlE2Comercial("ConveniosUc", "Salvar");
                helperE2Comercial.PostAsync<UseHttpResponse<object>, ConveniosUc>(urlSalvarConvenio, conveniosUc);
            }
        }

        /// <summary>
        /// Mirrors CancelarConvenio with the same lookup and field list. It sets Ativo "S", resets
        /// DataCancelamento to the sentinel that RecuperarConvenios reads as not cancelled, and
        /// blanks the reason. There is no StatusEfi check here, and an unknown Id is a silent
        /// no-op.
        /// </summary>
        public void ReativarConvenio(ReativarConvenioDTO dto)
        {
            // Instanciando os helpers
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            // Buscar convênio
            string urlAcesso = helperE2Comercial.MontaUrlE2Comercial("ConveniosUc", "Listar");

            QueryParamsAv query = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "StatusEfi",
                    "CodigoRemessaEfi",
                    "JaFaturada",
                    "TotalParcelas",
                    "Parcela",
                    "FolhaAdesaoImpressa",
                    "Referencia",
                    "MotivoCancelamento",
                    "DataCancelamento",
                    "Contrato",
                    "DataAutorizacao",
                    "Usuario",
                    "NomeAutorizador",
                    "Autorizacao",
                    "ValorAutorizado",
                    "Fim",
                    "Inicio",
                    "Ativo",
                    "DataAdesao",
                    "CodigoUc",
                    "CodigoConvenio",
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "Id", Operator = "equal", Value = dto.CodigoConvenio },
                },
            };

            // Buscar convênio
            ConveniosUc conveniosUc = helperE2Comercial.PostAsync<UseHttpResponse<List<ConveniosUc>>, QueryParamsAv>(urlAcesso, query).Content.FirstOrDefault();

            if (conveniosUc != null)
            {
                conveniosUc.Ativo = "S";
                conveniosUc.DataCancelamento = new DateTime(1900, 01, 01);
                // Uses a single space rather than an empty string, matching the placeholder this
                // code writes into other text fields it has no value for.
                conveniosUc.MotivoCancelamento = " ";

                string urlSalvarConvenio = helperE2Comercial.MontaUrlE2Comercial("ConveniosUc", "Salvar");
                helperE2Comercial.PostAsync<UseHttpResponse<object>, ConveniosUc>(urlSalvarConvenio, conveniosUc);
            }
        }
    }
}
