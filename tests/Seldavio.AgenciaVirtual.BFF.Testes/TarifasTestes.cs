using System;
using System.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// J17: tariffs and flags of a unit, one unit of consumer 2001 per path of BuscarTarifasBandeiras.
    /// </summary>
    [Collection(nameof(Ambiente))]
    public class TarifasTestes
    {
        private readonly Ambiente _ambiente;

        public TarifasTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public void TarifasEBandeirasSeguemOCaminhoDaUc()
        {
            var token = _ambiente.Entrar("h2.bruno@exemplo.com").Token;
            // The flag in force is the one of the latest billing closing.
            var bandeira = (int)_ambiente.Tabela("FechamentoFaturamento").OrderByDescending(x => (DateTime)x["Id"]).First()["Bandeira"];
            var casos = new (long Uc, int TipoPreco, string Campo, decimal Verde, decimal Vermelha)[]
            {
                (2001, 10, "TarifaAplicadaFx1", 0.09104m, 0.09604m),   // low income: tariff B1 read as B1r
                (2002, 1, "TarifaAplicada", 0.74850m, 0.78985m),       // conventional, table in force 2001 (not 2000)
                (2003, 9, "TarifaAplicadaPonta", 1.35210m, 1.39345m),  // time-of-use (white)
                (2004, 2, "Demanda", 28.41m, 28.41m),                  // group A conventional
                (2005, 3, "TarifaAplicadaPonta", 1.52340m, 1.56475m),  // green, then irrigation
                (2006, 4, "TarifaAplicadaPonta", 0.56230m, 0.60365m),  // blue
                (2007, 5, "InterruptivelEspecial", 0.35100m, 0.39235m),
                (2008, 7, "ValorTusdForaPonta", 0.09760m, 0.13895m),   // free consumption
                (2009, 8, "TarifaAplicadaPonta", 0.88120m, 0.92255m),     // free TUSD
            };

            foreach (var caso in casos)
            {
                var tarifas = _ambiente.Resposta("TarifasConvencional", "BuscarTarifasBandeiras", new { codigoUc = caso.Uc }, token);

                Assert.Equal(caso.TipoPreco, (int)tarifas["TipoPreco"]);
                Assert.Equal(caso.Verde, (decimal)tarifas["RetTarifasBandeiraVerde"][caso.Campo]);
                Assert.Equal(caso.Vermelha, (decimal)tarifas["RetTarifasBandeiraVermelha"][caso.Campo]);
                Assert.Equal(caso.Uc == 2005, (bool)tarifas["PossuiDescIrrigante"]);
                Assert.Equal(new[] { 1, 2, 3 }.Select(x => x == bandeira), new[] { "Verde", "Amarela", "Vermelha" }.Select(x => (bool)tarifas["RetTarifasBandeira" + x]["VigenciaNaCompetencia"]));
                if (caso.Uc == 2005)
                    Assert.Equal((0.12040m, 0.03900m, 80m), ((decimal)tarifas["RetTarifasBandeiraVerde"]["ValorTe"], (decimal)tarifas["RetTarifasBandeiraVerde"]["ValorTusd"], (decimal)tarifas["RetTarifasBandeiraVerde"]["PercDescIrrigacaoAt"]));
            }
        }
    }
}
