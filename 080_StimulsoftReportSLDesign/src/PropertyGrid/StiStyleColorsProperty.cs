/*
 * Adds a StyleColors row for a chart style. The row has a read-only box with the localized
 * colors-category caption in brackets and a button that opens a color collection editor on the
 * style's current colors. The editor runs modeless, and its Closed handler copies the edited list
 * back only when the dialog was accepted. Only the first selected object is read and written.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Report.SLDesign.ColorCollection;
    using LocStrings = Base.Localization.StiLocalization;

    public class StiStyleColorsProperty : StiProperty
    {
        private void ButtonEditorClick(object sender, RoutedEventArgs e)
        {
            // This is a direct cast, so a first object that is not a StiChartStyle throws
            // InvalidCastException here.
            var style = (StiChartStyle)this.objs[0];
            var form = new StiColorCollectionEditorWindow(style.StyleColors);        
            form.Closed += this.WindowClosed;
            form.Show();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            var form = (StiColorCollectionEditorWindow)sender;
            // A cancelled dialog leaves StyleColors untouched.
            if (form.DialogResult)
            {
                ((StiChartStyle)this.objs[0]).StyleColors = form.StyleColors;
            }
        }

        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);

            textBox.Margin = new Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.IsReadOnly = true;
            // The caption is the same for every style and is set once, at construction.
            textBox.Text = String.Format("[{0}]", LocStrings.Get("PropertyCategory", "ColorsCategory"));

            PropertyGridButton button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.ButtonEditorClick;

            rootGrid.Children.Add(textBox);
            rootGrid.Children.Add(button);
        }
        
        public StiStyleColorsProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "StyleColors")
        {
            this.Initialize();
        }        
    }
}
