/*
 * Contract that inserts a supply request and returns nothing.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicSolicitacaoDeFornecimento
    {
        void Inserir(InserirSolicitacaoFornecimentoDTO dto);
    }
}
