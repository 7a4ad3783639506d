/*
 * Carries the data submitted to save a CrmTrocaTitularidade request: unit code, new holder
 * details, ten meter readings, a second address set, extra emails, equipment and two attachment
 * lists. Unlike CrmTrocaTitularidade, its Sexo, EstadoCivil, EntregaFatura, SemAcessoMedidor and
 * FormaEntrega are plain strings with no checks. An invalid code is therefore held here and throws
 * only once it is assigned to the matching guarded property there.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SalvarCrmTrocaTitularidade
    {
        public long CodigoUc { get; set; }
        public string Celular { get; set; }
        public string Email { get; set; }
        public string Sexo { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; }
        public string NumeroProdutor { get; set; }
        public DateTime Validade { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public string EntregaFatura { get; set; }
        /// <summary>
        /// Named InscricaoNovoMorador here but InscricaoNovoConsumidor in CrmTrocaTitularidade, so
        /// name-based copying does not carry it over.
        /// </summary>
        public string InscricaoNovoMorador { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Nome { get; set; }
        public string Nacionalidade { get; set; }
        public string EstadoCivil { get; set; }
        public decimal LeituraKwh { get; set; }
        public decimal LeituraKwhNaPonta { get; set; }
        public decimal LeituraKwhIntermediario { get; set; }
        public decimal LeituraKwhForaPonta { get; set; }
        public decimal LeituraKwhReservado { get; set; }
        public decimal LeituraGeracao { get; set; }
        public decimal LeituraGeracaoNaPonta { get; set; }
        public decimal LeituraGeracaoIntermediario { get; set; }
        public decimal LeituraGeracaoForaPonta { get; set; }
        public decimal LeituraGeracaoReservado { get; set; }
        /// <summary>
        /// Validade and DataNascimento are non-nullable, so an omitted date arrives as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataNascimento { get; set; }
        /// <summary>
        /// CpfBeneficiario and NomeBeneficiario have no property of the same name in
        /// CrmTrocaTitularidade.
        /// </summary>
        public string CpfBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public string SemAcessoMedidor { get; set; }
        public string UfEntrega { get; set; }
        public string CidadeEntrega { get; set; }
        public string BairroEntrega { get; set; }
        public string EnderecoEntrega { get; set; }
        public string CepEntrega { get; set; }
        public string ComplementoEntrega { get; set; }
        public string FormaEntrega { get; set; }
        public int DiaVencimento { get; set; }
        public List<CrmTrocaTitularidadeEmailAd> EmailsAdicionais { get; set; }
        public List<CrmTrocaTitularidadeEquipto> Equipamentos { get; set; }
        /// <summary>
        /// Two lists of the same attachment type. Nothing here initialises them, so either may be
        /// null.
        /// </summary>
        public List<CrmTrocaTitularidadeAnexosDTO> AnexosComprovantesCarga { get; set; }
        public List<CrmTrocaTitularidadeAnexosDTO> CrmTrocaTitularidadeAnexosDTO { get; set; }
    }
}
