using System.Linq;
using System.Text;
using NLog.LayoutRenderers;

namespace Dordanor.Diagnostics.LayoutRendering
{
    /// <summary>
    ///     Layout for rendering trace related information in log message
    /// </summary>
    [LayoutRenderer("message")]
    public class DebugInfoRenderer : LayoutRenderer
    {
        /// <summary>
        ///     Renders trace information with prefix if available.
        /// </summary>
        /// <param name="builder">The <see cref="StringBuilder" /> to append the rendered data to.</param>
        /// <param name="logEvent">Logging event.</param>
        protected override void Append(StringBuilder builder, NLog.LogEventInfo logEvent)
        {
            var details = MethodCallDetails.FetchFrom(logEvent);

            if (details != null)
            {
                // Parameters cannot be null here, since a payload was found in them; only the
                // method details object is removed.
                var args = logEvent.Parameters.Where(arg => !(arg is MethodCallDetails)).ToArray();

                // The method name is the class and member from the caller info, so "Ns.Foo" and
                // "Bar" give "Ns.Foo.Bar".
                builder.Append(LoggingFormatter.FormatTraceWithPrefix(details.RenderingPrefix, logEvent.CallerClassName + "." + logEvent.CallerMemberName,
                    details.CallingObjectInstance, details.MethodResultValue, args));
            }
            else
            {
                // Ordinary events print the raw message without substituting args.
                builder.Append(logEvent.Message);
            }
        }
    }
}
