/*
 * Wraps an NLog logger behind ILogger. All level and trace helpers funnel into the virtual Log
 * taking level, caller, message, exception and args, which checks IsEnabled and passes NLog a
 * LogEventInfo built by CreateLogEventInfo. Levels map to NLog by ordinal, so Trace through Fatal
 * here must keep the order 0 to 5. The static ProcessName setter also writes the process and app
 * domain names into environment variables, shared by the whole process.
 */
using System;
using System.Diagnostics;
using NLog;

using NLogLogLevel = NLog.LogLevel;

namespace Dordanor.Diagnostics
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Static, so one value serves every Logger; null until the ProcessName setter runs.
        /// </summary>
        private static string _processName;

        private readonly NLog.Logger _logger;

        /// <summary>
        /// Protected: outside code gets instances through GetLogger or GetCurrentClassLogger.
        /// </summary>
        protected Logger(NLog.Logger logger)
        {
            _logger = logger;
        }

        public static string EnvironmentVariableProcess => "ECSDIAG_PROCESS";
        public static string EnvironmentVariableAppDomain => "ECSDIAG_APPDOMAIN";

        public static string ProcessName
        {
            get => _processName;
            // Each assignment rewrites both environment variables; assigning null stores the
            // current process name instead, so the getter then returns that name.
            set
            {
                _processName = value;
                SetupEnvironment();
            }
        }

        public void TraceEntry(CallerMemberInfo callerMemberInfo, params object[] args)
        {
            TraceEntry(callerMemberInfo, null, args);
        }

        public void TraceEntry(CallerMemberInfo callerMemberInfo, object instance, params object[] args)
        {
            TraceEntry(callerMemberInfo, instance, null, args);
        }

        /// <summary>
        /// The text stays empty; what is shown comes from the MethodCallDetails payload that the
        /// trace renderer reads.
        /// </summary>
        public void TraceEntry(CallerMemberInfo callerMemberInfo, object instance, object result, params object[] args)
        {
            Log(LogLevel.Trace, callerMemberInfo, "", AppendMethodCallDetails(args, instance, result, LoggingFormatter.EntryPrefix));
        }

        public void TraceExit(CallerMemberInfo callerMemberInfo, params object[] args)
        {
            TraceExit(callerMemberInfo, null, args);
        }

        public void TraceExit(CallerMemberInfo callerMemberInfo, object instance, params object[] args)
        {
            TraceExit(callerMemberInfo, instance, null, args);
        }

        public void TraceExit(CallerMemberInfo callerMemberInfo, object instance, object result, params object[] args)
        {
            // Same as entry except the exit prefix, so renderers tell the two apart only by that
            // prefix.
            Log(LogLevel.Trace, callerMemberInfo, "", AppendMethodCallDetails(args, instance, result, LoggingFormatter.ExitPrefix));
        }

        /// <summary>
        /// Returns a new array one longer than source with the details last, e.g. [a, b] becomes
        /// [a, b, details] and an empty array becomes [details]; source itself is left unchanged.
        /// </summary>
        private object[] AppendMethodCallDetails(object[] source, object instance, object result, string renderingPrefix)
        {
            var expandedParams = new object[source.Length + 1];
            Array.Copy(source, expandedParams, source.Length);
            expandedParams[expandedParams.Length - 1] = new MethodCallDetails
            {
                CallingObjectInstance = instance, 
                MethodResultValue = result, 
                RenderingPrefix = renderingPrefix
            };
            
            return expandedParams;
        }

        public void Log(LogLevel level, CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(level, callerMemberInfo, message, null, args);
        }

        public virtual bool IsEnabled(LogLevel level)
        {
            // The cast relies on matching ordinals, e.g. Warn is 3 here and NLog's ordinal 3 is
            // Warn.
            return _logger.IsEnabled(NLogLogLevel.FromOrdinal((int)level));
        }

        public virtual void Log(LogLevel level, CallerMemberInfo callerMemberInfo, string message, Exception exception,
            params object[] args)
        {
            // Disabled levels are dropped before any LogEventInfo is built.
            if (IsEnabled(level))
                _logger.Log(CreateLogEventInfo(level, message, callerMemberInfo, exception, args));
        }

        public void Log(LogLevel level, CallerMemberInfo callerMemberInfo, Exception exception, params object[] args)
        {
            // Needs a non-null exception, since its Message becomes the log text.
            Log(level, callerMemberInfo, exception.Message, exception, args);
        }

        public void Trace(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Trace, callerMemberInfo, message, args);
        }

        public void Debug(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Debug, callerMemberInfo, message, args);
        }

        public void Info(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Info, callerMemberInfo, message, args);
        }

        public void Warn(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Warn, callerMemberInfo, message, args);
        }

        public void Error(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Error, callerMemberInfo, message, null, args);
        }

        public void Error(CallerMemberInfo callerMemberInfo, System.Exception exception, params object[] args)
        {
            Log(LogLevel.Error, callerMemberInfo, exception, args);
        }

        public void Error(CallerMemberInfo callerMemberInfo, string message, System.Exception exception, params object[] args)
        {
            Log(LogLevel.Error, callerMemberInfo, message, exception, args);
        }

        public void Fatal(CallerMemberInfo callerMemberInfo, string message, params object[] args)
        {
            Log(LogLevel.Fatal, callerMemberInfo, message, args);
        }

        public void Fatal(CallerMemberInfo callerMemberInfo, System.Exception exception, params object[] args)
        {
            Log(LogLevel.Fatal, callerMemberInfo, exception, args);
        }

        public void Fatal(CallerMemberInfo callerMemberInfo, string message, System.Exception exception, params object[] args)
        {
            Log(LogLevel.Fatal, callerMemberInfo, message, exception, args);
        }

        /// <summary>
        /// CreateLogEventInfo reads this, so a subclass override also sets the LoggerName of every
        /// event it builds.
        /// </summary>
        public virtual string Name => _logger.Name;

        /// <summary>
        /// Parameters keep the args array as passed, payloads included, which is where FetchFrom
        /// looks; caller info is set only when given.
        /// </summary>
        protected LogEventInfo CreateLogEventInfo(LogLevel level, string message, CallerMemberInfo callerMemberInfo = null,
            System.Exception exception = null, object[] args = null)
        {
            var info = new LogEventInfo
            {
                Level = NLogLogLevel.FromOrdinal((int)level),
                Message = message,
                Exception = exception,
                Parameters = args,
                LoggerName = Name,
            };
            
            if (callerMemberInfo != null) {
                info.SetCallerInfo(callerMemberInfo.CallerClassName, callerMemberInfo.CallerMemberName, callerMemberInfo.CallerFilePath, callerMemberInfo.CallerLineNumber);
            }

            return info;
        }


        /// <summary>
        /// Each call wraps a fresh NLog lookup in a new Logger instance.
        /// </summary>
        public static Logger GetCurrentClassLogger()
        {
            return new Logger(LogManager.GetCurrentClassLogger());
        }

        public static Logger GetLogger(string name)
        {
            return new Logger(LogManager.GetLogger(name));
        }

        private static void SetupEnvironment()
        {
            // Falls back to the running process name only when no name was assigned; otherwise
            // keeps the assigned one.
            _processName = _processName == null ? Process.GetCurrentProcess().ProcessName : ProcessName;
            
            System.Environment.SetEnvironmentVariable(EnvironmentVariableProcess, _processName);
            // Besides the process name, publishes the current app domain's friendly name.
            System.Environment.SetEnvironmentVariable(EnvironmentVariableAppDomain, AppDomain.CurrentDomain.FriendlyName);
        }
    }
}
