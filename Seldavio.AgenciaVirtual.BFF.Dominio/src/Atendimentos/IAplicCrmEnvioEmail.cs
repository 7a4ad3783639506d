/*
 * EnvioEmail returns a result DTO rather than an entity, while removal takes a CrmEnvioEmail
 * entity.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmEnvioEmail
    {
        RetEnvioEmailDTO EnvioEmail(EnvioEmailDTO dto);
        void RemoverCrmEnvioEmail(CrmEnvioEmail crmEnvioEmail);
    }
}
