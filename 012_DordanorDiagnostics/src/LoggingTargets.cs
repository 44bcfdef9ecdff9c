/*
 * Creates callback targets already named and given a layout, returned as the interface so callers
 * only set OnMessage before adding them through LoggingConfiguration.
 */
using NLog;
using NLog.Layouts;
using NLog.Targets;

namespace Dordanor.Diagnostics
{
    public static class LoggingTargets
    {
        public const string OnMessageCallbackTarget = "OnMessageCallbackTarget";
        public const string OnErrorCallbackTarget   = "OnErrorCallbackTarget";
        public const string FileTarget              = "file";

        public static ICallbackFunctionLoggingTarget CreateCallbackFunctionLoggingTarget(string name, string layout)
        {
            return new CallbackFunctionLoggingTarget
            {
                Name = name,
                Layout = layout
            };
        }

        public static ICallbackFunctionLoggingTarget CreateCallbackFunctionLoggingTarget(string name)
        {
            // Without a layout, the rendered text is the event's message.
            return CreateCallbackFunctionLoggingTarget(name, "${message}");
        }
    }
}
