using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The band of a table of contents: the headings of the report (their levels given by its styles, Heading1,
    /// Heading2…), indented by level, from the report or the sub-report its pointer names. One table of contents is
    /// allowed in a report: the first one enabled.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiTableOfContentsDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfTableOfContentsDesigner, Stimulsoft.Report.WpfDesign")]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiTableOfContentsWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiTableOfContents : StiBand
    {
        #region Properties
        /// <summary>
        /// Gets or sets the pointer expression of the report whose headings the table lists (empty: this report).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("TableOfContents")]
        public string ReportPointer { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the indent of each level of the headings.
        /// </summary>
        [StiSerializable]
        [DefaultValue(20d)]
        [StiCategory("TableOfContents")]
        public double Indent { get; set; } = 20;

        /// <summary>
        /// Gets or sets the margins of the headings inside the band.
        /// </summary>
        [StiSerializable]
        [StiCategory("TableOfContents")]
        public StiMargins Margins { get; set; } = new StiMargins();

        /// <summary>
        /// Gets or sets whether the headings run from right to left (their indent taken from the right).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("TableOfContents")]
        public bool RightToLeft { get; set; }

        /// <summary>
        /// Gets the styles of the levels of the headings, in their order; the style designer edits them.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("TableOfContents")]
        [Editor("Stimulsoft.Report.Design.StiTableOfContentsStylesEditor, Stimulsoft.Report.Design", typeof(UITypeEditor))]
        public StiStylesCollection Styles { get; } = new StiStylesCollection();

        /// <summary>
        /// Gets whether the band is the first enabled table of contents of its report (the one that is printed).
        /// </summary>
        [Browsable(false)]
        public bool IsFirstInReport
        {
            get
            {
                var report = Report;
                if (report == null) return true;

                return report.GetComponents().Cast<StiComponent>().OfType<StiTableOfContents>().FirstOrDefault(t => t.Enabled) == this;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the styles of the levels of the headings (the text styles of Styles), in their order.
        /// </summary>
        public List<StiStyle> GetStylesList()
        {
            return Styles.OfType<StiStyle>().ToList();
        }

        public override StiComponent CreateNew()
        {
            return new StiTableOfContents();
        }
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiTableOfContents;

        public override string LocalizedName => StiLocalization.Get("Components", "StiTableOfContents");

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 236, 250);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(165, 196, 240);
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(ReportPointer), ReportPointer);
            jObject.AddPropertyDouble(nameof(Indent), Indent, 20d);
            jObject.AddPropertyString(nameof(Margins), FormattableString.Invariant($"{Margins.Left},{Margins.Right},{Margins.Top},{Margins.Bottom}"));
            jObject.AddPropertyBool(nameof(RightToLeft), RightToLeft);

            if (Styles.Count > 0)
            {
                var jStyles = new JObject();
                var index = 0;
                foreach (StiBaseStyle style in Styles)
                    jStyles.Add((index++).ToString(), style.SaveToJsonObject(mode));

                jObject.AddPropertyJObject(nameof(Styles), jStyles);
            }
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ReportPointer):
                        ReportPointer = property.DeserializeString();
                        break;

                    case nameof(Indent):
                        Indent = property.DeserializeDouble();
                        break;

                    case nameof(Margins):
                        var values = property.DeserializeString().Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                        Margins = new StiMargins(values[0], values[1], values[2], values[3]);
                        break;

                    case nameof(RightToLeft):
                        RightToLeft = property.DeserializeBool();
                        break;

                    case nameof(Styles):
                        foreach (var jStyle in ((JObject)property.Value).Properties())
                        {
                            var style = StiStylesCollection.LoadStyleFromJObject((JObject)jStyle.Value);
                            if (style != null) Styles.Add(style);
                        }
                        break;
                }
            }
        }
        #endregion

        #region Constructors
        public StiTableOfContents() : this(RectangleD.Empty)
        {
        }

        public StiTableOfContents(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
