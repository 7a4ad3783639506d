/*
 * Save only: a DTO goes in and a CrmUcAutoleitura entity comes out.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmUcAutoleitura
    {
        CrmUcAutoleitura SalvarCrmUcAutoleitura(SalvarCrmUcAutoleituraDTO dto);
    }
}
