/*
 * Drop-down property-grid editor that picks a StiRefreshTimeValues value from a list. EditValue
 * fills a StiListBox with the enum's values in declaration order and selects the one equal to the
 * current value. It then shows the list through the editor service, and a click or double-click
 * closes it. The selected index is mapped back to the enum value returned.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;


namespace Stimulsoft.Report.Design
{  
    public class StiRefreshTimeEditor : UITypeEditor
    {
        #region Fields
        private IWindowsFormsEditorService editorService;
        #endregion

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context or instance, the base style is used and no drop-down is offered.
            if (context == null || context.Instance == null) return base.GetEditStyle(context);
            return UITypeEditorEditStyle.DropDown;
        }

        protected void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.editorService.CloseDropDown();
        }
        #endregion
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null) return null;
            this.editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            var lb = new StiListBox
            {
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                Height = StiScaleUI.YYI(142)
            };

            Array values = Enum.GetValues(typeof(StiRefreshTimeValues));
            foreach (object val in values)
            {
                // The integer form is used both to detect the zero value and to match the current
                // value.
                int intValue = (int)val;
                string stringValue = val.ToString();

                // With localization on, the zero value shows the localized "none" text. Other
                // names get a space before the first 'S', 'M' or 'H', and the word "Refresh" is
                // removed.
                if (StiPropertyGridOptions.Localizable)
                    stringValue = (intValue == 0) ?
                        StiLocalization.Get("PropertyEnum", "BorderStyleNone") :
                        stringValue.Insert(stringValue.IndexOfAny(new char[] { 'S', 'M', 'H' }), " ").Replace("Refresh", "");

                lb.Items.Add(stringValue);

                // The last matching item becomes the selection, so the list opens on the current
                // value.
                if (intValue == (int)value) lb.SelectedIndex = lb.Items.Count - 1;
            }

            lb.DoubleClick += this.ListBox_DoubleClick;
            lb.Click += this.ListBox_DoubleClick;
            this.editorService.DropDownControl(lb);

            // The list index equals the position in values because items were added in that order;
            // with no selection the original value is kept.
            return lb.SelectedIndex < 0 ? value : values.GetValue(lb.SelectedIndex);
        }
    }
}
