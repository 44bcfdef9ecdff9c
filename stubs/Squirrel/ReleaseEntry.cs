// Stand-in for Squirrel.Windows' ReleaseEntry (not served here): one line of a release folder's
// RELEASES list, written as "<sha1> <filename> <size>" with filename "<app>-<version>-full.nupkg"
// (or "-delta.nupkg"); versions are NuGet.SemanticVersion from the served NuGet.Core.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NuGet;

namespace Squirrel
{
    public class ReleaseEntry
    {
        private static readonly Regex PackageFileName = new Regex(@"^(?<name>.+?)-(?<version>\d+(\.\d+)*(-[0-9A-Za-z.-]+?)??)(?<kind>-full|-delta)?\.nupkg$", RegexOptions.IgnoreCase);

        public ReleaseEntry(string sha1, string filename, long filesize, string baseUrl = null)
        {
            var match = PackageFileName.Match(filename);
            if (!match.Success)
                throw new FormatException("Not a release package name: " + filename);
            SHA1 = sha1;
            Filename = filename;
            Filesize = filesize;
            BaseUrl = baseUrl;
            PackageName = match.Groups["name"].Value;
            Version = SemanticVersion.Parse(match.Groups["version"].Value);
            IsDelta = match.Groups["kind"].Value.Equals("-delta", StringComparison.OrdinalIgnoreCase);
        }

        public string SHA1 { get; }
        public string BaseUrl { get; }
        public string Filename { get; }
        public long Filesize { get; }
        public bool IsDelta { get; }
        public string PackageName { get; }
        public SemanticVersion Version { get; }

        /// <summary>Reads the RELEASES list of a release folder; blank lines and '#' comments are skipped.</summary>
        public static ReleaseEntry[] ParseReleaseFile(string releasesFile, string baseUrl)
        {
            return File.ReadAllLines(releasesFile)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(parts => new ReleaseEntry(parts[0], parts[1], long.Parse(parts[2], CultureInfo.InvariantCulture), baseUrl))
                .ToArray();
        }
    }
}
