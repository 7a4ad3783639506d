/*
 * Five void operations, each taking a request DTO; CriarReclamacao and CriarReclamacaoBff accept
 * the same CriarReclamacaoDTO type.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.FaleConosco
{
    public interface IAplicFaleConosco
    {
        void CriarElogio(CriarElogioDTO dto);
        void CriarReclamacao(CriarReclamacaoDTO dto);
        void CriarDuvida(CriarDuvidaDTO dto);
        void CriarSugestao(CriarSugestaoDTO dto);
        void CriarReclamacaoBff(CriarReclamacaoDTO dto);
    }
}
