/*
 * Saving returns a Crm2Via entity; removal takes that entity type rather than an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrm2Via
    {
        Crm2Via SalvarCrm2Via(SalvarCrm2ViaDTO dto);
        void RemoverCrm2Via(Crm2Via crm2Via);
    }
}
