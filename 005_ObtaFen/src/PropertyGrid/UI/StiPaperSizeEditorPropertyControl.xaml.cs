/*
 * Adds a page paper-size editor to the property grid that acts only on the first selected object,
 * which it treats as a page. The combo box first shows only the page's current paper kind. The
 * full list is built once, on the first drop-down, from the configured custom sizes or else from
 * the default printer's sizes. Picking an entry writes the paper kind and the converted page width
 * and height back to the page, then refreshes the designer.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Drawing.Printing;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiPaperSizeEditorPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiPaperSizeEditorPropertyControl : UserControl
    {
        StiPropertyState propertyState;
        StiPropertyDetails property;
        Object[] objs;

        public StiPaperSizeEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, Object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            var page = (StiPage)objs[0];
            this.comboBox.Items.Add(page.PaperSize);
            this.comboBox.SelectedIndex = 0;
            this.comboBox.DropDownOpened += ComboBox_DropDownOpened;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        /// <summary>
        /// Sets the paper kind, then converts the size from hundredths of an inch (the unit
        /// PaperSize uses) into the page's unit and rounds it to one decimal. For example, 850
        /// becomes 8.5 on an inch-based page.
        /// </summary>
        private void ApplyNewValue(PaperSize newValue)
        {
            var page = (StiPage)objs[0];

            page.PaperSize = newValue.Kind;
            page.PageWidth = Math.Round(page.Unit.ConvertFromHInches(newValue.Width), 1);
            page.PageHeight = Math.Round(page.Unit.ConvertFromHInches(newValue.Height), 1);

            propertyState.Shell.UpdateReport(true, false, true, false, false);

            propertyState.Shell.OnGlobalChangeValue(property.Name, null, newValue, null);
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Unhooking makes the list rebuild run only on the first opening.
            this.comboBox.DropDownOpened -= ComboBox_DropDownOpened;
            this.comboBox.BeginInit();
            this.comboBox.Items.Clear();

            var page = (StiPage)objs[0];
            var oldPaperKind = page.PaperSize;
            // Converts the current page size back to hundredths of an inch so the "Custom" entry
            // carries the page's present dimensions.
            int width = (int)Math.Round(page.Unit.ConvertToHInches(page.PageWidth));
            int height = (int)Math.Round(page.Unit.ConvertToHInches(page.PageHeight));

            // The "Custom" entry always sits at index 0, so the printer sizes start at index 1.
            this.comboBox.Items.Add(new StiComboBoxItem { Content = StiLocalization.Get("Wizards", "Custom"), Tag = new PaperSize("Custom", width, height) });

            PrinterSettings.PaperSizeCollection paperSizes = StiOptions.Print.CustomPaperSizes;
            if (paperSizes == null)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                paperSizes = printerSettings.PaperSizes;
            }

            foreach (PaperSize paperSize in paperSizes)
            {
                if (paperSize.Kind != PaperKind.Custom)
                {
                    this.comboBox.Items.Add(new StiComboBoxItem { Content = paperSize.PaperName, Tag = paperSize });
                }
            }

            // Counts only non-Custom sizes, as the fill loop does, so the index matches the item's
            // position in the combo box.
            int index = 1;
            foreach (PaperSize paperSize in paperSizes)
            {
                if (paperSize.Kind != PaperKind.Custom)
                {
                    if (paperSize.Kind == oldPaperKind)
                    {
                        this.comboBox.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }

            this.comboBox.EndInit();

            // If no listed size matches, for example because the page's kind is Custom, the
            // selection falls back to the "Custom" entry.
            if (this.comboBox.SelectedIndex == -1) this.comboBox.SelectedIndex = 0;

            // Subscribed only after the initial selection is set, so that selection is not written
            // back to the page.
            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var paperSize = ((StiComboBoxItem)this.comboBox.SelectedItem).Tag;

            ApplyNewValue((PaperSize)paperSize);
        }
    }
}
