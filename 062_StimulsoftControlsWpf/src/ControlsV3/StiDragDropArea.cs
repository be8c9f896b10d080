/*
 * A sealed Control with no members of its own beyond applying the control theme on construction
 * and returning the StiDragDropArea id.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiDragDropArea : Control, IStiWpfV3Control
    {
        public StiDragDropArea()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDragDropArea;
        }
    }
}
