/*
 * A Logger that prints each call as one formatted line to standard output and then raises
 * LogEventReceived with an NLog event built by the base CreateLogEventInfo.
 */
using System.Linq;
using System.Text;
using NLog;

namespace Dordanor.Diagnostics
{
    /// <summary>
    /// Passes null to the base; Name, IsEnabled and Log, the base members that read the NLog
    /// logger, are overridden here.
    /// </summary>
    public class ConsoleLogger : Logger
    {
        public delegate void LogEventDelegate(LogEventInfo info);

        public event LogEventDelegate LogEventReceived;

        public ConsoleLogger() : base(null)
        {
        }

        public override string Name => "ConsoleLogger";

        /// <summary>
        /// Prints before raising the event; the event carries the raw message and arguments, with
        /// LoggerName taken from the overridden Name.
        /// </summary>
        public override void Log(LogLevel level, CallerMemberInfo callerMemberInfo, string message, System.Exception exception,
            params object[] args)
        {
            PrintLog(Format(level, callerMemberInfo, message, exception, args));
            LogEventReceived?.Invoke(CreateLogEventInfo(level, message, callerMemberInfo, exception, args));
        }

        /// <summary>
        /// Example: level Info, class A.B, member Run, message "started", args [5] gives "[Info]
        /// A.B.Run()  started - args: 5 | "; an exception's text follows with no separator.
        /// </summary>
        private string Format(LogLevel level, CallerMemberInfo callerMemberInfo, string message, System.Exception exception,
            params object[] args)
        {
            var msg = new StringBuilder("[" + level + "] ");

            if (callerMemberInfo != null)
            {
                msg.Append(callerMemberInfo.CallerClassName);
                msg.Append(".");
                msg.Append(callerMemberInfo.CallerMemberName);
                msg.Append("()");
            }

            msg.Append("  ");
            msg.Append(message);

            // Only the first payload's text is shown; FormatArgs then skips payloads, so args
            // holding only a payload leave " - args: " with nothing after it.
            var objects = args.OfType<AdditionalMessageData>().ToList();
            if (objects.Any())
            {
                msg.Append(" ");
                msg.Append(objects.First().AdditionalInformation);
            }
            
            if (args.Any())
            {
                msg.Append(" - args: ");
                msg.Append(LoggingFormatter.FormatArgs(args));
            }

            if (exception != null)
            {
                msg.Append(exception);
            }

            return msg.ToString();
        }

        private void PrintLog(string message)
        {
            System.Console.WriteLine(message);
        }

        /// <summary>
        /// Every level passes, so this logger never filters.
        /// </summary>
        public override bool IsEnabled(LogLevel level)
        {
            return true;
        }
    }
}
