using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Reads and writes an XML settings file of type T and reloads it when the file changes on disk.
  /// </summary>
  public class ConfigManager<T>
  {
    #region Public methods

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConfigManager{T}" /> class.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="onException">Method to handle exceptions.</param>
    public ConfigManager(string path, Action<Exception> onException)
    {
      if (path == null)
      {
        throw new ArgumentNullException(nameof(path));
      }
      if (onException == null)
      {
        throw new ArgumentNullException(nameof(onException));
      }

      // Rejects bare file names, because the watcher needs a directory to watch.
      if (string.IsNullOrEmpty(Path.GetDirectoryName(path)))
      {
        throw new ArgumentException("The directory specified within the path is not valid.");
      }

      if (string.IsNullOrEmpty(Path.GetFileName(path)))
      {
        throw new ArgumentException("The file name specified within the path is not a valid file name.");
      }

      this._path = path;
      this._onException = onException;

      // The factory ignores its arguments and always opens the stored path read-only, sharing
      // write access so a writer can hold the file.
      this.CreateFileStream = (filePath, mode, access, share) => new FileStream(
                                this._path,
                                FileMode.Open,
                                FileAccess.Read,
                                FileShare.ReadWrite);

      // Both factories are public properties so tests can replace the file system and serializer.
      this.CreateXmlDeserializer =
        xmlReader => (T)new XmlSerializer(typeof(T)).Deserialize(xmlReader);
    }

    /// <summary>
    ///     This method reads the XML file
    /// </summary>
    /// <returns>
    /// The deserialized xml.
    /// </returns>
    public T ReadXml()
    {
      // On any failure the default of T is returned after the handler runs, so callers must handle
      // null or default.
      var data = default(T);

      try
      {
        using (var f = this.CreateFileStream(this._path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
          // A null resolver stops the reader from fetching external entities or DTDs.
          using (XmlReader reader = new XmlTextReader(f) { XmlResolver = null })
          {
            data = this.CreateXmlDeserializer(reader);
          }
        }
      }
      catch (Exception e)
      {
        this._onException(e);
      }

      return data;
    }

    /// <summary>
    ///     This method sets the XML file.
    /// </summary>
    /// <remarks>
    ///     Exceptions raised while writing are passed to the exception handler.
    /// </remarks>
    /// <param name="data">The data.</param>
    public void WriteXml(T data)
    {
      try
      {
        // Overwrites the file, which itself raises a change event if updates are subscribed.
        using (var writer = new StreamWriter(this._path))
        {
          var serializer = new XmlSerializer(typeof(T));
          serializer.Serialize(writer, data);
        }
      }
      catch (Exception e)
      {
        this._onException(e);
      }
    }

    /// <summary>
    ///     This method will be used to apply/check for the updated file contents.
    /// </summary>
    /// <remarks>
    /// It implements a subscription-like pattern.
    /// </remarks>
    /// <param name="onUpdate">
    /// Method to handle updates
    /// </param>
    public void SuscribeUpdates(Action<T> onUpdate)
    {
      // This watcher is owned by the manager and never disposed by it.
      this.SuscribeUpdates(onUpdate, new ConfigFileWatcher());
    }

    /// <summary>
    ///     This method will be used to apply/check for the updated file contents.
    /// </summary>
    /// <remarks>
    /// It implements a subscription-like pattern.
    /// </remarks>
    /// <param name="onUpdate">
    /// Method to handle updates
    /// </param>
    /// <param name="configFileWatcher">
    /// File system watcher
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="configFileWatcher"/> or <paramref name="onUpdate"/> cannot be null.
    /// </exception>
    public void SuscribeUpdates(Action<T> onUpdate, IConfigFileWatcher configFileWatcher)
    {
      if (onUpdate == null)
      {
        throw new ArgumentNullException(nameof(onUpdate));
      }

      if (configFileWatcher == null)
      {
        throw new ArgumentNullException(nameof(configFileWatcher));
      }

      var directory = Path.GetDirectoryName(this._path);
      var fileName = Path.GetFileName(this._path);

      this._configFileWatcher = configFileWatcher;
      this._configFileWatcher.Path = directory;
      this._configFileWatcher.Filter = fileName;
      // Handler is attached before enabling events, so no change is missed once watching starts.
      this._configFileWatcher.Changed += this.FswChanged;
      // One save commonly raises several of these notifications.
      this._configFileWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.CreationTime;
      this._onUpdate = onUpdate;

      // Begin watching.
      this._configFileWatcher.EnableRaisingEvents = true;
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// This function will be used to handle configuration file output.
    /// </summary>
    /// <param name="source">Source of change</param>
    /// <param name="e"> Change Info</param>
    private void FswChanged(object source, FileSystemEventArgs e)
    {
      // A repeat of the change being processed is dropped, so one save triggers one reload instead
      // of several.
      if (this._currentChange != null && e != null)
      {
        if (e.ChangeType == this._currentChange.ChangeType &&
            e.FullPath == this._currentChange.FullPath)
        {
          return;
        }
      }

      try
      {
        this._currentChange = e;

        if (this._onUpdate != null)
        {
          // ReadXml handles its own failures, so onUpdate may receive the default of T.
          var xml = this.ReadXml();
          this._onUpdate(xml);
        }
      }
      catch (Exception ex)
      {
        this._onException(ex);
      }

      // Cleared after the update, so a later save of the same file is processed again.
      this._currentChange = null;
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Method to create the XML deserializer
    /// </summary>
    public Func<XmlReader, T> CreateXmlDeserializer { get; set; }

    /// <summary>
    ///  Method to create a file stream
    /// </summary>
    public Func<string, FileMode, FileAccess, FileShare, Stream> CreateFileStream { get; set; }

    #endregion

    #region Private fields

    private readonly string _path;
    private readonly Action<Exception> _onException;

    private IConfigFileWatcher _configFileWatcher;
    private Action<T> _onUpdate;
    private volatile FileSystemEventArgs _currentChange;
    #endregion
  }
}
