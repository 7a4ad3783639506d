/*
 * Fetches a unit's service-request history from the virtual-agency backend and returns it
 * unchanged as a list. The single method builds the GET URL from the requested count and the
 * optional unit and consumer codes, then returns the Content of the wrapped response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.HistoricosDeSolicitacoes
{
    public class AplicHistoricoSolicitacoes : IAplicHistoricoSolicitacoes
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicHistoricoSolicitacoes(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
          
            var baseUrl = httpHelper.MontaUrlE2AgenciaVirtual("HistoricoSolicitacoes", "GetHistoricoSolicitacoes");
            // A null codigoUc or codigoConsumidor turns into an empty string, so the parameter is
            // still sent, as in "&codigoUc=&codigoConsumidor=5".
            var parametros = "?qtdServicos="+qtdServicos.ToString()+"&codigoUc="+codigoUc.ToString()+"&codigoConsumidor="+codigoConsumidor.ToString();

            var retorno = httpHelper.GetAsync<UseHttpResponse<List<HistoricoSolicitacoesDTO>>>(baseUrl + parametros);
            // There is no try/catch here, so request and deserialization errors reach the caller
            // as thrown.
            return retorno.Content.ToList();
        }
    }

    public class HistoricoSolicitacoesDTO
    {
        public int CodigoSolicitacao { get; set; }
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Requerente { get; set; }       
        public string NomeServico { get; set; }
        public string Descricao { get; set; }
        public DateTime DataSol { get; set; }
        public string NomeSituacao { get; set; }
    }
}
