namespace Stimulsoft.Report.Components
{
    public enum StiPdfDigitalSignatureAppearanceType
    {
        Text,
        Draw,
        Image,
        None
    }
}
