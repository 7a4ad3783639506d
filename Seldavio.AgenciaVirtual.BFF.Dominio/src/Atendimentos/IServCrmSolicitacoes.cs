/*
 * Looks up a RetServicoDTO by type at service level and also needs a ParamAtendimento, which
 * IAplicCrmSolicitacoes.TrazServicoPorTipo does not take.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IServCrmSolicitacoes
    {
        RetServicoDTO TrazServicoPorTipo(ParamAtendimento paramAtendimento, EnumCrmSolicitacoesTipo tipo);
    }
}
