/*
 * Starts a file with arguments through Process.Start, but returns silently when fileName names no
 * existing file.
 */
using System.Diagnostics;
using System.IO;
using Dordanor.Net.Utilities.Specification;

namespace Dordanor.Net.Utilities
{
    public class ProcessUtil : IProcessUtil
    {
        public void Start(string fileName, string arguments)
        {
            var file = new FileInfo(fileName);
            if (!file.Exists)
            {
                return;
            }

            Process.Start(fileName, arguments);
        }
    }
}
