/*
 * Contract with one parameterless method whose result is a string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    public interface ILogotipoRel
    {
        string TrazUrlLogotipo();
    }
}
