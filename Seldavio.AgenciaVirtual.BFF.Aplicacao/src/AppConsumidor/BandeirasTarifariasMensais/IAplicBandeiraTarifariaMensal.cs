/*
 * Contract with a single parameterless method that returns an int.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.BandeirasTarifariasMensais
{
    public interface IAplicBandeiraTarifariaMensal
    {
        int RecuperarBandeiraTarifariaMesAtual();
    }
}
