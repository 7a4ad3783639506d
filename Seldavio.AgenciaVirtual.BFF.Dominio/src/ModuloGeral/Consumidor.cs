/*
 * Describes a consumer record as flat settable properties: identity and documents, phones and
 * email, agency and agent links, and an address kept both as numeric codes and as the Regiao,
 * Bairros and Ruas objects. Nothing here validates values or keeps the codes and the linked
 * objects in step.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Consumidor
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NumeroProdutorRural { get; set; }
        public int CodigoAssociadoVinc { get; set; }
        public string Nacionalidade { get; set; }
        public string Sexo { get; set; }
        public string EstadoCivil { get; set; }
        public string Profissao { get; set; }
        public string Associado { get; set; }
        public string EnderecoCorresp { get; set; }
        public int CodigoCnae { get; set; }
        public string UfNascimento { get; set; }
        /// <summary>
        /// Non-nullable, so a record built without a birth date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime DataNascimento { get; set; }
        public string FoneCelular { get; set; }
        public string Fone2 { get; set; }
        public string Fone1 { get; set; }
        public string InscEstadual { get; set; }
        public string Inscricao { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string ContaDebito { get; set; }
        /// <summary>
        /// Agency and agent codes are nullable ints, so their absence is null, while the other
        /// integer codes default to 0.
        /// </summary>
        public int? CodigoAgencia { get; set; }
        public int? CodigoAgente { get; set; }
        public string Lote { get; set; }
        public string Quadra { get; set; }
        public string Email { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public int NumeroEndereco { get; set; }
        public int CodigoRua { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRegiao { get; set; }
        public string Ativo { get; set; }
        public Regiao Regiao { get; set; }
        public Bairros Bairros { get; set; }
        public Ruas Ruas { get; set; }
    }
}
