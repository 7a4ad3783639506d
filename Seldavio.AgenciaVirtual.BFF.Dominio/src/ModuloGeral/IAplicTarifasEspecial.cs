/*
 * Contract for special tariffs with flags; the result DTO is both passed by ref and returned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifasEspecial
    {
        RetTarifasBandeirasDTO BuscarTarifasAtEspecial(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras);
    }
}
