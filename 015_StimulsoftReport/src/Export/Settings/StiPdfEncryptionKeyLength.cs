namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The encryption of a PDF file with a password: RC4 with a key of 40 or 128 bits (revisions 2
    /// and 3 of the standard security handler), AES with a key of 128 bits (revision 4) or 256
    /// bits (revisions 5 and 6).
    /// </summary>
    public enum StiPdfEncryptionKeyLength
    {
        Bit40 = 1,
        Bit128 = 2,
        Bit128_r4 = 3,
        Bit256_r5 = 4,
        Bit256_r6 = 5
    }
}
