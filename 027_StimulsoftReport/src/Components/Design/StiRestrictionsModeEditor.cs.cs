/*
 * Lets the property grid edit a restrictions flag value through a drop-down panel with one check
 * box for each of five flags. GetEditStyle asks for a drop-down only when an instance is being
 * edited. EditValue reads the starting flags from the value itself or, for a multi-selection, from
 * the first selected component, and ticks the matching boxes. It then blocks in DropDownControl
 * until the panel closes, rebuilds the flags from the final box states and returns them as the new
 * value.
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
    public class StiRestrictionsModeEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Taken from the provider on each EditValue call; its DropDownControl shows the panel and
        /// returns only when the user closes it.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        #endregion

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // With no instance there is nothing to edit, so the base style applies and no
            // drop-down is offered.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A missing context, instance or service provider returns null before any UI is built.
            if (context == null || context.Instance == null || provider == null) return null;
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            StiRestrictions restrictionsValue;


            // For a multi-selection the instance is an array; element 0 is cast to StiComponent
            // and its Restrictions seed the boxes, so the flags of the other selected components
            // are not read here.
            if (context.Instance is Array)
            {
                Array array = context.Instance as Array;
                restrictionsValue = ((StiComponent)array.GetValue(0)).Restrictions;
            }
            else
            {
                restrictionsValue = (StiRestrictions)value;
            }

            // Sizes are in units passed through StiScaleUI before use; 224 by 158 leaves room for
            // five rows of check boxes.
            var panel = new Stimulsoft.Controls.StiPanel()
            {
                Width = (int)StiScaleUI.XXI(224),
                Height = (int)StiScaleUI.YYI(158)
            };

            // Each box is ticked when its bit is set in the current value; for example AllowMove |
            // AllowSelect ticks only the Move and Select boxes.
            Stimulsoft.Controls.StiCheckBox checkBoxAllowChange = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((restrictionsValue & StiRestrictions.AllowChange) > 0),
                Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowChange")
            };
            // All rows share left 12 and width 200 and step down by 28 units (12, 40, 68, 96,
            // 124), so the last row ends at 144, inside the 158-high panel.
            checkBoxAllowChange.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(12),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxAllowDelete = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((restrictionsValue & StiRestrictions.AllowDelete) > 0),
                Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowDelete")
            };
            checkBoxAllowDelete.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(40),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxAllowMove = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((restrictionsValue & StiRestrictions.AllowMove) > 0),
                Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowMove")
            };
            checkBoxAllowMove.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(68),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxAllowResize = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((restrictionsValue & StiRestrictions.AllowResize) > 0),
                Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowResize")
            };
            checkBoxAllowResize.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(96),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            Stimulsoft.Controls.StiCheckBox checkBoxAllowSelect = new Stimulsoft.Controls.StiCheckBox
            {
                Checked = ((restrictionsValue & StiRestrictions.AllowSelect) > 0),
                Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowSelect")
            };
            checkBoxAllowSelect.SetBounds(
                (int)StiScaleUI.XXI(12),
                (int)StiScaleUI.YYI(124),
                (int)StiScaleUI.XXI(200),
                (int)StiScaleUI.YYI(20),
                System.Windows.Forms.BoundsSpecified.All);

            panel.Controls.Add(checkBoxAllowChange);
            panel.Controls.Add(checkBoxAllowDelete);
            panel.Controls.Add(checkBoxAllowMove);
            panel.Controls.Add(checkBoxAllowResize);
            panel.Controls.Add(checkBoxAllowSelect);

            // Blocks until the drop-down closes; the boxes keep the state the user left them in,
            // which is read below.
            edSvc.DropDownControl(panel);

            // Starting from None and OR-ing in each ticked flag drops any bit that has no box;
            // unticking all five returns None.
            restrictionsValue = StiRestrictions.None;
            if (checkBoxAllowChange.Checked) restrictionsValue |= StiRestrictions.AllowChange;
            if (checkBoxAllowDelete.Checked) restrictionsValue |= StiRestrictions.AllowDelete;
            if (checkBoxAllowMove.Checked) restrictionsValue |= StiRestrictions.AllowMove;
            if (checkBoxAllowResize.Checked) restrictionsValue |= StiRestrictions.AllowResize;
            if (checkBoxAllowSelect.Checked) restrictionsValue |= StiRestrictions.AllowSelect;

            return restrictionsValue;
        }
        #endregion
    }
}
