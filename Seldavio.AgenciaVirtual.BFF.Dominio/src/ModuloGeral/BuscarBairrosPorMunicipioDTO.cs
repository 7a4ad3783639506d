/*
 * CodigoMunicipio is nullable, so it can be absent rather than zero.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class BuscarBairrosPorMunicipioDTO
    {
        public int? CodigoMunicipio { get; set; }
    }
}
