/*
 * Wraps the Dispatcher of the thread that constructs it, so it has to be created on the thread
 * that callbacks should run on.
 */
using System;
using System.Windows.Threading;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class WPFDispatch :IDispatch
    {
        private Dispatcher _dispatcher;
        public WPFDispatch()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }
        public void BeginInvoke(Delegate method, params object[] args)
        {
            // Queues the call and returns at once without waiting for it to run.
            _dispatcher.BeginInvoke(method, args);
        }
    }
}
