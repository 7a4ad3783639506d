/*
 * Contract for green hour-seasonal tariffs with flags; the result DTO is both passed by ref and
 * returned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifasVerde
    {
        RetTarifasBandeirasDTO BuscarTarifasAtVerdeBandeiras(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras);

    }
    
}
