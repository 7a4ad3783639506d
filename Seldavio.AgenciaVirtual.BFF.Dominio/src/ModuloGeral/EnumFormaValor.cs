/*
 * Eighteen members are numbered 1 to 18 without gaps, each with a Descricao label; 0 is unnamed,
 * so an unset value matches none of them. Members 4, 5 and 9 to 18 are Percentual variants whose
 * labels begin with "%". Members 6 to 8 have names built around an X.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumFormaValor
    {
        [Descricao("Informado")]
        Informado = 1,

        [Descricao("Fixo")]
        Fixo = 2,

        [Descricao("Fixo por fase e grupo")]
        FixoPorFaseEGrupo = 3,

        [Descricao("% sobre energia não paga")]
        PercentualSobreEnergiaNaoPaga = 4,

        [Descricao("% sobre energia")]
        PercentualSobreEnergia = 5,

        [Descricao("Valor x kVA instalado")]
        ValorXKvaInstalado = 6,

        [Descricao("Qtde kWh x Valor kWh")]
        QtdeKwhXValorKwh = 7,

        [Descricao("Qtde kWh x Valor item")]
        QtdeKwhXValorItem = 8,

        [Descricao("% sobre itens positivos")]
        PercentualSobreItensPositivos = 9,

        [Descricao("% sobre energia s/ ICMS")]
        PercentualSobreEnergiaSemIcms = 10,

        /// <summary>
        /// The member name contains a non-ASCII character (ê), so it must be typed exactly as
        /// declared.
        /// </summary>
        [Descricao("% sobre itens positivos menos convênios")]
        PercentualSobreItensPositivosMenosConvênios = 11,

        [Descricao("% sobre consumo kWh")]
        PercentualSobreConsumoKwh = 12,

        /// <summary>
        /// Pairs with 12, differing only by kW versus kWh in name and label.
        /// </summary>
        [Descricao("% sobre consumo kW")]
        PercentualSobreConsumoKw = 13,

        [Descricao("% sobre consumo kWh s/ ICMS PIS COFINS")]
        PercentualSobreConsumoKwhSemIcmsPisCofins = 14,

        [Descricao("% sobre consumo kWh + UFER + tributações")]
        PercentualSobreConsumoKwhUferTributacoes = 15,

        [Descricao("% sobre kWh s/ tributos e s/ bandeiras")]
        PercentualSobrekWhSemTributosSemBandeiras = 16,

        [Descricao("% sobre consumo kWh + multa/juros/correção")]
        PercentualSobreConsumokWhMaisMultaJurosCorrecao = 17,

        /// <summary>
        /// Pairs with 17, differing only by kW versus kWh in name and label.
        /// </summary>
        [Descricao("% sobre consumo kW + multa/juros/correção")]
        PercentualSobreConsumokWMaisMultaJurosCorrecao = 18
    }
}
