/*
 * Two result formats numbered from 1, which leaves 0 unnamed.
 */
namespace Stimulsoft.Form.Licences
{
    public enum StiLicenseResultFormat
    {
        Object = 1,
        Base64 = 2
    }
}
