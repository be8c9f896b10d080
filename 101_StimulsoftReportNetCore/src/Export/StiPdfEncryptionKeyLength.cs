/*
 * Key lengths numbered one to five; zero matches no member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiPdfEncryptionKeyLength
    {
        Bit40 = 1,
        Bit128 = 2,
        Bit128_r4 = 3,
        Bit256_r5 = 4,
        Bit256_r6 = 5
    }
}
