/*
 * Implements a property-grid drop-down editor for an element layout's button flags. It shows a
 * panel with two checkboxes, full screen and save, each bound to the matching flag on the layout.
 * When several objects are selected, it edits the layout of the first one. Each checkbox writes to
 * the layout as it toggles, and both values are written again once the drop-down closes. The same
 * layout instance is then returned as the new value.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiElementLayoutEditor : UITypeEditor
    {
        /// <summary>
        /// Set on every EditValue call from the supplied provider. It is used to show the
        /// drop-down.
        /// </summary>
        IWindowsFormsEditorService edSvc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // An instance is required for the grid to offer the drop-down arrow; otherwise the
            // base style applies.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null) return null;

            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            StiElementLayout layout;
            // With multi-selection the instance is an array, and only element 0's layout is read
            // and changed. The cast throws if that element is not an IStiElementLayout.
            if (context.Instance is Array)
            {
                Array array = context.Instance as Array;
                layout = ((IStiElementLayout)array.GetValue(0)).Layout;
            }
            else
            {
                layout = (StiElementLayout)value;
            }

            var panel = new Panel { Width = StiScale.XXI(204), Height = StiScale.YYI(124) };

            var groupBoxButtons = new StiOffice2013GroupBox
            {
                Text = Loc.Get("Buttons", "Buttons"),
                Left = StiScale.XXI(12),
                Top = StiScale.XXI(12),
                Width = StiScale.XXI(180),
                Height = StiScale.YYI(100)
            };

            panel.Controls.Add(groupBoxButtons);

            var checkBoxFullScreenButton = new CheckBox { Checked = layout.FullScreenButton, Text = Loc.Get("FormViewer", "FullScreen") };
            // Writes straight to the layout, so the flag changes live while the drop-down is still
            // open.
            checkBoxFullScreenButton.CheckedChanged += (s, e) => layout.FullScreenButton = checkBoxFullScreenButton.Checked;
            checkBoxFullScreenButton.SetBounds(StiScale.XXI(12), StiScale.YYI(36), StiScale.XXI(180), StiScale.YYI(20), BoundsSpecified.All);
            groupBoxButtons.Controls.Add(checkBoxFullScreenButton);

            var checkBoxSaveButton = new CheckBox { Checked = layout.SaveButton, Text = Loc.Get("Buttons", "Save") };
            checkBoxSaveButton.CheckedChanged += (s, e) => layout.SaveButton = checkBoxSaveButton.Checked;
            checkBoxSaveButton.SetBounds(StiScale.XXI(12), StiScale.YYI(68), StiScale.XXI(180), StiScale.YYI(20), BoundsSpecified.All);
            groupBoxButtons.Controls.Add(checkBoxSaveButton);

            // Blocks until the drop-down closes.
            edSvc.DropDownControl(panel);

            // Copies the final checkbox states after closing, whether or not CheckedChanged fired.
            layout.FullScreenButton = checkBoxFullScreenButton.Checked;
            layout.SaveButton = checkBoxSaveButton.Checked;

            // Returns the edited instance itself, not a copy.
            return layout;
        }
    }
}
