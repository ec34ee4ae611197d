namespace PELDEBEX.Library.Schedule.Tests
{
    using System.Collections.Generic;

    using Utils.Common;

    /// <summary>
    /// Records each sleep instead of sleeping.
    /// </summary>
    internal class FakeThread : IThread
    {
        /// <summary>
        /// The sleeps asked for, in milliseconds.
        /// </summary>
        public List<int> Sleeps { get; } = new List<int>();

        /// <inheritdoc />
        public void Sleep(int millisecondsTimeout)
        {
            Sleeps.Add(millisecondsTimeout);
        }
    }
}
