/*
 * Creates a disconnection request in E2Comercial and returns the stored record looked up by its
 * attendance code. It first posts the record to "CrmDesligamento/Salvar" without reading the
 * response. It then queries "Listar" by CodigoAtendimento and takes the first match. Unlike the
 * electrical-damage save, Inscricao is taken from the DTO as given and not fetched from
 * IAplicUsuarios.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmDesligamento : IAplicCrmDesligamento
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicCrmDesligamento(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public CrmDesligamento SalvarCrmDesligamento(SalvarCrmDesligamentoDTO dto)
        {
            // Instanciando os helpers
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            //SALVAR CRM DESLIGAMENTO
            string urlSalvarCrmDesligamento = helperE2Comercial.MontaUrlE2Comercial("CrmDesligamento", "Salvar");
            // Caller data supplies the disconnection date, phone, note, kWh reading, requester,
            // scheduled flag and Inscricao. The rest is fixed for a new request: Id 0, Status
            // Desenvolvimento, blank UsuarioAnalise, null web-attendance and login codes, and
            // DataHora at the server's local time.
            CrmDesligamento crmDesligamento = new CrmDesligamento
            {
                Id = 0,
                DataDesligamento = dto.DataDesligamento,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                Status = EnumStatusAtendWeb.Desenvolvimento,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                Observacao = dto.Observacao,
                LeituraKwh = dto.LeituraKwh,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                Requerente = dto.Requerente,
                DesligamentoProgramado = dto.DesligamentoProgramado,
                Inscricao = dto.Inscricao
            };
            // The response is not read; the Id comes from the lookup below, which must run after
            // this save.
            helperE2Comercial.PostAsync<UseHttpResponse<object>, CrmDesligamento>(urlSalvarCrmDesligamento, crmDesligamento);

            //BUSCAR O CÓDIGO DE UM CRMDESLIGAMENTO
            string urlListarCrmDesligamento = helperE2Comercial.MontaUrlE2Comercial("CrmDesligamento", "Listar");

            // Filters on the attendance code the record was just saved with and asks for Id only.
            QueryParamsAv query = new QueryParamsAv
            {
                Fields = new System.Collections.Generic.List<string>
                {
                    "Id",
                },
                Filters = new System.Collections.Generic.List<QueryParamsFilter>
                {
                    new QueryParamsFilter { Property = "CodigoAtendimento", Operator = "equal", Value = dto.CodigoAtendimento },
                },
            };

            // Returns null when nothing matches. If several requests share one CodigoAtendimento,
            // it returns the server's first result, which is not necessarily the new one.
            return helperE2Comercial.PostAsync<UseHttpResponse<System.Collections.Generic.List<CrmDesligamento>>, QueryParamsAv>(urlListarCrmDesligamento, query).Content.ToList().FirstOrDefault();
        }
    }
}
