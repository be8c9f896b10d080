/*
 * A sealed color button that inherits everything from StiColorButtonBase and only overrides
 * GetV3ID to report its own id.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class PropertyGridColorButtonV1 : StiColorButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridColorButtonV1;
        }
    }
}
