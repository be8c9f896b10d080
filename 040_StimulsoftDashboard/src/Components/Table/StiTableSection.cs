/*
 * Holds the font, text color and background color of one table section and persists them to JSON.
 * Each setter stores a changed value and, when the owning Element is a pivot table in design mode,
 * drops its cached container so it is rebuilt. The ShouldSerialize methods define the defaults
 * (Transparent colors, Arial 10 regular); IsDefault combines them, and StiTableSectionConverter
 * serializes the same three values through the three-argument constructor. Element is assigned
 * from outside, and until then cache clearing does nothing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Table.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using Font = System.Drawing.Font;
namespace Stimulsoft.Dashboard.Components.Table
{
    [TypeConverter(typeof(StiTableSectionConverter))]
    public class StiTableSection :
        Report.Dashboard.IStiTableSection,
        IStiJsonReportObject,
        IStiDefault
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Writes the three appearance values, passing Transparent as the default for both colors.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyFontArial10(nameof(Font), Font);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);

            return jObject;
        }

        /// <summary>
        /// Only Font, BackColor and ForeColor are recognized; other property names are ignored, and
        /// properties missing from jObject keep their current values. Each assignment goes through
        /// a setter, so a changed value can clear the pivot cache.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(Font):
                        // The current Font is passed as the starting value for deserializing the
                        // font property.
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(jProperty, this.Font);
                        break;

                    case nameof(BackColor):
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;

                    case nameof(ForeColor):
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // MemberwiseClone copies every field, so the copy shares Element with the original.
            // Font is then replaced by its own clone, so disposing one section's font does not
            // affect the other. Assigning through the setter also runs ClearElementCache for the
            // shared Element.
            var section = this.MemberwiseClone() as StiTableSection;
            section.Font = this.Font.Clone() as Font;
            return section;
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// True only when none of the three ShouldSerialize checks fires. For example, Arial 10
        /// Bold makes ShouldSerializeFont true, so IsDefault is false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                return
                    !this.ShouldSerializeBackColor() &&
                    !this.ShouldSerializeForeColor() &&
                    !this.ShouldSerializeFont();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starts as Transparent, which ShouldSerializeBackColor and DefaultValue treat as the
        /// default.
        /// </summary>
        private Color backColor = Color.Transparent;
        [StiSerializable]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("The background color of the data.")]
        [StiOrder(110)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                // The cache is cleared only on a real change, so assigning the same color again
                // costs nothing.
                if (value != backColor)
                {
                    backColor = value;
                    ClearElementCache();
                }
            }
        }

        /// <summary>
        /// Color equality also compares the named state, so Color.FromArgb(0, 255, 255, 255) counts
        /// as non-default even though its ARGB equals Transparent.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return BackColor != Color.Transparent;
        }

        private Color foreColor = Color.Transparent;
        [StiSerializable]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("The foreground color of the text.")]
        [StiOrder(210)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                // As with BackColor, only an actual change stores the value and clears the pivot
                // cache.
                if (value != foreColor)
                {
                    foreColor = value;
                    ClearElementCache();
                }
            }
        }

        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }

        /// <summary>
        /// The default Font is Arial 10 in points, which is exactly what ShouldSerializeFont treats
        /// as default.
        /// </summary>
        private Font font = new Font("Arial", 10f);
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The font of the text.")]
        [StiOrder(180)]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // The comparison is by reference, so a new Font with identical settings still
                // counts as a change and clears the cache.
                if (!ReferenceEquals(font, value))
                {
                    font = value;
                    ClearElementCache();
                }
            }
        }

        /// <summary>
        /// A null Font counts as non-default. SizeInPoints is compared, so Font("Arial", 10f,
        /// GraphicsUnit.Pixel), which is 7.5 points, is non-default.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return Font == null || Font.Name != "Arial" || Font.SizeInPoints != 10 || Font.Style != FontStyle.Regular;
        }

        /// <summary>
        /// Set from outside; ClearElementCache looks at it to find the pivot table whose cache
        /// entry should be dropped.
        /// </summary>
        [Browsable(false)]
        public StiElement Element { get; set; }

        private void ClearElementCache()
        {
            // The type pattern fails for a null Element or any non-pivot element, so only a pivot
            // table element in design mode loses its entry in StiPivotToContainerCache.
            if (this.Element is PivotTable.StiPivotTableElement pivotTableElement && this.Element.IsDesigning)
            {
                Report.Dashboard.StiPivotToContainerCache.Remove(pivotTableElement);
            }
        }
        #endregion

        #region this
        public StiTableSection()
        {
        }

        /// <summary>
        /// Values go through the setters. Element is still null at this point, so ClearElementCache
        /// removes nothing during construction.
        /// </summary>
        public StiTableSection(Font font, Color foreColor, Color backColor)
        {
            this.Font = font;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        #endregion
    }
}
