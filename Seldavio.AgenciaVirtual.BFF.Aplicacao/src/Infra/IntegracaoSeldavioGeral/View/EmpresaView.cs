/*
 * Plain data holder for a company's Id, Apelido and Nome, with no behavior.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View
{
    public class EmpresaView
    {
        public int Id { get; set; }
        public string Apelido { get; set; }
        public string Nome { get; set; }
    }
}
