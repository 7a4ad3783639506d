/*
 * Contract with two ways to read company data: a return DTO, or the Empresa entity.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicEmpresa
    {
        RetBuscaInformacoesEmpresa BuscaInformacoesEmpresa();

        Empresa BuscaInformacoesEmpresaApp();
    }
}
