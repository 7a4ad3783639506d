
/*
 * Contract with one parameterless method that returns RetLinkRedeSolcial.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.ParamCrmApp
{
    public interface IAplicParamCrmApp
    {
        RetLinkRedeSolcial RecuperarLinksRedeSocial();
    }
}
