/*
 * Result of an account-data update: the resulting class, subclass and due-day codes, each next to
 * the attendance code of its change.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetAtualizarDadosDaContaDeEnergiaDTO
    {
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoAtendimentoTrocaClasse { get; set; }
        public int CodigoDiaVencto { get; set; }
        public int CodigoAtendimentoTrocaDiaVcto { get; set; }
    }
}
