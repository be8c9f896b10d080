/*
 * Shows an image-valued property as a read-only text box with a "..." button, and lets the user
 * replace the image through a modal editor window. The constructor builds the button and the box,
 * then fills in the label through CheckValue. When the button is clicked, the editor is opened for
 * the first selected object, provided it is a style or a QR-code barcode type. If the dialog is
 * accepted, the image is written back and the report is refreshed.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiSimpleImageProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        #endregion

        #region Methods
        private void CheckValue()
        {
            // With exactly one selected object, reflection reads the property named by
            // PropertyName. With several objects, the box is left empty.
            if (Objs.Length == 1)
            {
                PropertyInfo property = Objs[0].GetType().GetProperty(PropertyName);
                object value = property.GetValue(Objs[0], null);
                // Only null versus non-null is shown: a null value gives "(NotAssigned)" and any
                // other value gives the image label, both localized; the image contents are not
                // described.
                string valueName = (value == null) ? StiLocalization.Get("Report", "NotAssigned") : StiLocalization.Get("Components", "StiImage");
                textBox.Text = $"({valueName})";
            }
            else
            {
                textBox.Text = string.Empty;
            }
        }

        private void OnOpenEditorClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is edited. If it is neither a StiStyle nor a
            // StiQRCodeBarCodeType, no window opens, but focus is still reset.
            if (Objs[0] is StiStyle style)
            {
                var window = new ObtaFen.Components.StiSimpleImageEditorWindow(Shell.designerControl, style.Image)
                {
                    Owner = Shell.designerControl.Parameters.GetRootWindow()
                };

                // ShowDialog returns a nullable bool, so only an explicit true writes the image;
                // closing or cancelling keeps the old image.
                if (window.ShowDialog() == true)
                {
                    style.Image = window.Image;
                    UpdateReport();
                }
            }

            else if (Objs[0] is Stimulsoft.Report.BarCodes.StiQRCodeBarCodeType qr)
            {
                var window = new ObtaFen.Components.StiSimpleImageEditorWindow(Shell.designerControl, qr.Image)
                {
                    Owner = Shell.designerControl.Parameters.GetRootWindow()
                };

                if (window.ShowDialog() == true)
                {
                    qr.Image = window.Image;
                    UpdateReport();
                    // Only the QR branch raises the value-changed notification, with a null old
                    // value and the new image.
                    InvokeValueChanged(null, qr.Image);
                }
            }

            DesignerResetFocus();
        }
        #endregion

        public StiSimpleImageProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Image", false, false, true)
        {
            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            // The button is not added to the grid; it is handed to the text box through
            // AdditionalData.
            button.Click += OnOpenEditorClick;

            textBox = new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
            // Must run after textBox is assigned, because CheckValue writes into it.
            CheckValue();

            UpdateOnlyComponents = true;

            var mainGrid = CreateGrid(null, 32);
            mainGrid.Children.Add(textBox);
        }
    }
}
