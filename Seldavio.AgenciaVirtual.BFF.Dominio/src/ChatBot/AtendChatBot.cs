/*
 * Chatbot session record with a timestamp, contact name and phone, a year, and an optional
 * consumer unit code.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class AtendChatBot
    {
        public int Id { get; set; }
        public DateTime DataHora { get; set; }
        public long? CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Fone { get; set; }
        public int Ano { get; set; }
    }
}
