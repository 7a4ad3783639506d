/*
 * TrazServicoPorTipo takes only the type, while the IServCrmSolicitacoes version also needs a
 * ParamAtendimento; generation returns nothing.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmSolicitacoes
    {
        void GerarCrmSolicitacoes(GerarCrmSolicitacoesDTO dto);
        RetServicoDTO TrazServicoPorTipo(EnumCrmSolicitacoesTipo tipo);
    }
}
