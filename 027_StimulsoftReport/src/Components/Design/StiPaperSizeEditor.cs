/*
 * Offers a drop-down list for choosing a PaperKind in a property grid. The list starts with a
 * Custom entry, followed by every non-custom paper size from StiOptions.Print.CustomPaperSizes, or
 * from a new PrinterSettings when that option is null. EditValue builds the list, shows it through
 * the editor service and reads isDoubleClicked afterwards to decide whether the old value stays.
 * The list's click handlers set that flag. When the edited instance is a StiPage and a listed size
 * is picked, the page's width and height are also set from StiPageHelper.GetPaperSize.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Printing;
using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components.Design
{
	public class StiPaperSizeEditor : UITypeEditor
    {

		#region Fields
        private IWindowsFormsEditorService edSvc;
        /// <summary>
        /// Reset at the start of each EditValue call and set only by ListBox_DoubleClick; false
        /// after the drop-down closes means nothing was clicked, so the incoming value is returned.
        /// </summary>
        private bool isDoubleClicked;
		#endregion

		/// <summary>
		/// The drop-down style is used only when there is an edited instance; otherwise the base
		/// editor decides.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			else
			{
				return base.GetEditStyle (context);
			}
		}

        /// <summary>
        /// Wired to both Click and DoubleClick, so a single click already commits the choice by
        /// setting the flag EditValue checks after DropDownControl returns.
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
                // The cast requires value to be a PaperKind; it is compared with each listed size
                // to preselect the current one.
                PaperKind selectValue = (PaperKind)value;

                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                StiListBox lb = new StiListBox { BorderStyle = System.Windows.Forms.BorderStyle.None, SelectedIndex = -1 };
                lb.ItemHeight = StiScaleUI.YYI(20);

                PrinterSettings.PaperSizeCollection paperSizes = StiOptions.Print.CustomPaperSizes;
                if (paperSizes == null)
                {
                    PrinterSettings printerSettings = new PrinterSettings();
                    paperSizes = printerSettings.PaperSizes;
                }

                // Starts at 1 because list position 0 holds the Custom entry.
                int index = 1;
                lb.Items.Add(StiLocalization.Get("Wizards", "Custom"));
                lb.SelectedIndex = 0;

                // Mirrors the list from position 1 onward, so list index i maps to
                // paperSizesList[i - 1]. Sizes whose Kind is Custom are skipped, and if several
                // sizes share the current Kind, the last one stays selected.
                List<PaperSize> paperSizesList = new List<PaperSize>();
                foreach (PaperSize size in paperSizes)
                {
                    if (size.Kind != PaperKind.Custom)
                    {
						paperSizesList.Add(size);
						lb.Items.Add(size.PaperName);
						if (size.Kind == selectValue)
						{
							lb.SelectedIndex = index;
						}
						index++;
                    }
                }
                lb.DoubleClick += new EventHandler(ListBox_DoubleClick);
                lb.Click += new EventHandler(ListBox_DoubleClick);

                // The height fits every row, but is cut to the cap for long lists.
                lb.Height = lb.ItemHeight * lb.Items.Count;
                if (lb.Height > Base.StiScaleUI.YYI(300))
                    lb.Height = Base.StiScaleUI.YYI(300);

                this.edSvc.DropDownControl(lb);

                if (!this.isDoubleClicked)
                    return (PaperKind)value;

                // Position 0 is the Custom entry, which has no PaperSize behind it, so the page
                // dimensions are left untouched.
                if (lb.SelectedIndex == 0)
                    return PaperKind.Custom;

                // For example, list index 3 reads paperSizesList[2].
                PaperSize papelResult = paperSizesList[lb.SelectedIndex - 1];
                selectValue = papelResult.Kind;
                StiPage page = context.Instance as StiPage;
                // Only pages get their dimensions rewritten; other instances receive just the
                // PaperKind.
                if (page != null && selectValue != PaperKind.Custom)
                {
                    SizeD size = StiPageHelper.GetPaperSize(page, papelResult);
                    page.PageWidth = size.Width;
                    page.PageHeight = size.Height;
                }
                return selectValue;
			}
			// Without an instance or provider, nothing is edited and null is returned.
			return null;
		}
	}
}
