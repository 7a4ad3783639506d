/*
 * Lets the mobile app file compliments, suggestions, complaints and questions, and read a UC's
 * requester contact data. Each Criar method takes the parent protocol from the current token,
 * writes it into the caller's DTO as CodigoAtendimentoPai, and then delegates to
 * IAplicFaleConosco. The DTO is changed in place. BuscarDadosUcFaleConosco goes straight to the
 * virtual agency service with the UC code in the path.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.FaleConosco;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaleConoscoMobile
{
    public class AplicFaleConoscoMobile : IAplicFaleConoscoMobile
    {
        private readonly IAplicFaleConosco _aplicFaleConosco;
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicFaleConoscoMobile(IConfiguration configuracao, IHttpContextAccessor context, IAplicFaleConosco aplicFaleConosco) {
            _configuracao = configuracao;
            _context = context;
            _aplicFaleConosco = aplicFaleConosco;
        }
        public void CriarElogioBff(CriarElogioDTO dto) {
            // Any CodigoAtendimentoPai the client sent is replaced, so each record links to the
            // token's parent protocol.
            dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            _aplicFaleConosco.CriarElogio(dto);
        }
        public void CriarSugestaoBff(CriarSugestaoDTO dto)
        {
            dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            _aplicFaleConosco.CriarSugestao(dto);
        }
        public void CriarReclamacaoBff(CriarReclamacaoDTO dto)
        {
            dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            // Complaints go to CriarReclamacaoBff on the delegate, while the other three kinds
            // call its Criar methods.
            _aplicFaleConosco.CriarReclamacaoBff(dto);
        }
        public void CriarDuvidaBff(CriarDuvidaDTO dto)
        {
            dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            _aplicFaleConosco.CriarDuvida(dto);
        }
        public BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // The UC code is a path segment, so 42 gives "BuscarDadosUcFaleConosco/42".
            var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("FaleConoscoMobile", $"BuscarDadosUcFaleConosco/{codigoUc}");

            return httpHelper.GetAsync<UseHttpResponse<BuscarDadosUcFaleConoscoDTO>>(urlBase).Content;
        }
    }
    /// <summary>
    /// Requester name, e-mail and mobile phone returned for a UC.
    /// </summary>
    public class BuscarDadosUcFaleConoscoDTO {
        public string NomeRequerente { get; set; }
        public string EmailRequerente { get; set; }
        public string FoneCelular { get; set; }
    }
    
}
