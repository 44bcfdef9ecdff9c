/*
 * Runs a job on a worker thread kept in Thread: Wait joins it with a timeout, and Stop aborts it,
 * turns any exception from abort or join into an empty progress report, and then calls
 * OnAbortCleanUp.
 */
using System.Linq;
using System.Threading;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// <para>Intended to use for threaded Visualizer jobs</para>
    /// </summary>
    public abstract class VizJobComplexAsyncBase : VizJobComplexBase
    {
        protected Thread Thread;

        public override bool Wait(int msec)
        {
            // True when no thread was started or it ended within msec.
            return Thread == null || Thread.Join(msec);
        }
        public override void Stop(bool wait)
        {
            if (Thread != null)
            {
                try
                {
                    Thread.Abort();
                    if (wait)
                        Thread.Join();
                }
                catch
                {
                    FireOnProgress(new JobEventHandlerArgs_Report());
                }

                OnAbortCleanUp();
            }
        }

        protected virtual void OnAbortCleanUp()
        {
        }
    }
}
