/*
 * A sealed WPF button that loads its theme at run time and reports a fixed V3 control identifier.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Base;


namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]    
    public sealed class Ribbon22Button : Button, IStiWpfV3Control
    {
        public Ribbon22Button()
        {
            // In the designer the constructor returns early, so no theme is loaded there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22Button;
        }
    }
}
