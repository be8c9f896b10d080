/*
 * Lets the property grid edit a shift mode flag value through a drop-down panel with three check
 * boxes. GetEditStyle offers the drop-down only when an instance exists. EditValue casts the
 * incoming value, ticks a box for each set flag and waits in DropDownControl until the panel
 * closes. It then rebuilds the flags from the boxes and returns them. Multi-selection arrays are
 * not unpacked here; the passed value is used directly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components.Design
{
    public class StiShiftModeEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Set from the provider on each EditValue call and used only to show the panel.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        #endregion

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A missing context, instance or provider returns null before any UI is built.
            if (context == null || context.Instance == null || provider == null) return null;
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // The flags come straight from the boxed value, unlike the restrictions editor, which
            // reads element 0 of a selection array.
            StiShiftMode shiftModeValue = (StiShiftMode)value;

            // Three rows need less height than the restrictions panel: 112 units before StiScaleUI
            // scaling.
            var panel = new Stimulsoft.Controls.StiPanel()
            {
                Width = (int)StiScaleUI.XXI(224),
                Height = (int)StiScaleUI.YYI(112)
            };

            // The tests use != 0, so a box is ticked whenever its bit is present; for example
            // IncreasingSize | DecreasingSize ticks both size boxes.
            Stimulsoft.Controls.StiCheckBox checkBoxIncreasingSize = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((shiftModeValue & StiShiftMode.IncreasingSize) != 0),
                Text = StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize")
            };
            // Rows sit at 12, 44 and 76 with height 20, a 32-unit step, so the last row ends at
            // 96, inside the 112-high panel.
            checkBoxIncreasingSize.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(12),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxDecreasingSize = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((shiftModeValue & StiShiftMode.DecreasingSize) != 0),
                Text = StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize")
            };
            checkBoxDecreasingSize.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(44),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxOnlyInWidthOfComponent = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((shiftModeValue & StiShiftMode.OnlyInWidthOfComponent) != 0),
                Text = StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent")
            };
            checkBoxOnlyInWidthOfComponent.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(76),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            panel.Controls.Add(checkBoxIncreasingSize);
            panel.Controls.Add(checkBoxDecreasingSize);
            panel.Controls.Add(checkBoxOnlyInWidthOfComponent);

            edSvc.DropDownControl(panel);

            // Rebuilding from None drops any bit that has no box, and the order of the OR steps
            // does not change the result.
            shiftModeValue = StiShiftMode.None;
            if (checkBoxDecreasingSize.Checked) shiftModeValue |= StiShiftMode.DecreasingSize;
            if (checkBoxIncreasingSize.Checked) shiftModeValue |= StiShiftMode.IncreasingSize;
            if (checkBoxOnlyInWidthOfComponent.Checked) shiftModeValue |= StiShiftMode.OnlyInWidthOfComponent;

            return shiftModeValue;
        }
        #endregion
    }
}
