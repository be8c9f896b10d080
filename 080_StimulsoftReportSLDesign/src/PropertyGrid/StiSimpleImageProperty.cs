using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The Image of a style or a QR code: "(Image)" while one is set; the button loads an image from a file into
    /// each selected object.
    /// </summary>
    public class StiSimpleImageProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox;
        #endregion

        #region Methods
        private void CheckValue()
        {
            if (objs.Length == 1)
            {
                object value = objs[0].GetType().GetProperty(propertyName).GetValue(objs[0], null);
                textBox.Text = value != null
                    ? "(" + StiLocalization.Get("Components", "StiImage") + ")"
                    : "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            }
            else
            {
                textBox.Text = string.Empty;
            }
        }

        protected override void SetNewValue(object value)
        {
            foreach (object obj in objs)
                obj.GetType().GetProperty(propertyName).SetValue(obj, value, null);
        }

        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.emf;*.wmf|*.*|*.*" };
            if (dialog.ShowDialog() == true)
            {
                SetNewValue(System.Drawing.Image.FromFile(dialog.FileName));
                CheckValue();
                UpdateReport();
                InvokeChangeValue();
            }
            DesignerResetFocus();
        }
        #endregion

        public StiSimpleImageProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Image", false, true, true)
        {
            Grid grid = CreateGrid(22);

            textBox = new PropertyGridTextBox { Margin = new Thickness(3, 0, 2, 0), IsReadOnly = true };
            textBox.SetValue(Grid.ColumnProperty, 1);
            CheckValue();

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += OnOpenClick;

            grid.Children.Add(textBox);
            grid.Children.Add(button);
        }
    }
}
