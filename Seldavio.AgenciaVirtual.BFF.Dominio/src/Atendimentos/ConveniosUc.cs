/*
 * Links a consumer unit to a convenio through CodigoUc and CodigoConvenio and keeps the matching
 * Uc and Convenios objects alongside them. It also records adhesion, authorization, installment,
 * billing and cancellation details.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ConveniosUc
    {
        public int Id { get; set; }
        public string StatusEfi { get; set; }
        public int CodigoRemessaEfi { get; set; }
        public string JaFaturada { get; set; }
        public int TotalParcelas { get; set; }
        public int Parcela { get; set; }
        public string FolhaAdesaoImpressa { get; set; }
        public string Referencia { get; set; }
        public string MotivoCancelamento { get; set; }
        /// <summary>
        /// Non-nullable, so a record that was never cancelled still holds a date, DateTime.MinValue
        /// unless one is set.
        /// </summary>
        public DateTime DataCancelamento { get; set; }
        public string Contrato { get; set; }
        public DateTime DataAutorizacao { get; set; }
        public string Usuario { get; set; }
        public string NomeAutorizador { get; set; }
        public EnumAutorizacaoConvenios Autorizacao { get; set; }
        public decimal ValorAutorizado { get; set; }
        public DateTime Fim { get; set; }
        public DateTime Inicio { get; set; }
        public string Ativo { get; set; }
        public DateTime DataAdesao { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConvenio { get; set; }
        /// <summary>
        /// Nothing here keeps Uc and Convenios in step with CodigoUc and CodigoConvenio; each pair
        /// is assigned separately.
        /// </summary>
        public Dominio.ModuloGeral.Uc Uc { get; set; }
        public Convenios Convenios { get; set; }
    }
}
