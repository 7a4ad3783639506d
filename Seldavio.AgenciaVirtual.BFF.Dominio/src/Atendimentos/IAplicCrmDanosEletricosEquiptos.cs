/*
 * Removal here goes by an int id instead of an entity, unlike the other Crm interfaces; saving
 * returns the entity.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmDanosEletricosEquiptos
    {
        CrmDanosEletricosEquiptos SalvarCrmDanosEletricosEquiptos(SalvarCrmDanosEletricosEquiptosDTO dto);
        void RemoverCrmDanosEletricosEquiptosPorId(int id);
    }
}
