/*
 * Holds a unit's Microgeracao settings, most of them as X and XAnt property pairs, with its linked
 * units in UcTrMicrogeracaoVinc and the unit itself in Uc. Only Processado, MicroGeracao,
 * TipoLeituraKwh and TipoLeituraKwhAnt guard their values: each setter checks its argument against
 * the list MetodosDeExtensao.RetornaListaValoresConstantes builds for a given type and throws when
 * the argument is absent. All other properties accept any value, and nothing copies X into XAnt or
 * compares the two, so keeping a pair consistent is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcTrMicrogeracao
    {
        /// <summary>
        /// Backing fields for the four validated string properties; they start null, so each getter
        /// returns null until a valid value is set.
        /// </summary>
        private string _processado;
        private string _tipoLeituraKwh;
        private string _tipoLeituraKwhAnt;
        private string _microGeracao;

        /// <summary>
        /// Starts UcTrMicrogeracaoVinc as an empty list so callers can add linked units without a
        /// null check; a later assignment may still replace it with null.
        /// </summary>
        public UcTrMicrogeracao()
        {
            UcTrMicrogeracaoVinc = new List<UcTrMicrogeracaoVinc>();
        }

        public DateTime DataHora { get; set; }
        public string Usuario { get; set; }
        public string Processado
        {
            get { return _processado; }
            set
            {
                // Rebuilds the allowed list from EnumSimNaoString on every assignment; if value is
                // not in it, a plain Exception is thrown and _processado keeps its previous value.
                // Object initializers go through this setter too, so one bad string aborts the
                // whole initialization. A null value renders as empty in the message, giving "Não
                // é possível utilizar ."
                if (!MetodosDeExtensao.RetornaListaValoresConstantes(typeof(EnumSimNaoString)).Contains(value))
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                else
                    _processado = value;
            }
        }

        public EnumClasseGeracao ClasseGeracaoAnt { get; set; }

        public EnumClasseGeracao ClasseGeracao { get; set; }

        public EnumGrupoTransicaoLei14300 GrupoTransicaoLei14300 { get; set; }

        public EnumGrupoTransicaoLei14300 GrupoTransicaoLei14300Ant { get; set; }
        /// <summary>
        /// Enum properties such as this one have no setter check; any value, including one not
        /// defined in the enum, is stored as given.
        /// </summary>
        public EnumFonteUtilizadaGD FonteUtilizadaGdAnt { get; set; }

        public EnumFonteUtilizadaGD FonteUtilizadaGd { get; set; }

        /// <summary>
        /// Readings for C1 to C4 each have an Anterior and an Atual value, and each of those an Ant
        /// counterpart; all are independent decimals, so an Atual below its Anterior is not
        /// rejected.
        /// </summary>
        public decimal LeituraAnteriorKwhC4 { get; set; }

        public decimal LeituraAnteriorKwhC4Ant { get; set; }

        public decimal LeituraAtualKwhC4Ant { get; set; }

        public string CentralGeradoraDespachavel { get; set; }

        public string CentralGeradoraDespachavelAnt { get; set; }

        public decimal LeituraAtualKwhC4 { get; set; }

        public DateTime DataValidadeSefazAnt { get; set; }
        public DateTime DataValidadeSefaz { get; set; }
        public decimal PotenciaInstalada { get; set; }
        public decimal PotenciaInstaladaAnt { get; set; }
        public EnumModalidadeMicroGeracao Modalidade { get; set; }
        public EnumModalidadeMicroGeracao ModalidadeAnt { get; set; }
        public EnumFormaCreditoMicrogeracao FormaCredito { get; set; }
        public EnumFormaCreditoMicrogeracao FormaCreditoAnt { get; set; }
        public decimal PercFatUcVinculada { get; set; }
        public decimal PercFatUcVinculadaAnt { get; set; }
        public decimal PercFatUcGeradora { get; set; }
        public decimal PercFatUcGeradoraAnt { get; set; }
        public EnumCreditoGeracaoMicroGer CreditoGeracao { get; set; }
        public EnumCreditoGeracaoMicroGer CreditoGeracaoAnt { get; set; }
        /// <summary>
        /// Digitos and Constante are stored without range checks, so zero or negative values pass.
        /// </summary>
        public int Digitos { get; set; }
        public int DigitosAnt { get; set; }
        public decimal Constante { get; set; }
        public decimal ConstanteAnt { get; set; }
        public string CodigoMarca { get; set; }
        public string CodigoMarcaAnt { get; set; }
        public long CodigoMedidor { get; set; }
        public long CodigoMedidorAnt { get; set; }
        public decimal LeituraAnteriorKwhC3 { get; set; }
        public decimal LeituraAnteriorKwhC3Ant { get; set; }
        public decimal LeituraAnteriorKwhC2 { get; set; }
        public decimal LeituraAnteriorKwhC2Ant { get; set; }
        public decimal LeituraAnteriorKwhC1 { get; set; }
        public decimal LeituraAnteriorKwhC1Ant { get; set; }
        public decimal LeituraAtualKwhC3 { get; set; }
        public decimal LeituraAtualKwhC3Ant { get; set; }
        public decimal LeituraAtualKwhC2 { get; set; }
        public decimal LeituraAtualKwhC2Ant { get; set; }
        public decimal LeituraAtualKwhC1Ant { get; set; }
        public string TipoLeituraKwh
        {
            get { return _tipoLeituraKwh; }
            set
            {
                // Same check as Processado but against EnumTipoLeitura; TipoLeituraKwh and
                // TipoLeituraKwhAnt validate separately, so one can be set while the other is
                // still null.
                if (!MetodosDeExtensao.RetornaListaValoresConstantes(typeof(EnumTipoLeitura)).Contains(value))
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                else
                    _tipoLeituraKwh = value;
            }
        }
        public string TipoLeituraKwhAnt
        {
            get { return _tipoLeituraKwhAnt; }
            set
            {
                if (!MetodosDeExtensao.RetornaListaValoresConstantes(typeof(EnumTipoLeitura)).Contains(value))
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                else
                    _tipoLeituraKwhAnt = value;
            }
        }
        public string MicroGeracao
        {
            get { return _microGeracao; }
            set
            {
                // Validated against EnumSimNaoString like Processado; an invalid value throws and
                // leaves _microGeracao unchanged.
                if (!MetodosDeExtensao.RetornaListaValoresConstantes(typeof(EnumSimNaoString)).Contains(value))
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                else
                    _microGeracao = value;
            }
        }
        public long CodigoUc { get; set; }
        public decimal LeituraAtualKwhC1 { get; set; }
        public decimal FatorPotencia { get; set; }
        public decimal PotenciaPicoKw { get; set; }
        public EnumTipoGeracao TipoGeracao { get; set; }
        public decimal FatorPotenciaAnt { get; set; }
        public decimal PotenciaPicoKwAnt { get; set; }
        public EnumTipoGeracao TipoGeracaoAnt { get; set; }
        public DateTime DataConexaoGd { get; set; }
        public DateTime DataConexaoGdAnt { get; set; }
        public string CodigoCEG { get; set; }
        public string CodigoCEGAnt { get; set; }
        /// <summary>
        /// Null until assigned; the constructor creates only the UcTrMicrogeracaoVinc list.
        /// </summary>
        public Uc Uc { get; set; }
        public List<UcTrMicrogeracaoVinc> UcTrMicrogeracaoVinc { get; set; }
    }
}
