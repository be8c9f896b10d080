/*
 * Describes a table column for a dimension, adding to the base table column a hyperlink flag and a
 * hyperlink pattern. The JSON writer and reader, IsDefault and GetUniqueCode each extend the base
 * version with these two settings, and each calls the base first. Constructors either forward to a
 * base constructor or set Expression and Label after the parameterless base constructor.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;

#region Usings for serialization.
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Dashboard.Components.Table
{
#region StiDimensionColumn

    [TypeConverter(typeof(Design.StiDimensionColumnConverter))]
    public class StiDimensionColumn : StiTableColumn, IStiDimensionColumn
    {
        #region IStiJsonReportObject.Override
        /// <summary>
        /// On top of what the base column wrote, writes ShowHyperlink with false as its default and
        /// HyperlinkPattern through the NullOrEmpty variant of the string helper.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool("ShowHyperlink", ShowHyperlink, false);
            jObject.AddPropertyStringNullOrEmpty("HyperlinkPattern", HyperlinkPattern);

            return jObject;
        }

        /// <summary>
        /// Base properties are read first; then only the two hyperlink names are picked out and
        /// everything else is ignored. Absent names leave ShowHyperlink false and HyperlinkPattern
        /// empty, as set by the initializers.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "ShowHyperlink":
                        this.ShowHyperlink = property.DeserializeBool();
                        break;

                    case "HyperlinkPattern":
                        this.HyperlinkPattern = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region StiTableColumn.Override
        /// <summary>
        /// Folds the two hyperlink settings into the base code by multiplying by 397 and then
        /// XOR-ing. Example: base code 5 with ShowHyperlink true (a bool hashes to 1) gives 5 * 397
        /// = 1985 and 1985 ^ 1 = 1984. A null pattern then adds 0, giving 1984 * 397 = 787648.
        /// </summary>
        public override int GetUniqueCode()
        {
            int hashCode = base.GetUniqueCode();

            hashCode = (hashCode * 397) ^ ShowHyperlink.GetHashCode();
            hashCode = (hashCode * 397) ^ (HyperlinkPattern != null ? HyperlinkPattern.GetHashCode() : 0);

            return hashCode;
        }

        /// <summary>
        /// Gets a value indicates whether this object is default.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault
        {
            get
            {
                // The column is default only if the base is default, no hyperlink is shown and the
                // pattern is null or empty.
                return 
                    base.IsDefault && 
                    !this.ShowHyperlink && 
                    string.IsNullOrEmpty(this.HyperlinkPattern);
            }
        }
        #endregion

        #region StiComponent.Localization
        /// <summary>
        /// Gets a localized name of the component.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName
        {
            get
            {
                // The display name comes from the Dashboard localization category under the
                // Dimension key.
                return Loc.Get("Dashboard", "Dimension");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Turns hyperlink display on; false is the initial value, and the JSON writer and
        /// IsDefault treat it as the default.
        /// </summary>
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [StiSerializable]
        public bool ShowHyperlink
        {
            get; 
            set;
        }
        #endregion

        #region IStiMeter
        /// <summary>
        /// Fixed identifier for this meter kind, set once by the initializer.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.DimensionColumn;
        #endregion

        #region Properties
        /// <summary>
        /// Pattern text for the hyperlink; it starts empty, and both IsDefault and GetUniqueCode
        /// tolerate null.
        /// </summary>
        [DefaultValue("")]
        [StiCategory("Appearance")]
        [StiSerializable]
        public string HyperlinkPattern { get; set; } = "";
        #endregion

        public StiDimensionColumn()
            : base()
        {
        }

        /// <summary>
        /// With no explicit base call, the parameterless base constructor runs first and only then
        /// is Expression assigned; the next overload does the same for Expression and Label.
        /// </summary>
        public StiDimensionColumn(string expression)
        {
            this.Expression = expression;
        }

        public StiDimensionColumn(string expression, string label)
        {
            this.Expression = expression;
            this.Label = label;
        }

        /// <summary>
        /// Passes key, expression and label straight to the base constructor.
        /// </summary>
        public StiDimensionColumn(string key, string expression, string label)
            : base(key, expression, label)
        {
        }

        public StiDimensionColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat)
            : base(expression, label, horAlignment, textFormat)
        {
        }

        public StiDimensionColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression)
        {
        }

        public StiDimensionColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
        }

        public StiDimensionColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
        }

        /// <summary>
        /// The only overload that takes the hyperlink settings; they are assigned after the base
        /// constructor, and a null pattern is kept as given.
        /// </summary>
        public StiDimensionColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showHyperlink, string hyperlinkPattern, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) :
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.ShowHyperlink = showHyperlink;
            this.HyperlinkPattern = hyperlinkPattern;
        }
    }
    #endregion
}
