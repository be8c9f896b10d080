/*
 * A radio button used as a selectable style entry. It loads its theme on construction and reports
 * the DropDownStyleItem ID. Tag1 is a plain CLR auto-property, not a dependency property, so it
 * cannot be the target of a binding or a style setter.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class DropDownStyleItem : RadioButton, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public DropDownStyleItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DropDownStyleItem;
        }
        #endregion

        #region Properties
        public object Tag1 { get; set; }
        #endregion

        #region Methods
        #endregion
    }
}
