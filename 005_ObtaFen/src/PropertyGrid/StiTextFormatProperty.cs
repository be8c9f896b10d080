/*
 * Shows the service name of the selected text format in a read-only row and opens a modal format
 * editor on the first selected object. The row is built lazily on the first Loaded event, after
 * which that handler unsubscribes itself. When the editor returns true, the label is refreshed and
 * the format now stored on Objs[0] is cloned into each other selected object by reflection.
 */
using Stimulsoft.Base.Drawing;
using ObtaFen.Components;
using ObtaFen.Components.TextFormats;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiTextFormatProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Created in Initialize; CheckValue writes to it, so CheckValue must not run before
        /// Initialize.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBox;
        #endregion

        #region Methods
        /// <summary>
        /// The value argument is ignored: the source is always the format already stored on
        /// Objs[0]. With a single object nothing is written.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            if (this.Objs.Length > 1)
            {
                PropertyInfo propObj = this.Objs[0].GetType().GetProperty(this.PropertyName);
                var formatService = (StiFormatService)propObj.GetValue(this.Objs[0], null);

                // The pre-increment skips index 0; for three objects the body runs for indices 1
                // and 2 and stops when index reaches 3.
                for (int index = 0; ++index < this.Objs.Length;)
                {
                    var p = this.Objs[index].GetType().GetProperty(this.PropertyName);
                    // Objects whose type has no property of that name are skipped.
                    if (p != null)
                    {
                        // A separate Clone call is made for each target object.
                        p.SetValue(this.Objs[index], formatService.Clone(), null);
                    }
                }
            }
        }

        private void CheckValue()
        {
            // A multi-selection shows an empty label rather than one object's format name.
            if (this.Objs.Length > 1)
            {
                textBox.Text = string.Empty;
                return;
            }

            var p = this.Objs[0].GetType().GetProperty(this.PropertyName);
            var propObj = (StiFormatService)p.GetValue(this.Objs[0], null);
            textBox.Text = propObj.ServiceName;
        }

        private void Initialize()
        {
            var button = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += new RoutedEventHandler(Button_Click);

            this.textBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // Runs after the text box exists, so the initial label is the current format's
            // ServiceName.
            this.CheckValue();

            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(this.textBox);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var window = new StiTextFormatEditorWindow(Shell.designerControl, (IStiTextFormat)this.Objs[0])
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            // ShowDialog returns a nullable bool, so only an explicit true refreshes the label and
            // propagates the format; false or null leaves everything unchanged.
            if (window.ShowDialog() == true)
            {
                this.CheckValue();
                this.SetNewValue(null);
            }
        }
        #endregion

        #region Handles
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means Initialize runs only on the first Loaded event, even if
            // the control is unloaded and loaded again.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            this.Initialize();
        }
        #endregion

        #region Ctor
        public StiTextFormatProperty(IStiPropertyGrid propertyGrid, object[] objs) :
            base(propertyGrid, objs, "TextFormat")
        {
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
        #endregion
    }
}
