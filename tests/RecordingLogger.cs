/*
 * Serves as both the logger factory and the logger, so every category gets this same instance and
 * every message from any class lands in one list that a test can read after setting it as
 * AppLogger.LoggerFactory.
 */
namespace PELDEBEX.Library.Schedule.Tests
{
    using System;
    using System.Collections.Generic;

    using Microsoft.Extensions.Logging;

    /// <summary>
    /// A logger factory whose loggers record each message.
    /// </summary>
    internal class RecordingLogger : ILoggerFactory, ILogger
    {
        /// <summary>
        /// The messages logged, as "Level: message".
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        /// <inheritdoc />
        public ILogger CreateLogger(string categoryName)
        {
            // Returning this for any category name keeps all loggers writing to the one Messages
            // list.
            return this;
        }

        /// <inheritdoc />
        public void AddProvider(ILoggerProvider provider)
        {
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }

        /// <inheritdoc />
        public bool IsEnabled(LogLevel logLevel)
        {
            // Every level is enabled, so no message is filtered out before Log records it.
            return true;
        }

        /// <inheritdoc />
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            // Loggers can be called from the manager's own thread, so adds are locked on the list,
            // and readers in tests lock the same list.
            lock (Messages)
            {
                Messages.Add($"{logLevel}: {formatter(state, exception)}");
            }
        }

        /// <inheritdoc />
        IDisposable ILogger.BeginScope<TState>(TState state)
        {
            return null;
        }
    }
}
