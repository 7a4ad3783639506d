/*
 * Exercises billing simulation, consumption history and the reading calendar for one consumer's
 * units. Prefill replies are checked for tariff fields and for the four contracted-demand values,
 * which Limites extracts in a fixed order. SimularFaturamento is then called, and the row left in
 * SimulacaoFaturamentoTmp is read back to show how the request was rewritten before storage.
 * Unknown units must yield fixed error texts. History and calendar are read without a token.
 */
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J37: billing simulation; J38: consumption history and reading calendar; units of consumer 2001.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class SimulacaoTestes
    {
        private readonly Ambiente _ambiente;

        public SimulacaoTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        /// <summary>
        /// Only the token is kept; the protocol returned by Entrar is discarded.
        /// </summary>
        private string Entrar() => _ambiente.Entrar("h2.bruno@exemplo.com").Token;

        /// <summary>
        /// The order is peak quantity, peak limit, off-peak quantity, off-peak limit.
        /// </summary>
        private static int[] Limites(JToken dados) => new[] { "QtdeContratadaNp", "LimiteContratadaNp", "QtdeContratadaFp", "LimiteContratadaFp" }.Select(x => (int)dados[x]).ToArray();


        [Fact]
        public void SimulaFaturamentoComDadosEDemandaContratadaDaUc()
        {
            var token = Entrar();
            var dados = _ambiente.Resposta("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2006 }, token);

            Assert.Equal(("A", "A4", "A", "N", "B1r"), ((string)dados["Grupo"], (string)dados["CodigoTarifa"], (string)dados["LeituraSazonal"], (string)dados["PerdaTrans"], (string)dados["CodigoTarifaBxRenda"]));
            // Each limit is 5 % above its quantity: 140 × 1.05 = 147 and 180 × 1.05 = 189.
            Assert.Equal(new[] { 140, 147, 180, 189 }, Limites(dados));   // latest of two contracted demands

            // Only quantities are sent, with Modalidade 3; the stored row still gets both limits.
            var dto = new { CodigoUc = 2006, Grupo = "A", CodigoClasse = 3, CodigoSubclasse = 1, CodigoTarifa = "A4", EnergiaIrrigacao = 1, LeituraSazonal = "A", Modalidade = 3, PerdaTrans = "N", Fase = "T", QtdeContratadaNp = 140, QtdeContratadaFp = 180, ConsumoSazKwhNp = 3200, ConsumoSazKwhFp = 21000, ConsumoSazKwNp = 132, ConsumoSazKwFp = 171 };
            var itens = _ambiente.Resposta("SimulacaoFaturamento", "SimularFaturamento", new { dto }, token)["ItensSimulacaoFatDto"];

            // Three items are expected, in exactly this order.
            Assert.Equal(new[] { "CONSUMO TUSD", "CONSUMO TE", "ADICIONAL BANDEIRA AMARELA" }, itens.Select(x => (string)x["NomeItem"]));

            // Group A goes to the back office as conventional, each limit 5 % over its contracted demand.
            var grupoA = _ambiente.Linha("SimulacaoFaturamentoTmp", x => (int)x["CodigoUc"] == 2006);
            // Modalidade 3 from the request is stored as 1.
            Assert.Equal((147, 189, 1), ((int)grupoA["LimiteContratadaNp"], (int)grupoA["LimiteContratadaFp"], (int)grupoA["Modalidade"]));

            // The low-income tariff of group B: class 1, subclass 2, the TSEE benefit, the demands cleared.
            var baixaRenda = new { CodigoUc = 2002, Grupo = "B", CodigoClasse = 9, CodigoSubclasse = 9, CodigoTarifa = "B1r", EnergiaIrrigacao = 2, LeituraSazonal = "C", Modalidade = 3, PerdaTrans = "S", Fase = "M", ConsumoBtKwh = 180, ConsumoSazKwNp = 12, LimiteContratadaNp = 13, LimiteContratadaFp = 14 };
            // Class 9, subclass 9, irrigation 2, losses "S" and demand fields are all sent. This
            // makes the overrides visible: they come back as 1, 2, 1, "N" and zeros, while
            // ConsumoBtKwh 180 is kept.
            _ambiente.Resposta("SimulacaoFaturamento", "SimularFaturamento", new { dto = baixaRenda }, token);
            var grupoB = _ambiente.Linha("SimulacaoFaturamentoTmp", x => (int)x["CodigoUc"] == 2002);
            // TipoBeneficioTsee 4 is not in the request, so it is filled in by the host.
            Assert.Equal((1, 2, 4, 1, 1), ((int)grupoB["CodigoClasse"], (int)grupoB["CodigoSubclasse"], (int)grupoB["TipoBeneficioTsee"], (int)grupoB["EnergiaIrrigacao"], (int)grupoB["Modalidade"]));
            Assert.Equal((0, 0, 0, "N", 180), ((int)grupoB["ConsumoSazKwNp"], (int)grupoB["LimiteContratadaNp"], (int)grupoB["LimiteContratadaFp"], (string)grupoB["PerdaTrans"], (int)grupoB["ConsumoBtKwh"]));
        }

        [Fact]
        public void DemandaContratadaPorLeituraSazonalEUcDesconhecida()
        {
            var token = Entrar();

            // A conventional reading fills only the peak pair. 75 × 1.05 = 78.75 comes out as 79,
            // so fractional limits are rounded up here.
            Assert.Equal(new[] { 75, 79, 0, 0 }, Limites(_ambiente.Resposta("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2004 }, token)));  // conventional: peak only
            // A green unit with no history gets defaults only in the off-peak pair; 30 × 1.05 =
            // 31.5 comes out as 32.
            Assert.Equal(new[] { 0, 0, 30, 32 }, Limites(_ambiente.Resposta("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2005 }, token)));  // green, no history: defaults
            Assert.Equal(new[] { 0, 0, 0, 0 }, Limites(_ambiente.Resposta("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2002 }, token)));   // group B
            // With both periods and no history, both pairs take the same defaults.
            Assert.Equal(new[] { 30, 32, 30, 32 }, Limites(_ambiente.Resposta("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2007 }, token)));   // both periods, no history: defaults

            Assert.Equal("Erro ao ler dados da UC 2999.", _ambiente.Erro("SimulacaoFaturamento", "DadosSimularFaturamento", new { codigoUc = 2999 }, token));
            // StartsWith is used because the message continues with the text of the underlying
            // failure.
            Assert.StartsWith("Erro ao salvar atendimento da simulação de faturamento: ", _ambiente.Erro("SimulacaoFaturamento", "SimularFaturamento", new { dto = new { CodigoUc = 2999, Grupo = "B", CodigoTarifa = "B1" } }, token));
        }

        [Fact]
        public void HistoricoDeConsumoPorAnoECalendarioDeLeitura()
        {
            // No token is sent. qtdAnos 2 returns the years newest first.
            var historico = _ambiente.Resposta("HistoricoDeConsumo", "RecuperarHistoricoDeConsumo", new { qtdAnos = 2, codigoUc = 2002, codigoConsumidor = 2001 });

            Assert.Equal(new[] { "2025", "2024" }, historico.Select(x => (string)x["Ano"]));
            var meses = historico[0]["HistoricoConsumoMes"];
            // The cast is int?, so a month without a reading would come back null rather than
            // throw.
            Assert.Equal(new int?[] { 312, 298 }, meses.Select(x => (int?)x["KwhReal"]));
            // The month name is compared in lower case using the current culture, so this check
            // depends on the same culture on both sides.
            Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(3).ToLower(), (string)meses[0]["Nome"]);
            // The older year's first month carries the meter reading LeituraLida.
            Assert.Equal(9842m, (decimal)historico[1]["HistoricoConsumoMes"][0]["LeituraLida"]);
            // Asking for more years than the data cover yields an error instead of a shorter list.
            Assert.Equal("Não contém dados da UC para o período informado.", _ambiente.Erro("HistoricoDeConsumo", "RecuperarHistoricoDeConsumo", new { qtdAnos = 5, codigoUc = 2002, codigoConsumidor = 2001 }));

            var calendario = _ambiente.Resposta("CalendarioLeitura", "RecuperarCalendarioLeitura", new { codigoUc = 2002 });
            // CompetenciaStr is formatted month/year, and ApresentacaoStr below is formatted
            // day/month/year.
            Assert.Equal(new[] { "07/2025", "08/2025", "09/2025" }, calendario.Select(x => (string)x["CompetenciaStr"]));
            Assert.Equal("14/07/2025", (string)calendario[0]["ApresentacaoStr"]);
        }
    }
}
