/*
 * Shows the barcode type of the selected barcodes as text beside a localized label, and opens the
 * barcode designer from a button. The text is the service name found in each object's property
 * named by the StiPropertyDetails, read by reflection.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.BarCodes;
using ObtaFen;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiBarCodeTypeServiceEditorPropertyControl
    {
        #region Fields

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the property by name from each object and compares the service names. One object
        /// gives its own name, while any mismatch, such as two barcodes of different types, gives
        /// an empty string so the box shows no common value. objs must hold at least one object.
        /// </summary>
        private string GetActualValue()
        {
            var value = ((StiBarCodeTypeService)this.objs[0].GetType().GetProperty(this.property.Name)
                .GetValue(this.objs[0])).ServiceName;

            if (this.objs.Length > 1)
            {
                for (var index = 1; index < this.objs.Length; index++)
                {
                    var value2 = ((StiBarCodeTypeService)this.objs[index].GetType()
                        .GetProperty(this.property.Name).GetValue(this.objs[index])).ServiceName;

                    if (value != value2)
                        return string.Empty;
                }
            }

            return value;
        }

        #endregion

        #region Handlers
		
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so it does not bubble further. Only the first selected
            // object is passed to the designer window, and it must be a StiBarCode.
            e.Handled = true;
            StiModalDialogLauncher.RunBarCodeDesignerWindow(this.propertyState.Shell.designerControl, (StiBarCode)this.objs[0], null, null);
        }

        #endregion

        public StiBarCodeTypeServiceEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.textBox.Text = this.GetActualValue();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
