namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The PDF digital signature component of the toolbox's signatures category: the place of a digital signature in the
    /// report. Its name and a new one come from the component's own defaults.
    /// </summary>
    public class StiPdfDigitalSignature : StiSignature
    {
    }
}
