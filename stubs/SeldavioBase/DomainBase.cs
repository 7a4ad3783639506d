// Replacement of the maker's unpublished base library Seldavio.NetCore.Domain.Base: only the members that the project calls.
using System;

namespace Seldavio.NetCore.Domain.Base.Entidades
{
    /// <summary>
    /// Entity identified by an integer key.
    /// </summary>
    public abstract class Identificador
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Entity identified by a GUID key.
    /// </summary>
    public abstract class IdentificadorTenantGuid
    {
        public Guid Id { get; set; }
    }
}
