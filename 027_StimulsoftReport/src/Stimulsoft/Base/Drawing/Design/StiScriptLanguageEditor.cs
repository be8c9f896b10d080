/*
 * Shows a drop-down list for picking a report's script language, with four entries: a platform
 * entry, C#, Visual Basic and JavaScript. The platform entry and the C# entry both stand for
 * CSharp and differ only in the report's UsePlatformDependentScript flag, which EditValue reads to
 * preselect a row and writes back after a choice. The list is built in EditValue and shown through
 * the editor service's DropDownControl. ListBox_MeasureItem2 and ListBox_DrawItem lay out the
 * rows, making the first row a tall one with a bold title over a wrapped description. Unless
 * Cancel has been cleared while the list was open, the original value comes back unchanged.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiScriptLanguageEditor : StiExpressionEnumEditor
    {
        #region HelperProperties
        /// <summary>
        /// EditValue and ListBox_DrawItem identify the platform entry by comparing item text to
        /// this localized string, so it has to return the same text each time it is read.
        /// </summary>
        private string LocPlatform => Loc.GetMain("Platform");
        private string LocCSharp => "C#";
        private string LocVB => "Visual Basic";
        private string LocJS => "JavaScript";
        #endregion

        #region Handlers
        /// <summary>
        /// The first row gets the tall height and the others the short one, which must add up to
        /// the figure GetTotalHeight returns.
        /// </summary>
        protected void ListBox_MeasureItem2(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == 0)
            {
                e.ItemHeight = this.bigItemHeight;
            }
            else
            {
                e.ItemHeight = this.smallItemHeight;
            }
        }

        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var bounds = e.Bounds;
            var lb = sender as ListBox;
            var txt = lb.Items[e.Index];
            var g = e.Graphics;

            string s = txt.ToString();

            var foreColor = GetItemForeground(e);
            var backColor = GetItemBackground(e);

            // The whole row is cleared with the neutral background first, so strips left uncovered
            // by the state-colored fill below keep that neutral color.
            StiDrawing.FillRectangle(g, StiControlPaint.GetItemBackground(false, false, false), bounds.X, bounds.Y, bounds.Width, bounds.Height);

            // The first row's fill stops 3 pixels short of its bottom, and rows 1 and 2 are inset
            // by 1 at the top and 3 at the bottom, which keeps highlighted rows visibly apart;
            // rows from index 3 on are filled completely.
            if (e.Index == 0) StiDrawing.FillRectangle(g, backColor, bounds.X, bounds.Y, bounds.Width, bounds.Height - 3);
            else if (e.Index < 3) StiDrawing.FillRectangle(g, backColor, bounds.X, bounds.Y + 1, bounds.Width, bounds.Height - 4);
            else StiDrawing.FillRectangle(g, backColor, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            // The separator under the platform entry sits on the row's last pixel line, inside the
            // gap the shortened fill leaves, and is inset by I8 on each side.
            if (s == this.LocPlatform) StiDrawing.DrawLine(g, StiUX.Separator, bounds.Left + Stimulsoft.Base.StiScaleUI.I8, bounds.Bottom - 1, bounds.Right - Stimulsoft.Base.StiScaleUI.I8, bounds.Bottom - 1);

            using (Font font = new Font("Arial", 8, e.Index == 0 ? FontStyle.Bold : FontStyle.Regular))
            using (Font seconderFont = new Font("Arial", 7))
            {
                bounds.Inflate(-Stimulsoft.Base.StiScaleUI.I6, 0);

                int fullHeight = bounds.Height;

                // On the first row the title takes only the top third and sits at that band's
                // bottom edge; at the unscaled height of 58 this gives a 19-pixel band.
                if (e.Index == 0) bounds.Height = bounds.Height / 3;

                var flags = e.Index == 0 ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;

                TextRenderer.DrawText(g, s, font, bounds, foreColor, flags);

                if (e.Index == 0)
                {
                    bounds.Y = bounds.Y + bounds.Height + Stimulsoft.Base.StiScale.I2;
                    bounds.Height = fullHeight - (bounds.Height / 3);
                    // The description starts I2 below the title band and wraps across the row.
                    flags = TextFormatFlags.WordBreak;

					// Only the platform entry has a description; any other text in the first row
					// draws an empty string.
					string bottomText = "";
                    if (s == this.LocPlatform)
						bottomText = Loc.GetReport("LabelPlatform");

                    TextRenderer.DrawText(g, bottomText, seconderFont, bounds, foreColor, flags);
                }
            }
        }

        #endregion

        #region Methods.override
        /// <summary>
        /// Returning false stops the property grid from drawing a small value preview beside the
        /// property.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
        #endregion

        #region Methods.Editor
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
				return null;

            // Cancel starts as true, so closing the drop-down without a choice returns the
            // incoming value untouched.
            this.Cancel = true;

            this.Editor = GetEditor(provider);

            var propertyName = context.PropertyDescriptor.Name;
            var instance = context.Instance;
            var report = instance as Report.StiReport;

            var listBox = new StiUITypeEditor.DoubleBufferedListBox(this);
            listBox.ItemHeight = Stimulsoft.Base.StiScaleUI.I(34);
            // If the value is not one of the three language types, -1 leaves every row unselected.
            int selectedValue = -1;

            listBox.BeginUpdate();
			listBox.Items.Add(this.LocPlatform);
			listBox.Items.Add(this.LocCSharp);
			listBox.Items.Add(this.LocVB);
			listBox.Items.Add(this.LocJS);

            if (value is Report.StiReportLanguageType)
            {
                Report.StiReportLanguageType languageType = (Report.StiReportLanguageType)value;
                // CSharp selects the platform entry only while the report flag is set; for example
                // CSharp with the flag false selects index 1, the C# entry.
                if (report.UsePlatformDependentScript && languageType == Report.StiReportLanguageType.CSharp) selectedValue = 0;
                else if (languageType == Report.StiReportLanguageType.CSharp) selectedValue = 1;
                else if (languageType == Report.StiReportLanguageType.VB) selectedValue = 2;
                else if (languageType == Report.StiReportLanguageType.JS) selectedValue = 3;
            }

            listBox.Width = GetTotalWidth(listBox);
            listBox.Height = GetTotalHeight(listBox);
            listBox.SelectedIndex = selectedValue;
            listBox.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
            // Click and DoubleClick go to the same handler, so one click is enough to pick a row.
            listBox.Click += new EventHandler(this.ListBox_DoubleClick);
            listBox.MouseMove += new MouseEventHandler(this.ListBox_MouseMove);
            listBox.MouseLeave += new EventHandler(this.ListBox_MouseLeave);
            listBox.MeasureItem += new MeasureItemEventHandler(this.ListBox_MeasureItem2);
            listBox.EndUpdate();

            // This call blocks until the drop-down closes, and the selection is read only after
            // that.
            this.Editor.DropDownControl(listBox);

            if (this.Cancel) 
                return value;

			// The chosen text is matched against the same label properties that filled the list.
			// Besides producing the returned value, each choice also writes the report flag: true
			// for the platform entry and false for the others.
			string selectedItem = listBox.SelectedItem as string;
            if (selectedItem != null)
            {
				if (selectedItem == this.LocPlatform)
				{
					value = Report.StiReportLanguageType.CSharp;
					report.UsePlatformDependentScript = true;
				}
                else if (selectedItem == this.LocCSharp)
                {
                    value = Report.StiReportLanguageType.CSharp;
                    report.UsePlatformDependentScript = false;
                }
                else if (selectedItem == this.LocVB)
                {
                    value = Report.StiReportLanguageType.VB;
                    report.UsePlatformDependentScript = false;
                }
                else if (selectedItem == this.LocJS)
                {
                    value = Report.StiReportLanguageType.JS;
                    report.UsePlatformDependentScript = false;
                }
            }
            return value;            
        }
        #endregion

        #region Lay It Out
        /// <summary>
        /// The tall height leaves room for the first row's title and its wrapped description.
        /// </summary>
        private int smallItemHeight = Stimulsoft.Base.StiScaleUI.I(28);
        private int bigItemHeight = Stimulsoft.Base.StiScaleUI.I(58);

        protected override int GetTotalHeight(ListBox listBox)
        {
            // One tall row plus three short ones covers the four entries; unscaled, that is 58 + 3
            // * 28 = 142. This must change if entries are added.
            return this.bigItemHeight + 3 * this.smallItemHeight;
        }

        protected override int GetTotalWidth(ListBox listBox)
        {
            // The width is a fixed scaled 250 and does not depend on the item text.
            return Stimulsoft.Base.StiScale.I(250);
        }
        #endregion
    }
}
