/*
 * Builds the dependency injection container: the named configuration section is applied first,
 * then a logger, the file format table, the shared document data and a data series factory are
 * registered. Finally a file name dialog resolved from the container gets its default path. The
 * file format table pairs each format's display data with its binding, importer and loader types.
 */
using Dordanor.VellelioLab.Io;
using Dordanor.VellelioLab.Io.Hdmb;
using Dordanor.VellelioLab.Io.Excel;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Multilingual;
using Microsoft.Practices.Unity.Configuration;
using System;
using System.Collections.Generic;
using System.Configuration;
using Unity;
using Unity.Injection;
using Dordanor.Diagnostics;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class UnityContainerCreator {
        public static IUnityContainer Create(string unitySectionName) {
            // The named section must exist in the application configuration; otherwise GetSection
            // returns null and calling Configure on it throws NullReferenceException.
            UnityContainer unityContainer = new UnityContainer();
            ((UnityConfigurationSection)ConfigurationManager.GetSection(unitySectionName)).Configure(unityContainer);


            unityContainer.RegisterInstance<ILogger>(Logger.GetCurrentClassLogger());

            var fileFormatRelationships = CreateFileFormatRelationships();

            unityContainer.RegisterInstance<IFileFormatRelationships>(fileFormatRelationships);
            // The same FileFormatRelationships object serves both interfaces.
            unityContainer.RegisterInstance(typeof(IFileFormatConverter), fileFormatRelationships);
            unityContainer.RegisterInstance<IReadOnlyDocumentRepository>(VizPersistentData.Data);

            // The constructor gets a Func, so the singular name is read from Resource at each call
            // rather than once at registration.
            unityContainer.RegisterType<IDataSeriesFactory, DataSeriesFactory>(
                new InjectionConstructor(
                    new Func<string>(() => Resource.DataSeriesSingular)
                )
            );

            // Must come after the configuration section is applied, because IGetFilenameDialog is
            // not registered in this method and must be resolvable from the configured container.
            SetDefaultPathToFileDialog(unityContainer);

            return unityContainer;
        }

        public static FileFormatRelationships CreateFileFormatRelationships() {
            var fileFormats = new List<Tuple<FileFormat, Type, Type, Type>> {
                new Tuple<FileFormat, Type, Type, Type>(
                    CreateHdmbFileFormat(), typeof(DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding), typeof(HdmbImporter), typeof(HdmbFileLoader)
                    ),
                new Tuple<FileFormat, Type, Type, Type>(
                    CreateExcelFileFormat(), typeof(ExcelFileBinding), typeof(ExcelImporter), typeof(ExcelFileLoader)
                    )
            };
            return new FileFormatRelationships(fileFormats);
        }

        internal static FileFormat CreateExcelFileFormat() {
            // The Excel extension resource holds several extensions separated by semicolons, and
            // each becomes one list entry.
            return new FileFormat(
                () => Resource.ExcelDisplayName,
                Properties.Resources.ExcelLogo,
                Resource.ExcelDataFileFileExt.Split(';').ToList(),
                Resource.ExcelFileExtFilter
            );
        }

        internal static FileFormat CreateHdmbFileFormat() {
            return new FileFormat(
                () => Resource.HdmbDisplayName,
                Properties.Resources.VELLELIO_lab,
                new List<string> {
                    Resource.DefaultDataFileFileExt
                },
                Resource.DataFileExtFilter
            );
        }

        internal static void SetDefaultPathToFileDialog(IUnityContainer unityContainer) {
            IGetFilenameDialog fileNameDialog = unityContainer.Resolve<IGetFilenameDialog>();
            fileNameDialog.DefaultDataFilePath = PathUtil.GetDefaultFilePath();
        }
    }
}
