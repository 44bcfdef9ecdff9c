/*
 * Holds the project-wide state through a single static instance, Data: the project path, dirty and
 * job-active flags, session configuration, and a dictionary of loaded VizDocument objects keyed by
 * ID. Members that touch the document dictionary or the name tables mostly lock on the instance
 * first. Path helpers convert between absolute and project-relative paths. Document IDs are MD5
 * hex strings of relative paths, and repeated short file names get a "(n)" suffix. Lookup by ID
 * falls back to a renaming table and then to a suffix match. WPF CanExecute handlers disable
 * project commands while a project job runs, and numeric data series can be filtered through
 * VizTypeSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Input;
using System.Windows;
using System.IO;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	/// <summary>Contains all state relevant information which should be persistent: 
	///			the loaded project file and the loaded files.</summary>
	public class VizPersistentData : IReadOnlyDocumentRepository
	{
		/// <summary>
		/// Starts true and is reset to true by ClearDataSources.
		/// </summary>
		public bool FileNameCurrentIsDefault
		{
			get
			{
				return _fileNameCurrentIsDefault;
			}
			set
			{
				_fileNameCurrentIsDefault = value;
			}
		}

		public const String KeywordSelection = "VizTypeBase";
		public const String KeywordElementProject = "project";
		public const String KeywordElementDocuments = "documents";
		public const String KeywordElement = "Session";
		private const String KeyElementNamePair = "NamePair";
		private const String KeyElementNameShort = "Name";
		private const String KeyElementNameLong = "FullName";

		/// <summary>
		/// Always returns the one instance created by the static initializer of PersistentData.
		/// </summary>
		public static VizPersistentData Data { get { return PersistentData; } }

		public bool ProjectJobActive { get; set; }
		/// <summary>
		/// Set to true by AddDataSource, both RemoveDataSource overloads, and by ClearDataSources
		/// when it actually removed documents.
		/// </summary>
		public bool IsDirty { get; set; }

		public String ProjectPath { get; set; }
		public int DataSourcesCount
		{
			get
			{
				// Every lock in this class is taken on the instance itself; C# locks are
				// re-entrant, so nested calls on the same thread do not deadlock.
				lock (this) { return _dataSources.Count; }
			}
		}
		/// <summary>
		/// Maps an old document ID to its current one for GetDocumentById; null means there is no
		/// renaming.
		/// </summary>
		public Dictionary<string, string> FileRenamingTable { get; set; }

		/// <summary>
		/// Splits both paths into segments, counts the leading segments they share (ignoring case),
		/// and climbs out of the rest of mainDirPath with "..". Example: main "C:\a\b" and file
		/// "C:\a\c\d.txt" share 2 segments, giving "..\c\d.txt". A main dir "C:\a" with file
		/// "C:\a\x.txt" gives ".\x.txt". Paths with no common first segment, such as different
		/// drives, are returned unchanged as absolute.
		/// </summary>
		public static String EvaluateRelativePath(string mainDirPath, string absoluteFilePath)
		{
			String[] firstPathParts =
				mainDirPath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
			String[] secondPathParts =
				absoluteFilePath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

			int sameCounter = 0;
			for (int i = 0; i < Math.Min(firstPathParts.Length, secondPathParts.Length); i++)
			{
				if (!firstPathParts[i].Equals(secondPathParts[i], StringComparison.OrdinalIgnoreCase))
					break;
				sameCounter++;
			}
			if (sameCounter == 0)
			{
				return absoluteFilePath;
			}

			String newPath = String.Empty;
			for (int i = sameCounter; i < firstPathParts.Length; i++)
			{
				if (i > sameCounter)
					newPath += Path.DirectorySeparatorChar;
				newPath += "..";
			}
			// No ".." was needed because the file lies below mainDirPath, so the result starts
			// with "." to stay relative.
			if (newPath.Length == 0)
				newPath = ".";
			for (int i = sameCounter; i < secondPathParts.Length; i++)
			{
				newPath += Path.DirectorySeparatorChar;
				newPath += secondPathParts[i];
			}
			return newPath;
		}

		internal String GetRelativePath(String absolutePath)
		{
			// ProjectPath must be set, because the path is made relative to the directory that
			// contains the project file.
			return VizPersistentData.EvaluateRelativePath(new FileInfo(ProjectPath).DirectoryName, absolutePath);
		}

		///<summary>For datasources which are specified relatively to the project path, the
		///			relative path of the source is resolved.</summary>
		///<remarks>Also, the file protocol syntax is supported.</remarks>
		public String GetFullPathname(String relativePath, String referencePath)
		{
			// Rooted paths are returned unchanged, whatever the reference path.
			if (Path.IsPathRooted(relativePath))
				return relativePath;
			else
			{
				if (relativePath.Contains("file:"))
				{
					// Leading dots and backslashes are trimmed before parsing as a Uri, and
					// LocalPath turns the file URI back into a local file-system path.
					Uri uri = new Uri(relativePath.TrimStart('.', '\\'));
					return uri.LocalPath;
				}
				else
				{
					String dirname = new FileInfo(referencePath).DirectoryName;
					// FileInfo.FullName normalizes the combined path: reference "C:\p\proj.xml"
					// with relative "..\d.txt" yields "C:\d.txt".
					return new FileInfo(dirname + Path.DirectorySeparatorChar + relativePath).FullName;
				}
			}
		}

		public String GetFullPathname(String relativePath)
		{
			return GetFullPathname(relativePath, this.ProjectPath);
		}

		public void AddDataSource(VizDocument doc)
		{
			lock (this)
			{
				// A null document is ignored and leaves IsDirty unchanged.
				if (doc != null)
				{
					this._dataSources.Add(doc.ID, doc);

					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Looks up documentId first as a key, then through FileRenamingTable (following the new ID
		/// recursively), and last by suffix match on the source's full name; returns null if all
		/// three fail.
		/// </summary>
		public VizDocument GetDocumentById(String documentId)
		{
			lock (this)
			{
				if (_dataSources.ContainsKey(documentId))
					return _dataSources[documentId];
				else
				{
					if (this.FileRenamingTable != null && this.FileRenamingTable.ContainsKey(documentId))
					{
						return GetDocumentById(this.FileRenamingTable[documentId]);
					}
					return GetDocumentByIdOld(documentId);
				}
			}
		}

		/// <summary>
		/// Returns the first document whose source full name ends with the given text, or null; it
		/// reads the dictionary without locking and is only called from inside GetDocumentById's
		/// lock.
		/// </summary>
		private VizDocument GetDocumentByIdOld(String documentIdOld)
		{
			if (_dataSources.Any(kvp => kvp.Value.DataSource.Source.FullName.EndsWith(documentIdOld)))
				return _dataSources.First(kvp => kvp.Value.DataSource.Source.FullName.EndsWith(documentIdOld)).Value;
			else
				return null;
		}

		public IList<String> GetDocumentIDs()
		{
			lock (this)
			{
				// ToList returns a copy, so callers can iterate the IDs after the lock is
				// released.
				return _dataSources.Keys.ToList();
			}
		}

		public void RemoveDataSource(VizDocument doc)
		{
			lock (this)
			{
				this._dataSources.Remove(doc.ID);
				String name = doc.DataSource.Source.Name;
				// Decrements the repeat counter for the document's short name and drops it at
				// zero, so the next file with that name is handed out without a suffix again.
				if (_repeatingNameCounters.ContainsKey(name) && _repeatingNameCounters[name] > 0)
				{
					_repeatingNameCounters[name]--;
					if (_repeatingNameCounters[name] <= 0)
						_repeatingNameCounters.Remove(name);
				}

				IsDirty = true;
			}
		}

		/// <summary>
		/// This overload removes only the dictionary entry and leaves the repeat-name counters
		/// unchanged.
		/// </summary>
		public void RemoveDataSource(String id)
		{
			lock (this)
			{
				this._dataSources.Remove(id);
				IsDirty = true;
			}
		}

		///<summary>If there is no project job or project job not loading active, the 
		///		menu command and context menu is enabled.</summary>
		///<remarks>The project job has to disable this command in a later stage of loading.</remarks>
		public void NewProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// All the CanExecute handlers below use the same rule: a command is enabled only while
			// no project job is active.
			e.CanExecute = !this.ProjectJobActive;
		}

		///<see cref="void NewProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)"/>
		public void OpenProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.ProjectJobActive;
		}

		///<see cref="void NewProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)"/>
		public void OpenDataFile_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.ProjectJobActive;
		}

		public void SaveProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.ProjectJobActive;
		}

		public void SaveAsProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.ProjectJobActive;
		}

		///<see cref="void NewProject_CanExecute(object sender, CanExecuteRoutedEventArgs e)"/>
		public void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.ProjectJobActive;
		}

		/// <summary>Gets an empty Session configuration.</summary>
		/// <seealso cref="SessionConfig"/>
		public static XElement SessionConfigEmptyElement
		{
			get
			{
				// A new element is built on each access, so callers can change it without
				// affecting anyone else.
				return new XElement(KeywordElement);
			}
		}

		public XElement SessionConfig { get; set; }

		public void ClearDataSources()
		{
			lock (this)
			{
				// The count is remembered so that IsDirty is only set when the dictionary actually
				// held documents; clearing an empty project leaves it unchanged.
				int cnt = this._dataSources.Count;
				FileNameCurrentIsDefault = true;
				this._dataSources.Clear();
				_repeatingNames.Clear();

				if (this._dataSources.Count != cnt)
				{
					IsDirty = true;
				}

				this._repeatingNameCounters.Clear();
			}
		}

		/// <summary>Allows to temporarily backup the Viz types. The reference of the backup should be cleared manually.</summary>
		public VizObservableDictionary<string, VizDocument> BackupDataSources()
		{
			// Hands out the live dictionary object itself and installs a fresh empty one; nothing
			// is copied.
			lock (this)
			{
				var ret = this._dataSources;
				this._dataSources = new VizObservableDictionary<string, VizDocument>();
				return ret;
			}
		}

		/// <summary>
		/// Discards the documents loaded since the backup, puts the backup dictionary back in
		/// place, and sets the caller's reference to null so the same backup cannot be restored
		/// twice; a null backup does nothing.
		/// </summary>
		public void RestoreDataSources(ref VizObservableDictionary<string, VizDocument> backup)
		{
			if (backup != null)
			{
				if (this._dataSources != null) this._dataSources.Clear();
				lock (this)
				{
					this._dataSources = backup;
				}
				backup = null;
			}
		}

		public void FillUpDocumentElement(XElement docsElement)
		{
			lock (this)
			{
				foreach (var vdoc in this._dataSources.Values)
				{
					// Each data source is serialized relative to ProjectPath and appended in
					// dictionary order.
					XElement docEl = vdoc.DataSource.Serialize(ProjectPath);
					docsElement.Add(docEl);
				}
			}
		}

		public Boolean ContainsFile(String fileName)
		{
			lock (this)
			{
				// Returns false for a file that does not exist on disk, without consulting the
				// dictionary.
				if ((new FileInfo(fileName)).Exists)
				{
					return this._dataSources.ContainsKey(VizDocument.GetIDFromFullName(fileName));
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The first table counts how often each short file name has been handed out; the second
		/// maps a lower-case short name to the first full path seen with that name, which
		/// GetIdFromFullName uses as its base.
		/// </summary>
		private readonly Dictionary<String, int> _repeatingNameCounters = new Dictionary<String, int>();
		private readonly Dictionary<String, String> _repeatingNames = new Dictionary<string, string>();
		private static readonly VizPersistentData PersistentData = new VizPersistentData();

		private VizObservableDictionary<String, VizDocument> _dataSources = new VizObservableDictionary<String, VizDocument>();
		private Boolean _fileNameCurrentIsDefault = true;

		///<summary>Gets the viztype element with the path defined by name of document
		///			and pathname which is in the document structure.</summary>
		///<param name="pathName">Has to be in the form:<para><c>name_of_document\\pathname_in_the_viztype_structure</c></para></param>
		///<returns>The viztypebase which defines the path or null, if the path does not exist.</returns>
		public VizTypeBase GetVizTypeByPathname(String pathName)
		{
			VizTypeBase ret = null;
			if (!string.IsNullOrEmpty(pathName))
			{
				String[] parts = pathName.Split(new string[] { "\\\\" }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 0)
				{
					String[] subelparts = parts[0].Split(new string[] { "\\" }, 2, StringSplitOptions.RemoveEmptyEntries);
					var doc = GetDocumentById(subelparts[0]);
					if (null != doc)
					{
						ret = doc.GetVizTypeByPathname(subelparts[1]);
					}
				}
			}
			return ret;
		}

		/// <summary>Takes a file.fullname and return the file.name which has increasing ids after the name for repeting 
		///		fileNames, which are generated if a "merge" is started, so there are repeating document names anywhere
		///		in the datacontainers.
		///	</summary>
		internal static String GetNameFromFullName(String fileName)
		{
			return Data.GetNameFromFullNameLocking(fileName);
		}

		/// <summary>
		/// The first call for a short name records counter 1 and returns the plain name. Later
		/// calls increment the counter and append "(n)", repeating while a loaded document already
		/// has that name. For example, "C:\x\a.dat" gives "a.dat"; then "C:\y\a.dat" gives
		/// "a.dat(2)", or "a.dat(3)" if "a.dat(2)" is taken. Null or empty input is returned as is.
		/// </summary>
		private String GetNameFromFullNameLocking(String fileName)
		{

			String ret = fileName;
			if (!String.IsNullOrEmpty(fileName))
			{
				ret = new FileInfo(fileName).Name;
				lock (this)
				{

					if (this._repeatingNameCounters.ContainsKey(ret))
					{
						do
						{
							// The plain name is restored on each pass because it is the counter's
							// key; the suffix is added only afterwards.
							ret = new FileInfo(fileName).Name;
							this._repeatingNameCounters[ret]++;
							ret += "(" + this._repeatingNameCounters[ret] + ")";
						}
						while (_dataSources.Any(el => el.Value.Name == ret));
					}
					else
						_repeatingNameCounters[ret] = 1;
				}
			}
			return ret;
		}

		#region Refreshfunctions
		public void Refresh(VizDocument doc)
		{
			lock (this)
			{
				this._dataSources[doc.ID].Refresh(doc);
			}
		}

		/// <summary>
		/// Refreshing needs at least one loaded document and no running project job.
		/// </summary>
		public Boolean CanRefresh() { lock (this) { return this._dataSources.Count > 0 && !ProjectJobActive; } }

		public List<VizTypeBase> CompareAndGetExcessive(VizDocument doc, String id)
		{
			lock (this)
			{
				List<VizTypeBase> removed = new List<VizTypeBase>();
				// With no new document to compare against, every element of the stored document is
				// reported as excessive; both paths fill a fresh list.
				if (doc != null)
					return this._dataSources[id].CompareAndGetExcessive(doc, removed);
				else
					return this._dataSources[id].GetAllRecursively(removed);
			}
		}

		public void RemoveSelection(IList<VizTypeBase> selectonToRemove)
		{
			lock (this)
			{
				foreach (var vizType in selectonToRemove)
				{
					vizType.RemoveFromTree();
				}
			}
		}

		public VizDocument GetDocumentByIndex(Int32 index)
		{
			lock (this)
			{
				// The index counts positions in the dictionary's enumeration order.
				return _dataSources.Values.ElementAt(index);
			}
		}

		public void RenameDocumentOnRefresh(VizDocument usedDocument, VizDocument newNameDocument)
		{
			// The old position is remembered so that the renamed document is reinserted under its
			// new ID at the same place in the order.
			int idxID = _dataSources.IndexOfKey(usedDocument.ID);
			_dataSources.Remove(usedDocument.ID);
			usedDocument.RenameTo(newNameDocument);
			_dataSources.Insert(idxID, usedDocument.ID, usedDocument);
		}
		#endregion


		/// <summary>
		/// Lower-cases the path and remembers the first full path seen for each short name. The ID
		/// is the hash of this file's path relative to that first file's directory. For example,
		/// after "C:\p\a.dat" is seen, it gets the hash of ".\a.dat", and a later "C:\q\a.dat" gets
		/// the hash of "..\q\a.dat". Because ClearDataSources empties that table, the base path can
		/// change after a clear.
		/// </summary>
		public String GetIdFromFullName(String fileName)
		{
			lock (this)
			{
				var lfileName = new FileInfo(fileName.ToLowerInvariant());
				if (!_repeatingNames.ContainsKey(lfileName.Name.ToLowerInvariant()))
				{
					_repeatingNames[lfileName.Name.ToLowerInvariant()] = lfileName.FullName;
				}
				var fi = new FileInfo(_repeatingNames[lfileName.Name.ToLowerInvariant()]);

				var fn = lfileName.FullName.ToLowerInvariant();

				// DirectoryName is null for a root path, in which case an empty string is returned
				// instead of a hash.
				if (fi.DirectoryName != null)
					return VizPersistentData.ComputeHash(VizPersistentData.EvaluateRelativePath(fi.DirectoryName.ToLowerInvariant(), fn));
			}

			return String.Empty;
		}
		public static String ComputeHash(String input)
		{
			// Encoding.ASCII turns every non-ASCII character into '?', so paths that differ only
			// in such characters produce the same hash.
			var bytes = Encoding.ASCII.GetBytes(input.ToLowerInvariant());
			var arrInput = System.Security.Cryptography.MD5.Create().ComputeHash(bytes);

			return ByteArrayToString(arrInput);
		}

		private static string ByteArrayToString(byte[] arrInput)
		{
			int i;
			var sOutput = new StringBuilder(arrInput.Length);
			for (i = 0; i < arrInput.Length; i++)
			{
				// "X2" writes two uppercase hex digits per byte, so the 16-byte MD5 digest becomes
				// 32 characters.
				sOutput.Append(arrInput[i].ToString("X2"));
			}
			return sOutput.ToString();
		}

		public string GetPathnameLogical(INumericDataSeries dataSeries)
		{
			var vizTypeapi = dataSeries as VizTypeBase;
			// Series that are not VizTypeBase have no logical path and yield an empty string.
			if (vizTypeapi != null) return vizTypeapi.PathnameLogical;

			return string.Empty;
		}

		/// <summary>Gets the filtered NumericDataSeries.</summary>
		/// <remarks>Only the VizTypes of the NumericDataSeries are filtered.</remarks>
		public IEnumerable<INumericDataSeries> GetFilteredNumericDataSeries(IEnumerable<INumericDataSeries> filterDefinition, IEnumerable<INumericDataSeries> elementsToFilter)
		{
			return GetFilteredSelection(
				filterDefinition, elementsToFilter)
				.Where(t => { return t is INumericDataSeries; })
				.Cast<INumericDataSeries>()
				;
		}

		/// <summary>
		/// Wraps both sequences as fully selected VizTypeSelection objects and returns
		/// elementsToFilter reduced by filterDefinition through GetFilteredBy.
		/// </summary>
		public VizTypeSelection GetFilteredSelection(IEnumerable<INumericDataSeries> filterDefinition, IEnumerable<INumericDataSeries> elementsToFilter)
		{
			VizTypeSelection toFilter = new VizTypeSelection();
			foreach (var nds in elementsToFilter)
			{
				toFilter.AddFullySelectedElement(nds as VizTypeBase);
			}

			VizTypeSelection filterDef = new VizTypeSelection();
			foreach (var nds in filterDefinition)
			{
				filterDef.AddFullySelectedElement(nds as VizTypeBase);
			}

			return toFilter.GetFilteredBy(filterDef);
		}

	}
}
