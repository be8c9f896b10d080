using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A design PointF property object for the Stimulsoft Property Grid: an expander with the point's X and Y, each
    /// written into the selected objects when Enter is pressed.
    /// </summary>
    public class StiPointFProperty : StiProperty
    {
        #region Fields
        private PointF defaultValue;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                PropertyInfo pi = objs[index].GetType().GetProperty(this.propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }
            UpdateReport();
        }

        private void AddCoordinate(StackPanel expanderContent, string name, float value)
        {
            var grid = AddGrid(name, 18);

            var textBox = new PropertyGridTextBox();
            textBox.Tag = name;
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = value.ToString();
            textBox.KeyDown += textBoxKeyDown;
            grid.Children.Add(textBox);

            expanderContent.Children.Add(grid);
        }

        private void Initialize()
        {
            // With several objects selected the first one's point is shown.
            this.defaultValue = (PointF)objs[0].GetType().GetProperty(propertyName).GetValue(objs[0], null);
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var expander = new PropertyGridExpander();
            expander.Margin = new Thickness(0, 1, 2, 1);
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
            expander.ExpandedChanged += expanderExpandedChanged;

            this.Content = expander;
        }
        #endregion

        #region Handlers
        private void expanderExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridExpander)sender;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            var content = new StackPanel();
            AddCoordinate(content, "X", defaultValue.X);
            AddCoordinate(content, "Y", defaultValue.Y);
            expander.Content = content;
        }

        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;
            e.Handled = true;

            var textBox = (PropertyGridTextBox)sender;
            bool isX = (string)textBox.Tag == "X";
            if (!float.TryParse(textBox.Text, out float val))
            {
                StiPropertyGridHelper.ShowError(this);
                textBox.Text = (isX ? defaultValue.X : defaultValue.Y).ToString();
                return;
            }

            if (isX)
                defaultValue.X = val;
            else
                defaultValue.Y = val;
            SetNewValue(null);
        }
        #endregion

        public StiPointFProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName, false, true, false)
        {
            Initialize();
        }
    }
}
