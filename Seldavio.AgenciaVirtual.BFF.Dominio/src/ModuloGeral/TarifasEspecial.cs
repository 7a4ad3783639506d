/*
 * Row of six Especial Tusd, Te and total values for one CodigoTabela and Bandeira; the same six
 * names exist on RetTarifasBandeira, though nothing here copies between them, and unset values
 * read 0.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasEspecial
    {
        public int Id { get; set; }
        public int CodigoTabela { get; set; }
        public EnumBandeira Bandeira { get; set; }
        public decimal InterruptivelEspecialTusd { get; set; }
        public decimal IncrementalEspecialTusd { get; set; }
        public decimal InterruptivelEspecialTe { get; set; }
        public decimal IncrementalEspecialTe { get; set; }
        public decimal InterruptivelEspecial { get; set; }
        public decimal IncrementalEspecial { get; set; }
    }
}
