/*
 * StiToolBar variant that only reports the viewer toolbar ID; the base constructor still loads the
 * theme.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

[DesignTimeVisible(false)]
public sealed class StiViewerToolBar : StiToolBar
{
    #region Methods.Code

    public override StiWpfV3ControlID GetV3ID() => StiWpfV3ControlID.StiViewerToolBar;

    public StiViewerToolBar()
    {
    }

    #endregion
}
