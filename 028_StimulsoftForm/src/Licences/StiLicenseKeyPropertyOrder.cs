/*
 * Numbers the license key fields from 1 to 14, so the default value 0 matches no member.
 */
namespace Stimulsoft.Form.Licences
{
    public enum StiLicenseKeyPropertyOrder
    {
        ActivationDate = 1,
        Signature = 2,
        Owner = 3,
        UserName = 4,
        Products = 5,
        StartDate = 6,
        EndDate = 7,
        DeviceId = 8,
        PlanId = 9,
        ProductName = 10,
        ProductLogo = 11,
        ProductFavIcon = 12,
        ProductDescription = 13,
        ProductUrl = 14
    }
}
