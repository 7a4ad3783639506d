/*
 * Contract with two mobile login calls: one lists InserirLoginUcDtoModel records, the other turns
 * a Guid into RetTokenExterno.
 */
using System;
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.AuthApp
{
    public interface IAplicAuthApp
    {
        List<InserirLoginUcDtoModel> RecuperarDadosLoginUcMobile();
        RetTokenExterno TokenExternoMobile(Guid guid);
    }
}
