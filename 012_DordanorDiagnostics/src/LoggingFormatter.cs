/*
 * Builds the text for log arguments and trace lines; SafeToString keeps a throwing ToString from
 * breaking a log call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;

namespace Dordanor.Diagnostics
{
    class LoggingFormatter
    {
        public const string EntryPrefix = "> ";
        public const string ExitPrefix  = "< ";

        /// <summary>
        /// Skips payloads and puts " | " after each value, e.g. [1, null, "x"] gives "1 | null | x
        /// | ".
        /// </summary>
        public static string FormatArgs(IEnumerable<object> args)
        {
            StringBuilder sb = new StringBuilder();

            foreach( object arg in args.Where( arg => !(arg is AdditionalMessageData)) )
            {
                sb.Append(SafeToString(arg));
                sb.Append(" | ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Example: prefix "&lt; ", no instance, method A.Run, args [5], result 7 gives "&lt;
        /// A.Run( 5 |  ) = 7"; a null result adds nothing.
        /// </summary>
        public static string FormatTraceWithPrefix(string prefix, string methodName, object instance, object result, object[] args)
        {
            var builder = new StringBuilder(prefix);

            if ( instance != null )
            {
                builder.Append(SafeToString(instance)).Append(".");
            }

            builder.Append(methodName);

            if (args == null || args.Length == 0 )
            {
                builder.Append("()");
            }
            else
            {
                builder.Append("( ").Append(FormatArgs(args)).Append(" )");
            }
            if (result != null)
            {
                builder.Append(" = ").Append(result);

            }

            return builder.ToString();

        }

        private static string SafeToString( object o )
        {
            try
            {
                return o?.ToString() ?? "null";
            }
            catch (Exception )
            {
                // A throwing ToString is replaced by "!" and the type's full name.
                return "!" + o?.GetType().FullName;
            }
        }
    }
}
