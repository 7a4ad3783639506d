/*
 * Contract that reads the FechamentoFaturamento record and takes no arguments.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicFechamentoFaturamento
    {
        FechamentoFaturamento BuscarFechamentoFaturamento();
    }
}
