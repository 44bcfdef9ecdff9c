/*
 * Builds a compact version string from the executing assembly's file version: major, minor, then
 * build padded to three digits, so 2.5.7 becomes "25007".
 */
using System.Diagnostics;
using System.Reflection;

namespace DORDANOR.Common.Core
{
  public static class VersionProvider
  {
    #region Public

    public static string GetVersion()
    {
      var v = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

      return v.FileMajorPart.ToString() + v.FileMinorPart + v.FileBuildPart.ToString().PadLeft(3, '0');
    }

    #endregion Public
  }
}
