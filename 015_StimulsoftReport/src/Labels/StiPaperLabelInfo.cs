using System;
using System.Globalization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Labels
{
    /// <summary>
    /// A paper that the label wizard offers for the sheet of labels: its name, orientation and size. The size is given in
    /// centimetres and kept in inches, as the sizes of the labels (StiLabelInfo).
    /// </summary>
    public class StiPaperLabelInfo : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        public string Name { get; set; }

        public StiPageOrientation Orientation { get; set; }

        /// <summary>
        /// The width in inches (0 for the custom paper, whose size is typed).
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// The height in inches (0 for the custom paper).
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets the unit in which the name of the paper shows its size.
        /// </summary>
        public StiUnit Unit { get; set; } = new StiCentimetersUnit();
        #endregion

        /// <summary>
        /// Returns the name with the orientation and the size in the unit, for example "A4 Portrait (21 x 29.7 cm)"; the
        /// custom paper shows its name alone.
        /// </summary>
        public override string ToString()
        {
            if (Width == 0 || Height == 0) return Name;

            var unit = Unit ?? new StiCentimetersUnit();
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} ({2:0.##} x {3:0.##} {4})", Name, Orientation,
                unit.ConvertFromHInches(Width * 100), unit.ConvertFromHInches(Height * 100), unit.ShortName);
        }

        public StiPaperLabelInfo(string name, StiPageOrientation orientation, double widthInCentimeters, double heightInCentimeters)
        {
            this.Name = name;
            this.Orientation = orientation;
            this.Width = widthInCentimeters / 2.54;
            this.Height = heightInCentimeters / 2.54;
        }
    }
}
