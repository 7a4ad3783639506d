/*
 * Checks the back office's parameter and lookup actions through the host: tax rates, commercial
 * and billing parameters, tariffs, company data, links, required documents and continuity
 * indicators. Each test reads one or more actions and compares fields or formatted lines with
 * fixed values. PIS/COFINS rates need a login, and the two logins used get different rates.
 * Decimals are formatted and their commas replaced by dots so that the expected strings hold in
 * any culture, and Meus from the reference-list tests limits lists to ids 1000 to 1999.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;
using static Seldavio.AgenciaVirtual.BFF.Testes.ListasDeReferenciaTestes;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J14–J22: tax rates, commercial parameters, tariffs, company, links, documents and indicators,
    /// on dados/referencia.json.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ParametrosTestes
    {
        private readonly Ambiente _ambiente;

        public ParametrosTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// Logs in with the given e-mail and keeps only the token.
        /// </summary>
        private string Entrar(string email) => _ambiente.Entrar(email).Token;

        /// <summary>
        /// Joins the rows, separated by spaces, as year-month:PIS/COFINS, so a May 2025 row with
        /// 0.45 and 2.09 gives 2025-05:0.45/2.09, and a comma culture's 0,45 becomes 0.45 through
        /// Replace. quant is sent as given, null included, and no rows give an empty string.
        /// </summary>
        private string PisCofins(string token, int? quant) =>
            string.Join(" ", _ambiente.Resposta("AliquotasPisCofins", "BuscarAliquotasPisCofins", new { quant }, token)
                .Select(x => $"{(DateTime)x["Competencia"]:yyyy-MM}:{(decimal)x["AliquotaPis"]}/{(decimal)x["AliquotaCofins"]}".Replace(',', '.')));

        [Fact]
        public void AliquotasDeIcmsEPisCofins()
        {
            var icms = _ambiente.Resposta("AliquotasIcms", "BuscarTodasAliquotasIcms", null);

            // Residencial has two bands, and its first band is at 150 kWh.
            Assert.Contains("Residencial 2 150", icms.Select(x => $"{x["NomeClasse"]} {x["NumeroFaixas"]} {x["FaixaKwh1"]}"));
            // Comercial has one band at 0 kWh, with rates of 17 in band 1 and 0 in band 2.
            Assert.Contains("Comercial 1 0 17/0", icms.Select(x => $"{x["NomeClasse"]} {x["NumeroFaixas"]} {x["FaixaKwh1"]} {(decimal)x["AliquotaFaixa1"]:0}/{(decimal)x["AliquotaFaixa2"]:0}"));
            // No class has a zero rate in its first band.
            Assert.DoesNotContain(icms, x => (decimal)x["AliquotaFaixa1"] == 0);
            // This flag is S, and the two logins in these tests get different PIS/COFINS rates.
            Assert.Equal("S", _ambiente.Resposta("ParamComTributos", "BuscarParamComTributos", null)["PcDiferenteSocioNSocio"].ToString());
            // quant 2 returns the two newest months, newest first.
            Assert.Equal("2025-05:0.45/2.09 2025-04:0.42/1.96", PisCofins(Entrar("h1.paulo@exemplo.com"), 2));
        }

        [Fact]
        public void PisCofinsDeNaoAssociadoEDeQuemNaoEntrou()
        {
            // With quant null this login gets three months, each at higher rates than the other
            // login's.
            Assert.Equal("2025-05:1.15/5.31 2025-04:1.08/4.98 2025-03:1.12/5.16", PisCofins(Entrar("h1.marta@exemplo.com"), null));
            // quant 0 returns no rows at all.
            Assert.Equal("", PisCofins(Entrar("h1.marta@exemplo.com"), 0));
            // Without a token the action answers 400.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("AliquotasPisCofins", "BuscarAliquotasPisCofins", new { quant = 2 }).StatusCode);
        }

        [Fact]
        public void ParametrosComerciaisEFechamentoDoFaturamento()
        {
            var fechamento = _ambiente.Resposta("FechamentoFaturamento", "BuscarFechamentoFaturamento", null);

            Assert.Equal("S", _ambiente.Resposta("ParamComOutros", "BuscarParamComOutros", null)["UsaQuotas"].ToString());
            Assert.Equal(250m, (decimal)_ambiente.Resposta("ParamComOutrasTar", "BuscarParamComOutrasTar", null)["TarifaFiscal"]);
            // The closing's Id is read as a date and formatted to year-month, next to its flag and
            // level.
            Assert.Equal("2025-05 3 1", $"{(DateTime)fechamento["Id"]:yyyy-MM} {fechamento["Bandeira"]} {fechamento["BandeiraPatamar"]}");
        }

        [Fact]
        public void TarifasEClassesDaTarifa()
        {
            var tarifas = _ambiente.Resposta("Tarifas", "BuscarTodosTarifas", null);
            var residencial = _ambiente.Resposta("TarifasClasse", "BuscarTodosTarifasClasse", new { codigoClasse = 1 });

            // Only the tariffs in the id range are compared, in response order.
            Assert.Equal(new[] { "B1 RESIDENCIAL", "B3 COMERCIAL" }, Meus(tarifas, "Id", x => x["Nome"].ToString()));
            Assert.Equal(new[] { "1001 B1 RESIDENCIAL 1 Residencial 1011 RESIDENCIAL NORMAL", "1001 B1 RESIDENCIAL 1 Residencial 1012 RESIDENCIAL BAIXA RENDA" },
                Meus(residencial, "CodigoSubClasse", x => $"{x["CodigoTarifa"]} {x["NomeTarifa"]} {x["CodigoClasse"]} {x["NomeClasse"]} {x["CodigoSubClasse"]} {x["NomeSubClasse"]}"));
            // codigoClasse null returns the subclasses of every class, and three of them fall in
            // the id range.
            Assert.Equal(3, Meus(_ambiente.Resposta("TarifasClasse", "BuscarTodosTarifasClasse", new { codigoClasse = (int?)null }), "CodigoSubClasse", x => "").Count());
        }

        [Fact]
        public void BandeiraTarifariaDoMes()
        {
            Assert.Equal(2, (int)_ambiente.Resposta("BandeiraTarifariaMensal", "RecuperarBandeiraTarifariaMesAtual", null));
        }

        [Fact]
        public void InformacoesDaEmpresaNaWebENoApp()
        {
            var web = _ambiente.Resposta("Empresa", "BuscaInformacoesEmpresa", null);
            var app = _ambiente.Resposta("Empresa", "BuscaInformacoesEmpresaApp", null);

            // The address parts are joined into one line so that they are compared at once.
            Assert.Equal("RUA DO PRINCIPE, 100 - CENTRO, JOINVILLE/SC", $"{web["Endereco"]["Rua"]}, {web["Endereco"]["Numero"]} - {web["Endereco"]["Bairro"]}, {web["Endereco"]["Municipio"]}/{web["Endereco"]["Uf"]}");
            Assert.False((bool)web["UsaFlexPag"]);
            Assert.Equal("S", web["Servicos"]["UsaDocumentos"].ToString());
            // The phone and web page are empty, and the brackets make that visible in the expected
            // text.
            Assert.Equal("ENERGIA EXEMPLO S.A. JOINVILLE/SC [ ] [ ]", $"{app["RazaoSocial"]} {app["Cidade"]["Nome"]}/{app["Cidade"]["Uf"]} [{app["Fone0800"]}] [{app["PaginaWeb"]}]");
        }

        [Fact]
        public void LinksDaContaEDasRedesSociais()
        {
            var redes = _ambiente.Resposta("ParamCrmApp", "RecuperarLinksRedeSocial", null);

            // Only the end of the path is pinned, so the host part of the URL may vary.
            Assert.EndsWith("/entenda-sua-conta", _ambiente.Resposta("EntendaSuaConta", "RecuperarUrlEntendaSuaConta", null).ToString());
            Assert.Equal("https://instagram.com/energiaexemplo", redes["UrlInstagram"].ToString());
            Assert.EndsWith("/cadastro", redes["UrlCadastro"].ToString());
        }

        [Fact]
        public void DocumentosDaSolicitacaoDeFornecimentoPorBairro()
        {
            var rural = _ambiente.Resposta("DocsIntegracao", "ListarDocsIntegracaoFornec", new { codigoRegiao = 1001, codigoBairro = 1002 });
            var centro = _ambiente.Resposta("DocsIntegracao", "ListarDocsIntegracaoFornec", new { codigoRegiao = 1001, codigoBairro = 1001 });

            // Neighbourhood 1002 needs the identity document and a rural property proof, each
            // shown with its classification name.
            Assert.Equal(new[] { "DOCUMENTO DE IDENTIDADE COM FOTO (IDENTIFICACAO)", "COMPROVANTE DE PROPRIEDADE RURAL (PROPRIEDADE)" },
                Meus(rural, "CodigoClassDoc", x => $"{x["Descricao"]} ({x["ClassificacaoDoc"]["Nome"]})"));
            // Neighbourhood 1001 needs only the identity document.
            Assert.Equal(new[] { "DOCUMENTO DE IDENTIDADE COM FOTO" }, Meus(centro, "CodigoClassDoc", x => x["Descricao"].ToString()));
        }

        [Fact]
        public void IndicadoresDeContinuidadeDoAno()
        {
            var indicadores = _ambiente.Resposta("IndicadoresContinuidade", "BuscarIndicadoresContinuidade", new { dto = new { CodigoUc = 1001, Ano = 2024 } });

            // Each line holds the period and the month, then value/goal for DIC, FIC and Dmic, so
            // period 1 of January 2024 has DIC 1.25 against a goal of 5.42.
            Assert.Equal(new[] { "1 2024-01 1.25/5.42 1/3.21 1.25/2.87", "2 2024-03 2.5/10.84 2/6.42 1.25/2.87" },
                indicadores["ListaIndicadoresContinuidadeDicFicDemic"].Select(x => $"{x["Periodo"]} {(DateTime)x["AnoMes"]:yyyy-MM} {(decimal)x["Dic"]:0.##}/{(decimal)x["MetaDic"]:0.##} {(decimal)x["Fic"]:0.##}/{(decimal)x["MetaFic"]:0.##} {(decimal)x["Dmic"]:0.##}/{(decimal)x["MetaDmic"]:0.##}".Replace(',', '.')));
            // The year has exactly one DICRI record, and Single enforces that.
            Assert.Equal("2024-02-17 9.5/8", indicadores["ListaIndicadoresContinuidadeDicri"].Select(x => $"{(DateTime)x["DataQueda"]:yyyy-MM-dd} {(decimal)x["Dicri"]:0.##}/{(decimal)x["MetaDicri"]:0.##}".Replace(',', '.')).Single());
            // Ano 0 is refused with status 400.
            Assert.Equal(HttpStatusCode.BadRequest, _ambiente.Chamar("IndicadoresContinuidade", "BuscarIndicadoresContinuidade", new { dto = new { CodigoUc = 1001, Ano = 0 } }).StatusCode);

            var outraUc = _ambiente.Resposta("IndicadoresContinuidade", "BuscarIndicadoresContinuidade", new { dto = new { CodigoUc = 1002, Ano = 2023 } });
            Assert.Equal(new[] { "2023-01", "2023-03" }, outraUc["ListaIndicadoresContinuidadeDicFicDemic"].Select(x => $"{(DateTime)x["AnoMes"]:yyyy-MM}"));
            Assert.Equal("2023-09-12", outraUc["ListaIndicadoresContinuidadeDicri"].Select(x => $"{(DateTime)x["DataQueda"]:yyyy-MM-dd}").Single());
            // A year with no data gives two empty lists, not an error.
            var anoSemIndicadores = _ambiente.Resposta("IndicadoresContinuidade", "BuscarIndicadoresContinuidade", new { dto = new { CodigoUc = 1001, Ano = 2023 } });
            Assert.Empty(anoSemIndicadores["ListaIndicadoresContinuidadeDicFicDemic"]);
            Assert.Empty(anoSemIndicadores["ListaIndicadoresContinuidadeDicri"]);
        }
    }
}
