/*
 * Exposes the delegate that receives each forwarded log message.
 */
using System;

namespace Dordanor.Diagnostics
{
    public interface ICallbackFunctionLoggingTarget
    {
        Action<string, string, AdditionalMessageData, LogLevel> OnMessage { get; set; }
    }
}
