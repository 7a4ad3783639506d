/*
 * Holds the Pix EMV QR code payload as a single string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosPixDTO
    {
        public string PixEmvqrcode { get; set; }
    }
}
