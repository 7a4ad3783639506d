/*
 * Records and removes Crm2Via entries through the E2AgenciaVirtual "Servicos" endpoints.
 * SalvarCrm2Via inserts a record already marked Concluido and returns a Crm2Via that carries only
 * the Id from the response. RemoverCrm2Via deletes by that Id, so passing the returned object back
 * undoes the insert. Each call builds its own helper from the injected configuration and HTTP
 * context.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrm2Via : IAplicCrm2Via
    {
        // =============================================================================
        // VARIÁVEIS GLOBAIS
        // =============================================================================
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        // =============================================================================
        // MÉTODOS PÚBLICOS
        // =============================================================================
        public AplicCrm2Via(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public Crm2Via SalvarCrm2Via(SalvarCrm2ViaDTO dto)
        {
            // Instanciando os helpers
            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            string url = helperAv.MontaUrlE2AgenciaVirtual("Servicos", "InserirCrm2Via");

            // The insert is sent with Id 0; the Id used afterwards comes from the response, not
            // from this object. UsuarioAnalise and Fone are fixed values rather than caller data,
            // and DataHora is the server's local time at the call.
            InserirCrm2ViaDTO insertCrm2Via = new InserirCrm2ViaDTO
            {
                Id = 0,
                UsuarioAnalise = "AGENCIAG2",
                Fone = " ",
                Status = EnumStatusAtendWeb.Concluido,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                AnoMes = dto.AnoMes,
                CodigoUc = dto.CodigoUc,
            };

            UseHttpResponse<DadosInserirCrm2ViaDTO> retorno = helperAv.PostAsync<UseHttpResponse<DadosInserirCrm2ViaDTO>, InserirCrm2ViaDTO>(url, insertCrm2Via);

            // Only Id is copied back; every other property of the returned Crm2Via stays at its
            // default.
            return new Crm2Via
            {
                Id = retorno.Content.Id,
            };
        }

        public void RemoverCrm2Via(Crm2Via crm2Via)
        {
            // Instanciando os helpers
            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            string url = helperAv.MontaUrlE2AgenciaVirtual("Servicos", "RemoverCrm2Via");
            // The Id goes into the path, so Id 42 becomes the RemoverCrm2Via url followed by
            // "/42". The result of the delete is not read.
            string endpoint = "/" + crm2Via.Id.ToString();
            helperAv.DeleteAsync(url + endpoint);
        }
    }
}
