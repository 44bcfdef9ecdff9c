/*
 * Event-based package build contract: start with BuildAsync, stop with Cancel, and observe
 * progress and completion through the events.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Dordanor.Io.Packaging
{
    public interface IAsyncPackageBuilder
    {
        void BuildAsync( IEnumerable<PackageFileDefinition> packageDefinition, string outputFilePath );

        void Cancel();

        event ProgressChangedEventHandler ProgressChanged;
        event AsyncCompletedEventHandler AsyncCompleted;
    }
}
