/*
 * Carries one EnumTipoCalculo value, taken from EnumeradoresHelper.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using static Seldavio.AgenciaVirtual.BFF.Dominio.Infra.EnumeradoresHelper;

public class TipoCalculoFaturaDTO
{
    public EnumTipoCalculo TipoCalculo { get; set; }
}
