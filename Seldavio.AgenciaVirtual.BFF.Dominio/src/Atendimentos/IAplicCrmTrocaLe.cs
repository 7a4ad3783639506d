/*
 * TrocarLe returns a result DTO; RemoverCrmTrocaLe takes the entity itself, not an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmTrocaLe
    {
        RetTrocarLeDTO TrocarLe(TrocarLeDTO dto);
        void RemoverCrmTrocaLe(CrmTrocaLe crmTrocaLe);
    }
}
