/*
 * Holds a finished operation's outcome. UpdateService sets Cancelled together with Error on
 * failure.
 */
using System;

namespace FmuGenerator.Events
{
    public class AsyncOperationCompletedEventArgs
    {
        public bool Cancelled { get; set; }
        public Exception Error { get; set; }
    }
}
