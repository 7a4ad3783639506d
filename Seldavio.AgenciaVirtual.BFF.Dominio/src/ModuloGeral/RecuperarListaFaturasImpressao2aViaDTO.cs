using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Filters for printing duplicate bills over the month range from MesInicio to MesFim.
    /// </summary>
    public class RecuperarListaFaturasImpressao2aViaDTO
    {
        /// <summary>
        /// Identificador da solicitação
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Mês de Início da busca
        /// </summary>
        public DateTime MesInicio { get; set; }

        /// <summary>
        /// Mês de Fim da busca
        /// </summary>
        public DateTime MesFim { get; set; }

        /// <summary>
        /// Código da Unidade Consumidora
        /// </summary>
        public long CodigoUc { get; set; }

        /// <summary>
        /// Grupo da Unidade Consumidora
        /// </summary>
        public char Grupo { get; set; }

        /// <summary>
        /// Filtro do tipo de coleta para impressão de fatura("Todos os tipos de coleta", "Consumidores de Débito Configurado", "Consumidores não Débito Configurado")
        /// </summary>
        public EnumTipoFaturaFiltroImprimirFatura2a TipoFaturaFiltroImprimirFatura2a { get; set; }

        /// <summary>
        /// "Imprimir código de barra para faturas de Débito em Conta (1:Sim, 0:Não)"
        /// </summary>
        public char ImprimirCodigoBarraParaDebitoConta { get; set; }

        /// <summary>
        /// Imprimir somente o consumidor atual da UC (1:Sim, 0:Não)
        /// </summary>
        public char ImprimirSomenteConsumidorAtual { get; set; }

        /// <summary>
        /// Imprimir código de barra de fatura Paga (1:Sim, 0:Não),
        /// </summary>
        public char ImprimirCodigoBarraFaturaPaga { get; set; }

        /// <summary>
        /// Imprimir somente faturas em Aberto (1:Sim,0:Não)
        /// </summary>
        public char ImprimirSomenteFaturasEmAberto { get; set; }

        /// <summary>
        /// Tipo Calculo Convencional
        /// </summary>
        public Dominio.Infra.EnumeradoresHelper.EnumTipoCalculo TipoCalculo { get; set; }
    }
}
