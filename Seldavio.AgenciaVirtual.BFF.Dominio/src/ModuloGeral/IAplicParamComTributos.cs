/*
 * Contract that reads the ParamComTributos parameters and takes no arguments.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicParamComTributos
    {
        ParamComTributos BuscarParamComTributos();
    }
}
