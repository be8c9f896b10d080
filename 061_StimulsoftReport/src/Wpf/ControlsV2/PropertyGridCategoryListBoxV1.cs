/*
 * A ListBox that reports its own control ID and, unless created in the designer, loads its theme
 * in default mode; all item handling is the standard ListBox behaviour.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class PropertyGridCategoryListBoxV1 : ListBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridCategoryListBoxV1;
        }
        #endregion

        public PropertyGridCategoryListBoxV1()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
