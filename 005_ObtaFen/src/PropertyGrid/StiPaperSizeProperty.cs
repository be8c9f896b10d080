/*
 * Property-grid editor for a page's paper size. At first the combo box holds only the current
 * paper kind. The first time it opens, it fills with a Custom entry built from the page's current
 * size and every non-custom size from the configured list, or else from the printer list, and
 * selects the matching kind. Only after that does it listen for selection changes, and each change
 * writes the chosen kind and size to the first selected page.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    #region StiPaperSizeProperty

    [DesignTimeVisible(false)]
    public sealed class StiPaperSizeProperty : StiProperty
    {
        /// <summary>
        /// PaperSize dimensions are in hundredths of an inch and are converted to the page unit and
        /// rounded to one decimal; only Objs[0] is changed.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var paper = (System.Drawing.Printing.PaperSize)value;

            var page = (StiPage)this.Objs[0];
            page.PaperSize = paper.Kind;
            // For example, A4 at 827 by 1169 hundredths of an inch gives 210.1 by 296.9 on a
            // millimetre page.
            page.PageWidth = Math.Round(page.Unit.ConvertFromHInches(paper.Width), 1);
            page.PageHeight = Math.Round(page.Unit.ConvertFromHInches(paper.Height), 1);

            this.UpdateReport(true, false, true, false, false);
        }
        #region Class Methods

        private void Initialize()
        {
            var grid = CreateGrid(null, 32d);

            var page = (StiPage)this.Objs[0];

            #region ComboBox

            this.comboBox = new StiComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);

            // Shows only the current kind until the drop-down first opens.
            this.comboBox.Items.Add(page.PaperSize);
            this.comboBox.SelectedIndex = 0;
            this.comboBox.DropDownOpened += this.ComboBox_DropDownOpened;
            grid.Children.Add(this.comboBox);

            #endregion
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribes itself so that the list is built only once.
            this.comboBox.DropDownOpened -= this.ComboBox_DropDownOpened;
            this.comboBox.BeginInit();

            this.comboBox.Items.Clear();

            var page = (StiPage)this.Objs[0];
            var savePaperKind = page.PaperSize;

            // The current page size, converted back to hundredths of an inch, gives the dimensions
            // of the Custom entry.
            var widthInt = (int)Math.Round(page.Unit.ConvertToHInches(page.PageWidth));
            var heightInt = (int)Math.Round(page.Unit.ConvertToHInches(page.PageHeight));

            var customItem = new StiComboBoxItem
            {
                Content = StiLocalization.Get("Wizards", "Custom"),
                Tag = new System.Drawing.Printing.PaperSize("Custom", widthInt, heightInt)
            };
            this.comboBox.Items.Add(customItem);

            // Uses StiOptions.Print.CustomPaperSizes when it is set, otherwise the printer's
            // PaperSizes.
            var paperSizes = StiOptions.Print.CustomPaperSizes ?? new System.Drawing.Printing.PrinterSettings().PaperSizes;
            foreach(System.Drawing.Printing.PaperSize paperSize in paperSizes)
            {
                if (paperSize.Kind != System.Drawing.Printing.PaperKind.Custom)
                {
                    var item = new StiComboBoxItem
                    {
                        Content = paperSize.PaperName,
                        Tag = paperSize
                    };

                    this.comboBox.Items.Add(item);
                }
            }

            // Starts at 1 because Custom sits at index 0, and counts the same non-custom entries
            // as the loop above; for example, with [Letter, Custom, A4] and a saved kind of A4,
            // Letter is index 1 and A4 is index 2.
            int index = 1;
            foreach (System.Drawing.Printing.PaperSize paperSize in paperSizes)
            { 
                if (paperSize.Kind != System.Drawing.Printing.PaperKind.Custom)
                {
                    if (paperSize.Kind == savePaperKind)
                    {
                        this.comboBox.SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }

            this.comboBox.EndInit();
            // When no kind matches, including a saved Custom kind, the Custom entry is selected.
            if (this.comboBox.SelectedIndex == -1)
                this.comboBox.SelectedIndex = 0;

            // Subscribed only after the initial selection is made, so filling the list never calls
            // SetNewValue.
            this.comboBox.SelectionChanged += this.ComboBox_SelectionChanged;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var paper = ((StiComboBoxItem)this.comboBox.SelectedItem).Tag;
            this.SetNewValue(paper);
        }
        #endregion

        #region Properties

        private StiComboBox comboBox;
        #endregion

        #region Ctor
        public StiPaperSizeProperty(IStiPropertyGrid propertyGrid, object[] objs) : 
            base(propertyGrid, objs, "PaperSize")
        {
            this.Initialize();
        }
        #endregion
    }
    #endregion
}
