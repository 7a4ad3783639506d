/*
 * Wraps the chatbot's invoice list, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosDebitoChatBotDTO
    {
        public List<DadosFaturaChatBotDTO> ListaFaturaChatBotDto { get; set; }
    }
}
