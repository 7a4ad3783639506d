// Replacement of the maker's unpublished base library Seldavio.NetCore.Infra.Base: only the members that the project calls.
using System;

namespace Seldavio.NetCore.Infra.Base
{
    /// <summary>
    /// Display text of an enum option or constant.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DescricaoAttribute : Attribute
    {
        public DescricaoAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
