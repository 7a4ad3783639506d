/*
 * Reconnection options for the chatbot: whether reconnection is allowed or already pending, plus
 * the deadline and cost for normal and for urgent service. Costs are strings, not decimals.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosParaReligacaoChatBotDTO
    {
        public bool PermiteReligacao { get; set; }
        public bool ReligacaoPendente { get; set; }

        public DateTime DataPrazoReligPendente { get; set; }

        public DateTime DataPrazoReligNormal { get; set; }

        public string CustoReligNormal { get; set; }

        public DateTime DataPrazoReligUrgente { get; set; }

        public string CustoReligUrgente { get; set; }
    }
}
