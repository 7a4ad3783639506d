/*
 * Carries a classification code and its subclassification code as two ints.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ClassificacaoAtendimentoDTO
    {
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
    }
}
