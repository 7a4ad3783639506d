/*
 * Next reading date and current reading in kWh, sent to the chatbot.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosCalendarioLeituraChatBotDTO
    {
        public DateTime ProximaLeitura { get; set; }
        public decimal LeituraAtualKwh { get; set; }
    }
}
