/*
 * Raised when a data adapter assembly cannot be loaded; it records the assembly name and, when a
 * connector is given, its name, first NuGet package, driver name and driver download link for
 * later messages.
 */
using System;
using System.Linq;
namespace Stimulsoft.Base.Exceptions;

public class StiDataAdapterNotFoundException : Exception
{
    public string AssemblyName { get; }

    public string ConnectorName { get; }

    public string NuGetPackage { get; }

    public string DriverName { get; }

    public string DriverDownloadUrl { get; }

    public StiDataAdapterNotFoundException(string assemblyName, StiDataConnector connector = null)
        : base($"\"{assemblyName}\" assembly is not found!")
    {
        AssemblyName = assemblyName;
        ConnectorName = connector?.Name;
        // Only the first NuGet package is kept; a null connector or package list leaves this and
        // the other connector-derived properties null.
        NuGetPackage = connector?.NuGetPackages?.FirstOrDefault();
        DriverName = connector?.DriverName;
        DriverDownloadUrl = connector?.DriverDownloadUrl;
    }
}
