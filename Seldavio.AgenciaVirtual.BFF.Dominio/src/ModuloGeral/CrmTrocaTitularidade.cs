/*
 * Holds one request record keyed by CodigoUc, with current and new consumer data, meter readings,
 * a second address set, and child lists of extra emails and equipment. Five string properties
 * (Sexo, EstadoCivil, EntregaFatura, SemAcessoMedidor, FormaEntrega) are guarded. Each setter
 * checks the value against the list that RetornaListaValoresConstantes returns for an enumerator
 * class, and throws an Exception naming the value when it is absent. The enumerator classes at the
 * bottom supply those codes, each tagged with a Descricao label. CrmTrocaTitularidadeAnexosDTO
 * carries attachment bytes and is not referenced by the main class.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class CrmTrocaTitularidade : Identificador
    {
        public string Nacionalidade { get; set; }
        public Guid CodigoUsuario { get; set; }
        public long CodigoUc { get; set; }
        public string Celular { get; set; }
        public string CodigoTarifa { get; set; }
        public string Email { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; }
        public string NumeroProdutor { get; set; }
        public DateTime Validade { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public DateTime DataHora { get; set; }
        /// <summary>
        /// Nullable, so it can stay null, while the other integer codes default to 0.
        /// </summary>
        public int? CodigoConsumidorNovo { get; set; }
        public int CodigoAtendimento { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public string InscricaoNovoConsumidor { get; set; }
        public string Inscricao { get; set; }
        public string UsuarioAnalise { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Nome { get; set; }
        public string NomeConsumidorNovo { get; set; }
        /// <summary>
        /// There are ten decimal readings, split into consumption (LeituraKwh...) and generation
        /// (LeituraGeracao...). Each has a total plus NaPonta, Intermediario, ForaPonta and
        /// Reservado parts, and all default to 0 when not supplied.
        /// </summary>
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
        public string UfEntrega { get; set; }
        public string CidadeEntrega { get; set; }
        public string BairroEntrega { get; set; }
        public string EnderecoEntrega { get; set; }
        public string CepEntrega { get; set; }
        public string ComplementoEntrega { get; set; }
        public int DiaVencimento { get; set; }
        /// <summary>
        /// Backing storage for Sexo, declared as a private auto-property rather than a field. It
        /// behaves the same and is used only through Sexo.
        /// </summary>
        private string _sexo { get; set; }
        public string Sexo
        {
            get { return _sexo; }
            set
            {
                // Comparison is by string equality against the codes, so "M" passes while "m" or
                // the label "Masculino" throws.
                if (!typeof(EnumSexo).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _sexo = value;
                }
            }
        }
        private string _estadoCivil { get; set; }
        public string EstadoCivil
        {
            get { return _estadoCivil; }
            set
            {
                // EnumEstadoCivil includes EmBranco, a single space, so " " is an accepted value
                // alongside the letter codes.
                if (!typeof(EnumEstadoCivil).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _estadoCivil = value;
                }
            }
        }
        private string _entregaFatura;
        public string EntregaFatura
        {
            get
            {
                return _entregaFatura;
            }
            set
            {
                if (!typeof(EnumEntregaFatura).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _entregaFatura = value;
                }
            }
        }
        private string _semAcessoMedidor;
        public string SemAcessoMedidor
        {
            get
            {
                return _semAcessoMedidor;
            }
            set
            {
                // As with the other guarded setters, the throw comes before the assignment, so a
                // rejected value leaves the earlier _semAcessoMedidor in place.
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _semAcessoMedidor = value;
                }
            }
        }
        private string _formaEntrega;
        public string FormaEntrega
        {
            get
            {
                return _formaEntrega;
            }
            set
            {
                if (!typeof(EnumEndFatura).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _formaEntrega = value;
                }
            }
        }
        /// <summary>
        /// The class never creates these lists, so both are null until assigned, and iterating them
        /// on a fresh instance throws NullReferenceException.
        /// </summary>
        public List<CrmTrocaTitularidadeEmailAd> EmailsAdicionais { get; set; }
        public List<CrmTrocaTitularidadeEquipto> Equipamentos { get; set; }
    }
    /// <summary>
    /// One additional email address with its CodigoSequencial number.
    /// </summary>
    public class CrmTrocaTitularidadeEmailAd : Identificador
    {
        public int CodigoSequencial { get; set; }
        public string Email { get; set; }
    }
    /// <summary>
    /// One equipment line with a unit count and a decimal Watts value.
    /// RetEquipamentosDTO.PotenciaWatts is an int, so copying a catalogue value into Watts widens
    /// it without loss.
    /// </summary>
    public class CrmTrocaTitularidadeEquipto : Identificador
    {
        public int CodigoEquipamento { get; set; }
        public int Quantidade { get; set; }
        public decimal Watts { get; set; }
    }
    /// <summary>
    /// One uploaded file: a Titulo label, the NomeArquivo, and the raw content in Foto as a byte
    /// array. It is the element type of both attachment lists in SalvarCrmTrocaTitularidade.
    /// </summary>
    public class CrmTrocaTitularidadeAnexosDTO
    {
        public string Titulo { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Foto { get; set; }
    }
    /// <summary>
    /// Each const is a stored code and its Descricao attribute is the display label. The guarded
    /// setters above validate against these constants.
    /// </summary>
    public class EnumEstadoCivil : IEnumeradores
    {
        [Descricao(" ")]
        public const string EmBranco = " ";

        [Descricao("Casado")]
        public const string Casado = "C";

        [Descricao("Solteiro")]
        public const string Solteiro = "S";

        [Descricao("Viúvo")]
        public const string Viuvo = "V";

        [Descricao("Divorciado")]
        public const string Divorciado = "D";

        [Descricao("Concubinato")]
        public const string Concubinato = "O";
    }
    public class EnumEntregaFatura : IEnumeradores
    {
        [Descricao("Todos")]
        public const string Todos = "X";

        [Descricao("Pelo correio")]
        public const string PeloCorreio = "S";

        [Descricao("Pela empresa")]
        public const string PelaEmpresa = "N";
    }

    public class EnumSexo : IEnumeradores
    {
        [Descricao("Masculino")]
        public const string Masculino = "M";

        [Descricao("Feminino")]
        public const string Feminino = "F";
    }
    public class EnumEndFatura : IEnumeradores
    {
        [Descricao("Pelo correio")]
        public const string PeloCorreio = "S";

        [Descricao("Pela empresa")]
        public const string PelaEmpresa = "N";
    }
}
