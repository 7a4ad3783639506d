using Seldavio.AgenciaVirtual.BFF.Dominio.Enums;
using Seldavio.AgenciaVirtual.BFF.Dominio.Extensions;
using Seldavio.AgenciaVirtual.BFF.Dominio.Iservice.IRepository.IReadValueObject;
using Seldavio.AgenciaVirtual.BFF.Dominio.Iservice.IRepository.IUnitOfWork;
using Seldavio.AgenciaVirtual.BFF.Dominio.ValueObject;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.ParamCrmApp
{
    public interface IAplicParamCrmApp
    {
        /// <summary>
        /// Social network links configured for the app.
        /// </summary>
        RetLinkRedeSolcial RecuperarLinksRedeSocial();
    }
}
