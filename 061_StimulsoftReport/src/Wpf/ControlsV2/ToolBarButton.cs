/*
 * A Button that loads the default V2 theme outside design mode and returns its identifier from
 * GetV2ID, which is virtual so a derived toolbar button can report its own.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ToolBarButton : Button, IStiWpfV2Control
    {
        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.ToolBarButton;
        }
        #endregion

        #region Constructors
        public ToolBarButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
