using System.IO;

namespace DORDANOR.Common.Core
{
    /// <summary>
    /// Watches for changes in a configuration file.
    /// </summary>
    public interface IConfigFileWatcher : System.IDisposable
    {
        /// <summary>
        /// Events arrive only once EnableRaisingEvents has been set to true.
        /// </summary>
        event FileSystemEventHandler Changed;

        /// <summary>
        /// Sets the path to the configuration file.
        /// </summary>
        string Path { set; }

        /// <summary>
        /// Sets the file name to configuration file.
        /// </summary>
        string Filter { set; }

        /// <summary>
        /// Sets the <see cref="NotifyFilters"/> to use.
        /// </summary>
        NotifyFilters NotifyFilter { set; }

        /// <summary>
        /// Enable ore Disable the starting of events.
        /// </summary>
        bool EnableRaisingEvents { set; }
    }
}
