/*
 * Builds the expression drop-down for the region map editor: the menu is cleared, a new-field item
 * is put first, and the base class then adds its own items. Clicking the new-field item puts a
 * fresh meter on the map element, in whichever slot (key, name, value, group or color) belongs to
 * the list this menu is bound to. It then reloads the form from the element, selects the list's
 * last entry, focuses the expression box and places the caret.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiRegionMapExpressionMenu : StiExpressionMenu
    {
        #region Methods.Create items
        public override void CreateItems()
        {
            // Clearing first stops repeated calls from stacking duplicate items, and adding the
            // new-field item before base.CreateItems puts it at the top.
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
                // The meter is chosen by which of the map's lists this menu is bound to; the new
                // meter replaces the one that list held.
                var columnsControl = this.RegionMapEditorForm.RegionControl.ColumnsControl;
                if (columnsControl.listBoxKey == this.MeterList)
                    this.MapElement.KeyMeter = new StiKeyMapMeter();

                else if (columnsControl.listBoxName == this.MeterList)
                    this.MapElement.NameMeter = new StiNameMapMeter();

                else if (columnsControl.listBoxValue == this.MeterList)
                    this.MapElement.ValueMeter = new StiValueMapMeter();

                else if (columnsControl.listBoxGroup == this.MeterList)
                    this.MapElement.GroupMeter = new StiGroupMapMeter();

                else if (columnsControl.listBoxColor == this.MeterList)
                    this.MapElement.ColorMeter = new StiColorMapMeter();

                // The form is re-read from the element before anything is selected, so that the
                // list shows the meter that was just set.
                this.EditorForm.ReadPropertiesFromElement();

                // Selection waits until after the reload, because the list's items are rebuilt
                // from the element.
                this.MeterList.SelectedMeterItem = this.MeterList.LastItem();
                this.ExpressionTextBox.Focus();

                this.SetPositionInSumExpression();
            };
            ExpressionMenu.SubItems.Add(item);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The `as` cast yields null when the editor form is of another type, and the click handler
        /// then fails on RegionControl.
        /// </summary>
        protected StiRegionMapElementEditorForm RegionMapEditorForm => this.EditorForm as StiRegionMapElementEditorForm;

        /// <summary>
        /// Null when the edited element is not a region map, so any meter assignment in the handler
        /// would throw.
        /// </summary>
        protected StiRegionMapElement MapElement => this.Element as StiRegionMapElement;
        #endregion

        public StiRegionMapExpressionMenu(Report.Design.Controls.StiButtonItemX expressionMenu, TextBox expressionTextBox, StiElementEditorForm form, StiMeterListBox list) 
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
