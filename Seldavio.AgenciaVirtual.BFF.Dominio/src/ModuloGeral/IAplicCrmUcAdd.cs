/*
 * Contract to add a UC and to check an inscription against a UC code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicCrmUcAdd
    {
        void AdicionarUcAddd(AdicionarUcAdd crmUcAdd);

        bool ValidaInscricaoUc(string inscricao, long codigoUc);
    }
}
