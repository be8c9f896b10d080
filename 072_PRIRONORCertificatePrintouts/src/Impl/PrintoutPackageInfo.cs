/*
 * Holds small immutable descriptors: one for a loaded assembly with its version and location, one
 * pairing a printout manifest with its package folder, and an equality comparer for the latter.
 * The comparer treats two package infos as equal when their manifests compare equal with ==. This
 * lets the separate per-certificate instances the cache creates for one manifest be recognised as
 * the same package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl
{
  public class AssemblyInfo
  {
    public AssemblyInfo(Version version, Assembly actualAssembly, string fileName, string folder)
    {
      Version = version;
      ActualAssembly = actualAssembly;
      FileName = fileName;
      Folder = folder;
    }

    /// <summary>
    /// Version comes from the assembly name; file name and folder are split out of filePath.
    /// </summary>
    public AssemblyInfo(Assembly actualAssembly, string filePath)
    {
      if (actualAssembly == null)
        throw new ArgumentNullException(nameof(actualAssembly));

      ActualAssembly = actualAssembly;
      Version = ActualAssembly.GetName().Version;
      FileName = Path.GetFileName(filePath);
      Folder = Path.GetDirectoryName(filePath);
    }

    public Version Version { get; }

    public Assembly ActualAssembly { get; }

    public string FileName { get; }

    public string Folder { get; }
  }

  public class PrintoutPackageInfo
  {
    public PrintoutPackageInfo(PrintoutManifest manifest, string packageFolderPath)
    {
      // Both arguments are required; an empty folder path is rejected the same as null.
      if (string.IsNullOrEmpty(packageFolderPath))
        throw new ArgumentNullException(nameof(packageFolderPath));

      Manifest = manifest ?? throw new ArgumentNullException(nameof(manifest));

      PackageFolderPath = packageFolderPath;
    }

    public PrintoutManifest Manifest { get; }

    public string PackageFolderPath { get; }
  }

  public class PrintoutPackageInfoComparer : IEqualityComparer<PrintoutPackageInfo>
  {
    public static readonly PrintoutPackageInfoComparer Instance = new PrintoutPackageInfoComparer();

    /// <summary>
    /// Two nulls are equal through ReferenceEquals; a null info or null manifest on either side
    /// otherwise gives false.
    /// </summary>
    public bool Equals(PrintoutPackageInfo x, PrintoutPackageInfo y)
    {
      if (ReferenceEquals(x, y)) return true;
      if (x?.Manifest == null) return false;
      if (y?.Manifest == null) return false;
      
      // Uses the == operator of PrintoutManifest, while GetHashCode below uses the manifest's own
      // hash.
      return x.Manifest == y.Manifest;
    }

    public int GetHashCode(PrintoutPackageInfo obj)
    {
      // Null throws rather than hashing to a fixed value.
      if (obj == null)
        throw new ArgumentNullException(nameof(obj));

      return obj.Manifest.GetHashCode();
    }
  }
}
