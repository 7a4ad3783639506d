/*
 * Saving from a DTO returns a CrmDanosEletricos entity; removal takes an entity of that type, not
 * a key.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmDanosEletricos
    {
        CrmDanosEletricos SalvarCrmDanosEletricos(SalvarCrmDanosEletricosDTO dto);
        void RemoverCrmDanosEletricos(CrmDanosEletricos crmDanosEletricos);
    }
}
