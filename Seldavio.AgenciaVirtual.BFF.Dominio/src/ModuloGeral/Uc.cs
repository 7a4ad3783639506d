/*
 * UC entity made of many plain auto-properties, nested related entities and one validated string.
 * LeituraSazonal accepts only the C, V or A constants of EnumLeituraSazonal, declared below, and
 * throws on anything else. The enum-typed properties and every other string, such as Grupo, Ligado
 * or MicroGeracao, accept any value. No property is initialized, so strings, nested objects and
 * the UcDemanda list start null, and the numeric fields start at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Uc
    {
        /// <summary>
        /// Null until the first accepted assignment, so reading LeituraSazonal on a new Uc returns
        /// null.
        /// </summary>
        private string _leituraSazonal;

        /// <summary>
        /// Id is a long, matching the long CodigoUc used by the request types.
        /// </summary>
        public long Id { get; set; }
        public string CodigoTarifa { get; set; }
        /// <summary>
        /// Not validated here, unlike the Grupo setter of DadosRecuperarNovoUcTrMicrogerecaoDTO,
        /// which checks EnumGrupo.
        /// </summary>
        public string Grupo { get; set; }
        public EnumModalidadeTarifa Modalidade { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubclasse { get; set; }

        public string LeituraSazonal
        {
            get { return _leituraSazonal; }
            set
            {
                // For example, assigning EnumLeituraSazonal.Verde stores V. A lowercase v or an
                // empty string throws because the check compares exact values, and the old value
                // stays.
                if (!typeof(EnumLeituraSazonal).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _leituraSazonal = value;
            }
        }

        public EnumContratoEnergiaEspecial ContratoEnergiaEspecial { get; set; }
        public EnumTipoUcLivre TipoUcLivre { get; set; }
        public int NumeroEndereco { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public int CodigoDiaVencto { get; set; }
        public string Fase { get; set; }
        public int Disjuntor { get; set; }
        public long NrMedidorKwh { get; set; }
        public string CodigoMarcaMedidorKwh { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public string EndFatura { get; set; }
        public string Complemento { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public string MicroGeracao { get; set; }
        public int CodigoConsumidor { get; set; }
        public string MedidoEmBaixa { get; set; }
        public string Ligado { get; set; }
        public decimal LeituraAtualKw { get; set; }
        public int CodigoMotivoDeslig { get; set; }
        public int CodigoCalendario { get; set; }
        public string TipoMedQh { get; set; }
        public UcLivre UcLivre { get; set; }
        public Ruas Ruas { get; set; }
        public TensaoFornecCom TensaoFornecCom { get; set; }
        public UcEntrega UcEntrega { get; set; }
        public Regiao Regiao { get; set; }
        public Bairros Bairros { get; set; }
        public Consumidor Consumidor { get; set; }
        public Tarifas Tarifas { get; set; }
        /// <summary>
        /// Starts null, so code that loops over it must create the list or check it first.
        /// </summary>
        public List<UcDemanda> UcDemanda { get; set; }
        public string TemAutoLeitura { get; set; }
        public long Nis { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue when no validity date has been set.
        /// </summary>
        public DateTime NumeroProdutorRuralValidade { get; set; }
        public string NumeroProdutorRural { get; set; }
        public EnumTipoBeneficio TipoBeneficio { get; set; }
        public int CodigoGrupoFat { get; set; }
        public string DebitoConta { get; set; }
    }

    /// <summary>
    /// The LeituraSazonal check is built from this type, so adding or removing a constant here
    /// changes what the setter accepts.
    /// </summary>
    public class EnumLeituraSazonal : IEnumeradores
    {
        [Descricao("Convencional")]
        public const string Convencional = "C";
        [Descricao("Verde")]
        public const string Verde = "V";
        [Descricao("Azul")]
        public const string Azul = "A";
    }
}
