using Seldavio.NetCore.Domain.Base.Entidades;
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Core bill record; dates are non-nullable, so missing values arrive as DateTime's default.
    /// </summary>
    public class Fatura
    {
        /// <summary>
        /// Código da Fatura
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Valor Total da Fatura
        /// </summary>
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Data de Vencimento
        /// </summary>
        public DateTime Vcto { get; set; }

        /// <summary>
        /// Motivo de Baixa da Fatura
        /// </summary>
        public EnumMotivoBaixa MotivoBaixa { get; set; }
        
        /// <summary>
        ///  Ano Mês
        /// </summary>
        public DateTime AnoMes { get; set; }

        /// <summary>
        /// Data do Pagamento
        /// </summary>
        public DateTime Pagto { get; set; }

        /// <summary>
        /// Ano Mês
        /// </summary>
        public DateTime AnoMesOriginal { get; set; }

        /// <summary>
        /// Código da Unidade Consumidora
        /// </summary>
        public long CodigoUc { get; set; }

        /// <summary>
        /// Código do Consumidor
        /// </summary>
        public int CodigoConsumidor { get; set; }

        /// <summary>
        /// Data da Próxima Leitura
        /// </summary>
        public DateTime DataLProxima { get; set; }

        /// <summary>
        /// Tipo de Calculo da Fatura
        /// </summary>
        public Dominio.Infra.EnumeradoresHelper.EnumTipoCalculo TipoCalculo { get; set; }
    }
}
