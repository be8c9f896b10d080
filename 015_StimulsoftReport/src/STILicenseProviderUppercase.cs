namespace Stimulsoft.Report
{
    /// <summary>
    /// A licence provider that the undo/redo snapshot classes name in their LicenseProvider attribute.
    /// It grants no licence: like Stimulsoft.Base.StiLicenseProvider, which it extends, it never reads,
    /// accepts or makes a key, and hands out a license with an empty LicenseKey (the unlicensed state).
    /// </summary>
    public class STILicenseProvider : Stimulsoft.Base.StiLicenseProvider
    {
    }
}
