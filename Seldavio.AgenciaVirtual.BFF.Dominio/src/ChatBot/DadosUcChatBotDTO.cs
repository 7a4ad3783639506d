/*
 * Consumer-unit summary for the chatbot: identity and address, plus flags for supply, cut for
 * nonpayment, self-reading, open outage, debts and cut notice.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosUcChatBotDTO
    {
        public string Nome { get; set; }
        public long CodigoUc { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        public bool Ligada { get; set; }
        public bool CortadaFaltaPagto { get; set; }
        public bool TemAutoLeitura { get; set; }
        public bool QuedaEnergiaAberta { get; set; }
        public bool PossuiDebitos { get; set; }
        public int CodigoConsumidor { get; set; }
        public bool AvisoCorte { get; set; }
        /// <summary>
        /// Non-nullable, so it holds DateTime.MinValue when no cut date is set.
        /// </summary>
        public DateTime DataCorte { get; set; }

    }
}
