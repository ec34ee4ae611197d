namespace PELDEBEX.Library.Schedule.Tests
{
    using System;

    using Utils.Common;

    /// <summary>
    /// A clock that tells the time the test sets.
    /// </summary>
    internal class FakeDateTime : IDateTime
    {
        /// <summary>
        /// Get or Set the current time.
        /// </summary>
        public DateTime Now { get; set; }
    }
}
