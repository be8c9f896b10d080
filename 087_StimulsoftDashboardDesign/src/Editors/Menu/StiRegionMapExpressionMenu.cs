using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    /// <summary>
    /// Expression menu for the region map editor, with a "New field" item placed before the items
    /// the base menu adds.
    /// </summary>
    public class StiRegionMapExpressionMenu : StiExpressionMenu
    {
        #region Methods.Create items
        public override void CreateItems()
        {
            // The menu is rebuilt on every call, so old items are cleared first to avoid
            // duplicates.
            ExpressionMenu.SubItems.Clear();

            this.CreateNewFieldMenuItem();

            base.CreateItems();
        }

        protected virtual void CreateNewFieldMenuItem()
        {
            var item = new Report.Design.Controls.StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewField")
            };

            item.Click += (s, e) =>
            {
                // The click adds nothing to the element; it only reloads the form and selects the
                // last meter in the list.
                this.EditorForm.ReadPropertiesFromElement();

                this.MeterList.SelectedMeterItem = this.MeterList.LastItem();
                this.ExpressionTextBox.Focus();

                // Order matters: the last meter must be selected and the box focused before the
                // caret is placed in its expression.
                this.SetPositionInSumExpression();
            };
            ExpressionMenu.SubItems.Add(item);
        }
        #endregion

        #region Properties
        protected StiRegionMapElementEditorForm RegionMapEditorForm => this.EditorForm as StiRegionMapElementEditorForm;

        protected StiRegionMapElement MapElement => this.Element as StiRegionMapElement;
        #endregion

        public StiRegionMapExpressionMenu(Report.Design.Controls.StiButtonItemX expressionMenu, TextBox expressionTextBox, StiElementEditorForm form, StiMeterListBox list) 
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
