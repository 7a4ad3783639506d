/*
 * Self-reading report holding a unit code, a whole-number kWh reading and a contact phone.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class InformarAutoLeituraChatBotDTO
    {
        public long CodigoUc { get; set; }
        public int LeituraKwh { get; set; }
        public string Fone { get; set; }
    }
}
