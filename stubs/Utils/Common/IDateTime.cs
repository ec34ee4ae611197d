// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System;

    /// <summary>
    /// Source of the current time, so that callers can hand in a fixed clock.
    /// </summary>
    public interface IDateTime
    {
        /// <summary>
        /// The current local time.
        /// </summary>
        DateTime Now { get; }
    }
}
