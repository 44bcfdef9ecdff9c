/*
 * The logging contract: level-named methods taking caller information plus a params array, in
 * which payload objects such as AdditionalMessageData may travel. In Logger every overload funnels
 * into Log with level, caller, message, exception and arguments, so the helpers differ only in the
 * level and defaults they fill in.
 */
using System;
using System.ComponentModel;

namespace Dordanor.Diagnostics
{
    public interface ILogger
    {
        string Name { get; }

        /// <summary>
        /// Localizable(false) marks the message text as not meant for translation.
        /// </summary>
        void Debug(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);
        void Error(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);
        void Error(CallerMemberInfo callerMemberInfo, Exception exception, params object[] args);
        void Error(CallerMemberInfo callerMemberInfo, string message, Exception exception, params object[] args);
        void Fatal(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);
        void Fatal(CallerMemberInfo callerMemberInfo, Exception exception, params object[] args);
        void Fatal(CallerMemberInfo callerMemberInfo, string message, Exception exception, params object[] args);
        void Info(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);
        void Log(LogLevel level, CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);
        void Log(LogLevel level, CallerMemberInfo callerMemberInfo, string message, Exception exception, params object[] args);
        /// <summary>
        /// In Logger the exception's Message becomes the log text, so the exception must not be
        /// null.
        /// </summary>
        void Log(LogLevel level, CallerMemberInfo callerMemberInfo, Exception exception, params object[] args);
        void Trace(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);

        /// <summary>
        /// In Logger these log at Trace with empty text and a MethodCallDetails appended as the
        /// last argument, holding the entry or exit prefix.
        /// </summary>
        void TraceEntry(CallerMemberInfo callerMemberInfo, params object[] args);
        void TraceEntry(CallerMemberInfo callerMemberInfo, object instance, params object[] args);
        void TraceExit(CallerMemberInfo callerMemberInfo, params object[] args);
        void TraceExit(CallerMemberInfo callerMemberInfo, object instance, params object[] args);
        void TraceExit(CallerMemberInfo callerMemberInfo, object instance, object result, params object[] args);
        void Warn(CallerMemberInfo callerMemberInfo, [Localizable(false)] string message, params object[] args);

        bool IsEnabled(LogLevel level);
    }
}
