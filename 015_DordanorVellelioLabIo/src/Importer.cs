using System.Collections.Generic;
using Dordanor.Diagnostics;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Prism.Events;
using Unity;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Base for format-specific importers: subclasses pick the files, this class loads them one by
    /// one and reports issues, progress and the result.
    /// </summary>
    public abstract class Importer : IImporter
    {
        protected Importer(IUnityContainer unityContainer, FileFormat supportedFileFormat)
        {
            UnityContainer      = unityContainer;
            Logger              = unityContainer.Resolve<ILogger>();
            PersistentData      = unityContainer.Resolve<IReadOnlyDocumentRepository>();
            Loading             = null;
            SupportedFileFormat = supportedFileFormat;
            EventAggregator     = unityContainer.Resolve<IEventAggregator>();

            // The loader is created once per importer, so IFileLoaderFactory must be registered
            // before any importer is built.
            var factory = unityContainer.Resolve<IFileLoaderFactory>();
            FileLoader = factory.Create(SupportedFileFormat);
        }


        protected ILogger                   Logger;
        protected IFileLoaderAsync            FileLoader;
        protected IReadOnlyDocumentRepository PersistentData;
        protected System.ComponentModel.AsyncCompletedEventArgs      Loading;
        protected IUnityContainer           UnityContainer;
        protected FileFormat                SupportedFileFormat;
        protected IEventAggregator          EventAggregator;

        public abstract void QueryFileBindings();

        /// <summary>
        /// Blocks until every binding has been handled. Loader events are forwarded only while this
        /// call runs.
        /// </summary>
        public void Import(IList<FileBinding> fileBindings)
        {
            Loading = null;
            FileLoader.ProgressChanged  += OnFileLoaderProgressChanged;
            FileLoader.ProgressCompleted += OnFileLoaderProgressCompleted;

            var loadedDocuments = new List<VizDocument>();

            foreach (var fileBinding in fileBindings)
            {
                var fileName = fileBinding.Source.FullName;

                var finished = false;
                // The same binding is retried as long as a handler supplies an alternative file
                // name after a read error.
                while (finished == false)
                {
                    // duplicate check
                    if (PersistentData.ContainsFile(fileName) == true)
                    {
                        var e = new ImportIssueEventArgs
                            {Issue = ImportIssue.FileAlreadyInProject, FileName = fileName};
                        OnImportIssueOccurred(e);
                        if (e.Handled == false)
                        {
                            // handler did not handle the issue: skip this file
                            finished = true;
                            // With finished set, continue leaves the retry loop and moves to the
                            // next binding.
                            continue;
                        }

                        // otherwise: continue with the file and import it
                    }

                    // start asynchronous file reading and wait until it is finished
                    Logger.Info(CallerMemberInfo.Create(GetType(), "Import"),
                                $"Start loading data from {fileBinding.Source.Name}");
                    // Waits synchronously, so files load strictly one after another in list order.
                    var document = FileLoader.LoadFileAsync(fileBinding).GetAwaiter().GetResult();
                    Logger.Info(CallerMemberInfo.Create(GetType(), "Import"),
                                $"Finished loading {fileBinding.Source.Name}");
                    if (document != null)
                    {
                        loadedDocuments.Add(document);
                        finished = true;
                    }
                    else
                    {
                        var e = new ImportIssueEventArgs
                            {Issue = ImportIssue.ReadError, FileName = fileName};
                        OnImportIssueOccurred(e);
                        // wait until handler has finished notification,
                        // EITHER with an hint that the client code has started further actions
                        // and can move on, OR
                        // that there was a solution that should lead to another loading approach (e.g. that the user chose another file)
                        if (e.Handled == true)
                        {
                            // the client code has instructed to retrieve another filename
                            // ATTENTION: if no other filename has been supplied, there is nothing this importer can do
                            if (string.IsNullOrEmpty(e.AlternativeFilename) == false)
                            {
                                fileName = e.AlternativeFilename;
                                // The binding is changed in place, so the caller's list sees the
                                // new source. The duplicate check runs again for the new name.
                                fileBinding.UpdateSource(fileName);
                            }
                            else
                            {
                                // required action by client was finished but no action was taken:
                                // skip this file
                                finished = true;
                            }
                        }
                        else
                        {
                            // required action of client was skipped: give up on this file and move on...
                            finished = true;
                        }
                    }
                }
            }

            // Detached so a later Import on the same importer does not forward each loader event
            // twice.
            FileLoader.ProgressChanged  -= OnFileLoaderProgressChanged;
            FileLoader.ProgressCompleted -= OnFileLoaderProgressCompleted;
            Logger.Info(CallerMemberInfo.Create(GetType(), "Import"),
                        $"Loaded {loadedDocuments.Count} files successfully");
            // Error comes from the last completion the loader reported in this call, or is null if
            // it reported none.
            OnCompleted(new ImportCompletedEventArgs
                {LoadedDocuments = loadedDocuments, Error = Loading?.Error});
        }

        protected void OnCompleted(ImportCompletedEventArgs args)
        {
            ProgressCompleted?.Invoke(this, args);
        }

        private void OnFileLoaderProgressCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Loading = e;
        }

        private void OnFileLoaderProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        protected virtual void OnImportIssueOccurred(ImportIssueEventArgs args)
        {
            ImportIssueOccurred?.Invoke(this, args);
        }


        public virtual event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        // ReSharper disable once InconsistentNaming
        public virtual event ImportCompletedEventHandler        ProgressCompleted;
        
        public virtual event ImportIssueEventHandler ImportIssueOccurred;
    }
}
