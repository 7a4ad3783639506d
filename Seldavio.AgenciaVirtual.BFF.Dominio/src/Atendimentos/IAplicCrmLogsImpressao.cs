/*
 * Save only: a DTO goes in and a CrmLogsImpressao entity comes out.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmLogsImpressao
    {
        CrmLogsImpressao SalvarCrmLogsImpressao(SalvarCrmLogsImpressaoDTO dto);
    }
}
