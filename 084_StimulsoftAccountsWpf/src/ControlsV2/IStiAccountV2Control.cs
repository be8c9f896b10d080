/*
 * Requires each implementer to report its StiAccountV2ControlID through one method.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public interface IStiAccountV2Control
    {
        StiAccountV2ControlID GetV2ID();
    }
}
