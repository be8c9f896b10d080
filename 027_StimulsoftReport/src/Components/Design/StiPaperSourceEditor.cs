/*
 * Offers a drop-down list of paper source names for a string property. The names come from
 * StiOptions.Print.CustomPaperSources, or from the sources of a new PrinterSettings when that
 * option is null. EditValue fills the list, preselects the entry whose name equals the current
 * value, then shows it and waits for it to close. Clicking an entry closes the list and sets
 * isDoubleClicked. Only when that flag is set is the selected name returned; otherwise the
 * original value comes back.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Controls;
using System.Drawing.Printing;

namespace Stimulsoft.Report.Components.Design
{
    public class StiPaperSourceEditor : UITypeEditor
    {

        #region Fields
        /// <summary>
        /// Reset at the start of each EditValue call and set by ListBox_DoubleClick, so it tells
        /// whether this drop-down was closed by a click on the list.
        /// </summary>
        private bool isDoubleClicked;
        private IWindowsFormsEditorService edSvc;
        #endregion

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            else
            {
                return base.GetEditStyle(context);
            }
        }

        /// <summary>
        /// Handles both Click and DoubleClick, so a single click commits.
        /// </summary>
        internal void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.edSvc.CloseDropDown();
            this.isDoubleClicked = true;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this.isDoubleClicked = false;
            if (context != null && context.Instance != null && provider != null)
            {
                // A null or non-string value is treated as empty, which only matches a source with
                // an empty name.
                var selectValue = value as string;
                if (selectValue == null)
                    selectValue = string.Empty;

                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                StiListBox lb = new StiListBox { BorderStyle = System.Windows.Forms.BorderStyle.None, SelectedIndex = -1 };
                lb.ItemHeight = StiScaleUI.YYI(20);


                PrinterSettings.PaperSourceCollection paperSources = StiOptions.Print.CustomPaperSources;
                if (paperSources == null)
                {
                    PrinterSettings printerSettings = new PrinterSettings();
                    paperSources = printerSettings.PaperSources;
                }

                // index equals the list position because sources are added with no leading entry.
                // With duplicate names the last match is selected; with no match nothing is
                // selected.
                int index = 0;
                lb.SelectedIndex = -1;
                foreach (PaperSource source in paperSources)
                {
                    lb.Items.Add(source.SourceName);
                    if (source.SourceName == selectValue)
                    {
                        lb.SelectedIndex = index;
                    }
                    index++;
                }

                lb.DoubleClick += new EventHandler(ListBox_DoubleClick);
                lb.Click += new EventHandler(ListBox_DoubleClick);

                lb.Height = lb.ItemHeight * lb.Items.Count;
                if (lb.Height > StiScaleUI.YYI(300))
                    lb.Height = StiScaleUI.YYI(300);

                this.edSvc.DropDownControl(lb);
                // Dismissed without a click: the original value is returned unchanged, including
                // null.
                if (!this.isDoubleClicked)
                    return (value as string);

                // If a click left nothing selected, SelectedItem is null and so is the result.
                return (lb.SelectedItem as string);
            }
            return null;
        }
    }
}
