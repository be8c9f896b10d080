/*
 * Two activation kinds numbered from 1, so the enum's default value 0 names neither.
 */
namespace Stimulsoft.Form.Licences
{
    public enum StiActivationType
    {
        Server = 1,
        Developer = 2
    }
}
