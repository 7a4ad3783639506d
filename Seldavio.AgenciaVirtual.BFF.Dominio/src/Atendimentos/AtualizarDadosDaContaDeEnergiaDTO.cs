/*
 * Groups five numeric codes for one request: a parent attendance code, a long CodigoUc, class and
 * subclass codes, and a due-day code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class AtualizarDadosDaContaDeEnergiaDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoDiaVencto { get; set; }
    }
}
