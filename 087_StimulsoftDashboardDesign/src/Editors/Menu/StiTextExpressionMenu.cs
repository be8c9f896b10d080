/*
 * Builds the text element editor's expression menu: a new-measure item goes above the base items,
 * and the variable item is overridden to return null. A click appends a measure meter preset to
 * "Sum(DataSource.Field)", reloads the measure list through the text editor form and selects the
 * last meter. It then focuses the expression box and places the caret inside the Sum call.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiTextExpressionMenu : StiExpressionMenu
    {
        #region Methods.Create items
        public override void CreateItems()
        {
            ExpressionMenu.SubItems.Clear();

            this.CreateNewMeasureMenuItem();

            base.CreateItems();
        }
        /// <summary>
        /// Overrides the base variable item with null instead of building one.
        /// </summary>
        protected override StiButtonItemX CreateVariableMenuItem()
        {
            return null;
        }
        protected virtual void CreateNewMeasureMenuItem()
        {
            var itemMeasure = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "NewMeasure"),
                Image = StiReportDesignImages.Actions.Measure(),
            };

            itemMeasure.Click += (s, e) =>
            {
                // The next two calls need the editor form to be a StiTextElementEditorForm;
                // otherwise `as` yields null and they throw.
                this.TextElement.Measures.Add(new StiTextMeasureMeter { Expression = "Sum(DataSource.Field)" });

                (this.EditorForm as StiTextElementEditorForm).ReadMeasures();
                (this.EditorForm as StiTextElementEditorForm).SelectLastMeter();

                this.ExpressionTextBox.Focus();
                
                // 4 is the length of "Sum(", so the caret lands just before "DataSource.Field",
                // ready for that placeholder to be replaced.
                this.SetPositionInExpression(4);
            };

            ExpressionMenu.SubItems.Add(itemMeasure);
        }
        #endregion

        #region Properties
        protected StiTextElement TextElement => this.Element as StiTextElement;
        #endregion

        public StiTextExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list) 
            : base(expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
