/*
 * Fetches the tariff flag for the current month from the virtual agency service and returns it as
 * an integer.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.BandeirasTarifariasMensais
{
    public class AplicBandeiraTarifariaMensal : IAplicBandeiraTarifariaMensal
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        public AplicBandeiraTarifariaMensal(IConfiguration configuracao, IHttpContextAccessor context) {
            _configuracao = configuracao;
            _context = context;
        }
        public int RecuperarBandeiraTarifariaMesAtual()
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // No month is sent, so the service decides which month is current; the wrapped
            // response's Content is returned as is.
            var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("BandeiraTarifariaMensal", "GetBandeiraTarifariaMes" );
           
            return httpHelper.GetAsync<UseHttpResponse<int>>(urlBase).Content;
        }
    }
    /// <summary>
    /// Holds a flag, its tier and the month it applies to, with the month carried as a DateTime.
    /// </summary>
    public class BandeiraTarifariaMensalDTO
    {
        public int BandeiraPatamar { get; set; }
        public int Bandeira { get; set; }
        public DateTime AnoMes { get; set; }

    }
}
