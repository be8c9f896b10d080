/*
 * A ListBox whose only additions are applying the control theme on construction and reporting the
 * PropertyGridCategoryListBoxV1 id through GetV3ID.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class PropertyGridCategoryListBoxV1 : ListBox, IStiWpfV3Control
    {
        public PropertyGridCategoryListBoxV1()
        {            
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridCategoryListBoxV1;
        }
    }
}
