/*
 * A control with no logic of its own. Outside the designer it loads its V2 theme at construction,
 * and it reports its V2 control ID through GetV2ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonWindowTitle : Control, IStiWpfV2Control
    {
        #region Constructors      
        public RibbonWindowTitle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);            
        }      
        #endregion

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonWindowTitle;
        }
    }
}
