/*
 * Lets callers log with just a message while the compiler fills in member, file and line at the
 * call site. Each method turns those three values into a CallerMemberInfo through Caller and
 * forwards to the ILogger member of the same name. Callers should not pass member, file or line
 * themselves, or the recorded location becomes whatever they pass.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dordanor.Diagnostics.ExtensionMethods
{
    /// <summary>
    /// Message-first logging calls that fill in the <see cref="CallerMemberInfo"/> of the caller
    /// and hand on to the matching <see cref="ILogger"/> member.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void Info(this ILogger logger, string message,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Info(Caller(member, file, line), message);

        public static void Warn(this ILogger logger, string message,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Warn(Caller(member, file, line), message);

        public static void Error(this ILogger logger, string message,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Error(Caller(member, file, line), message);

        /// <summary>
        /// Putting the message before the exception selects this overload. An optional data object
        /// is wrapped in a one-element array, and null becomes an empty array rather than an array
        /// holding null.
        /// </summary>
        public static void Error(this ILogger logger, string message, Exception exception, object data = null,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Error(Caller(member, file, line), message, exception, data == null ? new object[0] : new[] { data });

        /// <summary>
        /// Putting the exception before the message selects this overload, which takes no data
        /// argument.
        /// </summary>
        public static void Error(this ILogger logger, Exception exception, string message,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Error(Caller(member, file, line), message, exception);

        public static void Log(this ILogger logger, LogLevel level, Exception exception, object data,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            => logger.Log(level, Caller(member, file, line), exception, data == null ? new object[0] : new[] { data });

        /// <summary>
        /// The first argument passed to CallerMemberInfo.Create is always null here.
        /// </summary>
        private static CallerMemberInfo Caller(string member, string file, int line)
            => CallerMemberInfo.Create((string)null, member, file, line);
    }
}
