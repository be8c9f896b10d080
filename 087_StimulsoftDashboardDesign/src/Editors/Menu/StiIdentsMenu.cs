/*
 * Fills an expression drop-down with one checkable button for each identifier string in Idents,
 * using the menu, text control and editor form passed to the constructor. A button starts checked
 * and bold when the text control already holds exactly that identifier in braces, compared
 * case-insensitively. Clicking a button writes "{ident}" into the text control, puts the caret at
 * the start, and asks the editor form to redraw the element view.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Functions;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiIdentsMenu
    {
        #region Methods

        public virtual void CreateItems()
        {
            // The menu is cleared even when Idents is null or empty, so a rebuild with no
            // identifiers leaves an empty menu.
            this.ExpressionMenu.SubItems.Clear();

            if (this.Idents == null || this.Idents.Count == 0)
                return;

            var expression = this.ExpressionTextBox.Text;

            foreach (var ident in this.Idents)
            {
                // Both sides pass through ToLowerCase before comparing, so ident "Total" matches
                // the text "{total}" and that button starts checked and bold. The text "{Total} "
                // with a trailing space does not match.
                var add = expression != null && ("{" + ident.ToLowerCase() + "}" == expression.ToLowerCase());

                var identsMenu = new StiButtonItemX
                {
                    AutoCheckOnClick = true,
                    Checked = add,
                    Text = ident,
                    Tag = ident,
                    FontBold = add,
                    HotFontBold = add
                };

                identsMenu.Click += (sender, args) =>
                {
                    var button = sender as StiButtonItemX;
                    // Checked is set explicitly so the clicked item ends up checked whatever
                    // AutoCheckOnClick did to it.
                    button.Checked = true;
                    var identInExpression = (string)button.Tag;

                    this.ExpressionTextBox.Text = "{" + identInExpression + "}";
                    // The text control may be a plain TextBox or a StiEditBox, and each type is
                    // tested separately to set an empty selection at position 0. Any other control
                    // type only gets its Text replaced.
                    var expressionAsTextBox = this.ExpressionTextBox as TextBox;
                    if (expressionAsTextBox != null)
                        expressionAsTextBox.Select(0, 0);

                    var expressionAsEditBox = this.ExpressionTextBox as Stimulsoft.Controls.StiEditBox;
                    if (expressionAsEditBox != null)
                        expressionAsEditBox.Select(0, 0);

                    this.EditorForm.RefreshElementView();
                };

                this.ExpressionMenu.SubItems.Add(identsMenu);
            }
        }

        #endregion

        #region Properties

        protected IStiElement Element
        {
            get
            {
                return this.EditorForm.Element;
            }
        }

        protected IStiDashboard Dashboard
        {
            get
            {
                return this.Element.Page as IStiDashboard;
            }
        }

        protected StiReport Report
        {
            get
            {
                // The null-conditional steps make this null when the element has no report or the
                // report has no dictionary.
                return Element.Report?.Dictionary?.Report;
            }
        }

        protected StiElementEditorForm EditorForm
        {
            get;
        }

        protected ButtonItem ExpressionMenu
        {
            get;
        }

        protected Control ExpressionTextBox
        {
            get;
        }

        protected List<string> Idents
        {
            get;
        }

        #endregion Properties

        #region Methods.ctor

        /// <summary>
        /// Only stores references; nothing is built until CreateItems runs, which reads
        /// ExpressionTextBox.Text at that moment.
        /// </summary>
        public StiIdentsMenu(ButtonItem expressionMenu, List<string> idents, Control expressionTextBox, StiElementEditorForm editorForm)
        {
            this.Idents = idents;
            this.ExpressionMenu = expressionMenu;
            this.ExpressionTextBox = expressionTextBox;
            this.EditorForm = editorForm;
        }

        #endregion Methods.ctor
    }
}
