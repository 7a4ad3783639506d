/*
 * Carries a power outage report for a known unit, with the requester's contact fields, a note and
 * a flag marking chatbot origin.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InformarFaltaEnergiaDTO
    {
        public long CodigoUc { get; set; }
        public string Requerente { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Telefone { get; set; }
        public string Observacao { get; set; }
        public bool AtendimentoChatBot { get; set; }
    }
}
