/*
 * Shows the condition expression of a group header band as read-only text, with a button that
 * opens the condition editor on its Expression tab. The text is filled at construction and is left
 * empty when more than one object is selected. After the editor closes with a positive result, the
 * text is reloaded from the first object. SetNewValue copies the box text into each object's
 * StiExpression and refreshes the report.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;
    using ObtaFen.Editors;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.PropertyGrid;

    [DesignTimeVisible(false)]
    public sealed class StiGroupHeaderExpressionProperty : StiProperty
    {
        private StiTextBox textBox;

        /// <summary>
        /// The expression object read from each object is changed in place and then assigned back
        /// through the property setter.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            foreach (var obj in this.Objs)
            {
                var p = obj.GetType().GetProperty(this.PropertyName);
                if (p != null)
                {
                    var expression = (StiExpression)p.GetValue(obj, null);
                    expression.Value = this.textBox.Text;
                    p.SetValue(obj, expression, null);
                }
            }

            this.UpdateReport();
        }

        /// <summary>
        /// Reads only the first object; any selection of several objects shows an empty box,
        /// because the values are not compared.
        /// </summary>
        private string CheckValue()
        {
            if (this.Objs.Length > 1)
                return string.Empty;

            var p = this.Objs[0].GetType().GetProperty(this.PropertyName);
            var expression = (StiExpression)p.GetValue(this.Objs[0], null);
            return expression.Value;
        }

        private void Initialize()
        {
            var g = this.CreateGrid();
            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += this.OnEditorClick;

            this.textBox = new StiTextBox
            {
                AdditionalData = button,
                Icon = StiControlsWpfImages.Dictionary.Function().ToImage(),
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = this.CheckValue()
            };

            this.textBox.SetValue(Grid.ColumnProperty, 1);
            g.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor works on the first selected object, which must be a StiGroupHeaderBand
            // for the cast to succeed. OnWindowClosed runs when the editor closes.
            StiModalDialogLauncher.RunConditionEditorWindow(this.Shell.designerControl, (StiGroupHeaderBand)this.Objs[0], StiConditionEditorWindow.StartTab.Expression, null, this.OnWindowClosed);
        }

        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            var w = (StiConditionEditorWindow)sender;
            if (w.ResDialogResult)
            {
                this.textBox.Text = this.CheckValue();
            }

            // Focus returns to the designer whether or not the dialog was accepted.
            this.DesignerResetFocus();
        }

        /// <summary>
        /// The property name is fixed to Condition. Unlike the Loaded-driven editors, this one
        /// builds its UI directly in the constructor.
        /// </summary>
        public StiGroupHeaderExpressionProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Condition", false, false, false)
        {
            this.Initialize();
        }
    }
}
