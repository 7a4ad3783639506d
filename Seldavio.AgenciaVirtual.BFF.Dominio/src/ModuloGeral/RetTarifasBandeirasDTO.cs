/*
 * Bundles TipoPreco, PossuiDescIrrigante and three RetTarifasBandeira slots typed as the base
 * class; each slot is null until assigned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetTarifasBandeirasDTO
    {
        public EnumTipoPrecoTarifas TipoPreco { get; set; }
        public bool PossuiDescIrrigante { get; set; }
        public RetTarifasBandeira RetTarifasBandeiraVerde { get; set; }
        public RetTarifasBandeira RetTarifasBandeiraAmarela { get; set; }
        public RetTarifasBandeira RetTarifasBandeiraVermelha { get; set; }
    }
}
