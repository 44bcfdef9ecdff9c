using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Io.NeutralFile;
using Dordanor.Vellelio.Io.ScsFileAccess;
using Unity;

// ReSharper disable UnusedMember.Global  Because it's a dynamic command
namespace FmuGenerator.Processors
{
    /// <summary>
    /// Rewrites the directory group of a cooling-system file so that its paths are defined by the
    /// root, and writes the result to the target file.
    /// </summary>
    public class CoolingSystemPathResetter : IAsyncDataSourceProcessor
    {
        public event ProgressChangedEventHandler ProgressChanged;

        public event AsyncCompletedEventHandler AsyncCompleted;

        [Dependency]
        public ILogger Logger { get; set; }

        public async Task ProcessAsync(IDataSource dataSource, IDataTarget dataTarget)
        {
            await Task.Run(() =>
            {
                Process(dataSource, dataTarget);
            });
        }

        /// <summary>
        /// A repeated Cancel is a no-op, so completion is raised at most once from here. A running
        /// Process then stops with an OperationCanceledException instead of completing.
        /// </summary>
        public void Cancel()
        {
            if (_cancellationTokenSource.IsCancellationRequested)
                return;

            _cancellationTokenSource.Cancel();

            AsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, true, null));
        }

        internal void Process(IDataSource dataSource, IDataTarget dataTarget)
        {
            Logger?.Info($"Try to reset directories of {dataSource.FileName}.");

            if (!File.Exists(dataSource.FileName))
            {
                Logger?.Error($"The specified data source {dataSource.FileName} cannot be found.");
                throw new FmuSourceNotFoundException(new[] { dataSource.FileName });
            }

            // A cancelled run stops before the target is touched. Any existing target is deleted
            // up front. It stays deleted if a later step fails or the run is cancelled meanwhile.
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
            if (File.Exists(dataTarget.FileName))
            {
                File.Delete(dataTarget.FileName);
            }

            var file = new ScsFile(dataSource.FileName);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(40, null));

            var scsDirectories = file.CoolingSystem.Root.FirstOrNull("SCS_DIRECTORIES") as ObjectGroup;
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();

            // Files without SCS_DIRECTORIES or already defined by root are copied unchanged.
            if (scsDirectories == null || Convert.ToBoolean(scsDirectories.GetFirstNumericValue("PathDefinedByRoot").Value))
            {
                File.Copy(dataSource.FileName, dataTarget.FileName);
            }
            else
            {
                // Iterating backwards keeps the indices valid while items are removed. Only
                // properties are dropped, and nested groups stay.
                for (int i = scsDirectories.Content.Count - 1; i >= 0; i--)
                {
                    if (scsDirectories.Content[i] is Property p)
                    {
                        scsDirectories.Remove(p);
                    }
                }

                // The flag was removed with the other properties, so it is re-added as 1.
                scsDirectories.Add(new Property("PathDefinedByRoot", new NumericValue(1)));

                file.SaveAs(dataTarget.FileName);
                
            }

            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(80, null));
            Logger?.Info($"Successfully corrected directories of {dataSource.FileName}.");
            AsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, null));
        }

        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    }
}
