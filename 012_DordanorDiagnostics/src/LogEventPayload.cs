/*
 * Lets a payload class find its first instance among an NLog event's parameters; FetchFrom returns
 * null when there is none.
 */
using System.Linq;
using NLog;

namespace Dordanor.Diagnostics
{
    public abstract class LogEventPayload<T>
    {
        public static T FetchFrom(LogEventInfo logEvent)
        {
            var result = default(T);
            if (logEvent.Parameters != null && logEvent.Parameters.Length > 0)
            {
                result = logEvent.Parameters.OfType<T>().FirstOrDefault();
            }

            return result;
        }
    }
}
