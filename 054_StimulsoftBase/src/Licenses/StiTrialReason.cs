/*
 * Codes 0 to 10 are set explicitly; None (0) is the default value, and each other member names a
 * single trial condition.
 */
namespace Stimulsoft.Base.Licenses
{
    public enum StiTrialReason
    {
        None = 0,
        KeyIsNotSet = 1,
        KeyCannotBeRead = 2,
        KeyIsBlocked = 3,
        KeySignatureIsInvalid = 4,
        TrialKeyIsRejected = 5,
        KeyHasNoProducts = 6,
        ProductIsNotAvailable = 7,
        BuildIsNewerThanKey = 8,
        TrialLicenseKeyIsUsed = 9,
        AssembliesAreNotOriginal = 10
    }
}
