using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the text component: it shows the result of its text expression with a font, brushes,
    /// border, alignment, text format and text options.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiTextDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfTextDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiTextGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiTextWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiText :
        StiSimpleText,
        IStiTextOptions,
        IStiAutoWidth,
        IStiTextHorAlignment,
        IStiVertAlignment,
        IStiBorder,
        IStiFont,
        IStiBrush,
        IStiTextBrush,
        IStiTextFormat,
        IStiBreakable,
        IStiRenderTo,
        IStiWordWrap,
        IStiIndicator,
        IStiExportImageExtended,
        IStiGlobalizationProvider
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var text = (StiText)base.Clone(cloneProperties);

            text.Border = this.Border?.Clone() as StiBorder;
            text.Brush = this.Brush?.Clone() as StiBrush;
            text.TextBrush = this.TextBrush?.Clone() as StiBrush;
            text.TextFormat = this.TextFormat?.Clone() as StiFormatService;
            text.TextOptions = this.TextOptions?.Clone() as StiTextOptions;
            text.Margins = this.Margins?.Clone() as StiMargins;
            text.ExcelValue = this.ExcelValue?.Clone() as StiExcelValueExpression;
            text.Font = StiFontUtils.CloneFont(this.Font);
            text.Indicator = this.Indicator?.Clone() as StiIndicator;

            return text;
        }
        #endregion

        #region IStiTextOptions
        /// <summary>
        /// Gets or sets the options which control the text showing.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets options that control the text showing.")]
        public virtual StiTextOptions TextOptions { get; set; } = new StiTextOptions();
        #endregion

        #region IStiAutoWidth
        /// <summary>
        /// Gets or sets a value which indicates that the width of the component is fitted to its text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates whether the component width is fitted to its text.")]
        public virtual bool AutoWidth { get; set; }
        #endregion

        #region IStiTextHorAlignment, IStiVertAlignment
        /// <summary>
        /// Gets or sets the horizontal alignment of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTextHorAlignment.Left)]
        [Description("Gets or sets the text horizontal alignment.")]
        public virtual StiTextHorAlignment HorAlignment { get; set; } = StiTextHorAlignment.Left;

        /// <summary>
        /// Gets or sets the vertical alignment of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVertAlignment.Top)]
        [Description("Gets or sets the vertical alignment of an object.")]
        public virtual StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Top;
        #endregion

        #region IStiBorder, IStiBrush, IStiTextBrush, IStiFont
        /// <summary>
        /// Gets or sets the border of the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets frame of the component.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        /// <summary>
        /// Gets or sets the brush which fills the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets a brush to fill a component.")]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiExpressionBrushConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBrushEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiBrush Brush { get; set; } = new StiEmptyBrush();

        /// <summary>
        /// Gets or sets the brush which draws the text.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The brush of the component, which is used to display text.")]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiExpressionBrushConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBrushEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);

        /// <summary>
        /// Gets or sets the font of the text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets font of component.")]
        public virtual Font Font { get; set; } = new Font("Arial", 8);
        #endregion

        #region IStiTextFormat
        private StiFormatService textFormat = new StiGeneralFormatService();
        /// <summary>
        /// Gets or sets the format of the text.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets the format of the text.")]
        [Stimulsoft.Base.Design.StiWpfEditor(Stimulsoft.Base.Design.StiWpfEditorType.TextFormat)]
        public virtual StiFormatService TextFormat
        {
            get
            {
                return textFormat;
            }
            set
            {
                textFormat = value ?? new StiGeneralFormatService();
            }
        }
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
        /// Divides the text: the lines which fit in the first part stay in this component; the other
        /// lines go to the divided component.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            haveBreaked = false;

            var dividedText = dividedComponent as StiText;
            var value = GetTextValue();
            if (dividedText == null || string.IsNullOrEmpty(value))
                return true;

            var lines = value.Replace("\r\n", "\n").Split('\n');
            var count = (int)Math.Floor(lines.Length * Math.Max(0, Math.Min(1, devideFactor)));
            if (count <= 0 || count >= lines.Length)
                return true;

            this.TextValue = string.Join("\n", lines, 0, count);
            dividedText.TextValue = string.Join("\n", lines, count, lines.Length - count);
            divideLine = this.Height * count / lines.Length;
            haveBreaked = true;
            return true;
        }
        #endregion

        #region IStiIndicator
        /// <summary>
        /// Gets or sets the indicator which the conditions of the component put on it in the rendered report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(null)]
        public virtual StiIndicator Indicator { get; set; }
        #endregion

        #region IStiRenderTo
        /// <summary>
        /// Gets or sets the name of the text component to which the text which does not fit is rendered.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets a value which indicates the next component to output the text which does not fit.")]
        public virtual string RenderTo { get; set; } = string.Empty;
        #endregion

        #region IStiWordWrap
        /// <summary>
        /// Gets or sets the word wrap of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets word wrap.")]
        public virtual bool WordWrap
        {
            get
            {
                return TextOptions != null && TextOptions.WordWrap;
            }
            set
            {
                if (TextOptions == null)
                    TextOptions = new StiTextOptions();
                TextOptions.WordWrap = value;
            }
        }
        #endregion

        #region IStiGlobalizationProvider
        /// <summary>
        /// The localized string of a text is its text.
        /// </summary>
        public void SetString(string propertyName, string value)
        {
            if (propertyName == "Text")
                Text = new StiExpression(value);
        }

        public string GetString(string propertyName)
        {
            return propertyName == "Text" ? Text?.Value : null;
        }

        public string[] GetAllStrings()
        {
            return new[] { "Text" };
        }
        #endregion

        #region IStiExportImageExtended
        /// <summary>
        /// Gets or sets a value which indicates that the component is exported as an image.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates how content of text will be exported as image or as text.")]
        public virtual bool ExportAsImage { get; set; }

        public override bool IsExportAsImage(StiExportFormat format)
        {
            return ExportAsImage;
        }

        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, default(StiExportFormat));
        }

        /// <summary>
        /// Draws the component (brush, text and border) to a new bitmap.
        /// </summary>
        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            var rect = GetPaintRectangle(true, false);
            var width = Math.Max(1, (int)Math.Round(rect.Width * zoom));
            var height = Math.Max(1, (int)Math.Round(rect.Height * zoom));

            // One pixel is one hundredth of inch at zoom 1, so fonts in points keep their size.
            var bitmap = new Bitmap(width, height);
            bitmap.SetResolution(100f, 100f);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                var drawRect = new RectangleF(0, 0, width, height);

                if (Brush != null && !StiBrush.IsTransparent(Brush))
                {
                    using (var brush = StiBrush.GetBrush(Brush, drawRect))
                        g.FillRectangle(brush, drawRect);
                }

                DrawText(g, drawRect, zoom);

                if (Border != null && Border.Side != StiBorderSides.None && Border.Style != StiPenStyle.None)
                {
                    using (var pen = new Pen(Border.Color, (float)(Border.Size * zoom)))
                    {
                        pen.DashStyle = StiPenUtils.GetPenStyle(Border.Style);
                        var right = width - 1;
                        var bottom = height - 1;
                        if ((Border.Side & StiBorderSides.Top) > 0) g.DrawLine(pen, 0, 0, right, 0);
                        if ((Border.Side & StiBorderSides.Bottom) > 0) g.DrawLine(pen, 0, bottom, right, bottom);
                        if ((Border.Side & StiBorderSides.Left) > 0) g.DrawLine(pen, 0, 0, 0, bottom);
                        if ((Border.Side & StiBorderSides.Right) > 0) g.DrawLine(pen, right, 0, right, bottom);
                    }
                }
            }
            return bitmap;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the margins of the text inside the component.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets text margins.")]
        public virtual StiMargins Margins { get; set; } = new StiMargins();

        /// <summary>
        /// Gets or sets the angle of the rotation of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        [Description("Gets or sets angle of a text rotation.")]
        public virtual float Angle
        {
            get
            {
                return TextOptions != null ? TextOptions.Angle : 0f;
            }
            set
            {
                if (TextOptions == null)
                    TextOptions = new StiTextOptions();
                TextOptions.Angle = value;
            }
        }

        /// <summary>
        /// Gets or sets the string which is shown instead of a null value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets a value to show instead of null values.")]
        public virtual string NullValue { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the kind of the content of the text.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiSystemTextType.None)]
        [Browsable(false)]
        public virtual StiSystemTextType Type { get; set; } = StiSystemTextType.None;

        /// <summary>
        /// Gets or sets the quality of the text output.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTextQuality.Standard)]
        [Description("Gets or sets text quality.")]
        public virtual StiTextQuality TextQuality { get; set; } = StiTextQuality.Standard;

        /// <summary>
        /// Gets or sets a value which indicates that the component shows the html tags of its text as formatting.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates that this component allows HTML tags in text.")]
        public virtual bool AllowHtmlTags { get; set; }

        /// <summary>
        /// Returns whether the text is laid out with its html tags as formatting.
        /// </summary>
        public bool CheckAllowHtmlTags() => AllowHtmlTags;

        /// <summary>
        /// Gets or sets a value which indicates that the font size shrinks until the text fits the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the font size is reduced to fit the text in the component.")]
        public virtual bool ShrinkFontToFit { get; set; }

        /// <summary>
        /// Gets or sets the minimal size of the font when it shrinks to fit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        [Description("Gets or sets value which indicates the minimal font size for the ShrinkFontToFit operation.")]
        public virtual float ShrinkFontToFitMinimumSize { get; set; } = 1f;

        /// <summary>
        /// Gets or sets the spacing of the text's lines (1 is single spacing), as the designers' line spacing menu sets it.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        public virtual float LineSpacing { get; set; } = 1f;

        /// <summary>
        /// Gets or sets a value which indicates that the text is written from right to left.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.None)]
        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool RightToLeft
        {
            get
            {
                return TextOptions != null && TextOptions.RightToLeft;
            }
            set
            {
                if (TextOptions == null)
                    TextOptions = new StiTextOptions();
                TextOptions.RightToLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression whose value is exported to Excel instead of the text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets an expression that is used to export the value of the text component to Excel.")]
        public virtual StiExcelValueExpression ExcelValue { get; set; } = new StiExcelValueExpression();

        /// <summary>
        /// Gets or sets the value of the rendered text that is exported to Excel instead of the text (null: the text).
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        [DefaultValue(null)]
        public virtual string ExcelDataValue { get; set; }

        /// <summary>
        /// Gets or sets the format string of the text (the older form of TextFormat).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.None)]
        [Browsable(false)]
        [DefaultValue("")]
        public virtual string Format
        {
            get
            {
                return TextFormat?.StringFormat ?? string.Empty;
            }
            set
            {
                TextFormat = string.IsNullOrEmpty(value) ? new StiGeneralFormatService() : new StiCustomFormatService(value);
            }
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiText;

        public override string LocalizedName => StiLocalization.Get("Components", "StiText");

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 100, 20);

        /// <summary>
        /// Measures the text: the height which the text needs at the current width (and the width, with AutoWidth).
        /// </summary>
        public override SizeD GetActualSize()
        {
            var value = GetTextValue();
            var unit = Page?.Unit ?? Units.StiUnit.HundredthsOfInch;
            var width = unit.ConvertToHInches(Width);
            var margins = Margins ?? new StiMargins();
            var textWidth = Math.Max(1, width - margins.Left - margins.Right);

            SizeF size;
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            using (var format = GetStringFormat())
            {
                // Measured in pixels, then converted to hundredths of inch.
                g.PageUnit = GraphicsUnit.Pixel;
                var toHInches = 100f / g.DpiX;
                if (string.IsNullOrEmpty(value))
                    size = new SizeF(0, Font.GetHeight(g));
                else if (AutoWidth || !WordWrap)
                    size = g.MeasureString(value, Font, new SizeF(float.MaxValue, float.MaxValue), format);
                else
                    size = g.MeasureString(value, Font, new SizeF((float)textWidth / toHInches, float.MaxValue), format);

                size = new SizeF(size.Width * toHInches, size.Height * toHInches);
            }

            if (MaxNumberOfLines > 0 && Font != null)
            {
                var lineHeight = Font.Size * 100 / 72 * Font.FontFamily.GetLineSpacing(Font.Style) / Font.FontFamily.GetEmHeight(Font.Style);
                size.Height = Math.Min(size.Height, lineHeight * MaxNumberOfLines);
            }

            var resultWidth = AutoWidth ? size.Width + margins.Left + margins.Right : width;
            var resultHeight = size.Height + margins.Top + margins.Bottom;

            return new SizeD(unit.ConvertFromHInches(resultWidth), unit.ConvertFromHInches(resultHeight));
        }

        public override StiComponent CreateNew()
        {
            return new StiText();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the graphics on which the text is measured (that of the report engine).
        /// </summary>
        public Graphics GetMeasureGraphics()
        {
            return StiReport.GlobalMeasureGraphics;
        }

        /// <summary>
        /// Returns the text which the painters draw: the calculated value or, in the template, the expression.
        /// </summary>
        public virtual string GetTextForPaint()
        {
            return GetTextValue();
        }

        /// <summary>
        /// Returns true when the designer marks the text as one that shows a data field: its expression
        /// names a column of a data source ({Source.Column}).
        /// </summary>
        public bool GetMarkerFieldResult()
        {
            if (!IsDesigning || Text == null || string.IsNullOrEmpty(Text.Value))
                return false;

            return System.Text.RegularExpressions.Regex.IsMatch(Text.Value, @"\{\s*[A-Za-z_][\w]*\.[A-Za-z_][\w.]*\s*\}");
        }

        /// <summary>
        /// Returns the rectangle (in hundredths of an inch) made smaller by the margins of the text;
        /// with convert, the margins are multiplied by the zoom of the page.
        /// </summary>
        public RectangleD ConvertTextMargins(RectangleD rect, bool convert)
        {
            return ConvertMargins(rect, Margins, convert);
        }

        /// <summary>
        /// Returns the rectangle made smaller by the sides of the border that are drawn; with convert,
        /// their sizes are multiplied by the zoom of the page.
        /// </summary>
        public RectangleD ConvertTextBorders(RectangleD rect, bool convert)
        {
            double left = 0, right = 0, top = 0, bottom = 0;

            if (Border is StiAdvancedBorder advBorder)
            {
                left = advBorder.LeftSide.GetSizeOffset();
                right = advBorder.RightSide.GetSizeOffset();
                top = advBorder.TopSide.GetSizeOffset();
                bottom = advBorder.BottomSide.GetSizeOffset();
            }
            else if (Border != null && Border.Style != StiPenStyle.None)
            {
                var offset = Border.GetSizeOffset();
                if (Border.IsLeftBorderSidePresent) left = offset;
                if (Border.IsRightBorderSidePresent) right = offset;
                if (Border.IsTopBorderSidePresent) top = offset;
                if (Border.IsBottomBorderSidePresent) bottom = offset;
            }

            var factor = convert && Page != null ? Page.Zoom : 1d;
            return new RectangleD(rect.X + left * factor, rect.Y + top * factor,
                rect.Width - (left + right) * factor, rect.Height - (top + bottom) * factor);
        }

        /// <summary>
        /// Returns the string format which aligns and wraps the text as the component says.
        /// </summary>
        public virtual StringFormat GetStringFormat()
        {
            var format = new StringFormat();

            switch (HorAlignment)
            {
                case StiTextHorAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;

                default:
                    format.Alignment = StringAlignment.Near;
                    break;
            }

            switch (VertAlignment)
            {
                case StiVertAlignment.Center:
                    format.LineAlignment = StringAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    format.LineAlignment = StringAlignment.Far;
                    break;

                default:
                    format.LineAlignment = StringAlignment.Near;
                    break;
            }

            if (!WordWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;

            if (RightToLeft)
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            if (TextOptions != null)
                format.Trimming = TextOptions.Trimming;

            return format;
        }

        /// <summary>
        /// Draws the text in the specified rectangle.
        /// </summary>
        protected virtual void DrawText(Graphics g, RectangleF rect, float zoom)
        {
            var value = GetTextValue();
            if (string.IsNullOrEmpty(value) || Font == null)
                return;

            var margins = Margins ?? new StiMargins();
            var unit = Units.StiUnit.HundredthsOfInch; // the margins of a text are in hundredths of an inch
            var textRect = new RectangleF(
                rect.X + (float)(unit.ConvertToHInches(margins.Left) * zoom),
                rect.Y + (float)(unit.ConvertToHInches(margins.Top) * zoom),
                rect.Width - (float)(unit.ConvertToHInches(margins.Left + margins.Right) * zoom),
                rect.Height - (float)(unit.ConvertToHInches(margins.Top + margins.Bottom) * zoom));

            using (var font = new Font(Font.FontFamily, Math.Max(1f, Font.Size * zoom), Font.Style, Font.Unit))
            using (var brush = StiBrush.GetBrush(TextBrush ?? new StiSolidBrush(Color.Black), textRect))
            using (var format = GetStringFormat())
            {
                var state = g.Save();
                if (Angle != 0)
                {
                    var centerX = textRect.X + textRect.Width / 2;
                    var centerY = textRect.Y + textRect.Height / 2;
                    g.TranslateTransform(centerX, centerY);
                    g.RotateTransform(-Angle);
                    g.TranslateTransform(-centerX, -centerY);
                }
                g.DrawString(value, font, brush, textRect, format);
                g.Restore(state);
            }
        }

        /// <summary>
        /// Sets the text value from a calculated value: the value is formatted with the text format of the
        /// component (or the format given), zero values are hidden when HideZeros is set, and a null value
        /// shows NullValue.
        /// </summary>
        public virtual void SetText(object sender, object value, bool applyFormat, StiFormatService format, bool hideZeros)
        {
            if (value == null || value == DBNull.Value)
            {
                this.TextValue = string.IsNullOrEmpty(NullValue) ? null : NullValue;
                return;
            }

            if ((hideZeros || HideZeros) && IsZero(value))
            {
                this.TextValue = string.Empty;
                return;
            }

            var service = format ?? TextFormat;
            this.TextValue = applyFormat && service != null ? service.Format(value) : value.ToString();
        }

        private static bool IsZero(object value)
        {
            switch (value)
            {
                case int i: return i == 0;
                case long l: return l == 0;
                case short s: return s == 0;
                case decimal m: return m == 0;
                case double d: return d == 0;
                case float f: return f == 0;
                case string str: return str == "0";
                default:
                    return false;
            }
        }

        public override string GetTextValue()
        {
            var value = base.GetTextValue();
            if (value != null && HideZeros && value.Trim() == "0")
                return string.Empty;

            return value;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(AutoWidth), AutoWidth);
            jObject.AddPropertyStringNullOrEmpty(nameof(RenderTo), RenderTo);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiTextHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Top);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBrush(nameof(TextBrush), TextBrush);
            jObject.AddPropertyJObject(nameof(TextFormat), TextFormat?.SaveToJsonObject(mode));
            if (TextOptions != null)
                jObject.Add(nameof(TextOptions), JObject.FromObject(TextOptions));
            jObject.AddPropertyStringNullOrEmpty(nameof(NullValue), NullValue);
            jObject.AddPropertyEnum(nameof(Type), Type, StiSystemTextType.None);
            jObject.AddPropertyBool(nameof(ExportAsImage), ExportAsImage);
            jObject.AddPropertyEnum(nameof(TextQuality), TextQuality, StiTextQuality.Standard);
            jObject.AddPropertyBool(nameof(AllowHtmlTags), AllowHtmlTags);
            jObject.AddPropertyBool(nameof(ShrinkFontToFit), ShrinkFontToFit);
            jObject.AddPropertyFloat(nameof(ShrinkFontToFitMinimumSize), ShrinkFontToFitMinimumSize, 1f);
            jObject.AddPropertyBool(nameof(CanBreak), CanBreak);
            jObject.AddPropertyStringNullOrEmpty(nameof(ExcelValue), ExcelValue?.Value);
            if (Margins != null)
            {
                jObject.AddPropertyJObject(nameof(Margins), new JObject
                {
                    { nameof(StiMargins.Left), Margins.Left },
                    { nameof(StiMargins.Right), Margins.Right },
                    { nameof(StiMargins.Top), Margins.Top },
                    { nameof(StiMargins.Bottom), Margins.Bottom }
                });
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
                    case nameof(AutoWidth):
                        this.AutoWidth = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(RenderTo):
                        this.RenderTo = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(HorAlignment):
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiTextHorAlignment>(property);
                        break;

                    case nameof(VertAlignment):
                        this.VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;

                    case nameof(Font):
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(TextBrush):
                        this.TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(TextFormat):
                        this.TextFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(TextOptions):
                        this.TextOptions = property.Value.ToObject<StiTextOptions>();
                        break;

                    case nameof(NullValue):
                        this.NullValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Type):
                        this.Type = StiJsonReportObjectHelper.DeserializeEnum<StiSystemTextType>(property);
                        break;

                    case nameof(ExportAsImage):
                        this.ExportAsImage = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(TextQuality):
                        this.TextQuality = StiJsonReportObjectHelper.DeserializeEnum<StiTextQuality>(property);
                        break;

                    case nameof(AllowHtmlTags):
                        this.AllowHtmlTags = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ShrinkFontToFit):
                        this.ShrinkFontToFit = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ShrinkFontToFitMinimumSize):
                        this.ShrinkFontToFitMinimumSize = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(CanBreak):
                        this.CanBreak = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ExcelValue):
                        this.ExcelValue = new StiExcelValueExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(Margins):
                        var margins = property.Value as JObject;
                        if (margins != null)
                        {
                            this.Margins = new StiMargins
                            {
                                Left = margins.Value<double?>(nameof(StiMargins.Left)) ?? 0,
                                Right = margins.Value<double?>(nameof(StiMargins.Right)) ?? 0,
                                Top = margins.Value<double?>(nameof(StiMargins.Top)) ?? 0,
                                Bottom = margins.Value<double?>(nameof(StiMargins.Bottom)) ?? 0
                            };
                        }
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoTextInfo info)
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
            this.Indicator = info.Indicator;
            this.AutoWidth = info.AutoWidth;
            this.RenderTo = info.RenderTo;
            this.HorAlignment = info.HorAlignment;
            this.VertAlignment = info.VertAlignment;
            this.Font = info.Font;
            this.Border = info.Border?.ConvertFrom();
            this.Brush = StiBrushInfo.ConvertFrom(info.Brush);
            this.TextBrush = StiBrushInfo.ConvertFrom(info.TextBrush);
            if (!string.IsNullOrEmpty(info.Format))
                this.Format = info.Format;
            this.TextOptions = info.TextOptions;
            this.NullValue = info.NullValue;
            this.Type = info.Type;
            this.WordWrap = info.WordWrap;
            this.Angle = info.Angle;
            this.ExportAsImage = info.ExportAsImage;
            this.TextQuality = info.TextQuality;
            this.AllowHtmlTags = info.AllowHtmlTags;
            if (info.Margins != null)
                this.Margins = info.Margins.ConvertFrom();
            this.ShrinkFontToFit = info.ShrinkFontToFit;
            this.ShrinkFontToFitMinimumSize = info.ShrinkFontToFitMinimumSize;
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new text component.
        /// </summary>
        public StiText() : this(RectangleD.Empty)
        {
        }

        /// <summary>
        /// Creates a new text component in the specified rectangle.
        /// </summary>
        public StiText(RectangleD rect) : this(rect, string.Empty)
        {
        }

        /// <summary>
        /// Creates a new text component in the specified rectangle with the specified text expression.
        /// </summary>
        public StiText(RectangleD rect, string text) : base(rect)
        {
            this.Text = new StiExpression(text);
        }
        #endregion
    }
}
