/*
 * Builds the expression drop-down for a tree view element editor. The menu entries are new field,
 * rename, remove, field list and variables, created in that order. Choosing a column through the
 * new-field entry, or when no meter is current, appends a StiKeyTreeViewMeter to the element. The
 * editor form is then refreshed and the last list item is selected.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiTreeViewExpressionMenu : StiControlExpressionMenu
    {
        public override void CreateItems()
        {
            ExpressionMenu.SubItems.Clear();
            CreateNewFieldMenuItem();
            CreateRenameMenuItem();
            CreateRemoveMenuItem();
            CreateFieldMenuItem();
            CreateVariableMenuItem();
        }

        protected override void CreateNewFieldMenuItem()
        {
            var menuItemNewColumn = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewField"),
                BeginGroup = true,
                Tag = Report.Dictionary.DataSources.Count == 1 ? Report.Dictionary.DataSources.ToList().FirstOrDefault() : null
            };

            // With no data sources there is nothing to browse, so the entry gets a plain Click
            // handler instead of a submenu.
            if (Report.Dictionary.DataSources.Count > 0)
            {
                if (menuItemNewColumn.Tag is StiDataSource)
                {
                    menuItemNewColumn.PopupOpen += MenuItemDataSource_PopupOpen;
                }
                else
                {
                    menuItemNewColumn.PopupOpen += MenuItemField_PopupOpen;
                }

                // The empty placeholder gives the item a submenu, so it behaves as a popup that
                // raises PopupOpen.
                menuItemNewColumn.SubItems.Add(new StiButtonItemX());
            }
            else
            {
                menuItemNewColumn.Click += MenuItemField_Click;
            }

            ExpressionMenu.SubItems.Add(menuItemNewColumn);
        }

        protected override void CreateNewField()
        {
            // The meter is added to the element before the form re-reads it, so the refreshed list
            // includes it. The last item is then selected, which is where the appended meter sits.
            TreeViewElement.KeyMeters.Add(new StiKeyTreeViewMeter());
            EditorForm.ReadPropertiesFromElement();
            MeterList.SelectedMeterItem = MeterList.LastItem();
        }

        protected override bool IsNeedCreateField(StiButtonItemX item)
        {
            // A field is created when no meter is current, or when the clicked column's parent is
            // the new-field entry. For example, picking a column under "New Field" while a meter
            // is selected still adds a new meter.
            return Meter == null || IsNewFieldItem(item.Parent as StiButtonItemX);
        }

        protected StiTreeViewElement TreeViewElement
        {
            get
            {
                // The value is null when the edited element is not a tree view element.
                return Element as StiTreeViewElement;
            }
        }

        protected StiTreeViewElementEditorForm TreeViewEditorForm
        {
            get
            {
                return EditorForm as StiTreeViewElementEditorForm;
            }
        }

        /// <summary>
        /// Returns false, so any marking gated on AllowMarkDataColumn stays off in this menu.
        /// </summary>
        protected override bool AllowMarkDataColumn => false;

        public StiTreeViewExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list) : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
