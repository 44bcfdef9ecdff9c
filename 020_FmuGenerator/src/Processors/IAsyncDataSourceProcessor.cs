/*
 * Declares cancellable asynchronous processing that moves data from a source into a target,
 * reporting progress and completion through events.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.Fmu.Common;

namespace FmuGenerator.Processors
{
    public interface IAsyncDataSourceProcessor
    {
        Task ProcessAsync(IDataSource dataSource, IDataTarget dataTarget);
        void Cancel();
        
        event ProgressChangedEventHandler ProgressChanged;
        event AsyncCompletedEventHandler AsyncCompleted;
    }
}
