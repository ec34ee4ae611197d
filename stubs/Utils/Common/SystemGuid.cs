// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System;

    /// <summary>
    /// New identifiers from <see cref="Guid.NewGuid"/>.
    /// </summary>
    public class SystemGuid : IGuid
    {
        /// <inheritdoc />
        public Guid NewGuid()
        {
            return Guid.NewGuid();
        }
    }
}
