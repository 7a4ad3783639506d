/*
 * Builds the portal's branding and service settings from the agency service's company parameters,
 * and separately returns one company record from the commercial service for the app. Each method
 * creates its HTTP helpers on every call from the injected configuration and HTTP context. Neither
 * method writes to the class's fields, so the two can be called in any order. The first method is
 * a single GET whose result is mapped field by field. The second posts a query limited to certain
 * fields, takes the first match and fills blank contact fields before returning it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Reads company data to brand the portal and decide which services it offers.
    /// </summary>
    public class AplicEmpresa : IAplicEmpresa
    {

        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicEmpresa(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        /// <summary>
        /// Maps the company settings to the portal's address, logo, colours and service flags.
        /// Inscricao must be non-null, since several flags are computed by comparing it.
        /// </summary>
        public RetBuscaInformacoesEmpresa BuscaInformacoesEmpresa()
        {
            // This call only reaches the ParamCrm BuscaInformacoesEmpresa endpoint through a GET
            // with no query body, and it expects a single settings object in return.
            HttpHelperE2AgenciaVirtual httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            string url = httpHelperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("ParamCrm", "BuscaInformacoesEmpresa");
            // Content is dereferenced throughout the mapping below without a null check, so an
            // empty response throws a NullReferenceException while the result is being built.
            InformacoesEmpresaDTO informacoesEmpresaDTO = httpHelperE2AgenciaVirtual.GetAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<InformacoesEmpresaDTO>>(url).Content;

            // Most values are copied straight from the settings, and the colours are taken from
            // the Av-suffixed fields. UsaFlexPag and UsaDocumentos are not read from settings.
            // Both are derived by comparing Inscricao with fixed values. UsaFlexPag is a bool that
            // is true only on an exact match. The ternary in UsaDocumentos binds after the whole
            // OR chain, so the string is "N" when Inscricao equals any of the three values and "S"
            // otherwise. For example, an Inscricao equal to the second value gives "N".
            return new RetBuscaInformacoesEmpresa
            {
                Endereco = new Endereco
                {
                    Municipio = informacoesEmpresaDTO.CidadeNome,
                    Bairro = informacoesEmpresaDTO.Bairro,
                    Rua = informacoesEmpresaDTO.Endereco,
                    Cep = informacoesEmpresaDTO.Cep,
                    Uf = informacoesEmpresaDTO.Uf,
                    Numero = informacoesEmpresaDTO.NumeroEnd
                },
                UrlLogotipo = informacoesEmpresaDTO.UrlLogotipoAv,
                UsaFlexPag = informacoesEmpresaDTO.Inscricao.Equals("97839922000129"),
                Nome = informacoesEmpresaDTO.Nome,
                Servicos = new Servicos
                {
                    UsaAfericaoMedidor = informacoesEmpresaDTO.UsaAfericaoMedidor,
                    UsaCopiaGravacao = informacoesEmpresaDTO.UsaCopiaGravacao,
                    UsaDanosEletricos = informacoesEmpresaDTO.UsaDanosEletricos,
                    UsaDenunciaIrreg = informacoesEmpresaDTO.UsaDenunciaIrreg,
                    UsaDesligamentoUnidade = informacoesEmpresaDTO.UsaDesligamentoUnidade,
                    UsaInformarAutoleitura = informacoesEmpresaDTO.UsaInformarAutoleitura,
                    UsaInformarFaltaEnergia = informacoesEmpresaDTO.UsaInformarFaltaEnergia,
                    UsaNiveisTensao = informacoesEmpresaDTO.UsaNiveisTensao,
                    UsaOutros = informacoesEmpresaDTO.UsaOutros,
                    UsaRemocaoPoste = informacoesEmpresaDTO.UsaRemocaoPoste,
                    UsaReparoIluminacaoPub = informacoesEmpresaDTO.UsaReparoIluminacaoPub,
                    UsaSolfornec = informacoesEmpresaDTO.UsaSolfornec,
                    UsaEncerramentoContratual = informacoesEmpresaDTO.UsaEncerramentoContratual,
                    UsaSegundaViaRapida = informacoesEmpresaDTO.UsaSegundaViaRapida,
                    UsaDenunciaIrregularidadeAvLogin = informacoesEmpresaDTO.UsaDenunciaIrregAvLogin,
                    UsaDesligamentoAvLogin = informacoesEmpresaDTO.UsaDesligamentoAvLogin,
                    UsaFaltaEnergiaAvLogin = informacoesEmpresaDTO.UsaFaltaEnergiaAvLogin,
                    UsaDocumentos = informacoesEmpresaDTO.Inscricao.Equals("52777034000190")
                                    || informacoesEmpresaDTO.Inscricao.Equals("86512670000102")
                                    || informacoesEmpresaDTO.Inscricao.Equals("55188502000180") ? "N" : "S",
                    UsaDigitoUc = informacoesEmpresaDTO.UsaDigitoUc,
                    UsaExtratoLeituraGdAv = informacoesEmpresaDTO.UsaExtratoLeituraGdAv,
                    UsaTrocaTitularidade = informacoesEmpresaDTO.UsaTrocaTitularidade
                },
                Cores = new Cores
                {
                    CorAviso = informacoesEmpresaDTO.CorAvisoAv,
                    CorContraste = informacoesEmpresaDTO.CorContrasteAv,
                    CorErro = informacoesEmpresaDTO.CorErroAv,
                    CorInformacao = informacoesEmpresaDTO.CorInformacaoAv,
                    CorPrimeira = informacoesEmpresaDTO.CorPrimeiraAv,
                    CorSegunda1 = informacoesEmpresaDTO.CorSegunda1Av,
                    CorSegunda2 = informacoesEmpresaDTO.CorSegunda2Av,
                    CorTerceira = informacoesEmpresaDTO.CorTerceiraAv,
                    CorTexto = informacoesEmpresaDTO.CorTextoAv,
                    CorTexto2 = informacoesEmpresaDTO.CorTexto2Av
                }
            };
        }

        /// <summary>
        /// Returns the company record with Id 1 for the app.
        /// </summary>
        public Empresa BuscaInformacoesEmpresaApp()
        {
            HttpHelperE2Comercial httpHelperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);
            HttpHelperE2AgenciaVirtual httpHelperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            // Only the listed fields are requested from the commercial UseEmpresas list.
            // Cidade.Nome and Cidade.Uf reach into the related city record.
            string url = httpHelperE2Comercial.MontaUrlE2Comercial("UseEmpresas", "Listar");
            QueryParamsAv consulta = new QueryParamsAv
            {
                Fields = new List<string> { "CodigoEmpresaTenant", "Nome", "DddFone", "Fone", "Fone0800", "Email", "Cep", "Bairro", "NumeroEnd", "Endereco", "ComplEndereco", "Cidade.Nome", "Cidade.Uf", "Apelido", "PaginaWeb", "RazaoSocial", "Inscricao" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter{
                        // Because the Id is fixed at 1, this method reads the same company record
                        // no matter who calls it.
                        Property = "Id",
                        Operator = "equal",
                        Value = 1
                    },
                },
            };
            
            // The response wrapper is read at once through Content. A null list would make the
            // call to First below throw.
            var retornoPost = httpHelperE2Comercial.PostAsync<Seldavio.NetCore.Infra.Base.Integracao.UseHttpResponse<List<Empresa>>, QueryParamsAv>(url, consulta);
            var empresas = retornoPost.Content;
            // First throws when no company with Id 1 exists.
            var empresa = empresas.First();

            // Empty 0800 phone and web page values become a single space, so these fields are
            // never returned empty.
            empresa.Fone0800 = string.IsNullOrEmpty(empresa.Fone0800) ? " " : empresa.Fone0800;
            empresa.PaginaWeb = string.IsNullOrEmpty(empresa.PaginaWeb) ? " " : empresa.PaginaWeb;

            // The object returned is the one read from the response, with the two fields patched
            // in place.
            return empresa;
        }

    }
}
