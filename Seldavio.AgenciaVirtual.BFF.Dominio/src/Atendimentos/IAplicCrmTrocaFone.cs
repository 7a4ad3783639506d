/*
 * TrocarFone returns a result DTO; RemoverCrmTrocaFone takes the entity itself, not an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmTrocaFone
    {
        RetTrocarFoneDTO TrocarFone(TrocarFoneDTO dto);
        void RemoverCrmTrocaFone(CrmTrocaFone crmTrocaFone);
    }
}
