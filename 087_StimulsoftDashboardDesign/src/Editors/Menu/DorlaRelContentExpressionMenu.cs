/*
 * Builds the expression drop-down for a hyperlink-style text box, offering only data columns and
 * variables. The current column or variable is read back by parsing the text box contents through
 * StiHyperlinkProcessor. The two click handlers write a new hyperlink expression into the text
 * box. They also move the check mark and bold marking in the menu tree to the chosen entry.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Helpers;
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class DorlaRelContentExpressionMenu : StiControlExpressionMenu
    {

        #region Methods
        public override void CreateItems()
        {
            // Clearing first means repeated calls rebuild the menu rather than append duplicate
            // entries.
            ExpressionMenu.SubItems.Clear();

            var menuItemColumn = CreateFieldMenuItem();
            if (menuItemColumn != null)
                menuItemColumn.Visible = true;

            var menuItemVariable = CreateVariableMenuItem();
            if (menuItemVariable != null)
                menuItemVariable.Visible = true;
        }
        
        protected override string GetCurrentFunction()
        {
            return "";
        }

        protected override Base.IStiAppDataColumn GetCurrentDataColumn()
        {
            // The text box may be absent, so its text is read null-conditionally before being
            // parsed as a hyperlink.
            var dataColumn = StiHyperlinkProcessor.GetRealDataColumnFromHyperlink(Report, ExpressionTextBox?.Text);
            // Blank or whitespace-only parse results mean no column is referenced, so no lookup
            // against the report dictionary is made.
            if (string.IsNullOrWhiteSpace(dataColumn))
                return null;

            return StiHyperlinkProcessor.GetDataColumn(Report, dataColumn);
        }
        protected override string GetCurrentVariable()
        {
            return StiHyperlinkProcessor.GetVariableNameFromHyperlink(ExpressionTextBox?.Text);
        }

        protected override void MenuItemVariable_Click(object sender, EventArgs e)
        {
            StiButtonItemX item = (StiButtonItemX)sender;
            var variable = item.Tag as StiVariable;
            if (variable.IsCategory)
                return;

            // Only one variable stays checked: every sibling under the same parent loses its check
            // and bold before the clicked item is marked.
            item.Parent.SubItems
                .Cast<StiButtonItemX>()
                .Where(b => b != item)
                .ToList()
                .ForEach(b => b.FontBold = b.HotFontBold = b.Checked = false);

            item.Checked = true;
            // Bold marking follows AllowMarkDataColumn, while the check mark is set regardless.
            item.FontBold = item.HotFontBold = AllowMarkDataColumn;
            ExpressionTextBox.Text = StiHyperlinkProcessor.CreateVariableName(variable.Name);
            // The variable handler makes this call; the data column handler does not.
            SetPositionInExpressionAtBegin();
        }

        protected override void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            StiButtonItemX item = (StiButtonItemX)sender;

            StiButtonItemX parent = item.Parent as StiButtonItemX;

            item.Parent.SubItems
                .Cast<StiButtonItemX>()
                .Where(b => b != item)
                .ToList()
                .ForEach(b => b.FontBold = b.HotFontBold = b.Checked = false);

            // Data source items one level up are also cleared, so a previously chosen column's
            // data source loses its highlight. The item whose text equals LocField is skipped.
            item.Parent.Parent.SubItems.Cast<StiButtonItemX>()
                .ToList()
                .ForEach(b =>
                {
                    if (b.Tag is StiDataSource && b.Text != LocField)
                        b.FontBold = b.HotFontBold = b.Checked = false;
                });

            // The parent is bolded only when it is a real data source entry and marking is
            // allowed. It is not set as checked, so only the column item carries the check.
            if (parent.Tag is StiDataSource &&
                parent.Text != LocField && AllowMarkDataColumn)
            {
                parent.FontBold = parent.HotFontBold = true;
            }

            item.Checked = true;
            item.FontBold = item.HotFontBold = AllowMarkDataColumn;

            var tag = item.Tag as string;
            // The item's Tag holds the column reference string, which is wrapped into hyperlink
            // form before replacing the text box contents.
            ExpressionTextBox.Text = StiHyperlinkProcessor.CreateDataColumnName(tag);
        }
        #endregion Methods

        public DorlaRelContentExpressionMenu(
            StiButtonItemX expressionMenu, 
            Control expressionTextBox, 
            StiElementEditorForm form, 
            StiMeterListBox list) : 
            base(expressionMenu, expressionTextBox, form, list)
        {

        }

    }
}
