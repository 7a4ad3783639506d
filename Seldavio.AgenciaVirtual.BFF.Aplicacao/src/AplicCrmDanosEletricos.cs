/*
 * Creates and removes electrical-damage claims through the E2Comercial "CrmDanosEletricos"
 * endpoints. Saving takes two steps. First the record is posted to "Salvar" without reading the
 * response. Then "Listar" is queried by CodigoAtendimento to recover the stored record's Id.
 * Inscricao comes from IAplicUsuarios rather than from the caller. Removal posts the whole entity
 * to "Remover", so the object returned by the save can be passed straight in.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmDanosEletricos : IAplicCrmDanosEletricos
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUsuarios _aplicUsuarios;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicCrmDanosEletricos(
          IConfiguration configuracao,
          IHttpContextAccessor context,
          IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUsuarios = aplicUsuarios;
        }

        public CrmDanosEletricos SalvarCrmDanosEletricos(SalvarCrmDanosEletricosDTO dto)
        {
            // Resolved before anything is sent so that the new record carries it.
            string inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            // Instanciando os helpers
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            // SALVAR CRM DANOS ELÉTRICOS
            string urlDanosEletricos = helperE2Comercial.MontaUrlE2Comercial("CrmDanosEletricos", "Salvar");
            // A new claim starts with Id 0, Status Desenvolvimento, a blank UsuarioAnalise, null
            // web-attendance and login codes, and inspection at the consumer unit. DataHora is the
            // server's local time. Fone, description, date of occurrence, requester and unit come
            // from the caller.
            CrmDanosEletricos crmDanosEletricos = new CrmDanosEletricos
            {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                Status = EnumStatusAtendWeb.Desenvolvimento,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                Descricao = dto.Descricao,
                DataOcorrencia = dto.DataOcorrencia,
                Requerente = dto.Requerente,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                TipoInspecao = EnumTipoInspecaoCrmDanosEletricos.NaUnidadeConsumidora,
                Inscricao = inscricao
            };
            // The save response is not read, so the new Id is recovered by the query below.
            helperE2Comercial.PostAsync<UseHttpResponse<object>, CrmDanosEletricos>(urlDanosEletricos, crmDanosEletricos);

            // BUSCAR CRM DANOS ELÉTRICOS PELO CÓDIGO ATENDIMENTO
            string urlDanosEletricosListar = helperE2Comercial.MontaUrlE2Comercial("CrmDanosEletricos", "Listar");

            // Only Id is requested; callers should rely on nothing else in the returned object.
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

            // Returns null when no record matches. If several claims share the same
            // CodigoAtendimento, this picks the first one the server returns, which need not be
            // the one just saved.
            return helperE2Comercial.PostAsync<UseHttpResponse<System.Collections.Generic.List<CrmDanosEletricos>>, QueryParamsAv>(urlDanosEletricosListar, query).Content.ToList().FirstOrDefault();
        }

        public void RemoverCrmDanosEletricos(CrmDanosEletricos crmDanosEletricos)
        {
            // Instanciando os helpers
            HttpHelperE2Comercial helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);

            string url = helperE2Comercial.MontaUrlE2Comercial("CrmDanosEletricos", "Remover");
            // Removal is a POST that carries the entity, not a DELETE by Id, and its response is
            // not read.
            helperE2Comercial.PostAsync<UseHttpResponse<object>, CrmDanosEletricos>(url, crmDanosEletricos);
        }
    }
}
