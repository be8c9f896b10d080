/*
 * Builds the tree view box editor's expression menu on top of StiControlExpressionMenu. The menu
 * is cleared and new-field, rename, remove, field and variable items are added, without calling
 * base.CreateItems. How the new-field item behaves depends on the dictionary. With exactly one
 * data source, the source goes into the item's Tag and MenuItemDataSource_PopupOpen handles the
 * popup; with several, MenuItemField_PopupOpen handles it; with none, the item only fires
 * MenuItemField_Click. CreateNewField appends a key meter, reloads the form and selects that
 * meter, and IsNeedCreateField decides when a field pick creates a new meter.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Design.Controls;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiTreeViewBoxExpressionMenu : StiControlExpressionMenu
    {
        #region Methods.Create items
        public override void CreateItems()
        {
            ExpressionMenu.SubItems.Clear();

            this.CreateNewFieldMenuItem();
            this.CreateRenameMenuItem();
            this.CreateRemoveMenuItem();

            this.CreateFieldMenuItem();
            this.CreateVariableMenuItem();
        }
        protected override void CreateNewFieldMenuItem()
        {
            var item = new Report.Design.Controls.StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewField"),
                BeginGroup = true,
                Tag = Report.Dictionary.DataSources.Count == 1 ? Report.Dictionary.DataSources.ToList().FirstOrDefault() : null
            };

            if (Report.Dictionary.DataSources.Count > 0)
            {
                if (item.Tag is StiDataSource)
                    item.PopupOpen += this.MenuItemDataSource_PopupOpen;

                else
                    item.PopupOpen += this.MenuItemField_PopupOpen;

                // An empty child makes the item open as a submenu, so its PopupOpen handler can
                // fill it.
                item.SubItems.Add(new Report.Design.Controls.StiButtonItemX());
            }
            else
            {
                item.Click += this.MenuItemField_Click;
            }
            ExpressionMenu.SubItems.Add(item);
        }
        protected override void CreateNewField()
        {
            // KeyMeters.Add appends, so after the form is reloaded, LastItem is the new meter.
            this.TreeViewBoxElement.KeyMeters.Add(new StiKeyTreeViewBoxMeter());

            this.EditorForm.ReadPropertiesFromElement();
            this.MeterList.SelectedMeterItem = this.MeterList.LastItem();
        }
        /// <summary>
        /// A new meter is created when none is selected, or when IsNewFieldItem accepts the clicked
        /// item's parent; a parent that is not a StiButtonItemX is passed as null.
        /// </summary>
        protected override bool IsNeedCreateField(Report.Design.Controls.StiButtonItemX item)
        {
            return this.Meter == null || IsNewFieldItem(item.Parent as Report.Design.Controls.StiButtonItemX);
        }
        #endregion

        #region Properties
        protected StiTreeViewBoxElementEditorForm TreeViewBoxEditorForm => this.EditorForm as StiTreeViewBoxElementEditorForm;

        protected StiTreeViewBoxElement TreeViewBoxElement => this.Element as StiTreeViewBoxElement;

        protected override bool AllowMarkDataColumn => false;
        #endregion

        public StiTreeViewBoxExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list) 
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
