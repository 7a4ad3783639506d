/*
 * Holds a single Protocolo integer; TokenDTO extends it with Token.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class RetProtocoloDTO
    {
        public int Protocolo { get; set; }
    }
}
