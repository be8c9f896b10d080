using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the component which shows a text in the RTF format.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiRichTextDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfRichTextDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiRichTextGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiRichTextWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRichText :
        StiSimpleText,
        IStiBorder,
        IStiBackColor,
        IStiBreakable
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var richText = (StiRichText)base.Clone(cloneProperties);

            richText.Border = this.Border?.Clone() as StiBorder;
            richText.Margins = this.Margins?.Clone() as StiMargins;
            richText.DefaultFont = StiFontUtils.CloneFont(this.DefaultFont);

            return richText;
        }
        #endregion

        #region IStiBorder
        /// <summary>
        /// Gets or sets the border of the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets frame of the component.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();
        #endregion

        #region IStiBackColor
        /// <summary>
        /// Gets or sets the background color of the component.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a back color.")]
        public virtual Color BackColor { get; set; } = Color.Transparent;
        #endregion

        #region IStiBreakable
        /// <summary>
        /// Gets or sets a value which indicates whether the component can be broken when it is shown on the next page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates whether the component can or cannot break its contents on several pages.")]
        public virtual bool CanBreak { get; set; }

        /// <summary>
        /// A rich text is not divided by lines here: the whole text stays in this component.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            haveBreaked = false;
            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text of the component in the RTF format.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.None)]
        public virtual string RtfText
        {
            get
            {
                // Text holds the RTF in its stored form, which the designer's editors write (name
                // encoded, see PackRtf); text given plainly holds no such codes and stays as it is.
                return Text?.Value == null ? null : UnpackRtf(XmlConvert.DecodeName(Text.Value));
            }
            set
            {
                Text = new StiExpression(value == null ? null : XmlConvert.EncodeName(PackRtf(value)));
            }
        }

        /// <summary>
        /// Gets or sets the font which is used where the RTF text says none.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the default font of the component.")]
        public virtual Font DefaultFont { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Gets or sets the color which is used where the RTF text says none.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the default color of the text.")]
        public virtual Color DefaultColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets a value which indicates that the links in the text are detected and shown as links.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets value which indicates whether urls in the text are detected.")]
        public virtual bool DetectUrls { get; set; } = true;

        /// <summary>
        /// Gets or sets the word wrap of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets word wrap.")]
        public virtual bool WordWrap { get; set; } = true;

        /// <summary>
        /// Gets or sets the margins of the text inside the component.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets text margins.")]
        public virtual StiMargins Margins { get; set; } = new StiMargins();

        /// <summary>
        /// Returns the rectangle (in hundredths of an inch) made smaller by the margins of the text;
        /// with convert, the margins are multiplied by the zoom of the page (as the text's).
        /// </summary>
        public RectangleD ConvertTextMargins(RectangleD rect, bool convert)
        {
            return ConvertMargins(rect, Margins, convert);
        }

        /// <summary>
        /// Gets or sets the name of the data column whose value is the RTF text.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets a name of the column that contains the RTF text.")]
        public virtual string DataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression which gives the place (a file, a resource, a variable or a
        /// URL) that the RTF text is read from.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a URL that contains the RTF text.")]
        public virtual StiExpression DataUrl { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets a value which indicates that the whole RTF text is converted as an expression.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool FullConvertExpression { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the text is measured and drawn in the WYSIWYG mode.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the text is rendered in the WYSIWYG mode.")]
        public virtual bool Wysiwyg { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the text is written from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets horizontal output direction.")]
        public virtual bool RightToLeft { get; set; }
        #endregion

        #region Image
        /// <summary>
        /// Draws the rich text to a new bitmap at the zoom (one pixel a hundredth of an inch at zoom 1).
        /// </summary>
        public virtual Image GetImage(ref float zoom, Stimulsoft.Report.StiExportFormat format)
        {
            return Stimulsoft.Report.Export.StiExportHelper.GetImage(this, 100f * zoom);
        }

        /// <summary>
        /// Called by the designers after they change the RTF, so that the rich text is drawn again from it. The rich
        /// text draws its picture from its RTF each time (GetImage) and keeps none, so there is nothing to drop, for
        /// the text alone or with the pictures it holds (resetAll).
        /// </summary>
        public void ResetImage(bool resetAll = true)
        {
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiRichText;

        public override string LocalizedName => StiLocalization.Get("Components", "StiRichText");

        public override StiComponent CreateNew()
        {
            return new StiRichText();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyBool(nameof(CanBreak), CanBreak);
            jObject.AddPropertyFont(nameof(DefaultFont), DefaultFont);
            jObject.AddPropertyColor(nameof(DefaultColor), DefaultColor, Color.Black);
            jObject.AddPropertyBool(nameof(DetectUrls), DetectUrls, true);
            jObject.AddPropertyBool(nameof(WordWrap), WordWrap, true);
            if (Margins != null) jObject.AddPropertyJObject(nameof(Margins), new JObject { { "Left", Margins.Left }, { "Right", Margins.Right }, { "Top", Margins.Top }, { "Bottom", Margins.Bottom } });
            jObject.AddPropertyStringNullOrEmpty(nameof(DataColumn), DataColumn);
            jObject.AddPropertyBool(nameof(FullConvertExpression), FullConvertExpression);
            jObject.AddPropertyBool(nameof(Wysiwyg), Wysiwyg);
            jObject.AddPropertyBool(nameof(RightToLeft), RightToLeft);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(BackColor):
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(CanBreak):
                        this.CanBreak = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(DefaultFont):
                        this.DefaultFont = StiJsonReportObjectHelper.DeserializeFont(property, this.DefaultFont);
                        break;

                    case nameof(DefaultColor):
                        this.DefaultColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(DetectUrls):
                        this.DetectUrls = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(WordWrap):
                        this.WordWrap = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Margins):
                        this.Margins = new StiMargins { Left = property.Value.Value<double?>("Left") ?? 0, Right = property.Value.Value<double?>("Right") ?? 0, Top = property.Value.Value<double?>("Top") ?? 0, Bottom = property.Value.Value<double?>("Bottom") ?? 0 };
                        break;

                    case nameof(DataColumn):
                        this.DataColumn = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(FullConvertExpression):
                        this.FullConvertExpression = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Wysiwyg):
                        this.Wysiwyg = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(RightToLeft):
                        this.RightToLeft = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoRichTextInfo info)
        {
            base.SetUndoRedoState(info);

            this.GlobalizedName = info.GlobalizedName;
            this.LinesOfUnderline = info.LinesOfUnderline;
            this.HideZeros = info.HideZeros;
            this.ProcessingDuplicates = info.ProcessingDuplicates;
            this.MaxNumberOfLines = info.MaxNumberOfLines;
            this.OnlyText = info.OnlyText;
            this.Editable = info.Editable;
            this.ProcessAt = info.ProcessAt;
            this.Text = new StiExpression(info.StiExpressionText);
            this.TextValue = info.TextValue;
            this.TotalValueHelp = info.TotalValueHelp;
            if (info.ComponentGuid != null)
                this.Guid = info.ComponentGuid;
            this.CanBreak = info.CanBreak;
            this.Border = info.Border?.ConvertFrom();
            if (info.Margins != null)
                this.Margins = info.Margins.ConvertFrom();
            this.DefaultFont = info.DefaultFont;
            this.DefaultColor = info.DefaultColor;
            this.WordWrap = info.WordWrap;
            this.DetectUrls = info.DetectUrls;
            this.BackColor = info.BackColor;
            this.DataColumn = info.DataColumn;
            this.FullConvertExpression = info.FullConvertExpression;
            this.Wysiwyg = info.Wysiwyg;
            this.RightToLeft = info.RightToLeft;
            if (info.RtfText != null)
                this.RtfText = info.RtfText;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The text to paint: the rendered value, else the RTF of the text.
        /// </summary>
        public override string GetTextValue()
        {
            return TextValue ?? RtfText;
        }

        /// <summary>
        /// Clears the sources of the text (the text, the data column and the URL), so that the one
        /// set afterwards is the only source.
        /// </summary>
        public void ResetSourceProperties()
        {
            this.Text = new StiExpression(string.Empty);
            this.DataColumn = string.Empty;
            this.DataUrl = new StiExpression();
        }

        /// <summary>
        /// Returns the RTF text in the form it is stored in (before the name encoding of the
        /// report's file); the text is kept whole.
        /// </summary>
        public static string PackRtf(string rtf)
        {
            return rtf ?? string.Empty;
        }

        /// <summary>
        /// Returns the RTF text from its stored form (the reverse of PackRtf).
        /// </summary>
        public static string UnpackRtf(string packedRtf)
        {
            return packedRtf ?? string.Empty;
        }
        #endregion

        #region this
        public StiRichText() : this(RectangleD.Empty)
        {
        }

        public StiRichText(RectangleD rect) : this(rect, string.Empty)
        {
        }

        public StiRichText(RectangleD rect, string text) : base(rect)
        {
            this.Text = new StiExpression(text);
        }
        #endregion
    }
}
