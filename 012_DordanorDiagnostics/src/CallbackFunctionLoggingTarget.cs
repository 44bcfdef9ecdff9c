/*
 * An NLog target that renders each event with its layout and hands caller member, text, payload
 * and level to OnMessage; with no delegate set it writes nothing.
 */
using System;
using NLog;
using NLog.Targets;

namespace Dordanor.Diagnostics
{
    [Target("CallbackFunctionLoggingTarget")]
    public class CallbackFunctionLoggingTarget : TargetWithLayout, ICallbackFunctionLoggingTarget
    {
        public Action<string, string, AdditionalMessageData, Dordanor.Diagnostics.LogLevel> OnMessage { get; set; }
        protected override void Write(LogEventInfo logEvent)
        {
            if (OnMessage != null) {
                var message = Layout.Render(logEvent);
                // Relies on NLog level names matching this enum's member names, e.g. "Warn" parses
                // to LogLevel.Warn.
                var logLevel = (Dordanor.Diagnostics.LogLevel) Enum.Parse(typeof(Dordanor.Diagnostics.LogLevel),
                    logEvent.Level.Name);
                var additionalData = AdditionalMessageData.FetchFrom(logEvent);
                // Events whose payload has the System flag are dropped; events with no payload
                // still go through, with null data.
                if (additionalData == null || (additionalData.MessageClassifications & MessageClassifications.System) == 0)
                    OnMessage.Invoke(logEvent.CallerMemberName, message, additionalData, logLevel);
            }
        }
    }
}
