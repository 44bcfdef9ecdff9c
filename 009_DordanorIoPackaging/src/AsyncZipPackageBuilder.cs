/*
 * Builds a zip archive from a list of definitions on a background task and reports progress and
 * completion through events. BuildAsync creates a new cancellation token source for each build and
 * runs BuildInternal through Task.Factory.StartNew. Cancel signals that source, which
 * BuildInternal checks before each entry and again before saving. On failure, BuildInternal raises
 * AsyncCompleted with the error and then rethrows. BuildAsync swallows that exception, so the
 * success completion is raised only when the task finishes normally. ProgressChanged is fed from
 * the zip library's save-progress events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;

namespace Dordanor.Io.Packaging
{
    /// <summary>
    /// Describes one archive item: a null FileSystemInfo adds an empty directory entry, a directory
    /// adds its whole tree, and a file adds that file, optionally under another name.
    /// </summary>
    public class PackageFileDefinition
    {
        public FileSystemInfo FileSystemInfo { get; set; }
        public string DirectoryPathInArchive { get; set; }
        /// <summary>
        /// Replacement name for a file entry; null keeps the file's own name, and directories
        /// ignore it.
        /// </summary>
        public string SaveAs { get; set; }
    }

    public class AsyncZipPackageBuilder : IAsyncPackageBuilder
    {
        private CancellationTokenSource _cancellationTokenSource;

        public event AsyncCompletedEventHandler AsyncCompleted;

        public event ProgressChangedEventHandler ProgressChanged;

        public async void BuildAsync(IEnumerable<PackageFileDefinition> packageDefinition, string outputFilePath)
        {
            // Cancel acts on whichever source was created most recently.
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                await Task.Factory.StartNew(() => BuildInternal(packageDefinition, outputFilePath, _cancellationTokenSource.Token));
            }
            catch (Exception)
            {
                // BuildInternal has reported the failure or cancellation through AsyncCompleted already.
                return;
            }

            // Reached only when BuildInternal returned without throwing.
            AsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false,null));
        }

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
        }
           
        private void BuildInternal(IEnumerable<PackageFileDefinition> packageDefinition, string outputFilePath, CancellationToken cancellationToken)
        {
            using (var zipper = new ZipFile())
            {
                zipper.SaveProgress += OnZipperSaveProgressChanged;
                zipper.ZipError += OnZipperErrorOccured;

                try
                {
                    foreach (var definition in packageDefinition)
                    {
                        // break 
                        cancellationToken.ThrowIfCancellationRequested();

                        if (definition.FileSystemInfo == null)
                        {
                            zipper.AddDirectoryByName(definition.DirectoryPathInArchive);
                        }

                        // if file is a directory
                        else if ((definition.FileSystemInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            zipper.AddDirectory(definition.FileSystemInfo.FullName, definition.DirectoryPathInArchive);
                        }
                        else if (definition.SaveAs == null)
                        {
                            zipper.AddFile(definition.FileSystemInfo.FullName, definition.DirectoryPathInArchive);
                        }
                        else
                        {
                            ZipEntry entry = zipper.AddFile(definition.FileSystemInfo.FullName, definition.DirectoryPathInArchive);
                            // Renames by substring replacement in the entry path, e.g.
                            // "docs/a.txt" with SaveAs "b.txt" becomes "docs/b.txt".
                            entry.FileName = entry.FileName.Replace(definition.FileSystemInfo.Name, definition.SaveAs);
                        }

                    }

                    // This check stops the output file from being written after a cancel during
                    // the loop.
                    cancellationToken.ThrowIfCancellationRequested();

                    // save 
                    zipper.Save(outputFilePath);
                }
                catch (Exception error)
                {
                    // Every failure, including cancellation, is reported with Cancelled true and
                    // the exception as Error. The rethrow makes BuildAsync skip its success event.
                    AsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, true, null));
                    throw;
                }
                finally
                {
                    zipper.SaveProgress -= OnZipperSaveProgressChanged;
                    zipper.ZipError -= OnZipperErrorOccured;
                }
            }
        }

        private void OnZipperErrorOccured(object sender, ZipErrorEventArgs e)
        {
            // Marks the save as cancelled and throws the reported exception, so an error on one
            // entry becomes a failure of the whole save.
            e.Cancel = true;
            throw e.Exception;
        }

        private void OnZipperSaveProgressChanged(object sender, SaveProgressEventArgs e)
        {
            // Only after-each-entry events count, and the total check avoids division by zero;
            // with integer division, 3 of 4 saved gives 75.
            if ((e.EntriesTotal > 0) && (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry))
            {
                var percentage = e.EntriesSaved * 100 / e.EntriesTotal;

                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percentage, null));
            }
        }
    }
}
