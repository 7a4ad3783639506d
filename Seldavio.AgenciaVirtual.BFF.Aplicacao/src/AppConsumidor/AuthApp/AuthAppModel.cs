/*
 * UcModel is a flat, settable property bag for a unit: address, contact, reading, billing and
 * registration fields. It also holds references to the related Consumidor, Ruas, Regiao, Bairros
 * and MotivoDesligamento objects. It has no logic, so nothing checks that a code field matches the
 * object it sits beside. MotivoDesligamento adds one value on top of the Identificador base.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.AuthApp
{
    public class UcModel
    {
        public long CodigoUc { get; set; }
        public long Id { get; set; }
        public string Endereco { get; set; }
        public string Nome { get; set; }
        public string NomeDestinatario { get; set; }
        public string FoneCelular { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRegiao { get; set; }
        public decimal LeituraAtualKwh { get; set; }
        public decimal LeituraAtualQh { get; set; }
        public int CodigoDiaVencto { get; set; }
        public string DebitoConta { get; set; }
        public DateTime ProximaLeitura { get; set; }
        public DateTime DataCadastro { get; set; }
        public string Uf { get; set; }
        public Consumidor Consumidor { get; set; }
        /// <summary>
        /// Holds the consumer code as an int next to the Consumidor reference; nothing in this
        /// class keeps the two consistent.
        /// </summary>
        public int codigoConsumidor { get; set; }
        public int NumeroEndereco { get; set; }
        public Ruas Ruas { get; set; }
        public Regiao Regiao { get; set; }
        public Bairros Bairros { get; set; }
        public string Ligado { get; set; }
        public MotivoDesligamento MotivoDesligamento { get; set; }
    }
    public class MotivoDesligamento : Identificador
    {
        /// <summary>
        /// This is a public field, not an auto-property, so reflection that reads only properties
        /// will not see it.
        /// </summary>
        public string DesligamentoProgramado;
    }
}
