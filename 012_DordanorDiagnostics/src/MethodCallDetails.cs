/*
 * Trace payload that Logger appends last: prefix, calling instance and return value.
 */
namespace Dordanor.Diagnostics
{
    class MethodCallDetails : LogEventPayload<MethodCallDetails>
    {
        public string RenderingPrefix { get; set; }
        public object CallingObjectInstance { get; set; }
        public object MethodResultValue { get; set; }
    }
}
