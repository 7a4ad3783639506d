/*
 * TrocarDiaVcto returns a result DTO; removal takes a CrmTrocaDiaVcto entity, not an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmTrocaDiaVcto
    {
        RetTrocarDiaVctoDTO TrocarDiaVcto(TrocarDiaVctoDTO dto);
        void RemoverCrmTrocaDiaVcto(CrmTrocaDiaVcto crmTrocaDiaVcto);
    }
}
