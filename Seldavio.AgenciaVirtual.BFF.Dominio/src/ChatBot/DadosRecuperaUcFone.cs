/*
 * Consumer unit found by phone: unit code, consumer name, registration and address.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosRecuperaUcFone
    {
        public long CodigoUC { get; set; }
        public string NomeConsumidor { get; set; }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
    }
}
