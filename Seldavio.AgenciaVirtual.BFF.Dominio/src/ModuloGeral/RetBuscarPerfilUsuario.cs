/*
 * Defines the shapes returned when a user profile is read. The first is the consumer's identity
 * with a list of carousel entries, each carrying a CodigoUc. The second is a separate detail
 * record for a single unit, covering class, meter, address, a second address set and producer
 * data.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetBuscarPerfilUsuarioDTO
    {
        public int CodigoConsumidor { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        /// <summary>
        /// The class does not initialise this list, so it is null until assigned.
        /// </summary>
        public List<RetPerfilUsuarioUcCarrosselDTO> RetPerfilUsuarioUcCarrosselDto { get; set; }
    }
    public class RetPerfilUsuarioUcCarrosselDTO
    {
        public long CodigoUc { get; set; }
        public int Icone { get; set; }
        public string Apelido { get; set; }
        public string Endereco { get; set; }
        public string MicroGeracao { get; set; }
        public string AutoLeitura { get; set; }
        public int CodigoGrupoFat { get; set; }
        /// <summary>
        /// Titularidade and Ligado are bools here, whereas VAtendimentoUc.Ligado is a string, so
        /// the types do not match by name alone.
        /// </summary>
        public bool Titularidade { get; set; }
        public bool Ligado { get; set; }
        public int CodigoMotivoDeslig { get; set; }
    }
    public class RetBuscarPerfilUsuarioUcDTO
    {
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoDiaVencto { get; set; }
        public string Grupo { get; set; }
        public string TensaoFornec { get; set; }
        public string Fase { get; set; }
        public int Disjuntor { get; set; }
        public long NrMedidorKwh { get; set; }
        public string CodigoMarcaMedidorKwh { get; set; }
        public int Icone { get; set; }
        public string Apelido { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Cep { get; set; }
        public int CodigoBairro { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        /// <summary>
        /// Fields ending in Ent form a second address set, kept apart from Cep, Endereco and
        /// Complemento above.
        /// </summary>
        public string NomeMunicipioEnt { get; set; }
        public string CepEnt { get; set; }
        public string NomeBairroEnt { get; set; }
        public string UfEnt { get; set; }
        public string ComplementoEnt { get; set; }
        public string EnderecoEnt { get; set; }
        public string ReceberFaturaPorEmail { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a missing validity reads as DateTime.MinValue. Nis and
        /// NrMedidorKwh are longs and default to 0.
        /// </summary>
        public DateTime NumeroProdutorRuralValidade { get; set; }
        public long Nis { get; set; }
        public string NomeBeneficiario { get; set; }
        public string NumeroProdutorRural { get; set; }
    }
}
