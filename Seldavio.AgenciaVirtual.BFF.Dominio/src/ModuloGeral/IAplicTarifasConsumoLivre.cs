/*
 * Contract for free-consumption tariffs with flags; the result DTO is both passed by ref and
 * returned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifasConsumoLivre
    {
        RetTarifasBandeirasDTO BuscarTarifasAtConsumoLivre(Uc uc, int codigoTabela, ref RetTarifasBandeirasDTO tarifasBandeiras);

    }
}
