/*
 * Pairs a long unit code with an int consumer code for a lookup.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RecuperarDadosUltimaFaturaUcDTO
    {
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
    }
}
