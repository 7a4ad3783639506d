/*
 * Contract to change a UC's owner and to check whether a given UC can be used for that change.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicCrmTrocaTitularidade
    {
        void TrocarTitularidade(SalvarCrmTrocaTitularidade dto);

        UcTrocaTitularidadeDTO VerificarUcTrocaTitularidade(long codigoUc);
    }
}
