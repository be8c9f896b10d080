using System;

namespace Stimulsoft.Report.Components
{
    [Flags]
    public enum StiPdfDigitalSignatureAppearanceOptions
    {
        None = 0,
        Name = 1,
        Date = 2,
        Reason = 4,
        DistinguishedName = 8,
        Location = 16,
        Labels = 32,
        Logo = 64,
        Default = 99,
        HasText = 31 //Name | Date | Reason | DistinguishedName | Location
    }
}
