/*
 * Adds a read-only property-grid row for a style's conditions, whose text says whether any
 * conditions exist, with a "..." button that opens a modal conditions editor. The constructor
 * binds the row to the property named "Conditions", keeps the first selected object as a style and
 * then builds the row. The label is chosen once at that point and is not refreshed after the
 * editor closes.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiStyleConditionsProperty : StiProperty
    {
        #region Fields.
        /// <summary>
        /// The first selected object cast to StiBaseStyle, or null when that object is not a style;
        /// its Conditions collection is what the editor receives.
        /// </summary>
        private readonly StiBaseStyle style;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only for a single selected object whose property, read by reflection, is a
        /// non-empty StiConditionsCollection. Several objects, a value of another type, or zero
        /// conditions all give false.
        /// </summary>
        private bool CheckValue()
        {
            if (this.Objs.Length == 1)
            {
                System.Reflection.PropertyInfo propObj = this.Objs[0].GetType().GetProperty(this.PropertyName);
                var collection = propObj.GetValue(this.Objs[0], null) as StiConditionsCollection;
                if (collection != null && collection.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void Initialize()
        {
            // Example: one style with two conditions shows the "title" string in brackets, while a
            // selection of two styles always shows the "NoConditions" string.
            var initValue = this.CheckValue()
                ? StiLocalization.Get("FormConditions", "title") :
                StiLocalization.Get("FormConditions", "NoConditions");

            var button = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            // The button is given column 1 here as well, although only the text box is added to
            // the grid below.
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(OnEditorClick);

            var textBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = $"[{initValue}]"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new StiStyleConditionsEditorWindow(Shell.designerControl, style.Conditions)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            window.ShowDialog();
        }
        #endregion

        #region Ctor
        public StiStyleConditionsProperty(IStiPropertyGrid propertyGrid, object[] objs) : 
            base(propertyGrid, objs, "Conditions")
        {
            // This field is set before Initialize wires up the click handler that reads it.
            this.style = objs[0] as StiBaseStyle;
            
            this.Initialize();           
        }
        #endregion
    }
}
