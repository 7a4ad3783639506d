/*
 * Asks the virtual-agency backend whether a consumer unit is already without power.
 * VerificarSeUCJaEstaSemEnergia sends a GET with the unit code and returns the response Content as
 * a DTO.UcSemEnergiaDTO. It has no error handling, so failures reach the caller. The mobile
 * dashboard calls it first and reads only SemEnergia.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsSemEnergias;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.DesligamentosProgramados;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.BandeirasTarifariasMensais;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsSemEnergias
{
    public class AplicUcSemEnergia : IAplicUcSemEnergia
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicUcSemEnergia(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public DTO.UcSemEnergiaDTO VerificarSeUCJaEstaSemEnergia(long codigoUc)
        {
            // A new helper is built on each call from the injected configuration and HTTP context.
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var baseUrl = httpHelper.MontaUrlE2AgenciaVirtual("UcSemEnergia", "GetVerificarSeUcEstaSemEnergia");
            // A code of 123 gives "?codigoUc=123", which is appended directly to the base URL.
            var parametros = "?codigoUc=" + codigoUc;

            var retorno = httpHelper.GetAsync<UseHttpResponse<DTO.UcSemEnergiaDTO>>(baseUrl + parametros);

            return retorno.Content;
        }
    }
}
