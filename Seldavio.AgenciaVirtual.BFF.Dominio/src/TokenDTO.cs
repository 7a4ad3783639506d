/*
 * Adds a Token string to the Protocolo inherited from RetProtocoloDTO.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class TokenDTO : RetProtocoloDTO
    {
        public string Token { get; set; }
    }
}
