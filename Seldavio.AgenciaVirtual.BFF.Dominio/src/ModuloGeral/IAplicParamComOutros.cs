/*
 * Contract that reads the ParamComOutros parameters and takes no arguments.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicParamComOutros
    {
        ParamComOutros BuscarParamComOutros();
    }
}
