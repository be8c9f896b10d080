using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    /// <summary>
    /// The expression menu of a filter rule in the data filters editor: the column or variable the selected rule
    /// filters on, and its removal (named "Delete" there).
    /// </summary>
    public class StiDataFiltersExpressionMenu : StiExpressionMenu
    {
        public StiDataFiltersExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm editorForm, StiDataFilterListBox list)
            : base(expressionMenu, expressionTextBox, editorForm, list)
        {
        }
    }
}
