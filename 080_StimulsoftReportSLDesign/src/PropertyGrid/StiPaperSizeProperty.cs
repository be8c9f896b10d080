/*
 * Picks a paper size for the selected objects, each of which is treated as a StiPage. The combo
 * box first holds a "Custom" entry built from the first page's size, followed by every entry of
 * PaperSize.PaperSizes. The preselected entry is the first one whose kind matches the kind shared
 * by all pages and whose width and height equal the first page's rounded size; if none matches,
 * the Custom entry is chosen. Choosing an entry sets the kind, width and height on every page,
 * then updates the report.
 */
using System;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Report.SL.WinControls;
using PaperSize = Stimulsoft.Report.SL.WinControls.PaperSize;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiPaperSizeProperty : StiProperty
    {
        #region Variables
        private PropertyGridComboBox comboBox;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            var paperSize = (PaperSize)value;
            // Every selected page is changed.
            foreach (var obj in this.objs)
            {
                var page = (StiPage)obj;
                page.PaperSize = paperSize.Kind;
                // Converts the entry size into each page's own unit and rounds it to one decimal,
                // e.g. a converted 209.97 becomes 210.0.
                page.PageWidth = Math.Round(page.Unit.ConvertFromHInches(paperSize.Width), 1);
                page.PageHeight = Math.Round(page.Unit.ConvertFromHInches(paperSize.Height), 1);
            }
            // Always refreshes the page and the property grid after a paper change.
            this.UpdateReport(true, false, true, false);
        }

        /// <summary>
        /// Returns the first page's kind when all pages agree; PaperKind.Custom as soon as one page
        /// differs.
        /// </summary>
        private PaperKind CheckValue()
        {
            var value = ((StiPage)this.objs[0]).PaperSize;
            if (this.objs.Length > 1)
            {
                int index = 0;
                while (++index < this.objs.Length)
                {
                    if (value != ((StiPage)this.objs[index]).PaperSize)
                    {
                        value = PaperKind.Custom;
                        break;
                    }
                }
            }
            return value;
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(22);

            var page = (StiPage)this.objs[0];
            // Rounded to whole numbers so they can be compared exactly with the list entries, e.g.
            // 826.77 becomes 827.
            var width = Math.Round(page.Unit.ConvertToHInches(page.PageWidth));
            var height = Math.Round(page.Unit.ConvertToHInches(page.PageHeight));

            this.comboBox = new PropertyGridComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);
            // The Custom entry takes index 0, which shifts every list entry by one.
            this.comboBox.Items.Add(new PaperSize("Custom", width, height));
            var currentPaperKind = this.CheckValue();

            var paperSizes = PaperSize.PaperSizes;
            int currentIndex = 0;
            int index = -1;
            bool foundCurrentIndex = false;
            while (++index < paperSizes.Length)
            {
                var paperSize = paperSizes[index];
                this.comboBox.Items.Add(paperSize);
                // foundCurrentIndex keeps the first match, so later entries with the same kind and
                // size are not preselected.
                if (!foundCurrentIndex && paperSize.Kind == currentPaperKind && paperSize.Width == width && paperSize.Height == height)
                {
                    // Plus one because of the Custom entry at index 0.
                    currentIndex = index + 1;
                    foundCurrentIndex = true;
                }
            }

            // The index is set before SelectionChanged is subscribed, so the initial selection
            // does not write to the pages.
            this.comboBox.SelectedIndex = currentIndex;
            this.comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);
            grid.Children.Add(this.comboBox);
        }
        #endregion

        #region Eventhandlers
        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing the Custom entry writes the first page's rounded size back to every
            // selected page.
            var paperSize = this.comboBox.SelectedItem as PaperSize;
            this.SetNewValue(paperSize);
        }
        #endregion

        #region Constructors
        public StiPaperSizeProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "PaperSize")
        {
            this.Initialize();
        }
        #endregion
    }
}
