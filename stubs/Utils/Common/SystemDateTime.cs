// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System;

    /// <summary>
    /// The system clock.
    /// </summary>
    public class SystemDateTime : IDateTime
    {
        /// <inheritdoc />
        public DateTime Now => DateTime.Now;
    }
}
