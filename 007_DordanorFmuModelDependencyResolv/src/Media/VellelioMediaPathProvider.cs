/*
 * Turns a medium reference into the full path of its data file. The medium name and vendor code
 * are split out of the reference, and the root folder is read from a per-version registry value.
 * The vendor code then picks a subfolder, which is searched recursively for the name plus ".dat".
 * Each step that finds nothing throws.
 */
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Net.Utilities.Registry;
using System;
using System.IO;
using System.Linq;

namespace Dordanor.Fmu.ModelDependencyResolver.Media
{
  public class VellelioMediaPathProvider : IMediaPathProvider
  {
    private const string MediaRootPathRegistryValueName = @"MediaRoot";
    private const string MediaRootPathRegistryKeyName = @"HKEY_CURRENT_USER\Software\DORDANOR\VELLELIO\{version}\SCS_COMMON";

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.Dependency]
    public IRegistryService RegistryService { get; set; }

    /// <summary>
    ///returns the full path to the medium (NOT the path to the drawing)
    /// </summary>
    public string GetFullPathToMedium(string vellelioVersion, string mediaName)
    {
      Logger?.Info($"Try to resolve the full path to the medium {mediaName}.");

      if (string.IsNullOrEmpty(mediaName))
      {
        Logger?.Error($"The requested media name is null or empty.");
        throw new ArgumentException(nameof(mediaName));
      }

      // Example: {K:abc} gives abc; a reference without a colon is used whole once the closing
      // brace is trimmed.
      var media = mediaName.TrimEnd('}').Split(':').LastOrDefault();

      if (string.IsNullOrEmpty(media))
      {
        Logger?.Error($"The requested media name is invalid.");
        throw new ArgumentException(nameof(mediaName));
      }

      var mediaRootKey = MediaRootPathRegistryKeyName.Replace("{version}", vellelioVersion);

      // A value that is missing or not a string becomes null here and is rejected below.
      var mediaRootPath = RegistryService.GetRegistryValue(mediaRootKey, MediaRootPathRegistryValueName, null) as string;

      if (string.IsNullOrEmpty(mediaRootPath))
      {
        Logger?.Error($"Unable to resolve the media root path for VELLELIO version {vellelioVersion}.");
        throw new VellelioInstallationNotFoundException(vellelioVersion);
      }

      // For {K:abc} this gives K; Split always yields at least one element, so the code is never
      // null.
      var vendorName = mediaName.TrimStart('{').Split(':').FirstOrDefault();

      var vendorPath = GetVendorDirectory(vendorName);

      var directory = Path.Combine(mediaRootPath, vendorPath);

      Logger?.Info($"Successfully resolved the directory {directory} for {media}.");

      // SingleOrDefault throws InvalidOperationException when the file occurs in more than one
      // subfolder.
      var mediaPath = Directory.GetFiles(directory, media + ".dat", SearchOption.AllDirectories).SingleOrDefault();

      if (string.IsNullOrEmpty(mediaPath))
      {
        throw new FmuSourceNotFoundException(new[] {media + ".dat"});
      }

      return mediaPath;
    }

    private string GetVendorDirectory(string vendor)
    {
      // Matching is case-sensitive; any other code, including a whole reference without a colon,
      // ends in ArgumentException.
      switch (vendor)
      {
        case "K":
          return @"Vellelio";
        case "M":
          return @"Modine";
        default:
          Logger?.Error($"The media vendor {vendor} is not supported."); 
          break;
      }

      throw new ArgumentException(nameof(vendor));
    }
  }
}
