/*
 * Writes a print-log entry through the "InserirCrmLogsImpressao" action of the E2AgenciaVirtual
 * "Servicos" endpoints. It returns a CrmLogsImpressao that holds only the Id from the response.
 * Each call builds its own helper from the injected configuration and HTTP context.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmLogsImpressao : IAplicCrmLogsImpressao
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicCrmLogsImpressao(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public CrmLogsImpressao SalvarCrmLogsImpressao(SalvarCrmLogsImpressaoDTO dto)
        {
            // Instanciando os helpers
            HttpHelperE2AgenciaVirtual helperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            string url = helperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Servicos", "InserirCrmLogsImpressao");

            // The insert is sent with Id 0. Origin, type, code, attendance and unit come from the
            // caller, and DataHora is stamped with the server's local time.
            InserirCrmLogsImpressaoDTO insert = new InserirCrmLogsImpressaoDTO
            {
                Id = 0,
                CodigoAtendimento = dto.CodigoAtendimento,
                Origem = dto.Origem,
                Tipo = dto.Tipo,
                Codigo = dto.Codigo,
                DataHora = DateTime.Now,
                CodigoUc = dto.CodigoUc
            };

            UseHttpResponse<DadosInserirCrmLogsImpressaoDTO> retorno = helperE2AgenciaVirtual.PostAsync<UseHttpResponse<DadosInserirCrmLogsImpressaoDTO>, InserirCrmLogsImpressaoDTO>(url, insert);

            // Only Id is copied back; every other property of the returned object stays at its
            // default.
            return new CrmLogsImpressao
            {
                Id = retorno.Content.Id
            };
        }
    }
}
