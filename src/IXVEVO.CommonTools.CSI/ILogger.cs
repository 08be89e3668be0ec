using System;

namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// Trace output, handed in by the caller.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="message">Text to log.</param>
        void LogInfo(string message);

        /// <summary>
        /// Logs an informational message under a category.
        /// </summary>
        /// <param name="message">Text to log.</param>
        /// <param name="logCat">Category of the message.</param>
        void LogInfo(string message, LogCat logCat);

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">Text to log.</param>
        void LogError(string message);

        /// <summary>
        /// Logs an error message under a category.
        /// </summary>
        /// <param name="message">Text to log.</param>
        /// <param name="logCat">Category of the message.</param>
        void LogError(string message, LogCat logCat);

        /// <summary>
        /// Logs an exception.
        /// </summary>
        /// <param name="ex">Exception to log.</param>
        void LogError(Exception ex);

        /// <summary>
        /// Logs an exception under a category.
        /// </summary>
        /// <param name="ex">Exception to log.</param>
        /// <param name="logCat">Category of the message.</param>
        void LogError(Exception ex, LogCat logCat);
    }
}
