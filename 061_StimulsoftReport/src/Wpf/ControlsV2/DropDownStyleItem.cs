/*
 * Derives a radio button that is themed the same way as other V2 controls. It adds Tag1, a second
 * untyped slot for caller data next to the inherited Tag.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DropDownStyleItem : RadioButton, IStiWpfV2Control
    {
        #region Methods
        public DropDownStyleItem()
        {
            // The theme is skipped in design mode, so the designer shows the plain RadioButton
            // look.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DropDownStyleItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it cannot be bound or
        /// styled.
        /// </summary>
        public object Tag1 { get; set; }
        #endregion
    }
}
