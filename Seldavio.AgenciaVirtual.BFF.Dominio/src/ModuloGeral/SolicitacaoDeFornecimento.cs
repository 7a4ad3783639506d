/*
 * Declares an empty class that holds no data and has no behaviour.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SolicitacaoDeFornecimento
    {
    }
}
