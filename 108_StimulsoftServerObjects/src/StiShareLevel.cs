/*
 * Sharing levels read by the StiItem share checks. Only the Private check ignores expiry.
 */
namespace Stimulsoft.Server.Objects
{
    public enum StiShareLevel
    {
        Private,

        Registered,

        Public,

        Team
    }
}
