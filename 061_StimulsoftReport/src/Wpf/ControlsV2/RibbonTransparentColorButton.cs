/*
 * A plain WPF button that loads its V2 theme at construction, except in the designer, and
 * identifies itself through IStiWpfV2Control.GetV2ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Effects;

namespace Stimulsoft.Report.Wpf.ControlsV2
{    
    [DesignTimeVisible(false)]   
    public class RibbonTransparentColorButton : Button, IStiWpfV2Control
    {
        #region Constructors.
        public RibbonTransparentColorButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))                
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);            
        }

        #endregion
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonTransparentColorButton;
        }

    }
}
