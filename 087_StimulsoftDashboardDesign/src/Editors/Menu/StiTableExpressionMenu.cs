/*
 * Builds the table editor's expression menu, putting new-dimension and new-measure items above the
 * base items. Each click appends a column to the table element and reloads the editor form from
 * the element. It then selects the list's last entry, which is the appended column, focuses the
 * expression box, places the caret and redraws the table element. The reload must come before the
 * selection, because the list is rebuilt from the element's columns.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiTableExpressionMenu : StiExpressionMenu
    {
        #region Methods.Create items
        public override void CreateItems()
        {
            ExpressionMenu.SubItems.Clear();

            this.CreateNewDimensionMenuItem();
            this.CreateNewMeasureMenuItem();

            base.CreateItems();
        }
        /// <summary>
        /// A new dimension starts centred with no expression, so the caret goes to the start of the
        /// empty expression.
        /// </summary>
        protected virtual void CreateNewDimensionMenuItem()
        {
            var itemDimension = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewDimension"),
                Image = StiReportDesignImages.Actions.Dimension(),
            };

            itemDimension.Click += (s, e) =>
            {
                var newColumn = new StiDimensionColumn
                {
                    HorAlignment = StiHorAlignment.Center
                };
                // Columns.Add appends, so after the reload the new column is the list's last item.
                this.TableElement.Columns.Add(newColumn);

                this.EditorForm.ReadPropertiesFromElement();

                this.MeterList.SelectedMeterItem = this.MeterList.LastItem();
                this.ExpressionTextBox.Focus();

                this.SetPositionInExpressionAtBegin();

                // The table on the page is redrawn with its new column at once.
                this.EditorForm.RefreshElementView();
            };

            ExpressionMenu.SubItems.Add(itemDimension);
        }
        /// <summary>
        /// A new measure starts right-aligned with the expression "Sum()" so the user only has to
        /// type the argument.
        /// </summary>
        protected virtual void CreateNewMeasureMenuItem()
        {
            var itemMeasure = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewMeasure"),
                Image = StiReportDesignImages.Actions.Measure(),
            };

            itemMeasure.Click += (s, e) =>
            {
                var newColumn = new StiMeasureColumn
                {
                    Expression = "Sum()",
                    HorAlignment = StiHorAlignment.Right
                };
                this.TableElement.Columns.Add(newColumn);

                this.EditorForm.ReadPropertiesFromElement();

                this.MeterList.SelectedMeterItem = this.MeterList.LastItem();
                this.ExpressionTextBox.Focus();
                
                // 4 is the length of "Sum(", so in "Sum()" the caret lands between the
                // parentheses, ready for a field name.
                this.SetPositionInExpression(4);

                this.EditorForm.RefreshElementView();
            };

            ExpressionMenu.SubItems.Add(itemMeasure);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null when the edited element is not a table; the click handlers then throw on Columns.
        /// </summary>
        protected StiTableElement TableElement => this.Element as StiTableElement;
        #endregion

        public StiTableExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list)
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
