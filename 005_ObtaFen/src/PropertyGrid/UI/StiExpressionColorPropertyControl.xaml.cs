/*
 * Edits a color property on one or more selected objects using a color button that also hosts an
 * expression panel. The constructor loads the current expression into the panel and the shared
 * color into the button, then subscribes to color changes. A picked color is written by reflection
 * to every object and reported to the shell. The expression button opens a modal editor, and its
 * accepted text is stored on the first object and shown on the button.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiExpressionColorPropertyControl : UserControl
    {
        #region Localization

        private string LocExpression => Loc.GetMain("Expression");

        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");

        #endregion

        #region Fields

        /// <summary>
        /// Expression text on the first object, kept in step with what the button shows as its
        /// expression.
        /// </summary>
        private string currentExpression = "";

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        /// <summary>
        /// Last color applied, or null when the selected objects held different colors. It is used
        /// to skip writes that change nothing and as the old value in change notifications.
        /// </summary>
        private System.Drawing.Color? oldValue;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the color all objects share, or null as soon as one differs from the first. It
        /// assumes at least one object and a property of type System.Drawing.Color.
        /// </summary>
        private System.Drawing.Color? GetActualValue()
        {
            var actualValue = (System.Drawing.Color)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    System.Drawing.Color value2 = (System.Drawing.Color)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (actualValue != value2) return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue(System.Drawing.Color newValue)
        {
            // The field is nullable, so the first pick after a mixed selection always applies,
            // because null never equals a color.
            if (this.oldValue == newValue) return;

            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);

            this.propertyState.Shell.UpdateReport(propertyState);
            this.propertyState.Shell.OnGlobalChangeValue(property.Name, this.oldValue, newValue, null);
            // Recorded after the notification, so the notification carries the previous color.
            this.oldValue = newValue;
        }

        #endregion

        #region Handlers

        private void ButtonColor_SelectedColorChanged(object sender, Stimulsoft.Controls.Wpf.ControlsV3.StiColorChangedEventArgs e)
        {
            // Converts the button's WPF color to the System.Drawing color that the property holds.
            ApplyNewValue(this.colorButton.SelectedColor.ToNetColor());
        }

        private void ColorButton_ExpressionButtonClick(object sender, EventArgs e)
        {
            // A local copy, so seeding the editor with a default leaves the stored expression
            // untouched if the dialog is cancelled.
            string currentExpression = this.currentExpression;

            // With no expression, the editor opens with the current color as a quoted hex string
            // literal, which gives a working expression to start from.
            if (string.IsNullOrWhiteSpace(currentExpression))
                currentExpression = "\"" + this.colorButton.SelectedColor.ToGdiColor().ToHex() + "\"";

            var editor = new StiTextEditorWindow(propertyState.Shell.designerControl, propertyState.Shell.designerControl.Report, currentExpression,
                StiCodeEditorMode.EditorAppExpression, true, new string[] { "\"Red\"", "\"33ff95\"", "MyStringVariable", "MyData.MyColumn > 0 ? \"Red\" : \"Green\"" })
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            editor.ShowDialog();

            if (editor.ResDialogResult)
            {
                this.currentExpression = editor.TextValue;
                
                StiAppExpressionHelper.SetExpression(objs[0], property.Name, this.currentExpression);
                StiAppParser.ProcessExpressions(objs[0] as StiComponent);

                // An empty accepted text hides the expression value and switches the button
                // caption back to Insert.
                this.colorButton.ExpressionValue = this.currentExpression;
                this.colorButton.ShowExpressionValue = !string.IsNullOrEmpty(this.currentExpression);
                this.colorButton.ExpressionButtonText = string.IsNullOrEmpty(this.currentExpression) ? LocInsertExpression : LocEditExpression;
            }
        }

        #endregion

        #region Constructors

        public StiExpressionColorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.colorButton.ShowExpressionPanel = Visibility.Visible;
            this.colorButton.ExpressionButtonClick += ColorButton_ExpressionButtonClick;

            this.currentExpression = StiAppExpressionHelper.GetExpressionValue(this.objs[0], this.property.Name);

            this.colorButton.ExpressionText = LocExpression;
            this.colorButton.ExpressionValue = currentExpression;
            this.colorButton.ShowExpressionValue = !string.IsNullOrEmpty(this.currentExpression);
            this.colorButton.ExpressionButtonText = string.IsNullOrEmpty(this.currentExpression) ? LocInsertExpression : LocEditExpression;

            // When the colors differ, the button keeps its default brush.
            this.oldValue = GetActualValue();
            if (oldValue != null)
                this.colorButton.SelectedBrush = oldValue.Value.ToWpfBrush();

            // Subscribed after the brush is set, so the initial assignment is not written back as
            // a change.
            this.colorButton.SelectedColorChanged += ButtonColor_SelectedColorChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
