/*
 * Computes the path of fullPath relative to basePath. fullPath must match a drive-letter or UNC
 * pattern. The relative part comes from Uri.MakeRelativeUri, and an optional .\ prefix can be
 * added for drive paths.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Dordanor.Net.Utilities.Io
{
    public class PathUtil
    {
        public static string GetRelativePath(
            string fullPath,
            string basePath,
            bool addCurrentDirectoryPrefix = false)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                throw new ArgumentException("fullPath must not be empty");
            }

            // Matches a letter, a colon and backslash-separated segments without forbidden
            // characters, with an optional trailing backslash; forward slashes do not match.
            Regex driveRegex = new Regex(@"^[a-zA-Z]:(\\[^\\\/:*?""<>|]+){0,}(\\?)$");
            Regex uncRegex = new Regex(@"^(\\)(\\[^\/:*?""<>|]+){2,}(\\?)$");

            var isDrive = driveRegex.Matches(fullPath).Count > 0;
            var isUnc = uncRegex.Matches(fullPath).Count > 0;

            if (!isDrive && !isUnc)
            {
                throw new ArgumentException("fullPath invalid");
            }

            if (string.IsNullOrWhiteSpace(basePath))
            {
                throw new ArgumentException("basePath must not be empty");
            }

            string result;
            // Paths that differ only in case give an empty result.
            if (basePath.ToLowerInvariant().Equals(fullPath.ToLowerInvariant()))
            {
                result = "";
            }
            else
            {
                // A trailing separator makes Uri treat the base as a folder: C:\a\b with
                // C:\a\b\c\d.txt gives c\d.txt, where without it the result would be b\c\d.txt.
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }

                var baseUri = new Uri(basePath);
                var fullUri = new Uri(fullPath);
                var relativeUri = baseUri.MakeRelativeUri(fullUri);
                // Uri results use forward slashes and are percent-escaped; both are converted back.
                result = Uri.UnescapeDataString(relativeUri.ToString()).Replace('/', Path.DirectorySeparatorChar);
            }

            // With the flag, c\d.txt becomes .\c\d.txt. Results that already start with a dot,
            // such as ..\x, and all UNC results are left as they are.
            if (addCurrentDirectoryPrefix && !Path.IsPathRooted(result) && !isUnc)
            {
                if (!result.StartsWith("."))
                {
                    return @"." + Path.DirectorySeparatorChar + result;
                }
                return result;
            }
            return result;
        }
    }
}
