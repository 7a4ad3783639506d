/*
 * Wraps the single int invoice code used to request invoice data.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RecuperarDadosFaturaDTO
    {
        public int CodigoCodFatura { get; set; }
    }
}
