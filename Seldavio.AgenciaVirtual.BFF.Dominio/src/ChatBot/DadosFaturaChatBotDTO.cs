/*
 * One open invoice as the chatbot shows it: code, document number, due date and total.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosFaturaChatBotDTO
    {
        public int CodigoFatura { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
