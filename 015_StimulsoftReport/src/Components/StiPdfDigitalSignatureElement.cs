namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The PDF digital signature element of the toolbox's signatures category, which the designers edit with their
    /// PDF digital signature element editor. Its name and a new one come from the component's own defaults.
    /// </summary>
    public class StiPdfDigitalSignatureElement : StiSignature
    {
    }
}
