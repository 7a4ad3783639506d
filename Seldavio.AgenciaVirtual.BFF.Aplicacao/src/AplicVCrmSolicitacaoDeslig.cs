/*
 * Looks up scheduled disconnections from the remote service whose URL MontaUrlE2AgenciaVirtual
 * builds, and maps them into RetVCrmSolicitacaoDesligDTO lists. Both methods create a new HTTP
 * helper from the injected configuration and context accessor and target the Uc controller. They
 * then call one action and copy each returned item field by field. BuscarDesligamentosProgramados
 * filters by Uc code through GET with a query string. RecuperarDesligamentosProgramadosPorEndereco
 * filters by street, municipality and neighbourhood codes through POST with a body.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicVCrmSolicitacaoDeslig : IAplicVCrmSolicitacaoDeslig
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        /// <summary>
        /// Both dependencies are only stored here and passed on to a fresh helper in each method
        /// call.
        /// </summary>
        public AplicVCrmSolicitacaoDeslig(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }
        public List<RetVCrmSolicitacaoDesligDTO> BuscarDesligamentosProgramados(long? codigoUc)
        {
            // The helper is built per call rather than kept in a field, so it reads the context
            // accessor at the time of the request.
            var httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            string controller = "Uc";
            string action = "RecuperarDesligamentosProgramados";
            var caminhoApi = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual(controller, action);
            var queryParams = string.Empty;
            // With a null codigoUc the bare action URL is called with no filter, while 123 appends
            // "?CodigoUc=123".
            if (codigoUc != null)
            {
                queryParams += "?";
                queryParams += "CodigoUc=" + codigoUc.Value.ToString();
            }
            var resultadoHttpResponse = httpHelperE2AgenciaVirtual.GetAsync<UseHttpResponse<List<DadosDesligamentosProgramadosDTO>>>(caminhoApi + queryParams);
            var conteudo = resultadoHttpResponse.Content.ToList();
            List<RetVCrmSolicitacaoDesligDTO> retorno = new List<RetVCrmSolicitacaoDesligDTO>();
            // Items map one to one in response order, with Id becoming CodigoSolicitacaoDeslig,
            // and an empty response yields an empty list.
            foreach (var dado in conteudo)
            {
                retorno.Add(new RetVCrmSolicitacaoDesligDTO
                {
                    CodigoSolicitacaoDeslig = dado.Id,
                    DataFinal = dado.DataFinal,
                    DataInicio = dado.DataInicio,
                    Observacao = dado.Observacao,
                    CodigoUc = dado.CodigoUc,
                    Cep = dado.Cep,
                    Endereco = dado.Endereco
                });
            }
            return retorno;
        }

        public List<RetVCrmSolicitacaoDesligDTO> RecuperarDesligamentosProgramadosPorEndereco(int? codigoRua, int? codigoMunicipio, int? codigoBairro)
        {
            var httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            string controller = "Uc";
            string action = "RecuperarDesligamentosProgramadosPorEndereco";
            var caminhoApi = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual(controller, action);

            // Null codes are not checked or dropped here; they go into the posted body as they
            // are.
            var req = new DesligamentosProgramadosPorEnderecoDTO
            {
                CodigoRua = codigoRua,
                CodigoMunicipio = codigoMunicipio,
                CodigoBairro = codigoBairro
            };

            // The response holds the same item type as the GET lookup, so the copy loop below
            // matches the one in BuscarDesligamentosProgramados.
            var resultadoHttpResponse = httpHelperE2AgenciaVirtual.PostAsync<UseHttpResponse<List<DadosDesligamentosProgramadosDTO>>, DesligamentosProgramadosPorEnderecoDTO>(caminhoApi, req);
            var conteudo = resultadoHttpResponse.Content.ToList();
            List<RetVCrmSolicitacaoDesligDTO> retorno = new List<RetVCrmSolicitacaoDesligDTO>();
            foreach (var dado in conteudo)
            {
                retorno.Add(new RetVCrmSolicitacaoDesligDTO
                {
                    CodigoSolicitacaoDeslig = dado.Id,
                    DataFinal = dado.DataFinal,
                    DataInicio = dado.DataInicio,
                    Observacao = dado.Observacao,
                    CodigoUc = dado.CodigoUc,
                    Cep = dado.Cep,
                    Endereco = dado.Endereco
                });
            }
            return retorno;
        }
    }
}
