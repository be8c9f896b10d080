/*
 * A button with no properties or logic of its own. It loads its theme on construction and reports
 * the StiLinkButtonWithoutDecorations control ID.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiLinkButtonWithoutDecorations : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiLinkButtonWithoutDecorations()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiLinkButtonWithoutDecorations;
        }
        #endregion
    }
}
