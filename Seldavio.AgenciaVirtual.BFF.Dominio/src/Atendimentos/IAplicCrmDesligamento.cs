/*
 * Save only: a DTO goes in and a CrmDesligamento comes out, with no removal declared.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmDesligamento
    {
        CrmDesligamento SalvarCrmDesligamento(SalvarCrmDesligamentoDTO dto);
    }
}
