using System.IO;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Defines methods and properties for the file system watcher
  /// </summary>
  public interface IConfigFileWatcher : System.IDisposable
  {
    /// <summary>
    /// Gets or sets the path of the file system watcher
    /// </summary>
    string Path { set; }

    /// <summary>
    /// Filter string used to determine what files are monitored in a directory.
    /// </summary>
    string Filter { set; }

    /// <summary>
    /// Gets or sets the type of changes to watch. 
    /// </summary>
    NotifyFilters NotifyFilter { set; }

    /// <summary>
    ///  Gets or sets a value indicating whether the component is enabled.
    /// </summary>
    bool EnableRaisingEvents { set; }

    /// <summary>
    /// Occurs when a file or directory in the specified Path is changed.
    /// Events arrive only once EnableRaisingEvents has been set to true.
    /// </summary>
    event FileSystemEventHandler Changed;
  }
}
