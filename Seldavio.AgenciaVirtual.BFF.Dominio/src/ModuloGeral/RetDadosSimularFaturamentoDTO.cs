/*
 * Returns the tariff and demand setup for a billing simulation: group, class, subclass, tariff
 * code, irrigation, seasonal reading, modality, loss, phase and contracted demand with limits.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosSimularFaturamentoDTO
    {
        public string Grupo { get; set; }
        public int CodigoClasse { get; set; }

        public int CodigoSubClasse { get; set; }

        public string CodigoTarifa { get; set; }

        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }

        public string LeituraSazonal { get; set; }

        public EnumModalidadeTarifa Modalidade { get; set; }

        public string PerdaTrans { get; set; }
        public string Fase { get; set; }
        
        /// <summary>
        /// QtdeContratada and LimiteContratada have no Np or Fp suffix; the suffixed pairs below
        /// follow the same quantity-then-limit layout.
        /// </summary>
        public int QtdeContratada { get; set; }

        public int LimiteContratada { get; set; }

        public int QtdeContratadaNp { get; set; }

        public int LimiteContratadaNp { get; set; }

        public int QtdeContratadaFp { get; set; }

        public int LimiteContratadaFp { get; set; }
        public string CodigoTarifaBxRenda { get; set; }
    }
}
