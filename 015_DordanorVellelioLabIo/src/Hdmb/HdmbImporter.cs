/*
 * Lets the user pick HDMB files in a file dialog and publishes the outcome as an
 * ImportWizardCompleted event, either with one FileBinding per chosen name or flagged as
 * cancelled. Nothing is loaded here; the published bindings are what a later call to the inherited
 * Import expects.
 */
using System.Collections.Generic;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.VellelioLab.Io.Excel.Events;
using Dordanor.Multilingual;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Unity;

namespace Dordanor.VellelioLab.Io.Hdmb
{
    // queries the HDMB specific <see cref="FileBinding"/> and publishes the result via the event aggregator.
    public class HdmbImporter : Importer
    {
        public HdmbImporter(IUnityContainer unityContainer, FileFormat supportedFileFormat)
            : base(unityContainer, supportedFileFormat)
        {
            // Resolved once per importer, so the container must already hold an IGetFilenameDialog
            // when the factory creates this type.
            _fileDialogService = unityContainer.Resolve<IGetFilenameDialog>();
        }

        public override void QueryFileBindings()
        {
            // The default extension and the filter come from Resource, not from
            // SupportedFileFormat.FileDialogFilter.
            if (_fileDialogService.GetFilenamesForLoad(out var fileNames, Resource.DefaultDataFileFileExt,
                                                       Resource.DataFileExtFilter) == true)
            {
                Logger.Info(CallerMemberInfo.Create(GetType(), "QueryFileBindings"),
                            $"user selected <{string.Join(",", fileNames)}>");

                var fileBindings = new List<FileBinding>();
                // Bindings keep the order of the chosen names.
                fileBindings.AddRange(fileNames.Select(fn => new FileBinding(fn)));

                // publish event for further processing

                EventAggregator.GetEvent<ImportWizardCompleted>().Publish(
                                new ImportWizardCompletedEventArgs {Cancelled = false, FileBindings = fileBindings});
            }
            else
            {
                // The cancelled event leaves FileBindings unset, so subscribers should check
                // Cancelled before reading it.
                Logger.Info(CallerMemberInfo.Create(GetType(), "QueryFileBindings"),
                            "user cancelled HDMB import");
                // use event aggregator to notify the client
                EventAggregator.GetEvent<ImportWizardCompleted>().Publish(
                                new ImportWizardCompletedEventArgs{Cancelled = true});
            }
        }

        private readonly IGetFilenameDialog _fileDialogService;
    }
}
