/*
 * Contract with four void create calls, each taking its own DTO type, and one lookup that returns
 * BuscarDadosUcFaleConoscoDTO for a long unit code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaleConoscoMobile
{
    public interface IAplicFaleConoscoMobile
    {
        void CriarElogioBff(CriarElogioDTO dto);
        void CriarSugestaoBff(CriarSugestaoDTO dto);
        void CriarReclamacaoBff(CriarReclamacaoDTO dto);
        void CriarDuvidaBff(CriarDuvidaDTO dto);
        BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long CodigoUc);
    }
}
