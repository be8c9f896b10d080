using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    /// <summary>
    /// The expression menu of the filter controls' editors (list box, number box, range selector, tree views…): a
    /// "New Field" item that adds the control's meter (each control says which, in CreateNewField), rename, remove,
    /// and the data columns and variables that the selected meter takes.
    /// </summary>
    public abstract class StiControlExpressionMenu : StiExpressionMenu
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

        protected virtual void CreateNewFieldMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewField"),
                BeginGroup = true
            };
            menuItem.Click += (sender, e) => CreateNewField();

            ExpressionMenu.SubItems.Add(menuItem);
        }

        protected StiControlExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list)
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
