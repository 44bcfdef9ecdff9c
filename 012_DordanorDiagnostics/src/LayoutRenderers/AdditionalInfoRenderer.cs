using System.Text;
using NLog.LayoutRenderers;
using Dordanor.Diagnostics;

namespace Dordanor.Diagnostics.LayoutRenderers
{
    /// <summary>
    /// Layout for rendering the additional info in a log message
    /// </summary>
    [LayoutRenderer("additionalInfo")]
    public class AdditionalInfoRenderer : LayoutRenderer
    {
        /// <summary>
        /// Renders the additional information if available.
        /// </summary>
        /// <param name="builder">The <see cref="StringBuilder"/> to append the rendered data to.</param>
        /// <param name="logEvent">Logging event.</param>
        protected override void Append(StringBuilder builder, NLog.LogEventInfo logEvent)
        {
            // Renders nothing when the event has no extra data.
            var details = AdditionalMessageData.FetchFrom(logEvent);
            if (details != null)
            {
                builder.Append(details.AdditionalInformation);
            }
        }
    }
}
