/*
 * Query by a long UC code and a year held as a plain int.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade
{
    public class BuscarIndicadoresContinuidadeDTO
    {
        public long CodigoUc { get; set; }
        public int Ano { get; set; }
    }
}
