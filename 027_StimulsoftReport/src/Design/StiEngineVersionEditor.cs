/*
 * Property-grid drop-down editor that lets the user pick one of two report engine versions from a
 * borderless list. EditValue stores the editor service in a field so the list's click handler can
 * close the drop-down, then returns whatever item is selected once it closes.
 */
#region Using

using Stimulsoft.Controls;
using Stimulsoft.Report.Engine;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion Using

namespace Stimulsoft.Report.Design
{
    public class StiEngineVersionEditor : UITypeEditor
    {
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The drop-down style is offered only when an actual object is being edited.
            return context != null && context.Instance != null ? UITypeEditorEditStyle.DropDown : base.GetEditStyle(context);
        }

        IWindowsFormsEditorService edSvc = null;

        protected void ListBox_DoubleClick(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a service provider no list is shown and null is
            // returned.
            if (context == null || context.Instance == null || provider == null) return null;
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var lb = new StiListBox { BorderStyle = BorderStyle.None };
            lb.Items.Add(StiEngineVersion.EngineV1);
            lb.Items.Add(StiEngineVersion.EngineV2);
            lb.SelectedItem = value;
            // Sized to show exactly the two items without scrolling.
            lb.Height = lb.ItemHeight * 2;
            lb.DoubleClick += this.ListBox_DoubleClick;
            lb.Click += this.ListBox_DoubleClick;
            // DropDownControl blocks until the drop-down closes, so the selection read on the next
            // line is the user's final choice.
            this.edSvc.DropDownControl(lb);
            return lb.SelectedItem;
        }
        #endregion
    }
}
