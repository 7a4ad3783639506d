/*
 * Adds Token, CodigoUsuario and DataHora to the IdentificadorTenantGuid base type, with no
 * behaviour of its own.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.Infra
{
    public class UseUsuariosTokenRelatorio : IdentificadorTenantGuid
    {
        public string Token { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
    }
}
