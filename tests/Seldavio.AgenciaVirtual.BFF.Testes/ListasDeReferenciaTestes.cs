/*
 * Checks the back office's reference lists through the host: classes, places, nationalities, due
 * days, service types and billable services, and equipment. Each item is reduced to one text line
 * and compared in order with expected lines. Most checks pass through Meus, which keeps only items
 * whose id parses to a number from 1000 to 1999, so other rows in the same lists do not change the
 * result. One test changes a commercial parameter by posting to the environment's base URL and
 * sets it back in a finally block, because the environment is shared by the whole collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J08–J13: reference lists of the back office, on the rows of dados/referencia.json (ids 1000–1999).
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class ListasDeReferenciaTestes
    {
        private readonly Ambiente _ambiente;

        public ListasDeReferenciaTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// The items of this helper's id range, each as the text the selector makes of it.
        /// </summary>
        internal static IEnumerable<string> Meus(JToken lista, string id, System.Func<JToken, string> texto) =>
            lista.Where(x => int.TryParse(x[id]?.ToString(), out var n) && n is >= 1000 and <= 1999).Select(texto);

        [Fact]
        public void ClassesDoBackOffice()
        {
            // Actions that take no arguments are called with null.
            var classes = _ambiente.Resposta("Classe", "BuscarTodosClasse", null);
            var subclasses = _ambiente.Resposta("SubClasse", "BuscarSubClasse", new { dto = new { CodigoClasse = 1 } });

            // The class list is compared whole, without Meus.
            Assert.Equal(new[] { "1:Residencial", "2:Comercial", "3:Industrial" }, classes.Select(x => $"{x["CodigoClasse"]}:{x["Nome"]}"));
            Assert.Equal(new[] { "1:1011:RESIDENCIAL NORMAL", "1:1012:RESIDENCIAL BAIXA RENDA" }, Meus(subclasses, "CodigoSubClasse", x => $"{x["CodigoClasse"]}:{x["CodigoSubClasse"]}:{x["NomeClasse"]}"));
            // With CodigoClasse 0 the list also holds 1021, which the class 1 query did not
            // return, so 0 does not filter by class.
            Assert.Contains(1021, _ambiente.Resposta("SubClasse", "BuscarSubClasse", new { dto = new { CodigoClasse = 0 } }).Select(x => (int)x["CodigoSubClasse"]));
        }

        [Fact]
        public void MunicipiosBairrosERuas()
        {
            var municipios = _ambiente.Resposta("Regiao", "BuscarTodosMunicipios", null);
            var bairros = _ambiente.Resposta("Bairros", "BuscarBairrosPorMunicipio", new { codigoMunicipio = 1001 });
            var ruas = _ambiente.Resposta("Ruas", "BuscarRuas", new { dto = new { CodigoRegiao = 1001, CodigoBairro = 1001 } });

            Assert.Equal(new[] { "JOINVILLE/SC", "ARAQUARI/SC" }, Meus(municipios, "Id", x => $"{x["Nome"]}/{x["Uf"]}"));
            // Perimetro and AtendServPostal come back as words, not as flags.
            Assert.Equal(new[] { "1001 CENTRO Urbano Sim", "1001 PIRABEIRABA Rural Não" }, Meus(bairros, "Id", x => $"{x["CodigoMunicipio"]} {x["Nome"]} {x["Perimetro"]} {x["AtendServPostal"]}"));
            // The streets are compared whole, so the region and neighbourhood filter must return
            // exactly these two.
            Assert.Equal(new[] { "1001/1001/1001 RUA DAS PALMEIRAS 89201100", "1001/1001/1002 AVENIDA GETULIO VARGAS 89202000" },
                ruas.Select(x => $"{x["CodigoMunicipio"]}/{x["CodigoBairro"]}/{x["CodigoRua"]} {x["TipoRua"]} {x["NomeRua"]} {x["CepRua"]}"));
            // An empty selector makes Meus only count, and items whose id is missing or not a
            // number are dropped by TryParse.
            Assert.Equal(3, Meus(_ambiente.Resposta("Bairros", "BuscarBairros", null), "Id", x => "").Count());
            // The sort query parameter reverses the name order.
            Assert.Equal(new[] { "PIRABEIRABA", "ITINGA", "CENTRO" }, Meus(_ambiente.Resposta("Bairros", "BuscarBairros", new { queryParams = new { sort = "Nome desc" } }), "Id", x => x["Nome"].ToString()));
        }

        [Fact]
        public void Nacionalidades()
        {
            var todas = _ambiente.Resposta("Nacionalidade", "BuscarNacionalidades", new { dto = new { } });

            Assert.Equal(new[] { "BRASILEIRA", "ARGENTINA", "PORTUGUESA" }, Meus(todas, "Id", x => x["Descricao"].ToString()));
            // The code is sent as a string, and Single fails if the filter returns more than one
            // row.
            Assert.Equal("1002:ARGENTINA", _ambiente.Resposta("Nacionalidade", "BuscarNacionalidades", new { dto = new { CodigoNacionalidade = "1002" } }).Select(x => $"{x["Id"]}:{x["Descricao"]}").Single());
        }

        [Fact]
        public void DiasDeVencimento()
        {
            // DiaVencimento 0 asks for every day.
            var dias = _ambiente.Resposta("DiasVenc", "BuscarDiasVencimento", new { dto = new { DiaVencimento = 0 } }).Select(x => (int)x["DiaVencimento"]).ToList();
            var vencimentos = _ambiente.Resposta("PerfilUsuario", "RecuperarVencimentos", new { codigoGrupoFat = 1001 }).Select(x => (int)x["DiaVencimento"]);

            // xUnit's Subset checks that the returned days all lie in 5, 10, 15 and 20, not that
            // all four are present.
            Assert.Subset(dias.ToHashSet(), new HashSet<int> { 5, 10, 15, 20 });
            Assert.DoesNotContain(28, dias);
            // With per-group control off, the group's due days equal the full list, in the same
            // order.
            Assert.Equal(dias, vencimentos);

            // With the due days controlled by billing group, the active days of the group.
            void ControlePorGrupo(string valor) => new HttpClient().PostAsync(_ambiente.UrlStandIn + "/E2Comercial/ParamComOutros/Salvar", new StringContent($"{{\"Id\":1,\"ControleVctoGrupoFat\":\"{valor}\"}}", Encoding.UTF8, "application/json")).Wait();
            // Posts the parameter to the environment's base URL with a new HttpClient and blocks
            // until the post is done, without checking the response status. Setting it back to N
            // in finally keeps the other tests on that value even when the assertion fails,
            // whatever the value was before.
            ControlePorGrupo("S");
            try
            {
                // With control on, group 1001 keeps only days 10 and 20.
                Assert.Equal(new[] { 10, 20 }, _ambiente.Resposta("PerfilUsuario", "RecuperarVencimentos", new { codigoGrupoFat = 1001 }).Select(x => (int)x["DiaVencimento"]));
            }
            finally
            {
                ControlePorGrupo("N");
            }
        }

        [Fact]
        public void TiposDeServicoEServicosCobraveis()
        {
            var tipos = _ambiente.Resposta("TipoServico", "BuscarTodosTipoServico", null);
            var itens = _ambiente.Resposta("Itens", "BuscarServicosCobraveis", null);

            Assert.Equal(new[] { "1001:LIGACAO NOVA", "1002:RELIGACAO" }, Meus(tipos, "CodigoServico", x => $"{x["CodigoServico"]}:{x["Nome"]}"));
            // The "0.##" format uses the current culture, so Replace turns 37,5 under a comma
            // culture into 37.5 and keeps the expected text the same everywhere.
            Assert.Equal(new[] { "RELIGACAO NORMAL 25 37.5 50 100", "AFERICAO DE MEDIDOR 35.5 35.5 35.5 35.5" },
                Meus(itens, "CodigoItem", x => $"{x["NomeItem"]} {(decimal)x["TarifaMonofasico"]:0.##} {(decimal)x["TarifaBifasico"]:0.##} {(decimal)x["TarifaTrifasico"]:0.##} {(decimal)x["TarifaAltaTensao"]:0.##}".Replace(',', '.')));
        }

        [Fact]
        public void EquipamentosPorGrupo()
        {
            var banheiro = _ambiente.Resposta("Equipamentos", "BuscarEquipamentos", new { codigoEquipamento = (int?)null, codigoGrupoEquipamento = 1001 });

            // The two items of group 1001 are compared whole, not through Meus.
            Assert.Equal(new[] { "1001 CHUVEIRO ELETRICO 5500 W, BANHEIRO", "1002 SECADOR DE CABELO 1200 W, BANHEIRO" },
                banheiro.Select(x => $"{x["CodigoEquipamento"]} {x["NomeEquipamento"]} {x["PotenciaWatts"]} W, {x["NomeGrupoEquipamento"]}"));
            // With both filters null, three items fall in the id range.
            Assert.Equal(3, Meus(_ambiente.Resposta("Equipamentos", "BuscarEquipamentos", new { codigoEquipamento = (int?)null, codigoGrupoEquipamento = (int?)null }), "CodigoEquipamento", x => "").Count());
            // Item 1003 under group 1001 gives an empty list, so both filters apply together.
            Assert.Empty(_ambiente.Resposta("Equipamentos", "BuscarEquipamentos", new { codigoEquipamento = 1003, codigoGrupoEquipamento = 1001 }));
        }
    }
}
