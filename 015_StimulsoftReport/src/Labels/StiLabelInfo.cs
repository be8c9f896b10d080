using System;
using System.Globalization;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Labels
{
    /// <summary>
    /// A kind of label sheet that the label wizard offers: the maker and type of the label, the size of a label, the
    /// margins and gaps of the sheet, the size of the paper (all in inches) and how many labels stand in a row and a column.
    /// </summary>
    public class StiLabelInfo : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        public string Manufacturer { get; set; }

        public string LabelType { get; set; }

        public double LabelWidth { get; set; }

        public double LabelHeight { get; set; }

        public double LeftMargin { get; set; }

        public double TopMargin { get; set; }

        public double HorizontalGap { get; set; }

        public double VerticalGap { get; set; }

        public double PaperWidth { get; set; }

        public double PaperHeight { get; set; }

        public int NumberOfColumns { get; set; }

        public int NumberOfRows { get; set; }

        /// <summary>
        /// Gets or sets the unit in which the name of the label shows its size.
        /// </summary>
        public StiUnit Unit { get; set; } = new StiInchesUnit();
        #endregion

        /// <summary>
        /// Returns the type of the label with its size in the unit, for example "5160 (2.63 x 1 in)".
        /// </summary>
        public override string ToString()
        {
            var unit = Unit ?? new StiInchesUnit();
            var width = unit.ConvertFromHInches(LabelWidth * 100);
            var height = unit.ConvertFromHInches(LabelHeight * 100);
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1:0.##} x {2:0.##} {3})", LabelType, width, height, unit.ShortName);
        }

        public StiLabelInfo(string manufacturer, string labelType, double labelWidth, double labelHeight,
            double leftMargin, double topMargin, double horizontalGap, double verticalGap,
            double paperWidth, double paperHeight, int numberOfColumns, int numberOfRows)
        {
            this.Manufacturer = manufacturer;
            this.LabelType = labelType;
            this.LabelWidth = labelWidth;
            this.LabelHeight = labelHeight;
            this.LeftMargin = leftMargin;
            this.TopMargin = topMargin;
            this.HorizontalGap = horizontalGap;
            this.VerticalGap = verticalGap;
            this.PaperWidth = paperWidth;
            this.PaperHeight = paperHeight;
            this.NumberOfColumns = numberOfColumns;
            this.NumberOfRows = numberOfRows;
        }
    }
}
