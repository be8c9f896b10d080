/*
 * Holds string key constants, grouped under V2, for the entries of a printout's additional data.
 */
namespace PRIRONOR.CertificatePrintouts.PrintoutContract
{
	public static class AdditionalDataKeyNames
	{
        public static class V2
        {
            public const string ExecutingApplicationName = "APP-NAME";
            public const string TechnicianSignature = "TECHNICIAN-SIGNATURE";
        }
    }
}
