using System;
using System.IO;
using System.Security.Permissions;

namespace DORDANOR.Common.Core
{

  /// <summary>
  /// Wrapper class for the FileSystemWatcher
  /// </summary>
  public class ConfigFileWatcher : IConfigFileWatcher, IDisposable
  {
    #region Public

    /// <summary>
    /// Sets the path of the file system watcher
    /// </summary>
    public string Path
    {
      set
      {
        // Setting a path that does not exist throws from the underlying watcher.
        FileSystemWatcher.Path = value;
      }
    }

    /// <summary>
    /// Sets the filter to monitor
    /// </summary>
    public string Filter
    {
      set
      {
        FileSystemWatcher.Filter = value;
      }
    }

    /// <summary>
    /// Set criteria for specifying the events to monitor
    /// </summary>
    public NotifyFilters NotifyFilter
    {
      set
      {
        FileSystemWatcher.NotifyFilter = value;
      }
    }

    /// <summary>
    /// Set to enable monitoring events
    /// </summary>
    public bool EnableRaisingEvents
    {
      set
      {
        FileSystemWatcher.EnableRaisingEvents = value;
      }
    }

    /// <summary>
    /// Disposes the file system watcher
    /// </summary>
    public void Dispose()
    {
      // Stops watching and releases the native handle; no events are raised afterwards.
      FileSystemWatcher.Dispose();
    }

    /// <summary>
    /// Register a file system event handler
    /// </summary>
    public virtual event FileSystemEventHandler Changed
    {
      add
      {
        FileSystemWatcher.Changed += value;
      }
      remove
      {
        FileSystemWatcher.Changed -= value;
      }
    }
    #endregion

    #region Protected

    /// <summary>
    /// FileSystemWatcher object
    /// </summary>
    protected readonly FileSystemWatcher FileSystemWatcher = new FileSystemWatcher();
    #endregion
  }
}
