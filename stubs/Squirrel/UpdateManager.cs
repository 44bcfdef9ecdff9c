// Stand-in for Squirrel.Windows' UpdateManager (not served here). It works against a release folder
// given as urlOrPath, which holds the packages and their RELEASES list (see ReleaseEntry). The
// application lives in RootAppDirectory (%LocalAppData%\<applicationName>), one folder per installed
// version named app-<version>; the installed version is the newest such folder, or the running
// program's version when none exists. UpdateApp copies the newest full package into
// RootAppDirectory\packages, checks its SHA1 and unzips it into RootAppDirectory\app-<version>.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using NuGet;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        private const string AppFolderPrefix = "app-";
        private static string _lastInstallRoot;
        private readonly string _releaseFolder;
        private readonly string _applicationName;

        public UpdateManager(string urlOrPath, string applicationName)
        {
            _releaseFolder = urlOrPath;
            _applicationName = applicationName;
        }

        public string RootAppDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _applicationName);

        public Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates = false, Action<int> progress = null)
        {
            return Task.Run(() =>
            {
                progress?.Invoke(0);
                // The release folder is read only as a local path. Squirrel downloads RELEASES and
                // the packages over HTTP when urlOrPath is a web address, which this stub does
                // not.
                var releases = ReleaseEntry.ParseReleaseFile(Path.Combine(_releaseFolder, "RELEASES"), _releaseFolder)
                    .Where(release => release.PackageName.Equals(_applicationName, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                var installed = FindInstalledRelease();
                var newer = releases.Where(release => installed == null || release.Version > installed.Version)
                    .Where(release => !(ignoreDeltaUpdates && release.IsDelta))
                    .OrderBy(release => release.Version).ToList();
                var updateInfo = new UpdateInfo
                {
                    CurrentlyInstalledVersion = installed,
                    FutureReleaseEntry = newer.LastOrDefault(release => !release.IsDelta) ?? installed,
                    ReleasesToApply = newer,
                    PackageDirectory = Path.Combine(RootAppDirectory, "packages")
                };
                progress?.Invoke(100);
                return updateInfo;
            });
        }

        /// <summary>Installs the newest full package; returns the release now installed.</summary>
        public async Task<ReleaseEntry> UpdateApp(Action<int> progress = null)
        {
            // Delta packages are always left out here, so only full packages are installed.
            // Squirrel's UpdateApp applies delta packages where it can and falls back to full
            // ones.
            var updateInfo = await CheckForUpdate(true, p => progress?.Invoke(p / 10));
            var release = updateInfo.FutureReleaseEntry;
            if (release == null || release == updateInfo.CurrentlyInstalledVersion)
            {
                progress?.Invoke(100);
                return release;
            }

            return await Task.Run(() =>
            {
                Directory.CreateDirectory(updateInfo.PackageDirectory);
                var package = Path.Combine(updateInfo.PackageDirectory, release.Filename);
                File.Copy(Path.Combine(_releaseFolder, release.Filename), package, true);
                progress?.Invoke(30);
                using (var stream = File.OpenRead(package))
                using (var sha1 = SHA1.Create())
                {
                    var hash = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", string.Empty);
                    if (!hash.Equals(release.SHA1, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException($"Checksum of {release.Filename} does not match the RELEASES list.");
                }
                progress?.Invoke(50);
                var appFolder = Path.Combine(RootAppDirectory, AppFolderPrefix + release.Version);
                if (Directory.Exists(appFolder))
                    Directory.Delete(appFolder, true);
                ZipFile.ExtractToDirectory(package, appFolder);
                _lastInstallRoot = RootAppDirectory;
                progress?.Invoke(100);
                return release;
            });
        }

        /// <summary>
        /// Starts the program (the running one's file name unless exeToStart is given) from the newest
        /// app-&lt;version&gt; folder of the application root and ends the running process.
        /// </summary>
        public static void RestartApp(string exeToStart = null, string arguments = null)
        {
            var runningExe = Assembly.GetEntryAssembly()?.Location ?? Process.GetCurrentProcess().MainModule.FileName;
            var root = _lastInstallRoot ?? Path.GetDirectoryName(Path.GetDirectoryName(runningExe));
            var newestAppFolder = AppFolders(root).OrderBy(folder => folder.Version).Select(folder => folder.Path).LastOrDefault()
                                  ?? Path.GetDirectoryName(runningExe);
            // The new program is started directly from the app folder. Squirrel's RestartApp
            // starts it through Update.exe in the application root instead.
            Process.Start(new ProcessStartInfo(Path.Combine(newestAppFolder, exeToStart ?? Path.GetFileName(runningExe)), arguments ?? string.Empty)
            {
                WorkingDirectory = newestAppFolder
            });
            Environment.Exit(0);
        }

        public void Dispose()
        {
        }

        private ReleaseEntry FindInstalledRelease()
        {
            var version = AppFolders(RootAppDirectory).Select(folder => folder.Version).OrderBy(v => v).LastOrDefault();
            if (version == null)
            {
                var running = Assembly.GetEntryAssembly()?.GetName().Version;
                version = running == null ? null : new SemanticVersion(running);
            }
            return version == null ? null : new ReleaseEntry(null, $"{_applicationName}-{version}-full.nupkg", 0);
        }

        private static (string Path, SemanticVersion Version)[] AppFolders(string root)
        {
            if (root == null || !Directory.Exists(root))
                return new (string, SemanticVersion)[0];
            return Directory.GetDirectories(root, AppFolderPrefix + "*")
                .Select(folder => (folder, SemanticVersion.TryParse(Path.GetFileName(folder).Substring(AppFolderPrefix.Length), out var v) ? v : null))
                .Where(folder => folder.Item2 != null)
                .ToArray();
        }
    }
}
