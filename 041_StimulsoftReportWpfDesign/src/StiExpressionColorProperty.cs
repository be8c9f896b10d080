/*
 * Edits a color property through a color button whose expression panel lets the user attach an
 * expression to the property instead of a fixed color. Choosing a color removes the first object's
 * stored expression and assigns the chosen color to Value. The expression button opens the
 * expression editor, and an accepted result is stored on the first object and mirrored in
 * currentExpression. UpdateExpressionPanel turns that field into the panel's text, its visibility
 * and its button caption.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiExpressionColorProperty : StiProperty
    {
        #region Properties
        public PropertyGridV2ColorButton ButtonColor { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Mirrors the expression stored on the first object; an empty or null value means no
        /// expression is attached.
        /// </summary>
        private string currentExpression = "";
        private string propName;
        #endregion

        private string LocExpression
        {
            get
            {
                return Base.Localization.Loc.GetMain("Expression");
            }
        }
        private string LocEditExpression
        {
            get
            {
                return Base.Localization.Loc.Get("Dashboard", "EditExpression");
            }
        }
        private string LocInsertExpression
        {
            get
            {
                return Base.Localization.Loc.Get("FormRichTextEditor", "Insert");
            }
        }

        private void ColorButton_ExpressionButtonClick(object sender, EventArgs e)
        {
            // The report is taken from the first object only when it is a component; otherwise the
            // editor gets null.
            var report = this.values[0] is StiComponent ? (this.values[0] as StiComponent).Report : null;
            var expression = this.currentExpression;

            var res = StiWpfTextEditor.EditText(report, ref expression,
                StiCodeEditorMode.EditorAppExpression, null, true, "\"Red\", \"33ff95\", MyStringVariable, MyData.MyColumn > 0 ? \"Red\" : \"Green\"");

            // A cancelled edit leaves the stored expression, the field and the panel unchanged.
            if (res)
            {
                this.currentExpression = expression;
                Base.StiAppExpressionHelper.SetExpression(this.values[0], this.propName, expression);
                this.UpdateExpressionPanel();
            }
        }

        private void ColorButton_SelectedColorChanged(object sender, StiColorChangedEventArgs e)
        {
            // The expression is removed before the color is assigned, on the first object only.
            Base.StiAppExpressionHelper.RemoveExpression(this.values[0], this.propName);
            this.Value = this.ButtonColor.SelectedColor.ToNetColor();
        }

        /// <summary>
        /// Null or empty expression: the value text is hidden and the button reads Insert;
        /// otherwise the value is shown and the button reads Edit.
        /// </summary>
        private void UpdateExpressionPanel()
        {
            this.ButtonColor.ExpressionValue = this.currentExpression;
            this.ButtonColor.ShowExpressionValue = !string.IsNullOrEmpty(this.currentExpression);
            this.ButtonColor.ExpressionButtonText = !string.IsNullOrEmpty(this.currentExpression) ? LocEditExpression : LocInsertExpression;
        }

        public StiExpressionColorProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            // The palette's expression panel shows the expression and its edit or insert button.
            this.ButtonColor = new PropertyGridV2ColorButton { ShowExpressionPanel = System.Windows.Visibility.Visible, ExpressionText = LocExpression };
            this.propName = properties[0].Name;

            // The initial expression is read from the first object only.
            this.currentExpression = Base.StiAppExpressionHelper.GetExpressionValue(values[0], this.propName);
            this.UpdateExpressionPanel();

            // Handlers are attached after the initial panel update, so setting up the button does
            // not trigger them.
            this.ButtonColor.SelectedColorChanged += this.ColorButton_SelectedColorChanged;
            this.ButtonColor.ExpressionButtonClick += this.ColorButton_ExpressionButtonClick;
        }
    }
}
