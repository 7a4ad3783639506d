/*
 * TrocarEmail returns a result DTO; removal takes a CrmTrocaEmail entity, not an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmTrocaEmail
    {
        RetTrocarEmailDTO TrocarEmail(TrocarEmailDTO dto);
        void RemoverCrmTrocaEmail(CrmTrocaEmail crmTrocaEmail);
    }
}
