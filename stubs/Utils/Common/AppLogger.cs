// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System;

    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Logging.Abstractions;

    /// <summary>
    /// Hands out loggers from a factory that the program sets; until it is set, loggers do nothing.
    /// </summary>
    public static class AppLogger
    {
        /// <summary>
        /// The factory that loggers come from.
        /// </summary>
        private static ILoggerFactory m_loggerFactory = NullLoggerFactory.Instance;

        /// <summary>
        /// Get or Set the factory that loggers come from.
        /// </summary>
        public static ILoggerFactory LoggerFactory
        {
            get => m_loggerFactory;

            set => m_loggerFactory = value;
        }

        /// <summary>
        /// Creates a logger named after the given type.
        /// </summary>
        public static ILogger CreateLogger(Type type)
        {
            return LoggerFactory.CreateLogger(type);
        }
    }
}
