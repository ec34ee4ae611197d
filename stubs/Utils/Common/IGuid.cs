// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System;

    /// <summary>
    /// Source of new identifiers.
    /// </summary>
    public interface IGuid
    {
        /// <summary>
        /// Returns a new identifier.
        /// </summary>
        Guid NewGuid();
    }
}
