/*
 * Convenio definition holding a description plus type and billing period values from the Infra
 * enumerations.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class Convenios
    {
        public string Descricao { get; set; }
        public EnumTipoConvenioConvenios TipoConvenio { get; set; }
        public EnumPeriodoCobrancaConvenios PeriodoCobranca { get; set; }
    }
}
