/*
 * Reads and writes the license settings the setup window checks: a per-version registry value
 * under HKEY_CURRENT_USER and a license path environment variable. Each version's public check and
 * set pair passes its fixed version folder to one private helper, so the versions differ only in
 * that string. Path validation splits a semicolon list and accepts each entry as either an
 * existing file or a port@host server. A single bad entry fails the whole list.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    public class LicenseHelper
    {
      private const string UserRoot = "HKEY_CURRENT_USER";
      private const string VellelioRoot = @"Software\DORDANOR\VELLELIO";
      private const string LicenseKey = "license";
      private const string LicenseValueName = "LM_SELECTION";
      private const string LmxRegistryValue = "Lmx";
      
      private const string BrivovoLmxEnvironmentVariable = "MAGNAECS_LICENSE_PATH";
      private const string LmxEnvironmentVariable = "LMX_LICENSE_PATH";

      private static string GetVellelioRegistryPath(string version)
      {
        // Produces a string such as "HKEY_CURRENT_USER\Software\DORDANOR\VELLELIO\131000\license", the
        // full-key form Registry.GetValue and SetValue expect.
        return Path.Combine(UserRoot, VellelioRoot, version, LicenseKey);
      }

      /// <summary>
      /// True only for the exact, case-sensitive text Lmx. A missing key makes GetValue return null
      /// and a missing value returns the "" default, so both give false.
      /// </summary>
      private static bool IsVellelioLmxLicenseKeySet(string version)
      {
        var regValue = Registry.GetValue(GetVellelioRegistryPath(version), LicenseValueName, "");
        return regValue != null && regValue.ToString() == LmxRegistryValue;
      }

      /// <summary>
      /// SetValue creates the key when it is missing and overwrites any other selection.
      /// </summary>
      private static void SetVellelioLicenseKey(string version)
      {
        Registry.SetValue(GetVellelioRegistryPath(version), LicenseValueName, LmxRegistryValue);
      }

      public static bool IsVellelio13LmxLicenseKeySet()
      {
        return IsVellelioLmxLicenseKeySet(Vellelio13VersionString);
      }
      
      public static bool IsVellelio131LmxLicenseKeySet()
      {
        return IsVellelioLmxLicenseKeySet(Vellelio131VersionString);
      }
      
      public static bool IsVellelio132LmxLicenseKeySet()
      {
        return IsVellelioLmxLicenseKeySet(Vellelio132VersionString);
      }

      private const string Vellelio13VersionString = "130000";
      private const string Vellelio131VersionString = "131000";
      private const string Vellelio132VersionString = "132000";

      public static void SetVellelio13LicenseKey()
      {
        SetVellelioLicenseKey(Vellelio13VersionString);
      }
      
      public static void SetVellelio131LicenseKey()
      {
        SetVellelioLicenseKey(Vellelio131VersionString);
      }
      
      public static void SetVellelio132LicenseKey()
      {
        SetVellelioLicenseKey(Vellelio132VersionString);
      }

      public static string GetUserEnvironmentVariable()
      {
        // Null when the variable is not set for the user.
        return Environment.GetEnvironmentVariable(BrivovoLmxEnvironmentVariable, EnvironmentVariableTarget.User);
      }

      public static void SetUserEnvironmentVariable(string variable)
      {
        Environment.SetEnvironmentVariable(BrivovoLmxEnvironmentVariable, variable, EnvironmentVariableTarget.User);
      }

      /// <summary>
      /// Example: "C:\lic\a.lic;27000@srv01" passes when the file exists. A trailing semicolon adds
      /// an empty entry that is neither a file nor a server, so the result is false.
      /// </summary>
      public static bool IsValidLicensePath(string pathSettings)
      {
        var entries = pathSettings.Split(';');
        foreach (var entry in entries)
        {
          if (!IsValidLicenseFile(entry) && !IsValidLicenseServer(entry))
            return false;
        }

        return true;
      }

      /// <summary>
      /// Example: in "27000@srv01" the port parses and the host name is valid. "srv01" alone, or
      /// "a@b@c", fails the two-part check.
      /// </summary>
      private static bool IsValidLicenseServer(string path)
      {
        var split = path.Split('@');
        if (split.Length != 2)
          return false;
        
        if (int.TryParse(split[0], out _) == false)
          return false;

        if (Uri.CheckHostName(split[1]) == UriHostNameType.Unknown)
          return false;

        return true;
      }

      private static bool IsValidLicenseFile(string path)
      {
        return File.Exists(path);
      }

      /// <summary>
      /// Joins the machine-scope value of MAGNAECS_LICENSE_PATH and the process value of
      /// LMX_LICENSE_PATH with a semicolon, skipping whichever is unset. When both are unset the
      /// result is an empty string.
      /// </summary>
      public static string GetExtendedEnvironmentVariables()
      {
        var paramterString = "";
        var user = Environment.GetEnvironmentVariable(BrivovoLmxEnvironmentVariable, EnvironmentVariableTarget.Machine);
        if (user != null)
          paramterString = user;

        var machine = Environment.GetEnvironmentVariable(LmxEnvironmentVariable);
        if (machine != null)
        {
          if (paramterString != string.Empty)
            paramterString += ";";

          paramterString += machine;
        }

        return paramterString;
      }
      
      /// <summary>
      /// Prepends the entry: adding "C:\a.lic" to "27000@srv" stores "C:\a.lic;27000@srv". With
      /// nothing set, the entry is stored alone.
      /// </summary>
      public void AddLicensePath(string licensePath)
      {
        var existing = GetUserEnvironmentVariable();
        if (!string.IsNullOrEmpty(existing))
          licensePath += ";";

        licensePath += existing;
        Environment.SetEnvironmentVariable(BrivovoLmxEnvironmentVariable, licensePath, EnvironmentVariableTarget.User);
      }
    }
}
