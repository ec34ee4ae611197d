namespace PELDEBEX.Library.Schedule.Example
{
    using System;

    /// <summary>
    /// The caller's task: prints the data of each job it runs.
    /// </summary>
    internal class PrintTask : ITask<string>
    {
        /// <inheritdoc />
        public TaskStatus Status => TaskStatus.Idle;

        /// <inheritdoc />
        public bool RecoverRequired => false;

        /// <inheritdoc />
        public void Run(string data)
        {
            Console.WriteLine($"Running: {data}");
        }

        /// <inheritdoc />
        public void Recover()
        {
        }
    }
}
