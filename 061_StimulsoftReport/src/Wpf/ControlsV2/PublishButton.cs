/*
 * A plain Button that loads the default V2 theme in its constructor, skipped in design mode, and
 * returns its identifier from GetV2ID; its look comes from the theme's style.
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
    public class PublishButton : Button, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PublishButton;
        }
        #endregion

        #region Constructors
        public PublishButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
