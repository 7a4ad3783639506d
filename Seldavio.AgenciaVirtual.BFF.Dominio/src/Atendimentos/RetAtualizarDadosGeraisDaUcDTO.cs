/*
 * Result of a general update holding icon, nickname, phones, email and ReceberFaturaPorEmail text,
 * with an attendance code beside each of the phone, email and ReceberFaturaPorEmail values.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetAtualizarDadosGeraisDaUcDTO
    {
        public int Icone { get; set; }
        public string Apelido { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public int CodigoAtendimentoTrocaFone { get; set; }
        public string Email { get; set; }
        public int CodigoAtendimentoTrocaEmail { get; set; }
        /// <summary>
        /// A string rather than a bool.
        /// </summary>
        public string ReceberFaturaPorEmail { get; set; }
        public int CodigoAtendimentoFaturaPorEmail { get; set; }
    }
}
