/*
 * Contract that reads flag tariffs from a UC code alone.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifasConvencional
    {
        RetTarifasBandeirasDTO BuscarTarifasBandeiras(long codigoUc);
    }
}
