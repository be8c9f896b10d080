/*
 * Defines a report component that lays out Markdown text, measures it and splits it across pages,
 * reading its text from an evaluated value when one is present and from the source text otherwise.
 * The layout engine turns the text into draw blocks within the content width, which is what
 * remains after margins and then borders are removed. The lowest block bottom gives the full
 * content height. Break and GetActualSize both use that height, and ContentStartFraction and
 * ContentEndFraction pick out the slice of it that this instance shows. Break narrows that slice
 * on this instance and hands the rest to the divided component, so each page piece shows a later
 * part of the same layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Markdown.Pagination;
using Stimulsoft.Report.Markdown.Rendering;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Component that renders Markdown text on a report page.
    /// The text may contain expressions.
    /// </summary>
    [StiToolbox(true)]
    [StiGdiPainter(typeof(Painters.StiMarkdownGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiMarkdownWpfPainter, Stimulsoft.Report.Wpf, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd")]
    [StiContextTool(typeof(IStiCanGrow))]
    [StiContextTool(typeof(IStiCanShrink))]
    [StiContextTool(typeof(IStiGrowToHeight))]
    [StiContextTool(typeof(IStiBreakable))]
    [StiContextTool(typeof(IStiOnlyText))]
    [StiDesigner("Stimulsoft.Report.Components.Design.StiMarkdownDesigner, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfMarkdownDesigner, Stimulsoft.Report.WpfDesign, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd")]
    [StiServiceBitmap(typeof(StiMarkdown), "Stimulsoft.Report.Images.Components.StiMarkdown.png")]
    [StiV2Builder(typeof(StiMarkdownV2Builder))]
    public class StiMarkdown : StiComponent, IStiBreakable, IStiBorder, IStiBrush, IStiExportImageExtended, IStiExportImage, App.IStiTextUI, IStiEditable, IStiOnlyText
    {
        #region Fields
        /// <summary>
        /// Key under which CanBreak is stored in the component's Properties collection; one shared
        /// object serves every instance.
        /// </summary>
        protected static object PropertyCanBreak = new object();

        /// <summary>
        /// Sample text given to components made by the constructors that take no text argument.
        /// </summary>
        private const string DefaultMarkdown = "Hello, **world**!";
        #endregion

        #region Properties

        #region PropertyValue
        /// <summary>
        /// Follows the ShouldSerialize naming pattern from System.ComponentModel, so the border is
        /// written out when it is null or differs from the default.
        /// </summary>
        private bool ShouldSerializeBorder()
        {
            return Border == null || !Border.IsDefault;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The appearance and behavior of the component border.")]
        [RefreshProperties(RefreshProperties.All)]
        public virtual StiBorder Border { get; set; } = (new StiBorder());

        /// <summary>
        /// The brush is left out of serialization only when it is a solid brush whose color is
        /// Transparent, which matches the initial value below.
        /// </summary>
        private bool ShouldSerializeBrush()
        {
            return !(Brush is StiSolidBrush) || !(((StiSolidBrush)Brush).Color == Color.Transparent);
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The brush, which is used to draw background.")]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        /// <summary>
        /// Stored in the Properties collection rather than in a field, with false as the default on
        /// both get and set.
        /// </summary>
        [DefaultValue(false)]
        [StiSerializable]
        [StiCategory("Behavior")]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [Description("A value indicating whether the component can break its contents on several pages.")]
        [StiShowInContextMenu]
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual bool CanBreak
        {
            get
            {
                return Properties.GetBool(PropertyCanBreak, false);
            }
            set
            {
                Properties.SetBool(PropertyCanBreak, value, false);
            }
        }

        /// <summary>
        /// Same rule as the border: the palette is written out when it is null or not at its
        /// default values.
        /// </summary>
        private bool ShouldSerializeColors()
        {
            return Colors == null || !Colors.IsDefault;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Text")]
        [StiOrder(105)]
        [Description("Colour palette used when the component renders on a report page.")]
        public StiMarkdownColors Colors { get; set; } = new StiMarkdownColors();

        /// <summary>
        /// Markdown text of the component. May contain expressions.
        /// </summary>
        [StiCategory("Text")]
        [DefaultValue(null)]
        [StiOrder(100)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [Description("The markdown text. May contain expressions.")]
        [Editor("Stimulsoft.Report.Components.Design.StiMarkdownTextEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual string Text { get; set; }

        /// <summary>
        /// Evaluated text kept only in rendered documents; when it is non-empty, GetMarkdownText
        /// returns it in place of Text.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        [Description("The text value.")]
        public virtual string TextValue { get; set; }

        /// <summary>
        /// The content margins (Left, Right, Top, Bottom).
        /// </summary>
        [DefaultValue(typeof(StiMargins), "0,0,0,0")]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The content margins (Left, Right, Top, Bottom).")]
        public virtual StiMargins Margins { get; set; } = new StiMargins();

        /// <summary>
        /// Start of the visible content fraction (0..1).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(0.0f)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public float ContentStartFraction { get; set; }

        /// <summary>
        /// End of the visible content fraction (0..1).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(1.0f)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public float ContentEndFraction { get; set; } = 1f;
        #endregion

        public override int ToolboxPosition => 106;

        public override StiToolboxCategory ToolboxCategory => StiToolboxCategory.Components;

        public override string LocalizedName => Base.Localization.Loc.Get("Components", "StiMarkdown");

        public override string LocalizedCategory => Base.Localization.Loc.Get("Report", "Components");

        /// <summary>
        /// Size of a newly placed component, measured in the report's own units.
        /// </summary>
        public override RectangleD DefaultClientRectangle => new RectangleD(0d, 0d, 180d, 180d);

        [DefaultValue(false)]
        [StiSerializable]
        [StiCategory("Text")]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [Description("A value indicating whether the text contains markdown only.")]
        [StiShowInContextMenu]
        [StiOrder(200)]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual bool OnlyText { get; set; }

        #endregion

        /// <summary>
        /// Delegates to the full constructor with an empty rectangle and the sample Markdown.
        /// </summary>
        public StiMarkdown() : this(RectangleD.Empty, DefaultMarkdown)
        {
        }

        public StiMarkdown(RectangleD rect) : this(rect, DefaultMarkdown)
        {
        }

        public StiMarkdown(RectangleD rect, string text) : base(rect)
        {
            Text = text;
            // Lets the component appear in the designer toolbox.
            PlaceOnToolbox = true;
        }

        #region IStiBreakable
        /// <summary>
        /// Splits the content at a block boundary so that this instance keeps the part that fits
        /// and dividedComponent gets the rest; returns false when no split is needed or none can be
        /// made.
        /// </summary>
        public bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            // Every measurement here is in HInches: the client area has margins and then borders
            // removed, just as GetActualSize does.
            var rect = Report.Unit.ConvertToHInches(ClientRectangle);
            rect = ConvertTextMargins(rect, false);
            rect = ConvertTextBorders(rect, false);

            if (rect.Width <= 0 || rect.Height <= 0)
                return false;

            float contentHeight = (float)rect.Height;
            if (contentHeight <= 0)
                return false;

            List<StiDrawBlock> blocks;
            float totalHeight = 0;
            float lineHeight = 0;

            // A measure context is enough for layout; it is disposed as soon as both layouts are
            // done.
            using (var ctx = StiRenderBackend.CreateMeasureContext())
            {
                var engine = new StiMarkdownLayoutEngine();
                blocks = engine.Layout(ctx, GetMarkdownText(), (float)rect.Width);

                // Laying out a single character gives the height of one text line; if that
                // produces no blocks, lineHeight stays 0 and the threshold below becomes the full
                // content height.
                var lineBlocks = engine.Layout(ctx, "x", (float)rect.Width);
                if (lineBlocks.Count > 0)
                    lineHeight = lineBlocks[0].Bounds.Height;
            }

            // The full height of the laid-out text is the lowest bottom edge among all blocks, not
            // the sum of their heights.
            foreach (var b in blocks)
            {
                if (b.Bounds.Bottom > totalHeight)
                    totalHeight = b.Bounds.Bottom;
            }

            // Empty text produces no blocks, so nothing can be broken.
            if (totalHeight <= 0)
                return false;

            // Turns the stored fractions into positions within the full layout; with start 0.37,
            // end 1 and a total of 500, the visible part runs from 185 to 500.
            float visibleTop = ContentStartFraction * totalHeight;
            float visibleBottom = ContentEndFraction * totalHeight;

            // Probes how far a page of full content height reaches from the visible top, to check
            // whether the rest already fits.
            float nextEnd = StiMarkdownBreaker.FindBreakY(blocks, contentHeight, visibleTop);

            // If that point reaches the visible bottom (within a 0.01 tolerance), the remaining
            // content fits on this page and no split happens.
            if (nextEnd >= visibleBottom - 0.01f)
                return false;

            // Breaks a little early so the last line is not cut off: with contentHeight 200 and
            // lineHeight 15 the threshold is max(185, 100) = 185, while a very tall line of 150
            // still leaves max(50, 100) = 100, so at least half the page is filled.
            float threshold = Math.Max(contentHeight - lineHeight, contentHeight * 0.5f);
            float breakEnd = StiMarkdownBreaker.FindBreakY(blocks, threshold, visibleTop);

            // If the reduced threshold finds no boundary past the visible top, retries with the
            // full content height.
            if (breakEnd <= visibleTop + 0.01f)
                breakEnd = StiMarkdownBreaker.FindBreakY(blocks, contentHeight, visibleTop);

            // Still no progress past the visible top means even the first block does not fit, so
            // the split is abandoned rather than producing an empty piece.
            if (breakEnd <= visibleTop + 0.01f)
                return false;

            // The split is expressed through the content fractions, so the divide line passed back
            // to the caller is zero.
            divideLine = 0;
            haveBreaked = true;

            // Example: breakEnd 185 of a total of 500 gives 0.37; the divided component shows 0.37
            // to the old end and this one shows its old start to 0.37.
            float dividedEndFraction = breakEnd / totalHeight;
            if (dividedComponent is StiMarkdown dividedMarkdown)
            {
                dividedMarkdown.ContentStartFraction = dividedEndFraction;
                // Must be copied before this instance's end fraction is overwritten on the next
                // statement, or the divided component would lose the original end.
                dividedMarkdown.ContentEndFraction = ContentEndFraction;
            }

            ContentEndFraction = dividedEndFraction;
            return true;
        }
        #endregion

        #region IStiTextProcessor
        /// <summary>
        /// Returns the same text that layout uses, so evaluated text takes priority over the source
        /// text.
        /// </summary>
        public string GetTextValue()
        {
            return GetMarkdownText();
        }
        #endregion

        #region IStiEditable
        /// <summary>
        /// The saved state is the effective text, meaning the evaluated value when one is present.
        /// </summary>
        string IStiEditable.SaveState()
        {
            return GetMarkdownText();
        }

        /// <summary>
        /// Sets both properties so that GetMarkdownText returns the edited value whether or not an
        /// evaluated value was present before.
        /// </summary>
        void IStiEditable.RestoreState(string value)
        {
            Text = value;
            TextValue = value;
        }
        #endregion

        #region IStiOnlyText, IStiEditable
        [DefaultValue(false)]
        [StiSerializable]
        [StiCategory("Text")]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [Description("A value indicating whether a component can be edited in the window of viewer.")]
        [StiShowInContextMenu]
        [StiOrder(130)]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual bool Editable { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Get actual size of the component.
        /// </summary>
        public override SizeD GetActualSize()
        {
            // Without a page there is no unit to convert with, and with neither CanGrow nor
            // CanShrink the size never changes, so the current size is returned.
            var page = Page;
            if (page == null || (!CanGrow && !CanShrink))
                return new SizeD(Width, Height);

            var unit = page.Unit;
            var hRect = unit.ConvertToHInches(ClientRectangle);
            var size = new SizeD(hRect.Width, hRect.Height);

            // Removes margins and then borders in the same order as Break, so both measure the
            // same content width.
            var textRect = ConvertTextMargins(hRect, false);
            textRect = ConvertTextBorders(textRect, false);
            if (textRect.Width <= 0 || textRect.Height <= 0)
                return new SizeD(Width, Height);

            // Measures only the visible slice given by the content fractions, so a piece left over
            // from a break sizes itself to its own part of the text.
            var contentHeight = MeasureContentHeightHInches(textRect.Width, out var totalHeight);
            if (totalHeight <= 0)
                return new SizeD(Width, Height);

            // The inset is the total vertical space taken by margins and borders; it is added back
            // so the result covers the whole component.
            var inset = hRect.Height - textRect.Height;
            var requiredHeight = contentHeight + inset;

            // CanGrow only ever enlarges the height and CanShrink only ever reduces it; the width
            // is never changed.
            if (CanGrow && (requiredHeight > size.Height))
                size.Height = requiredHeight;

            if (CanShrink && (requiredHeight < size.Height))
                size.Height = requiredHeight;

            var result = unit.ConvertFromHInches(size);
            // Rounds a changed height up to two decimals; the small epsilon stops float noise from
            // adding a step, so 12.34 stays 12.34 while 12.341 becomes 12.35.
            if (result.Height != this.Height)
                result.Height = Math.Ceiling(result.Height * 100 - 0.000001) / 100;

            return result;
        }

        /// <summary>
        /// Gets the image for this component as an Image object.
        /// </summary>
        /// <param name="zoom">A zoom factor for an Image.</param>
        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, StiExportFormat.None);
        }

        /// <summary>
        /// Gets the image for this component as an Image object.
        /// </summary>
        /// <param name="zoom">A zoom factor for an Image.</param>
        /// <param name="format">Type of Image.</param>
        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            // Always draws through the GDI painter registered for this type, whatever GUI mode the
            // caller is using.
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi);
            return painter.GetImage(this, ref zoom, format);
        }

        /// <summary>
        /// Specifies whether it is necessary to export this component as an image.
        /// </summary>
        public override bool IsExportAsImage(StiExportFormat format)
        {
            // The listed formats are given the component natively; every other format receives it
            // as an image.
            switch (format)
            {
                case StiExportFormat.Pdf:
                case StiExportFormat.Rtf:
                case StiExportFormat.Word:
                case StiExportFormat.Text:
                case StiExportFormat.PowerPoint:
                case StiExportFormat.Odt:
                case StiExportFormat.ImageSvg:
                    return false;
            }

            return true;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Prefers the evaluated TextValue, falls back to Text, and never returns null, so layout
        /// always gets a string.
        /// </summary>
        public string GetMarkdownText()
        {
            if (!string.IsNullOrEmpty(TextValue))
                return TextValue;

            return Text ?? string.Empty;
        }

        /// <summary>
        /// Shrinks the rectangle by the margins; when convert is true the margins are scaled by
        /// page zoom and screen scale, otherwise they are used as they are.
        /// </summary>
        public RectangleD ConvertTextMargins(RectangleD rect, bool convert)
        {
            var margins = this.Margins;
            if (margins.IsEmpty)
                return rect;

            // Example with factor 1: margins of 5 on the left and right turn X 0, width 100 into X
            // 5, width 90.
            var factor = convert ? this.Page.Zoom * StiScale.Factor : 1;

            if (margins.Left != 0)
            {
                rect.X += margins.Left * factor;
                rect.Width -= margins.Left * factor;
            }
            if (margins.Top != 0)
            {
                rect.Y += margins.Top * factor;
                rect.Height -= margins.Top * factor;
            }
            // Right and bottom margins only reduce the size; left and top margins also move the
            // origin.
            if (margins.Right != 0)
                rect.Width -= margins.Right * factor;
            if (margins.Bottom != 0)
                rect.Height -= margins.Bottom * factor;
            return rect;
        }

        /// <summary>
        /// Shrinks the rectangle by the space the border takes on each side, scaling by zoom and
        /// screen scale when convert is true.
        /// </summary>
        public RectangleD ConvertTextBorders(RectangleD rect, bool convert)
        {
            double left = 0, right = 0, top = 0, bottom = 0;

            // For a simple border each side listed in Side gets the same offset; a border style of
            // None adds nothing.
            if (Border.Style != StiPenStyle.None)
            {
                var offset = Border.GetSizeOffset();
                var sides = Border.Side;
                if ((sides & StiBorderSides.Left) > 0) left = offset;
                if ((sides & StiBorderSides.Right) > 0) right = offset;
                if ((sides & StiBorderSides.Top) > 0) top = offset;
                if ((sides & StiBorderSides.Bottom) > 0) bottom = offset;
            }

            // An advanced border replaces all four offsets with per-side values, even when the
            // check above did not apply.
            if (Border is StiAdvancedBorder advBorder)
            {
                left = advBorder.LeftSide.GetSizeOffset();
                right = advBorder.RightSide.GetSizeOffset();
                top = advBorder.TopSide.GetSizeOffset();
                bottom = advBorder.BottomSide.GetSizeOffset();
            }

            if (convert)
            {
                var factor = (float)Page.Zoom * StiScale.Factor;
                left *= factor;
                right *= factor;
                top *= factor;
                bottom *= factor;
            }

            rect.X += left;
            rect.Y += top;
            rect.Width -= (left + right);
            rect.Height -= (top + bottom);

            return rect;
        }

        /// <summary>
        /// Returns the visible slice height in HInches and passes the full laid-out height out
        /// through totalHeight; both are zero for an empty layout.
        /// </summary>
        private float MeasureContentHeightHInches(double contentWidth, out float totalHeight)
        {
            totalHeight = 0f;
            // A width of zero or less cannot be laid out, so both results stay zero.
            if (contentWidth <= 0)
                return 0f;

            List<StiDrawBlock> blocks;

            using (var ctx = StiRenderBackend.CreateMeasureContext())
            {
                var engine = new StiMarkdownLayoutEngine();
                blocks = engine.Layout(ctx, GetMarkdownText(), (float)contentWidth);
            }

            foreach (var block in blocks)
            {
                if (block.Bounds.Bottom > totalHeight)
                    totalHeight = block.Bounds.Bottom;
            }

            // Example: a total of 500 with fractions 0.37 to 1 gives 315; an inverted or empty
            // slice is clamped to 0.
            var visibleHeight = (ContentEndFraction - ContentStartFraction) * totalHeight;

            return visibleHeight > 0 ? visibleHeight : 0f;
        }
        #endregion

        #region SaveToJsonObject
        /// <summary>
        /// Writes the design-time properties in every mode; the evaluated text and content
        /// fractions are per-page rendering state, so they are written only for documents.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBool(nameof(CanBreak), CanBreak, false);
            jObject.AddPropertyBool(nameof(OnlyText), OnlyText);
            jObject.AddPropertyBool(nameof(Editable), Editable);
            jObject.AddPropertyString(nameof(Text), Text);
            jObject.AddPropertyJObject(nameof(Colors), Colors?.SaveToJsonObject());
            jObject.AddPropertyJObject(nameof(Margins), Margins.SaveToJsonObject());

            if (mode == StiJsonSaveMode.Document)
            {
                jObject.AddPropertyStringNullOrEmpty(nameof(TextValue), TextValue);
                jObject.AddPropertyFloat(nameof(ContentStartFraction), ContentStartFraction, 0f);
                // The defaults passed here, 0 and 1, match the defaults of the fraction
                // properties, which together show the whole content.
                jObject.AddPropertyFloat(nameof(ContentEndFraction), ContentEndFraction, 1f);
            }

            return jObject;
        }
        #endregion

        #region LoadFromJsonObject
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            // Only properties present in the JSON are applied; missing ones keep their current
            // values and unknown names are ignored.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(CanBreak):
                        this.CanBreak = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(OnlyText):
                        this.OnlyText = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Editable):
                        this.Editable = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Text):
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(TextValue):
                        this.TextValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(ContentStartFraction):
                        this.ContentStartFraction = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(ContentEndFraction):
                        this.ContentEndFraction = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    // A fresh palette is built and filled before it is assigned, so values from
                    // the previous palette are not carried over.
                    case nameof(Colors):
                        var markdownColors = new StiMarkdownColors();
                        markdownColors.LoadFromJsonObject((JObject)property.Value);
                        this.Colors = markdownColors;
                        break;

                    // Margins are likewise rebuilt from the JSON object rather than merged into
                    // the existing instance.
                    case nameof(Margins):
                        var margins = new StiMargins();
                        margins.LoadFromJsonObject((JObject)property.Value);
                        this.Margins = margins;
                        break;
                }
            }
        }
        #endregion
    }
}
