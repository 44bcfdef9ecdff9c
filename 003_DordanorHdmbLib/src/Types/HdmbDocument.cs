using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;
using Dordanor.Translation;
using Unity;
using Unity.Resolution;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    ///     Stellt das HDMB Dokument dar.
    ///     Beinhaltet die Sammlung von anzulegenden komponenten und erstellt eine ordnerstruktur.
    ///     Parent: -
    ///     Child: HdmbComponent
    /// </summary>
    public class HdmbDocument : IHdmbDocument
    {
        private readonly IUnityContainer _unityContainer;

        #region Fields

        #region ClassInfo

        private const String KeywordElementClassesInfo = "ClassesInfo";
        private const String KeywordElementClassInfo = "ClassInfo";
        private const String KeywordAttributeClassName = "Class";
        private const String KeywordAttributeClassVersion = "Version";
        /// <summary>
        /// Static, so versions are shared by every HdmbDocument in the AppDomain.
        /// </summary>
        private static readonly Dictionary<String, Int32> CurrentClassVersions = new Dictionary<String, Int32>();
        private static readonly Dictionary<String, Int32> LoadedClassVersions = new Dictionary<String, Int32>();
        public const String HdmbVersionsFilename = "ClassVersions.xml";

        #endregion

        /// <summary>
        ///     Prefix to escape reserved file names of the file system.
        /// </summary>
        private const String PrefixComName = "$$";

        private static char[] delSlash = new char[] { '/' };
        private static char[] delPoint = new char[] { '.' };

        /// <summary>
        ///     Die Liste aller verfügbaren Type. komponenten.
        /// </summary>
        private readonly Dictionary<String, HdmbComponent> _types = new Dictionary<String, HdmbComponent>();

        /// <summary>
        ///     Die Liste aller verfuegbaren Instanz. komponenten.
        /// </summary>
        private readonly Dictionary<String, HdmbComponent> _components = new Dictionary<String, HdmbComponent>();

        /// <summary>
        ///     Die Liste aller verfuegbaren Typerweiterungs komponenten.
        /// </summary>
        private readonly Dictionary<String, HdmbComponent> _extensions = new Dictionary<String, HdmbComponent>();

        /// <summary>
        ///     Der aktuelle Pfad des Dokuments.
        /// </summary>
        private String _hdmbFileName;

        /// <summary>
        ///     Der aktuelle Pfad des exportierten Dokuments, wenn existent.
        /// </summary>
        private String _xmlFileName;

        #region Thread

        /// <summary>
        ///     Der Mutex der die Liste der zu speicherung klassen enthält.
        /// </summary>
        private readonly Object _saveComponentsMutex = new Object();

        /// <summary>
        ///     Der zur schedulung der speicher threads verwendete event.
        /// </summary>
        private readonly EventWaitHandle _waiter = new AutoResetEvent(false);

        /// <summary>
        ///     Der thread scheduled das speichern
        /// </summary>
        private readonly Queue<HdmbComponent> _saveComponents = new Queue<HdmbComponent>();

        /// <summary>
        ///     Der thread (return) der speichert
        /// </summary>
        private Thread _saveThread;

        /// <summary>
        ///     Der thread der solange laufen muss bis alle daten gespeichert wurden
        /// </summary>
        private Boolean _runSaveActive = true;

        #endregion

        #region Progress
        public event HdmbProgressInfoEventHandler HdmbProgressInfo;

        /// <summary>
        ///     Der Fortschrittsbalken.
        /// </summary>
        private Int32 _loadProgress;

        /// <summary>
        ///     Die Gesamt Packageparts in der hdmb datei.
        /// </summary>
        private Int32 _partCount;

        /// <summary>
        ///     Der Teilfortschritt
        /// </summary>
        private Int32 _partCounter;

        #endregion

        /// <summary>
        ///     Der aktuell im HDMB Document verwendete Kulturraum.
        /// </summary>
        private readonly CultureInfo _culture;

        /// <summary>
        ///     Der aktuell geöffnete Package stream.
        /// </summary>
        private Package _package;

        /// <summary>
        /// Der Logger.
        /// </summary>
        private ILogger _logger;

        #endregion

        #region C´tor

        public HdmbDocument(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;

            _logger = unityContainer?.Resolve<ILogger>();

            _culture = Thread.CurrentThread.CurrentCulture;

            // Hdmb has always to run in the specific culture (no kind of conversion should be done due to solver computtions)
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Resources.HdmbCulture);

            HdmbState = HdmbDocumentState.Ok;

            LogAppDomain();
        }

        #endregion

        #region File

        /// <summary>
        ///     Closes the hdmb document properly if it isn't properly closed
        /// </summary>
        ~HdmbDocument()
        {
            _package?.Close();
        }

        /// <summary>
        ///     Setzt den Filenamen und initialisiert den Stream.
        /// </summary>
        /// <param name="fileName">Der aktuelle dateiname.</param>
        /// <returns>Gibt true zurück wenn der filename gesetzt wurde oder false wenn er bereits gesetzt wurde.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool SetFileName(string fileName)
        {
            if (_package != null)
            {
                _logger?.Info(CallerMemberInfo.Create(GetType()), string.Format(Resources.FilnameAlreadySet, fileName));
                return false;
            }

            try
            {
                // FileMode.Create overwrites any existing file at this path.
                _package = Package.Open(fileName, FileMode.Create, FileAccess.ReadWrite);
                _hdmbFileName = fileName;

                // The save thread is started only once a package exists; RunSave writes into
                // _package without further checks.
                _saveThread = new Thread(RunSave);
                _saveThread.Start();
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                // A failure in Package.Open leaves _package null, so only a failed thread start
                // closes an open package. _package itself is not reset, so a later SetFileName
                // call still returns false.
                _package?.Close();

                _logger?.Fatal(CallerMemberInfo.Create(GetType()), exc);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Dumps some AppDomain information to the log file.
        /// </summary>
        private void LogAppDomain()
        {
            var appDomain = AppDomain.CurrentDomain;
            _logger?.Log(LogLevel.Info, CallerMemberInfo.Create(GetType()), $"Used AppDomain: ID '{appDomain.Id} FriendlyName '{appDomain.FriendlyName}' | BaseDirectory '{appDomain.BaseDirectory}' | DynamicDirectory '{appDomain.DynamicDirectory}'", Dordanor.Diagnostics.AdditionalMessageData.Create("", MessageClassifications.None, "", DateTime.Now));
        }

        private void RunSave()
        {
            int numberComps = 0;

            // The loop keeps running after Close clears _runSaveActive until the queue it last saw
            // is empty, so components queued before Close are still written.
            while (_runSaveActive || numberComps > 0)
            {
                HdmbComponent tempComp = null;

                lock (_saveComponentsMutex)
                {
                    numberComps = _saveComponents.Count;
                    if (numberComps > 0)
                    {
                        tempComp = _saveComponents.Dequeue();
                        numberComps--;
                    }
                }

                if (tempComp != null)
                {
                    try
                    {
                        if (_logger != null && _logger.IsEnabled(LogLevel.Debug))
                        {
                            _logger?.Debug(CallerMemberInfo.Create(GetType()), string.Format(Resources.StartSavingThreadMessage, tempComp.ComponentID));
                        }
                        // Runs outside the lock so AddSaveTask callers are not blocked while a
                        // component writes to the package.
                        tempComp.SaveFinishedIterations(_package);
                        // Flushes after each component so parts written so far reach the file even
                        // if a later save fails.
                        _package.Flush();
                    }
                    catch (Exception exc)
                    {
                        HdmbState = HdmbDocumentState.Corrupt;
                        _logger?.Fatal(CallerMemberInfo.Create(GetType()), "Unexpected error occured while saving data.", exc, tempComp.ComponentID, AdditionalMessageData.Create("", MessageClassifications.None, "", DateTime.Now));
                        LogAppDomain();
                        // Aborting the current thread ends RunSave; queued components that were
                        // not yet saved stay unsaved and the state remains Corrupt.
                        _saveThread.Abort(); // note: every thread will be terminated; wait will be interrupted of waiter will be signal etc.
                    }

                }
                else if (numberComps == 0)
                {
                    // Waits only when the queue was empty at the last check; AddSaveTask sets the
                    // auto-reset event after enqueuing, so an item added between the check and the
                    // wait still wakes this thread.
                    _waiter.WaitOne();
                }
            }
        }

        private void AddSaveTask(HdmbComponent comp)
        {
            lock (_saveComponentsMutex)
            {
                // A component already waiting in the queue is not added twice; its next save picks
                // up all of its finished iterations.
                if (!_saveComponents.Contains(comp))
                {
                    _saveComponents.Enqueue(comp);
                }

            }
            // Signalled even when nothing was enqueued; the loop then finds the queue empty and
            // waits again.
            _waiter.Set();
        }

        /// <summary>
        ///     Schliesst den Stream auf das Dokument.
        /// </summary>
        /// <returns>Gibt true zurück wenn das speichern der Typen und Komponenten fehlerfrei ist.</returns>
        public bool Close()
        {
            // Order matters: the flag is cleared first, the waiter is signalled to release a
            // waiting loop, and Join waits until every queued component is saved before types and
            // class info are written.
            _runSaveActive = false;
            _waiter.Set();
            // Close assumes SetFileName started the save thread; without it _saveThread is null
            // here.
            _saveThread.Join();

            try
            {
                // Types are written only on Close, after all dynamic data has been saved by the
                // background thread.
                SaveTypes(_package);

                foreach (HdmbComponent co in _components.Values)
                {
                    co.CloseComponent(_package);
                    co.FreeMemory();
                }

                // Class versions are written last so they cover every class registered while
                // components were closed.
                SaveClassInfo(_package);

                _package.Close();
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Fatal(CallerMemberInfo.Create(GetType()), exc);

                if (_package != null)
                {
                    _package.Close();
                    _package = null;
                }
                throw;
            }

            return true;
        }
        
        #endregion

        #region XmlDescriptor

        /// <summary>
        /// Gets the version for class provided as argument from loaded class information or current version if not available in loaded class information 
        /// </summary>
        internal static Int32 GetLoadedClassVersion(Type type)
        {
            // Versions are keyed by the full type name from Type.ToString(), so renaming or moving
            // a class changes its key.
            var className = type.ToString();
            // When the class name is missing, each HdmbLegacyTypeAttribute name is tried in turn
            // and the first match wins. If none matches, loadedVersion keeps the default 0 from
            // the failed TryGetValue.
            if (!LoadedClassVersions.TryGetValue(className, out var loadedVersion))
            {
                var customAttributes = type.GetCustomAttributes(typeof(HdmbLegacyTypeAttribute));
                foreach (var attribute in customAttributes as Attribute[] ?? customAttributes.ToArray())
                {
                    String legacyName = (attribute as HdmbLegacyTypeAttribute)?.LegacyName ?? String.Empty;
                    if (LoadedClassVersions.TryGetValue(legacyName, out loadedVersion))
                    {
                        break;
                    }
                }
            }
            return loadedVersion;
        }

        /// <summary>
        /// Cleans loaded class information
        /// </summary>
        internal static void CleanLoadedClassInfo()
        {
            LoadedClassVersions.Clear();
        }

        private void SaveClassInfo(Package package)
        {
            Uri uri = PackUriHelper.CreatePartUri(new Uri(HdmbVersionsFilename, UriKind.Relative));
            PackagePart packagePart = package.CreatePart(uri, "text/xml", CompressionOption.Maximum);
            
            using (var memoryStream = new MemoryStream())
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    NewLineOnAttributes = false,
                };
                using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                {
                    writer.WriteStartDocument();
                    WriteClassInfo(writer);
                    writer.WriteEndDocument();
                }
                memoryStream.Position = 0;
                if (packagePart != null)
                {
                    CopyStreamToStream(memoryStream, packagePart.GetStream());
                    package.CreateRelationship(packagePart.Uri, TargetMode.Internal, Resources.TypeRelationShipType);
                }
            }
        }

        private static void LoadClassInfo(Package package)
        {
            // Clears the static table first so versions from an earlier file don't mix with this
            // one. A file without a version part therefore leaves the table empty.
            CleanLoadedClassInfo();
            foreach (PackageRelationship relation in package.GetRelationshipsByType(Resources.TypeRelationShipType))
            {
                Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relation.TargetUri);
                // The version part shares the type relationship type, so it is told apart only by
                // its file name.
                if (partUri.OriginalString.EndsWith(HdmbVersionsFilename))
                {
                    PackagePart packagePart = package.GetPart(partUri);
                    var doc = new XmlDocument();
                    doc.Load(packagePart.GetStream());
                    // Only the first ClassesInfo element is read; a missing element makes
                    // xmlElement null and ReadClassInfo throws.
                    var xmlElement = doc.GetElementsByTagName(KeywordElementClassesInfo)[0] as XmlElement;
                    ReadClassInfo(xmlElement);
                    return;
                }
            }
        }

        private static void WriteClassInfo(XmlWriter writer)
        {
            writer.WriteStartElement(KeywordElementClassesInfo);

            foreach (KeyValuePair<String, Int32> item in CurrentClassVersions)

            {
                writer.WriteStartElement(KeywordElementClassInfo);
                writer.WriteAttributeString(KeywordAttributeClassName, item.Key);
                writer.WriteAttributeString(KeywordAttributeClassVersion, item.Value.ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private static void ReadClassInfo(XmlElement xmlElement)
        {
            foreach (XmlElement classInfoElement in xmlElement.GetElementsByTagName(KeywordElementClassInfo))
            {
                // A repeated class name keeps the last version read; a version that is not an
                // integer makes Int32.Parse throw and the load fails.
                LoadedClassVersions[classInfoElement.GetAttribute(KeywordAttributeClassName)] =
                    Int32.Parse(classInfoElement.GetAttribute(KeywordAttributeClassVersion));
            }
        }

        internal static void RegisterUsedClass(Type type, Int32 version)
        {
            // Updates both tables so a class registered during this session reads back its current
            // version through GetLoadedClassVersion.
            CurrentClassVersions[type.ToString()] = version;
            LoadedClassVersions[type.ToString()] = version;
        }

        #endregion

        #region WriteTypes

        private void SaveTypes(Package package)
        {
            foreach (HdmbComponent type in _types.Values)
            {
                SaveType(package, type);
            }
        }

        private void SaveType(Package package, HdmbComponent type)
        {
            SaveTypeInfo(package, type);
            SaveTypeIcon(package, type);
        }

        /// <summary>
        ///     Creates the componentinfo entry in pool of package
        /// </summary>
        /// <param name="package">The actual package.</param>
        /// <param name="type">The actual type.</param>
        private void SaveTypeInfo(Package package, HdmbComponent type)
        {
            Uri uri = PackUriHelper.CreatePartUri(new Uri(CreateCompleteTypeSegment(type.ID), UriKind.Relative));
            PackagePart packagePart = package.CreatePart(uri, "text/xml", CompressionOption.Maximum);

            using (var memoryStream = new MemoryStream())
            {
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    NewLineOnAttributes = false,
                };

                using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                {
                    writer.WriteStartDocument();
                    type.WriteTypeInfo(writer);
                    writer.WriteEndDocument();
                }

                memoryStream.Position = 0;

                if (packagePart != null)
                {
                    CopyStreamToStream(memoryStream, packagePart.GetStream());
                    package.CreateRelationship(packagePart.Uri, TargetMode.Internal, Resources.TypeRelationShipType);
                }
            }
        }

        /// <summary>
        /// Creates the icon part in package if icon is existent.
        /// </summary>
        /// <param name="package">The actual package.</param>
        /// <param name="type">The actual type.</param>
        private void SaveTypeIcon(Package package, HdmbComponent type)
        {
            if (type.Icon != null)
            {
                // icon
                using (var memoryStream = new MemoryStream())
                {
                    type.Icon.Save(memoryStream);
                    memoryStream.Position = 0;
                    Uri uri1 = PackUriHelper.CreatePartUri(
                        new Uri(CreateCompleteIconPath(type.ID), UriKind.Relative));
                    PackagePart packagePart1 = package.CreatePart(uri1, "application/octet-stream",
                        CompressionOption.Maximum);
                    if (packagePart1 != null)
                    {
                        package.CreateRelationship(packagePart1.Uri, TargetMode.Internal,
                            Resources.IconRelationship);
                        CopyStreamToStream(memoryStream, packagePart1.GetStream());
                    }
                }
            }
        }

        /// <summary>
        ///     Kopiert einen Stream in einen anderen Streams.
        /// </summary>
        /// <param name="source">Der Quellstream.</param>
        /// <param name="target">Der Zielstream.</param>
        internal static void CopyStreamToStream(Stream source, Stream target)
        {
            var buffer = new byte[4096];
            int readBytes;
            while ((readBytes = source.Read(buffer, 0, 4096)) > 0)
            {
                target.Write(buffer, 0, readBytes);
            }
        }

        /// <summary>
        ///     Erstellt einen pool type namen.
        /// </summary>
        /// <param name="filename">der base dateiname.</param>
        /// <returns>Der aus der Resources Datei erstellte Type namen.</returns>
        private static string CreateCompleteTypeSegment(string filename)
        {
            string retName = CreateCOM_NeutralName(filename);
            // Part paths use a slash as separator, the pack URI form on every platform. For
            // example, type ID "COM1" becomes "$$COM1" inside the type pool folder.
            return String.Concat(Resources.TypePool, "/", retName, ".", Resources.TypeFileExtension);
        }

        /// <summary>
        ///     Erstellt einen pool icon namen.
        /// </summary>
        /// <param name="filename">der base dateiname.</param>
        /// <returns>Der aus der Resources Datei erstellte icon namen.</returns>
        internal static string CreateCompleteIconPath(string filename)
        {
            string retName = CreateCOM_NeutralName(filename);

            return String.Concat(Resources.ResourcePool, "/", retName, ".", Resources.IconExtension);
        }

        private static string CreateCOM_NeutralName(string name)
        {
            // Any name that starts with "COM", in any letter case, gets the "$$" prefix, including
            // names like "Compressor"; CreatComponentnameFromNetral removes the prefix again when
            // loading.
            if (name.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase))
            {
                // Windows reserves device names such as COM1, so such names cannot be used as file
                // names.
                return PrefixComName + name; // Prefix to escape Filesystem of Windows
            }

            return name;
        }

        internal static String CreateCompleteComponentSegmentDyn(String name)
        {
            string retName = CreateCOM_NeutralName(name);
            // For example, component "Pump" maps to DataPool/Pump/Pump.dyn.<DataFileExtension>,
            // with one folder per component.
            return string.Concat(Resources.DataPool, "/", retName, "/", retName, ".dyn.",
                Resources.DataFileExtension);
        }

        internal static String CreateCompleteComponentSegmentStat(String name)
        {
            string retName = CreateCOM_NeutralName(name);
            return string.Concat(Resources.DataPool, "/", retName, "/", retName, ".stat.",
                Resources.DataFileExtension);
        }

        internal static String CreateCompleteCompExtSeg(String name)
        {
            string retName = CreateCOM_NeutralName(name);
            return string.Concat(Resources.DataPool, "/", retName, "/", retName, ".",
                Resources.TypeFileExtension);
        }

        #endregion

        #region Load
        
        /// <summary>
        ///     Lädt eine HDMB datei Typ.
        /// </summary>
        /// <param name="fileName">Der aktuell zu ladende Dateiname.</param>
        /// <returns>Gibt true zurück wenn die Types fehlerfrei geladen wurden.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int LoadWithoutComponents(string fileName)
        {
            if (!ValidateFileName(fileName))
            {
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.NoSuchFile);
                return 1;
            }

            try
            {
                // Brute force: every time something got loaded we destroy all references ...
                Cleanup();

                // Opened read-only and kept in _package so that LoadComponent, LoadCompIteration
                // and the other single loads can read from it later.
                _package = Package.Open(fileName, FileMode.Open, FileAccess.Read);

                GetPackageInfo(_package);

                LoadClassInfo(_package);

                _hdmbFileName = fileName;

                LoadTypes(_package);
                LoadTypeExtensions(_package);
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.ErrFailedToLoad, fileName), exc);

                Cleanup();
                return 1;
            }

            // Loaded versions are needed only while types are read; clearing them here makes later
            // lookups fall back to legacy names or 0.
            CleanLoadedClassInfo();

            UpdateProgressStatus();

            return 0;
        }

        public void Cleanup()
        {
            _package?.Close();
            _package = null;
            _types.Clear();
            _components.Clear();
            _extensions.Clear();
        }

        /// <summary>
        ///     Loads a hdmb file.
        /// </summary>
        /// <param name="fileName">Filename of the hdmb file.</param>
        /// <returns>True if succesfull.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int Load(string fileName)
        {
            if (!ValidateFileName(fileName))
            {
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.NoSuchFile);
                return 1;
            }

            try
            {
                // This package is disposed at the end of the using block, so it is not kept in
                // _package; single-component loads after Load find no open package unless one was
                // kept from earlier.
                Cleanup();

                using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    GetPackageInfo(package);

                    LoadClassInfo(package);

                    _hdmbFileName = fileName;

                    LoadTypes(package);
                    LoadTypeExtensions(package);
                    LoadComponents(package);
                }
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.ErrFailedToLoad, fileName), exc);

                _package = null;
                return 1;
            }

            _package?.Close();

            CleanLoadedClassInfo();

            UpdateProgressStatus();
            
            return 0;
        }

        private void GetPackageInfo(Package package)
        {
            _partCount = package.GetParts().Count();
        }

        /// <summary>
        ///     Loads a hdmb file. (but only the types, no components)
        /// </summary>
        /// <param name="fileName">Hdmb file to load.</param>
        /// <returns>True if succesfull.</returns>
        public int LoadStructure(string fileName)
        {
            // Loading the structure is loading the types without the components.
            return LoadWithoutComponents(fileName);
        }

        /// <summary>
        ///     Loads a specific part of the xml file.
        /// </summary>
        /// <param name="componentId">The component to load.</param>
        public void LoadComponent(string componentId)
        {
            HdmbComponent hdmbComponent = CheckAndGetComponent(componentId);
            if (hdmbComponent == null)
                return;

            hdmbComponent.ClearIterations();

            // The dynamic part is located by comparing the component ID taken from each part URI;
            // only the first match is loaded.
            foreach (PackageRelationship dynRel in _package.GetRelationshipsByType(Resources.DataRelationShipTypeDyn))
            {
                if (componentId.Equals(GetComponentIDFromUri(dynRel.TargetUri)))
                {
                    LoadBinaryData(_package, dynRel, hdmbComponent);
                    break;
                }
            }

            foreach (
                PackageRelationship statRel in _package.GetRelationshipsByType(Resources.DataRelationShipTypeStat))
            {
                if (componentId.Equals(GetComponentIDFromUri(statRel.TargetUri)))
                {
                    LoadBinaryData(_package, statRel, hdmbComponent);
                    break;
                }
            }
        }

        #region HDMBViewer

        /// <summary>
        ///     Loads the specific iteration step of a component.
        /// </summary>
        /// <param name="componentId">The id of the component.</param>
        /// <param name="iterationNr">The iteration to load.</param>
        /// <returns>The dynamic values of the iteration step.</returns>
        public IHdmbValueGroup LoadCompIteration(String componentId, Int64 iterationNr)
        {
            HdmbComponent comp = CheckAndGetComponent(componentId);
            if (comp == null)
                return null;

            if (iterationNr < 0)
            {
                _logger?.Warn(CallerMemberInfo.Create(GetType()), Resources.NoValidParamsAtMethod);
                return null;
            }

            comp.ClearIterations();
            // Each iteration takes a fixed Size bytes in the dynamic part, so iteration n starts
            // at Size * n. For example, with Size 40, iteration 3 starts at byte 120.
            Int64 dynRelsize = ((HdmbGroup) comp.DynamicValues).Size;
            Int64 startpos = dynRelsize*iterationNr;
            PackageRelationship dynRel =
                _package.GetRelationshipsByType(Resources.DataRelationShipTypeDyn)
                    .FirstOrDefault(relation => componentId.Equals(GetComponentIDFromUri(relation.TargetUri)));

            if (dynRel == null) // nothing to load 
                return null;

            try
            {
                BinaryReader dynRelReader = new BinaryReader(_package.GetPart(dynRel.TargetUri).GetStream());
                comp.LoadIteration(dynRelReader, startpos, 0);
                dynRelReader.Close();
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.ErrorReadComponentData, exc);
            }

            // Also runs after a read error, so the result may be an empty or partly loaded
            // iteration.
            return comp.GetIteration(0);
        }

        /// <summary>
        ///     Loads the specific iteration data from a component.
        /// </summary>
        /// <param name="componentId">The component to load.</param>
        /// <param name="iterationStep">The iteration steps to load.</param>
        /// <param name="startIteration">The first loaded iteration step.</param>
        public void LoadCompIterationStep(string componentId, Int32 iterationStep, Int32 startIteration)
        {
            HdmbComponent comp = CheckAndGetComponent(componentId);
            if (comp == null)
                return;

            // A step of 0 would make the loop below never advance, and a negative start would give
            // a negative offset, so both are rejected.
            if (startIteration < 0 || iterationStep <= 0)
            {
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.NoValidParamsAtMethod);
                return;
            }

            comp.ClearIterations();
            comp.LoaditerationStart = startIteration;
            comp.LoaditerationStep = iterationStep;

            PackageRelationship dynRel =
                _package.GetRelationshipsByType(Resources.DataRelationShipTypeDyn)
                    .FirstOrDefault(relation => componentId.Equals(GetComponentIDFromUri(relation.TargetUri)));

            try
            {
                BinaryReader dynRelReader = new BinaryReader(_package.GetPart(dynRel.TargetUri).GetStream());
                long dynRelsize = (comp.DynamicValues as HdmbGroup).Size;
                long startpos = dynRelsize * startIteration;

                // Slots are filled from IterationStart up to the last iteration (IterationCount - 1),
                // moving the file offset by Size * IterationStep per slot. For example, with Size
                // 40 and step 5, the offsets go 0, 200, 400 and so on from the start offset.
                for (int i = comp.IterationStart; i < comp.IterationCount; i += comp.IterationStep)
                {
                    comp.LoadIteration(dynRelReader, startpos, i);
                    startpos += (dynRelsize * comp.IterationStep); // set the startpos to the next
                }

                dynRelReader.Close();
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.ErrorReadComponentData, exc);
            }
        }

        /// <summary>
        ///     Loads the static data of a component.
        /// </summary>
        /// <param name="componentId">the id of the component.</param>
        /// <returns>the static values of the component.</returns>
        public IHdmbValueGroup LoadCompStaticData(String componentId)
        {
            HdmbComponent comp = CheckAndGetComponent(componentId);
            if (comp == null)
                return null;

            foreach (
                PackageRelationship statRel in _package.GetRelationshipsByType(Resources.DataRelationShipTypeStat))
            {
                if (componentId.Equals(GetComponentIDFromUri(statRel.TargetUri)))
                {
                    LoadBinaryData(_package, statRel, comp);
                    break;
                }
            }

            return comp.GetStaticVal();
        }
        #endregion

        public HdmbDocumentState HdmbState
        {
            get; set;
        }

        public IMultilingualDictionary MultilingualDictionary { get; set; }

        /// <summary>
        ///     Lädt die Komponenten.
        /// </summary>
        /// <param name="package">Der current geöffnete stream.</param>
        private void LoadComponents(Package package)
        {
            foreach (
                PackageRelationship rel in package.GetRelationshipsByType(Resources.DataRelationShipTypeStat))
            {
                string compID = GetComponentIDFromUri(rel.TargetUri);
                // GetComponentByID returns null for an unknown ID, so LoadBinaryData then fails on
                // comp and the whole Load is aborted.
                var comp = (HdmbComponent) GetComponentByID(compID);
                LoadBinaryData(package, rel, comp);
                UpdateProgressStatus();
            }

            foreach (
                PackageRelationship rel in package.GetRelationshipsByType(Resources.DataRelationShipTypeDyn))
            {
                string compID = GetComponentIDFromUri(rel.TargetUri);
                var comp = (HdmbComponent) GetComponentByID(compID);
                LoadBinaryData(package, rel, comp);
                UpdateProgressStatus();
            }
        }

        /// <summary>
        ///     Läd die Typ erweiterungen die bis jetzt im Doucment angelegt sind.
        /// </summary>
        /// <param name="package">Der aktuelle Geöffnetet stream.</param>
        private void LoadTypeExtensions(Package package)
        {
            foreach (
                PackageRelationship rel in package.GetRelationshipsByType(Resources.ExtTypeRelationShipType))
            {
                try
                {
                    // A failing extension marks the document Corrupt but does not stop the load of
                    // the other extensions.
                    LoadComponentExtensions(package.GetPart(rel.TargetUri));
                }
                catch (Exception exc)
                {
                    HdmbState = HdmbDocumentState.Corrupt;
                    _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.ErrorReadComponentInfo, exc);
                }
            }
        }

        /// <summary>
        ///     Lädt die Binärdaten in jeweilige stats.
        /// </summary>
        /// <param name="package">Der aktuelle Package.</param>
        /// <param name="rel">Die before adressierte Relation.</param>
        /// <param name="comp">Die before adressierte Component.</param>
        private void LoadBinaryData(Package package, PackageRelationship rel, HdmbComponent comp)
        {
            try
            {
                BinaryReader reader = new BinaryReader(package.GetPart(rel.TargetUri).GetStream());

                if (rel.RelationshipType.Equals(Resources.DataRelationShipTypeStat))
                {
                    comp.ReadStaticFromBinary(reader);
                }
                else if (rel.RelationshipType.Equals(Resources.DataRelationShipTypeDyn))
                {
                    comp.ReadDynamicFromBinary(reader);
                }
                else
                {
                    throw new HdmbDocumentException(Resources.ExceptionNoSuchValidRelType);
                }

                reader.Close();
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Fatal(CallerMemberInfo.Create(GetType()), Resources.ErrorReadComponentData, exc);
                // Rethrown so the caller's load is aborted; the state is already set to Corrupt.
                throw;
            }
        }

        private HdmbComponent CheckAndGetComponent(String componentId)
        {
            if (_package == null)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.ErrFailedToLoad);
                return null;
            }

            // Check if the id is valid
            if (!ComponentExists(componentId))
            {
                HdmbState = HdmbDocumentState.Corrupt;
                // The component id doesn't exist, so just return
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.ErrorComponentNotExists, componentId));
                return null;
            }

            // get the hdmb component
            var hdmbComponent = (HdmbComponent)GetComponentByID(componentId);
            if (hdmbComponent == null)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                // The component id doesn't exist, so just return
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.ErrorComponentNotExists, componentId));
                return null;
            }
            return hdmbComponent;
        }

        private void LoadComponentExtensions(PackagePart packagePart)
        {
            using (var memoryStream = new MemoryStream())
            {
                CopyStreamToStream(packagePart.GetStream(), memoryStream);
                memoryStream.Position = 0;
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(memoryStream);
                XmlNode node =
                    xmlDocument.GetElementsByTagName(Resources.Type)[0];
                string typeId = node.Attributes[Resources.ID].Value;
                string componentId = node.Attributes[Resources.ComponentID].Value;
                HdmbComponent hdmbComponent;
                // An ordinal compare against the reserved type ID chooses an untyped component
                // instead of a clone of a registered type.
                if (String.CompareOrdinal(typeId, Resources.TypeIDforUntypedComponent) == 0)
                {
                    hdmbComponent = (HdmbComponent)CreateUntypedComponent(componentId);
                }
                else
                {
                    hdmbComponent = (HdmbComponent)CreateComponent(typeId, componentId);
                }
                // memoryStream was already read by XmlDocument.Load, so UpdateFromStream starts at
                // the stream's current position unless it moves it back itself.
                hdmbComponent.UpdateFromStream(memoryStream);
            }
            UpdateProgressStatus();
        }

        /// <summary>
        ///     This method gets the component id from this URI. The component id is the last portion of the data.
        /// </summary>
        /// <param name="partUri">Packagepart URI</param>
        /// <returns>It returns the component name of the data.</returns>
        private static String GetComponentIDFromUri(Uri partUri)
        {
            if (partUri == null)
                return String.Empty;

            string[] pos0 = partUri.OriginalString.Split(delSlash);
            if (pos0.Length < 1)
                return string.Empty;

            // The ID is the text before the first dot of the last path segment. For example,
            // "/DataPool/Pump/Pump.dyn.x" gives "Pump"; a segment without a dot gives an empty
            // string.
            string[] pos1 = pos0[pos0.Length - 1].Split(delPoint);
            if (pos1.Length <= 1)
                return string.Empty;

            return CreatComponentnameFromNetral(Uri.UnescapeDataString(pos1[0]));
        }

        private static string CreatComponentnameFromNetral(string retString)
        {
                // Filesystem of the operation system is not compatible with some filenames
            if (retString.StartsWith(PrefixComName))
            {
                // Removes the "$$" prefix. For example, "$$COM1" gives "COM1".
                return retString.Split(new[] {PrefixComName}, StringSplitOptions.RemoveEmptyEntries)[0];
            }

            return retString;
        }

        private void LoadTypes(Package package)
        {
            // first load all Types
            foreach (
                PackageRelationship rel in package.GetRelationshipsByType(Resources.TypeRelationShipType))
            {
                Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), rel.TargetUri);
                // Skips the class version part, which uses the same relationship type as the type
                // parts.
                if (!partUri.OriginalString.EndsWith(HdmbVersionsFilename))
                {
                    PackagePart packagePart = package.GetPart(partUri);
                    LoadType(packagePart, null);
                }
            }

            // than load all Icons with corresponding Type
            foreach (
                PackageRelationship rel in package.GetRelationshipsByType(Resources.IconRelationship))
            {
                Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), rel.TargetUri);
                PackagePart packagePart = package.GetPart(partUri);
                LoadIcon(packagePart);
            }
        }

        private void LoadType(PackagePart packagePart, string extcompName)
        {
            var recentlyLoadedType = CreateHdmbComponent(packagePart);

            RegisterType(recentlyLoadedType, extcompName);

            UpdateProgressStatus();
        }

        [SuppressMessage("Dordanor.Quality", "EC6005:UnhandledExceptionPossible", Justification = "If image format is not known, exception should immediately occur at latest")]
        private void LoadIcon(PackagePart iconPart)
        {
            string iconName = CreatComponentnameFromNetral(Path.GetFileNameWithoutExtension(iconPart.Uri.ToString()));

            IHdmbType curType = GetTypeByID(iconName);
            if (curType != null)
            {
                curType.Icon = new Icon(iconPart.GetStream());
            }

            UpdateProgressStatus();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", MessageId = "System.Exception")]
        private void UpdateProgressStatus()
        {
            // Without a listener or a counted part total, no progress is reported; the zero check
            // also prevents division by zero.
            if (HdmbProgressInfo == null || _partCount == 0)
            {
                return;
            }

            ++_partCounter;
            string msg = string.Format(Resources.ProgressBarText, _hdmbFileName);
            // Integer percent of processed parts; _partCounter is never reset, so values can pass
            // 100 on a second load. For example, 3 of 12 parts gives 25.
            _loadProgress = (_partCounter*100)/_partCount;
            HdmbProgressInfo(_loadProgress, msg);
        }

        /// <summary>
        ///     Fügt einen neue type. komponente hinzu.
        /// </summary>
        /// <param name="type">Die zuzufügende komponente.</param>
        /// <param name="extcompName">
        ///     Wenn <paramref name="extcompName" /> nicht null ist wird die type. komponente als erweiterung behandlet.
        /// </param>
        private void RegisterType(HdmbComponent type, string extcompName)
        {
            if (extcompName != null)
            {
                // it is a type extention
                _extensions.Add(extcompName, type);
            }
            else
            {
                // it is a base type
                _types.Add(type.ID, type);
            }
        }
        /// <summary>
        ///     Registriert einen Type zum Document, die Clone methode wird verwendet um neue komponenten zu erstellen.
        /// </summary>
        /// <param name="typeId">der Typ( siehe <see cref="HdmbType.ID" />).</param>
        /// <returns></returns>
        public IHdmbType RegisterType(String typeId, IMultilingualDictionary multilingualDictionary)
        {
            HdmbComponent component = CreateHdmbComponent(typeId, multilingualDictionary);

            // Dictionary.Add throws on a duplicate typeId.
            _types.Add(typeId, component);
            if (_logger != null && _logger.IsEnabled(LogLevel.Debug))
            {
                _logger?.Debug(CallerMemberInfo.Create(GetType()), string.Format(Resources.LogNewTypeRegistered, component.ID));
            }
            return component;
        }
        /// <summary>
        /// Register a new type.
        /// </summary>
        /// <param name="typeId">The Id of the type.</param>
        /// <returns></returns>
        public IHdmbType RegisterType(String typeId)
        {
            return RegisterType(typeId, null);
        }

        /// <summary>
        ///     Erstellt ein Instanzkomponente mittels clonen einer vorhandenen type komponente.
        /// </summary>
        /// <param name="typeId">Die zu verwendende type.</param>
        /// <param name="componentId">Der Eindeutige Name als schlüssel.</param>
        /// <returns>HdmbComponent.</returns>
        public IHdmbComponent CreateComponent(String typeId, String componentId)
        {
            // Throws KeyNotFoundException if typeId is not registered, and Add throws on a
            // duplicate componentId.
            var component = (HdmbComponent) _types[typeId].Clone();
            component.ComponentID = componentId;
            // The clone is connected to the background saver, so finished iterations are queued
            // through AddSaveTask. Untyped components get no such handler.
            component.AddCompToSaveTask += AddSaveTask;
            _components.Add(component.ComponentID, component);
            return component;
        }

        /// <summary>
        /// Creates an untyped component. The Type of the component depends on the implementation of the component.
        /// </summary>
        /// <param name="componentID">An unique id of the type.</param>
        /// <returns>HdmbComponent.</returns>
        public IHdmbComponent CreateUntypedComponent(string componentID)
        {
            if (String.IsNullOrEmpty(componentID))
            {
                throw new HdmbException(Resources.EmptyIDNotAllowed);
            }

            HdmbComponent component = CreateHdmbComponent(componentID, null);
            component.ComponentID = componentID;
            _components.Add(component.ComponentID, component);
            return component;
        }

        /// <summary>
        ///     Handelt es sich bei einem Type einen schon registrierten Type?
        /// </summary>
        /// <param name="id">Die gefragte component.</param>
        /// <returns>Gibt true zurück wenn der type bereits registriert wurde.</returns>
        public Boolean TypeExists(String id)
        {
            return _types.ContainsKey(id);
        }

        /// <summary>
        ///     Handelt es sich bei einem Type einen schon eine Komponente?
        /// </summary>
        /// <param name="id">Die gefragte component.</param>
        /// <returns>Gibt true zurück wenn die Komponente bereits registriert wurde.</returns>
        public Boolean ComponentExists(String id)
        {
            return _components.ContainsKey(id);
        }

        /// <summary>
        ///     Setzt die Kultur für dieses Hdmb document.
        /// </summary>
        /// <param name="lang">Der zu laden kulturraum und sprache.</param>
        /// <returns>Gibt true zurück wenn die einstellungen gesetzt werden konnten.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Boolean ChangeLanguage(String lang)
        {
            // The culture can change only before any type is registered, so all type data uses one
            // number format.
            if (_types.Count > 0)
            {
                _logger?.Warn(CallerMemberInfo.Create(GetType()), Resources.LanguageNotSet);
                return false;
            }

            try
            {
                CultureInfo cult = CultureInfo.CreateSpecificCulture(lang);
                Thread.CurrentThread.CurrentCulture = cult;
                return true;
            }
            catch (Exception exc)
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), Resources.LanguageNotSet, exc);
                return false;
            }
        }

        /// <summary>
        ///     Der Eventnehmer vom hdmb Logger hier ist die Implementierung der Log und Messageservice.
        /// </summary>
        /// <param name="message">Die Logdatei message.</param>
        public void HdmbLogger_ReceiveEvent(String message)
        {
        }

        /// <summary>
        ///     Sucht nach dem type mittels id vom document.
        /// </summary>
        /// <param name="id">Die id des types.</param>
        /// <returns>Gibt null zurück wenn der type noch nicht registriert worden ist.</returns>
        public IHdmbType GetTypeByID(String id)
        {
            if (!TypeExists(id))
            {
                return null;
            }

            return _types[id];
        }

        /// <summary>
        ///     Gibt eine bestimmte Component zurück und lädt Sie nach wenn diese vorhanden ist.
        /// </summary>
        /// <param name="id">Die id der Komponente.</param>
        /// <returns>Die Komponenete. oder null wenn Sie nicht vorhanden ist.</returns>
        public IHdmbComponent LoadComponentByID(String id)
        {
            if (!ComponentExists(id))
            {
                return null;
            }

            LoadComponent(id);
            return _components[id];
        }

        /// <summary>
        /// Removes the component and its Type.
        /// </summary>
        /// <param name="id">The id.</param>
        public void UnloadComponentByID(String id)
        {
            var comp = CheckAndGetComponent(id);
            if (comp == null)
                return;

            comp.FreeMemory();
            _components.Remove(id);
            // Also removes a type with the same ID, which matches how untyped components were
            // created with their ID as type ID.
            _types.Remove(id);
        }

        /// <summary>
        /// Holt sich eine Komponenete aus der Collection.
        /// </summary>
        /// <param name="id">Die id der Komponente.</param>
        /// <returns>Komponente. oder null wenn Sie nicht vorhanden ist.</returns>
        public IHdmbComponent GetComponentByID(String id)
        {
            if (!ComponentExists(id))
            {
                return null;
            }

            return _components[id];
        }

        /// <summary>
        ///     Vaidiert ob es sich um eine gueltige datei handelt.
        /// </summary>
        /// <param name="fileName">Der dateiname (vollstaendig mit pfad)</param>
        /// <returns>gibt true zurueck wenn die datei gueltig ist.</returns>
        private static bool ValidateFileName(string fileName)
        {
            if (fileName == null)
            {
                // A null name throws, while an empty one only returns false.
                throw new ArgumentNullException();
            }

            if (fileName.Equals(string.Empty))
            {
                // empty filenames are not valid
                return false;
            }

            return true;
        }

        /// <summary>
        /// Erstellt die Xml-Settings mit denen das Dokument ausgegeben wird.
        /// </summary>
        internal static XmlWriterSettings GetXmlWriterSettings()
        {
            return new XmlWriterSettings
            {
                Indent = true,
                NewLineOnAttributes = false
            };
        }

        public bool SaveAsXml(String fileName)
        {
            if (!ValidateFileName(fileName))
            {
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.LogFilenameNotValid, fileName));
                return false;
            }
            
            _xmlFileName = fileName;

            // A caller on another culture gets a separate thread that is set to the HDMB culture,
            // and the call returns before the file is written. On the HDMB culture the file is
            // written on the calling thread.
            if (Thread.CurrentThread.CurrentCulture.Name != Resources.HdmbCulture)
            {
                // use a new thread for output to avoid locks of hdmbviewer
                new Thread(_SaveAsXml) // thread to write
                {
                    CurrentCulture = CultureInfo.CreateSpecificCulture(Resources.HdmbCulture)
                }.Start();
            }
            else
            {
                _SaveAsXml();
            }

            return true;
        }

        private void _SaveAsXml()
        {
            using (XmlWriter writer = XmlWriter.Create(_xmlFileName,GetXmlWriterSettings()))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("HDMB");

                WriteComponentsToXml(writer);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        public bool SaveDataAsXml(String fileName, String componentID)
        {
            if (!ValidateFileName(fileName))
            {
                HdmbState = HdmbDocumentState.Corrupt;
                _logger?.Error(CallerMemberInfo.Create(GetType()), string.Format(Resources.LogFilenameNotValid, fileName));
                return false;
            }

            _xmlFileName = fileName;
            _SaveDataAsXml(componentID);

            return true;
        }

        private void _SaveDataAsXml(String componentID)
        {
            using (XmlWriter writer = XmlWriter.Create(_xmlFileName, GetXmlWriterSettings()))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("HDMB");

                WriteDataToXml(writer, componentID);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private void WriteComponentsToXml(XmlWriter writer)
        {
            WriteDataToXml(writer, null);
        }

        private void WriteDataToXml(XmlWriter writer, String componentID)
        {
            writer.WriteStartElement("ComponentData");
            if (componentID != null)
            {
                // An unknown componentID throws KeyNotFoundException here.
                _components[componentID].WriteToXml(writer);
            }
            else
            {
                foreach (HdmbComponent comp in _components.Values)
                {
                    comp.WriteToXml(writer);
                }
            }

            writer.WriteEndElement();
        }
        
        public String[] GetComponentList()
        {
            return _components.Keys.ToArray();
        }

        public void Dispose()
        {
            _waiter.Close();
            // Restores the culture on the thread that calls Dispose; that thread may differ from
            // the one that ran the constructor.
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        private HdmbComponent CreateHdmbComponent(PackagePart packagePart)
        {
            var hdmbComponent = new HdmbComponent(packagePart.GetStream());
            // BuildUp fills the new component's injected members from the container; without a
            // container the component is returned without them.
            _unityContainer?.BuildUp(hdmbComponent);
            return hdmbComponent;
        }

        private HdmbComponent CreateHdmbComponent(String typeId, IMultilingualDictionary multilingualDictionary)
        {
            var hdmbComponent = new HdmbComponent(typeId, multilingualDictionary);
            _unityContainer?.BuildUp(hdmbComponent);
            return hdmbComponent;
        }
        #endregion
    }
}
