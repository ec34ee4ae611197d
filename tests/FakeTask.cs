namespace PELDEBEX.Library.Schedule.Tests
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Records the data it runs and the recovers asked of it.
    /// </summary>
    internal class FakeTask : ITask<string>
    {
        /// <inheritdoc />
        public TaskStatus Status { get; set; }

        /// <inheritdoc />
        public bool RecoverRequired { get; set; }

        /// <summary>
        /// The data of each run.
        /// </summary>
        public List<string> Runs { get; } = new List<string>();

        /// <summary>
        /// How often Recover was called.
        /// </summary>
        public int Recovers { get; private set; }

        /// <summary>
        /// Called inside each run.
        /// </summary>
        public Action OnRun { get; set; }

        /// <inheritdoc />
        public void Run(string data)
        {
            Runs.Add(data);
            OnRun?.Invoke();
        }

        /// <inheritdoc />
        public void Recover()
        {
            Recovers++;
        }
    }
}
