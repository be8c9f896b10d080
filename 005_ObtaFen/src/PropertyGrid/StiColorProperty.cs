/*
 * Edits a System.Drawing.Color property on the selected objects through a colour button, which can
 * also hold a text expression for the colour. The button is built on the first Loaded event, not
 * in the constructor. It starts with the colour the objects share. A colour pick is converted and
 * written to every object through SetNewValue. The expression panel appears only when the
 * property's type converter is StiExpressionColorConverter. The expression is read from and
 * written to the first selected object only, and currentExpression keeps the editor and the button
 * text in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.App;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using ObtaFen.Editors;

namespace ObtaFen.PropertyGrid
{
    #region StiColorProperty
    [DesignTimeVisible(false)]
    public sealed class StiColorProperty : StiProperty
    {
        /// <summary>
        /// Created in Initialize, so it is null until the control has loaded.
        /// </summary>
        private PropertyGridV2ColorButton colorButton;

        /// <summary>
        /// Latest expression text for Objs[0]. Empty means none is set, and the button then offers
        /// "insert" rather than "edit".
        /// </summary>
        string currentExpression = "";

        #region Properties
        /// <summary>
        /// Localized captions for the expression panel, looked up each time they are read.
        /// </summary>
        string LocExpression => Loc.GetMain("Expression");

		string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

		string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");
		#endregion

		/// <summary>
		/// Writes the value to every object that has the property. oldValue ends up as the last
		/// object's previous value, and the report refreshes once afterwards.
		/// </summary>
		protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(this.PropertyName);
                if (info != null)
                {
                    oldValue = info.GetValue(obj);
                    info.SetValue(obj, value, null);
                }
            }

            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// Returns the common colour, or null when any object differs. Color.Equals also compares
        /// how the colour was made, so a named colour and the same ARGB built from numbers count as
        /// different.
        /// </summary>
        private System.Drawing.Color? GetValue()
        {
            List<System.Drawing.Color> values = new List<System.Drawing.Color>();

            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(this.PropertyName);
                System.Drawing.Color value1 = (System.Drawing.Color)info.GetValue(obj, null);
                values.Add(value1);
            }

            System.Drawing.Color value = values[0];
            if (values.Count > 1)
            {
                for (int index = 1; index < values.Count; index++)
                {
                    System.Drawing.Color value2 = values[index];
                    if (!value.Equals(value2))
                    {
                        return null;
                    }
                }
            }

            return value;
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            this.colorButton = new PropertyGridV2ColorButton
            {
                Margin = new Thickness(0, 3, 0, 3)
            };
            this.colorButton.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);

            var color = GetValue();
            // A mixed selection (null) leaves the button's default brush in place.
            if (color != null) this.colorButton.SelectedBrush = color.Value.ToWpfBrush();

            this.colorButton.SelectedColorChanged += new Stimulsoft.Controls.Wpf.ControlsV3.StiColorChangedEventHandler(OnSelectedColorChanged);

            // Only the first object's property metadata decides whether expressions are offered.
            var propertyInfo = this.Objs[0].GetType().GetProperty(this.PropertyName);
            // The converter is matched by its assembly-qualified type name, so a derived or other
            // converter does not turn the panel on.
            if (propertyInfo?.GetCustomAttributes(typeof(TypeConverterAttribute), true)
                    .FirstOrDefault(x => x is TypeConverterAttribute) is TypeConverterAttribute typeConverterAttribute
                && typeConverterAttribute.ConverterTypeName == typeof(StiExpressionColorConverter).AssemblyQualifiedName)
            {
                this.colorButton.ShowExpressionPanel = Visibility.Visible;
                this.colorButton.ExpressionButtonClick += ColorButton_ExpressionButtonClick;

                currentExpression = StiAppExpressionHelper.GetExpressionValue(this.Objs[0], this.PropertyName);
                this.colorButton.ExpressionText = LocExpression;
                this.colorButton.ExpressionValue = currentExpression;
                // The value line is shown only when an expression exists.
                this.colorButton.ShowExpressionValue = !string.IsNullOrEmpty(currentExpression);
                this.colorButton.ExpressionButtonText = !string.IsNullOrEmpty(currentExpression) ? LocEditExpression : LocInsertExpression;
            }

            grid.Children.Add(this.colorButton);
        }

        private void OnSelectedColorChanged(object sender, Stimulsoft.Controls.Wpf.ControlsV3.StiColorChangedEventArgs e)
        {
            // The WPF colour from the button is turned into a System.Drawing colour before it is
            // stored.
            this.SetNewValue(e.Color.ToNetColor());
        }

        private void ColorButton_ExpressionButtonClick(object sender, EventArgs e)
        {
            // With no expression yet, the editor is seeded with the current colour as a quoted hex
            // string, so it opens with a valid literal.
            var colorText = currentExpression;
            if (string.IsNullOrWhiteSpace(colorText))
                colorText = $"\"{this.colorButton.SelectedColor.ToGdiColor().ToHex()}\"";

            var ownerWindow = this.Shell.designerControl.Parameters.GetRootWindow();
            // Sample expressions handed to the editor window.
            var examples = new []
            {
                "\"Red\"",
                "\"33ff95\"",
                "MyStringVariable",
                "MyData.MyColumn > 0 ? \"Red\" : \"Green\"" };
            var window = new StiTextEditorWindow(this.Shell.designerControl, this.Shell.designerControl.Report, colorText, StiCodeEditorMode.EditorAppExpression, true, examples)
            {
                Owner = ownerWindow
            };
            // The dialog is modal, so the code below runs only after it closes.
            window.ShowDialog();

            // Nothing changes when the dialog is cancelled.
            if (window.ResDialogResult)
            {
                currentExpression = window.TextValue;
                // The expression is stored on the first object only, and that object's expressions
                // are processed again so the result takes effect.
                StiAppExpressionHelper.SetExpression(this.Objs[0], this.PropertyName, currentExpression);
                StiAppParser.ProcessExpressions(this.Objs[0] as StiComponent);

                this.colorButton.ExpressionValue = currentExpression;
                this.colorButton.ShowExpressionValue = !string.IsNullOrEmpty(currentExpression);
                this.colorButton.ExpressionButtonText = !string.IsNullOrEmpty(currentExpression) ? LocEditExpression : LocInsertExpression;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means Initialize runs only once, even if Loaded fires again when
            // the control re-enters the visual tree.
            this.Loaded -= This_Loaded;
            Initialize();
        }

        /// <summary>
        /// The update flags are handed to the base class and read back in SetNewValue when the
        /// report is refreshed.
        /// </summary>
        public StiColorProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Loaded += This_Loaded;
        }
    }
    #endregion
}
