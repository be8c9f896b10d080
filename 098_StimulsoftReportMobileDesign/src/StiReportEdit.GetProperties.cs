/*
 * Flattens one report component into a Hashtable of named values that the mobile designer can show
 * and edit as properties. The method first writes entries common to any component, then a few
 * entries guarded by page and band tests, then dispatches on the exact runtime type name to a
 * block that reads that type's own members. Values are either strings built by the class's
 * converters (BorderToStr, BrushToStr, FontToStr, DoubleToStr, GetStringFromColor) and
 * StiEncodingHelper.Encode, raw booleans, or whatever the property helpers return. Missing
 * references become the marker strings "[Not Assigned]" or "[None]" rather than null, and missing
 * text becomes an empty string.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Mobile;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.MobileDesign;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using System;
using System.IO;
using System.Web;
using System.Data;
using System.Drawing;
using System.Collections;
using Newtonsoft.Json;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {
        /// <summary>
        /// Builds a new table on every call; nothing is cached between calls. The component must
        /// not be null, because its Report property is read before any test of it. Keys written
        /// later replace earlier ones of the same name, since the Hashtable indexer overwrites
        /// instead of adding. For example, the StiPage block writes aliasName again with the page
        /// alias that the common section already stored, so the later write wins.
        /// </summary>
        public static Hashtable GetAllProperties(StiComponent component)
        {
            // The non-generic Hashtable stores every value as object, which lets encoded strings,
            // formatted numbers, raw booleans and helper results share one table. A consumer
            // therefore has to know, key by key, which kind of value to expect, and a key absent
            // for a given type simply does not appear in the table.
            Hashtable properties = new Hashtable();
            var report = component.Report;

            // From here to the switch, entries are written for any component, including types the
            // switch does not name. The alias is passed through StiEncodingHelper.Encode because
            // it is free text, as most free-text values below are, such as expressions, texts,
            // URLs and data column names.
            properties["aliasName"] = StiEncodingHelper.Encode(component.Alias);
            // A style name that is null or empty is reported as the marker "[None]", so the client
            // sees one value for "no style" instead of two. The oddStyle and evenStyle entries in
            // the band blocks use the same rule and the same marker.
            properties["componentStyle"] = string.IsNullOrEmpty(component.ComponentStyle) ? "[None]" : component.ComponentStyle;
            // Interaction, events and conditions are each built by a separate helper of this
            // class, and the table only stores whatever they return. The shape of these three
            // entries is therefore defined by those helpers; the events and conditions helpers
            // take the whole component, while the interaction helper takes only the Interaction
            // property.
            properties["interaction"] = GetInteractionProperty(component.Interaction);
            properties["events"] = GetEventsProperty(component);
            properties["conditions"] = GetConditionsProperty(component);

            // Pages skip restrictions, locked, linked and useParentStyles, so a page's table holds
            // none of these four keys and a reader must treat their absence as the page case.
            // Restrictions is sent as its ToString text, while Locked, Linked and UseParentStyles
            // stay booleans.
            if (!(component is StiPage))
            {
                properties["restrictions"] = component.Restrictions.ToString();
                properties["locked"] = component.Locked;
                properties["linked"] = component.Linked;
                properties["useParentStyles"] = component.UseParentStyles;
            }

            // Any StiBand, including band subclasses the switch does not list, gets headerSize
            // from GetComponentHeaderSize. Because this runs before the type switch, none of the
            // band blocks below needs to write headerSize itself.
            if ((component != null) && (component is StiBand))
            {
                properties["headerSize"] = GetComponentHeaderSize(component);
            }

            // Dispatch compares the exact runtime type name, not an is-test, so a subclass whose
            // name is not listed matches no case and its table holds only the common entries
            // above. There is no default branch. Each case then casts component to the matched
            // type, or to a base type, before reading its members.
            switch (component.GetType().Name)
            {
                case "StiPage":
                    {
                        // The as-cast gives the page object, because this case was chosen by the
                        // type name of this same object; the page block then reads only page and
                        // watermark members.
                        StiPage page = component as StiPage;
                        // Border and brush are turned into strings by BorderToStr and BrushToStr,
                        // the same converters used by nearly every other block, so the client
                        // parses them with one routine regardless of component type.
                        properties["border"] = BorderToStr(page.Border);
                        properties["brush"] = BrushToStr(page.Brush);
                        // Orientation is sent as its enum member name, whereas paperSize below is
                        // cast to int first and sent as the numeric value. The client must decode
                        // the two kinds differently: one by name, one by number.
                        properties["orientation"] = page.Orientation.ToString();
                        // Page width and height go through DoubleToStr under the keys unitWidth
                        // and unitHeight. Margins are assembled by GetPageMargins instead of being
                        // formatted inline as the textMargins of text components are.
                        properties["unitWidth"] = DoubleToStr(page.PageWidth);
                        properties["unitHeight"] = DoubleToStr(page.PageHeight);
                        properties["unitMargins"] = GetPageMargins(page);
                        // The column count is sent as the integer's ToString text, while column
                        // width and the gap between columns are formatted by DoubleToStr, matching
                        // the columns, columnWidth and columnGaps keys that the panel and data
                        // band blocks write.
                        properties["columns"] = page.Columns.ToString();
                        properties["columnWidth"] = DoubleToStr(page.ColumnWidth);
                        properties["columnGaps"] = DoubleToStr(page.ColumnGaps);
                        properties["rightToLeft"] = page.RightToLeft;
                        // Casting to int before ToString makes paperSize the underlying numeric
                        // value of the enum, not its member name; for example a member whose value
                        // is 9 is sent as "9".
                        properties["paperSize"] = ((int)page.PaperSize).ToString();
                        // Watermark entries are all read from page.Watermark and prefixed with
                        // waterMark or watermark. Flags such as aspect ratio, right-to-left,
                        // enabled and behind-text are stored as they are, while the angle and
                        // multiple factor go through DoubleToStr and the image alignment and
                        // transparency through ToString.
                        properties["waterMarkRatio"] = page.Watermark.AspectRatio;
                        properties["waterMarkRightToLeft"] = page.Watermark.RightToLeft;
                        properties["waterMarkEnabled"] = page.Watermark.Enabled;
                        // The enabled expression is free text, so it is encoded like the alias;
                        // the plain Enabled flag on the line above is stored as a boolean beside
                        // it, giving the client both the fixed flag and its expression.
                        properties["waterMarkEnabledExpression"] = StiEncodingHelper.Encode(page.Watermark.EnabledExpression);
                        properties["waterMarkAngle"] = DoubleToStr(page.Watermark.Angle);
                        // The watermark text is encoded and its font converted by FontToStr, the
                        // same converter the text components use for their font key, so both kinds
                        // of font share one string format.
                        properties["waterMarkText"] = StiEncodingHelper.Encode(page.Watermark.Text);
                        properties["waterMarkFont"] = FontToStr(page.Watermark.Font);
                        properties["waterMarkTextBrush"] = BrushToStr(page.Watermark.TextBrush);
                        properties["waterMarkTextBehind"] = page.Watermark.ShowBehind;
                        properties["waterMarkImageBehind"] = page.Watermark.ShowImageBehind;
                        properties["waterMarkImageAlign"] = page.Watermark.ImageAlignment.ToString();
                        properties["waterMarkMultipleFactor"] = DoubleToStr(page.Watermark.ImageMultipleFactor);
                        properties["waterMarkStretch"] = page.Watermark.ImageStretch;
                        properties["waterMarkTiling"] = page.Watermark.ImageTiling;
                        properties["waterMarkTransparency"] = page.Watermark.ImageTransparency.ToString();
                        // The image itself is sent only when ExistImage reports one; TakeImage's
                        // result is turned into a string by ImageToBase64. Without an image the
                        // key still exists but holds an empty string, so the client tests for
                        // emptiness rather than for a missing key.
                        properties["watermarkImageSrc"] = page.Watermark.ExistImage() ? ImageToBase64(page.Watermark.TakeImage()) : string.Empty;
                        // The hyperlink is stored as it stands, without the encoder applied to the
                        // watermark text and expression above.
                        properties["watermarkImageHyperlink"] = page.Watermark.ImageHyperlink;
                        // The size comes from a separate GDI image taken just for measuring, not
                        // from the image encoded above. The using statement disposes it right
                        // after Width and Height are read, and it accepts a null reference, so a
                        // null result reaches the "0;0" fallback without an exception. A 640 by
                        // 480 picture yields "640;480"; no image yields "0;0".
                        if (page.Watermark.ExistImage())
                        {
                            using (var image = page.Watermark.TakeGdiImage())
                                properties["watermarkImageSize"] = image != null ? image.Width + ";" + image.Height : "0;0";
                        }
                        else properties["watermarkImageSize"] = "0;0";
                        // GetWatermarkImageContentForPaint receives the table as it is filled so
                        // far, so moving this line earlier would hand it a table without the
                        // watermark entries written above; keep it after them.
                        properties["watermarkImageContentForPaint"] = GetWatermarkImageContentForPaint(page, properties);
                        // StopBeforePrint is sent through ToString, as are the large-height
                        // factors below, while TitleBeforeHeader and LargeHeight stay booleans.
                        properties["stopBeforePrint"] = page.StopBeforePrint.ToString();
                        properties["titleBeforeHeader"] = page.TitleBeforeHeader;
                        // The page alias is written again under aliasName, replacing the value
                        // from the common section with the same encoded page alias.
                        properties["aliasName"] = StiEncodingHelper.Encode(page.Alias);
                        properties["largeHeight"] = page.LargeHeight;
                        properties["largeHeightFactor"] = page.LargeHeightFactor.ToString();
                        properties["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

                        // The remaining page options are booleans stored as they are, except the
                        // segment counts and the number of copies, which are sent as ToString
                        // text.
                        properties["resetPageNumber"] = page.ResetPageNumber;
                        properties["printOnPreviousPage"] = page.PrintOnPreviousPage;
                        properties["printHeadersFootersFromPreviousPage"] = page.PrintHeadersFootersFromPreviousPage;
                        properties["enabled"] = page.Enabled;
                        properties["mirrorMargins"] = page.MirrorMargins;
                        properties["segmentPerWidth"] = page.SegmentPerWidth.ToString();
                        properties["segmentPerHeight"] = page.SegmentPerHeight.ToString();
                        properties["unlimitedHeight"] = page.UnlimitedHeight;
                        properties["unlimitedBreakable"] = page.UnlimitedBreakable;
                        properties["numberOfCopies"] = page.NumberOfCopies.ToString();
                    }
                    break;
                // The text block has the widest key set among the text-like cases. StiTableCell
                // later writes nearly the same keys, so keeping the two in step lets the client
                // handle plain text and table-cell text with one editor.
                case "StiText":
                    {
                        properties["border"] = BorderToStr(((StiText)component).Border);
                        properties["brush"] = BrushToStr(((StiText)component).Brush);
                        // Text.Value is read without a null test, unlike the barcode code or image
                        // URL below, so this block depends on Text being set on the component.
                        properties["text"] = StiEncodingHelper.Encode(((StiText)component).Text.Value);
                        properties["textBrush"] = BrushToStr(((StiText)component).TextBrush);
                        properties["font"] = FontToStr(((StiText)component).Font);
                        properties["wordWrap"] = ((StiText)component).WordWrap;
                        properties["hideZeros"] = ((StiText)component).HideZeros;
                        // The maximum line count is sent as the integer's ToString text, not
                        // through DoubleToStr, since it is a whole number.
                        properties["maxNumberOfLines"] = ((StiText)component).MaxNumberOfLines.ToString();
                        properties["onlyText"] = ((StiText)component).OnlyText;
                        // Margins are joined in the order left, right, top, bottom with
                        // string.Format and no format provider, so each number is printed with the
                        // current culture rather than through DoubleToStr. Margins of left 1,
                        // right 2, top 0 and bottom 0 give "1;2;0;0"; note that right comes before
                        // top.
                        properties["textMargins"] = string.Format("{0};{1};{2};{3}", ((StiText)component).Margins.Left, ((StiText)component).Margins.Right, ((StiText)component).Margins.Top, ((StiText)component).Margins.Bottom);
                        properties["allowHtmlTags"] = ((StiText)component).AllowHtmlTags;
                        // The Editable flag is written twice, here under editableText and again
                        // below under editable, and both keys carry the same boolean.
                        properties["editableText"] = ((StiText)component).Editable;
                        // The rotation angle goes through DoubleToStr under textAngle, while both
                        // alignments are sent as enum member names through ToString.
                        properties["textAngle"] = DoubleToStr(((StiText)component).Angle);
                        properties["horAlignment"] = ((StiText)component).HorAlignment.ToString();
                        properties["vertAlignment"] = ((StiText)component).VertAlignment.ToString();
                        // The text format is not converted inline;
                        // StiTextFormatHelper.GetTextFormatItem builds the value, so the shape of
                        // the textFormat entry is defined by that helper.
                        properties["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiText)component).TextFormat);
                        properties["canBreak"] = ((StiText)component).CanBreak;
                        properties["growToHeight"] = ((StiText)component).GrowToHeight;
                        properties["autoWidth"] = ((StiText)component).AutoWidth;
                        // PrintOn is sent as its enum name, while Printable stays a boolean;
                        // together they decide on which pages and whether the component is output.
                        properties["printOn"] = ((StiText)component).PrintOn.ToString();
                        properties["printable"] = ((StiText)component).Printable;
                        // The position is read through the base component rather than the cast and
                        // sent as clientLeft and clientTop, formatted by DoubleToStr like other
                        // lengths.
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        // Trimming and right-to-left are taken from the nested TextOptions object;
                        // the right-to-left flag is published as textOptionsRightToLeft so it is
                        // not confused with the rightToLeft key of other types.
                        properties["trimming"] = ((StiText)component).TextOptions.Trimming.ToString();
                        properties["textOptionsRightToLeft"] = ((StiText)component).TextOptions.RightToLeft;
                        // Processing moment and duplicate handling are sent as enum names via
                        // ToString.
                        properties["processAt"] = ((StiText)component).ProcessAt.ToString();
                        properties["processingDuplicates"] = ((StiText)component).ProcessingDuplicates.ToString();
                        properties["shrinkFontToFit"] = ((StiText)component).ShrinkFontToFit;
                        // The minimum font size for shrink-to-fit is sent as ToString text, not
                        // through DoubleToStr, unlike the lengths in this block.
                        properties["shrinkFontToFitMinimumSize"] = ((StiText)component).ShrinkFontToFitMinimumSize.ToString();
                        // The text kind is taken from the Type property and published under
                        // textType, so it is not mistaken for the component type used by the
                        // switch.
                        properties["textType"] = ((StiText)component).Type.ToString();
                        properties["enabled"] = ((StiText)component).Enabled;
                        properties["canGrow"] = ((StiText)component).CanGrow;
                        properties["canShrink"] = ((StiText)component).CanShrink;
                        properties["editable"] = ((StiText)component).Editable;
                        // Shift mode and anchor are read from the base component, while the dock
                        // style comes from the cast; all three are sent as enum names.
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiText)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        // Minimum and maximum sizes are joined as width;height, each through
                        // DoubleToStr; if DoubleToStr gives "10" and "20", the value is "10;20".
                        // Bands use minHeight and maxHeight instead, and table cells send neither.
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Cell text shares most text keys but adds cell size and spacing. HorSpacing and
                // VertSpacing are published under the longer names horizontalSpacing and
                // verticalSpacing, and its right-to-left flag goes to rightToLeft instead of
                // textOptionsRightToLeft.
                case "StiTextInCells":
                    {
                        properties["border"] = BorderToStr(((StiTextInCells)component).Border);
                        properties["brush"] = BrushToStr(((StiTextInCells)component).Brush);
                        properties["text"] = StiEncodingHelper.Encode(((StiTextInCells)component).Text.Value);
                        properties["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiTextInCells)component).TextFormat);
                        properties["textBrush"] = BrushToStr(((StiTextInCells)component).TextBrush);
                        properties["font"] = FontToStr(((StiTextInCells)component).Font);
                        properties["horAlignment"] = ((StiTextInCells)component).HorAlignment.ToString();
                        properties["wordWrap"] = ((StiTextInCells)component).WordWrap;
                        // The margins use the same left;right;top;bottom order and
                        // culture-dependent formatting as the text block.
                        properties["textMargins"] = string.Format("{0};{1};{2};{3}", ((StiTextInCells)component).Margins.Left, ((StiTextInCells)component).Margins.Right, ((StiTextInCells)component).Margins.Top, ((StiTextInCells)component).Margins.Bottom);
                        properties["onlyText"] = ((StiTextInCells)component).OnlyText;
                        // Cell width, height and both spacings are lengths, so each goes through
                        // DoubleToStr.
                        properties["cellWidth"] = DoubleToStr(((StiTextInCells)component).CellWidth);
                        properties["cellHeight"] = DoubleToStr(((StiTextInCells)component).CellHeight);
                        properties["horizontalSpacing"] = DoubleToStr(((StiTextInCells)component).HorSpacing);
                        properties["verticalSpacing"] = DoubleToStr(((StiTextInCells)component).VertSpacing);
                        properties["rightToLeft"] = ((StiTextInCells)component).RightToLeft;
                        properties["editableText"] = ((StiTextInCells)component).Editable;
                        properties["canBreak"] = ((StiTextInCells)component).CanBreak;
                        properties["growToHeight"] = ((StiTextInCells)component).GrowToHeight;
                        properties["printOn"] = ((StiTextInCells)component).PrintOn.ToString();
                        properties["printable"] = ((StiTextInCells)component).Printable;
                        properties["hideZeros"] = ((StiTextInCells)component).HideZeros;
                        // ContinuousText is a boolean that only this block writes.
                        properties["continuousText"] = ((StiTextInCells)component).ContinuousText;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["processAt"] = ((StiTextInCells)component).ProcessAt.ToString();
                        properties["textType"] = ((StiTextInCells)component).Type.ToString();
                        properties["enabled"] = ((StiTextInCells)component).Enabled;
                        properties["canGrow"] = ((StiTextInCells)component).CanGrow;
                        properties["canShrink"] = ((StiTextInCells)component).CanShrink;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiTextInCells)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Rich text has no brush, font or text key; its content comes from
                // GetRichTextProperty. The data column and URL fall back to an empty string when
                // null; the URL stores the encoded Value of DataUrl, while DataColumn is encoded
                // directly.
                case "StiRichText":
                    {
                        properties["border"] = BorderToStr(((StiRichText)component).Border);
                        properties["richText"] = GetRichTextProperty((StiRichText)component);
                        properties["richTextDataColumn"] = ((StiRichText)component).DataColumn != null ? StiEncodingHelper.Encode(((StiRichText)component).DataColumn) : string.Empty;
                        properties["richTextUrl"] = ((StiRichText)component).DataUrl != null ? StiEncodingHelper.Encode(((StiRichText)component).DataUrl.Value) : string.Empty;
                        properties["editableText"] = ((StiRichText)component).Editable;
                        // The margins are formatted as in the text block: left;right;top;bottom
                        // through string.Format with the current culture.
                        properties["textMargins"] = string.Format("{0};{1};{2};{3}", ((StiRichText)component).Margins.Left, ((StiRichText)component).Margins.Right, ((StiRichText)component).Margins.Top, ((StiRichText)component).Margins.Bottom);
                        properties["onlyText"] = ((StiRichText)component).OnlyText;
                        properties["wordWrap"] = ((StiRichText)component).WordWrap;
                        properties["canBreak"] = ((StiRichText)component).CanBreak;
                        properties["growToHeight"] = ((StiRichText)component).GrowToHeight;
                        properties["printOn"] = ((StiRichText)component).PrintOn.ToString();
                        properties["printable"] = ((StiRichText)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["processAt"] = ((StiRichText)component).ProcessAt.ToString();
                        properties["enabled"] = ((StiRichText)component).Enabled;
                        properties["canGrow"] = ((StiRichText)component).CanGrow;
                        properties["canShrink"] = ((StiRichText)component).CanShrink;
                        // As with plain text, Editable is written under both editableText and
                        // editable.
                        properties["editable"] = ((StiRichText)component).Editable;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiRichText)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Image blocks describe each possible image source under its own key: data column,
                // embedded image, URL, file and data expression. An absent source is an empty
                // string, so the client can tell which sources are set by testing each for
                // emptiness.
                case "StiImage":
                    {
                        properties["border"] = BorderToStr(((StiImage)component).Border);
                        properties["brush"] = BrushToStr(((StiImage)component).Brush);
                        properties["horAlignment"] = ((StiImage)component).HorAlignment.ToString();
                        properties["vertAlignment"] = ((StiImage)component).VertAlignment.ToString();
                        // Stretch and aspect ratio are stored as they are, the rotation is sent as
                        // an enum name, and the multiple factor is a number formatted by
                        // DoubleToStr.
                        properties["stretch"] = ((StiImage)component).Stretch;
                        properties["ratio"] = ((StiImage)component).AspectRatio;
                        properties["rotation"] = ((StiImage)component).ImageRotation.ToString();
                        properties["imageMultipleFactor"] = DoubleToStr(((StiImage)component).MultipleFactor);
                        properties["canBreak"] = ((StiImage)component).CanBreak;
                        properties["growToHeight"] = ((StiImage)component).GrowToHeight;
                        properties["printOn"] = ((StiImage)component).PrintOn.ToString();
                        properties["printable"] = ((StiImage)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["imageDataColumn"] = ((StiImage)component).DataColumn != null ? StiEncodingHelper.Encode(((StiImage)component).DataColumn) : string.Empty;
                        // The embedded image is sent only when ExistImage reports one; TakeImage's
                        // result is converted by ImageToBase64, otherwise the value is an empty
                        // string.
                        properties["imageSrc"] = ((StiImage)component).ExistImage() ? ImageToBase64(((StiImage)component).TakeImage()) : string.Empty;
                        // The URL and data entries encode the Value of their expression objects,
                        // while the data column and file name are encoded directly.
                        properties["imageUrl"] = ((StiImage)component).ImageURL != null ? StiEncodingHelper.Encode(((StiImage)component).ImageURL.Value) : string.Empty;
                        properties["imageFile"] = ((StiImage)component).File != null ? StiEncodingHelper.Encode(((StiImage)component).File) : string.Empty;
                        properties["imageData"] = ((StiImage)component).ImageData != null ? StiEncodingHelper.Encode(((StiImage)component).ImageData.Value) : string.Empty;
                        // GetImageContentForPaint gets the whole image component rather than one
                        // of the source keys above.
                        properties["imageContentForPaint"] = GetImageContentForPaint((StiImage)component);
                        properties["enabled"] = ((StiImage)component).Enabled;
                        properties["canGrow"] = ((StiImage)component).CanGrow;
                        properties["canShrink"] = ((StiImage)component).CanShrink;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiImage)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Barcode keys cover code, type, alignment, font, angle and colors. The code falls
                // back to an empty string when null, while the type is read from BarCodeType
                // without a test, so BarCodeType must be set.
                case "StiBarCode":
                    {
                        properties["border"] = BorderToStr(((StiBarCode)component).Border);
                        properties["code"] = ((StiBarCode)component).Code != null ? StiEncodingHelper.Encode(((StiBarCode)component).Code.Value) : string.Empty;
                        // codeType is the ServiceName of the BarCodeType object, not an enum
                        // value, so the client identifies barcode kinds by service name.
                        properties["codeType"] = ((StiBarCode)component).BarCodeType.ServiceName;
                        properties["horAlignment"] = ((StiBarCode)component).HorAlignment.ToString();
                        properties["vertAlignment"] = ((StiBarCode)component).VertAlignment.ToString();
                        properties["font"] = FontToStr(((StiBarCode)component).Font);
                        // The angle is cast to int before ToString, so it is sent as the numeric
                        // enum value, not a name.
                        properties["barCodeAngle"] = ((int)((StiBarCode)component).Angle).ToString();
                        properties["autoScale"] = ((StiBarCode)component).AutoScale;
                        properties["showLabelText"] = ((StiBarCode)component).ShowLabelText;
                        properties["showQuietZones"] = ((StiBarCode)component).ShowQuietZones;
                        // Fore and back colors go through GetStringFromColor, the same converter
                        // used for shape, check box and line colors.
                        properties["foreColor"] = GetStringFromColor(((StiBarCode)component).ForeColor);
                        properties["backColor"] = GetStringFromColor(((StiBarCode)component).BackColor);
                        properties["growToHeight"] = ((StiBarCode)component).GrowToHeight;
                        properties["printOn"] = ((StiBarCode)component).PrintOn.ToString();
                        properties["printable"] = ((StiBarCode)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiBarCode)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiBarCode)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // shapeType is the runtime class name of the ShapeType object, so shape kinds are
                // identified by their class. The line style is sent as its integer value under
                // shapeBorderStyle, and the border color through GetStringFromColor.
                case "StiShape":
                    {
                        properties["brush"] = BrushToStr(((StiShape)component).Brush);
                        properties["shapeType"] = ((StiShape)component).ShapeType.GetType().Name;
                        properties["shapeBorderStyle"] = ((int)((StiShape)component).Style).ToString();
                        // The line size is a number formatted by DoubleToStr; shapes carry no
                        // border key, only brush, style, size and border color.
                        properties["size"] = DoubleToStr(((StiShape)component).Size);
                        properties["shapeBorderColor"] = GetStringFromColor(((StiShape)component).BorderColor);
                        properties["growToHeight"] = ((StiShape)component).GrowToHeight;
                        properties["printOn"] = ((StiShape)component).PrintOn.ToString();
                        properties["printable"] = ((StiShape)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiShape)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiShape)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Panels repeat the page's column keys (columns, columnWidth, columnGaps,
                // rightToLeft) and the usual placement keys of positioned components.
                case "StiPanel":
                    {
                        properties["brush"] = BrushToStr(((StiPanel)component).Brush);
                        properties["border"] = BorderToStr(((StiPanel)component).Border);
                        properties["columns"] = ((StiPanel)component).Columns.ToString();
                        properties["columnWidth"] = DoubleToStr(((StiPanel)component).ColumnWidth);
                        properties["columnGaps"] = DoubleToStr(((StiPanel)component).ColumnGaps);
                        properties["rightToLeft"] = ((StiPanel)component).RightToLeft;
                        properties["growToHeight"] = ((StiPanel)component).GrowToHeight;
                        properties["printOn"] = ((StiPanel)component).PrintOn.ToString();
                        properties["printable"] = ((StiPanel)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiPanel)component).Enabled;
                        properties["canGrow"] = ((StiPanel)component).CanGrow;
                        properties["canShrink"] = ((StiPanel)component).CanShrink;
                        properties["canBreak"] = ((StiPanel)component).CanBreak;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiPanel)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // A clone reports its container by name, or "[Not Assigned]" when none is set.
                // Unlike most positioned components, this block writes no anchor key.
                case "StiClone":
                    {
                        properties["brush"] = BrushToStr(((StiClone)component).Brush);
                        properties["border"] = BorderToStr(((StiClone)component).Border);
                        properties["container"] = ((StiClone)component).Container != null ? ((StiClone)component).Container.Name : "[Not Assigned]";
                        properties["printOn"] = ((StiClone)component).PrintOn.ToString();
                        properties["printable"] = ((StiClone)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiClone)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiClone)component).DockStyle.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Check box keys cover the checked expression, both check styles, value pair, size
                // and contour color. Checked.Value is read without a null test, so the Checked
                // expression must be set.
                case "StiCheckBox":
                    {
                        properties["brush"] = BrushToStr(((StiCheckBox)component).Brush);
                        properties["border"] = BorderToStr(((StiCheckBox)component).Border);
                        properties["checked"] = StiEncodingHelper.Encode(((StiCheckBox)component).Checked.Value);
                        properties["checkStyleForTrue"] = ((StiCheckBox)component).CheckStyleForTrue.ToString();
                        properties["checkStyleForFalse"] = ((StiCheckBox)component).CheckStyleForFalse.ToString();
                        // The Values property is stored as it is, without the encoder used for the
                        // checked expression.
                        properties["checkValues"] = ((StiCheckBox)component).Values;
                        properties["editable"] = ((StiCheckBox)component).Editable;
                        properties["textBrush"] = BrushToStr(((StiCheckBox)component).TextBrush);
                        // The glyph size is a number formatted by DoubleToStr, and the contour
                        // color is converted by GetStringFromColor.
                        properties["size"] = DoubleToStr(((StiCheckBox)component).Size);
                        properties["contourColor"] = GetStringFromColor(((StiCheckBox)component).ContourColor);
                        properties["growToHeight"] = ((StiCheckBox)component).GrowToHeight;
                        properties["printOn"] = ((StiCheckBox)component).PrintOn.ToString();
                        properties["printable"] = ((StiCheckBox)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiCheckBox)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiCheckBox)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // A subreport reports its target page by name, or "[Not Assigned]" when none is
                // set; the URL is encoded or empty when null. Its parameters are built by
                // GetSubReportParametersProperty from the whole component.
                case "StiSubReport":
                    {
                        properties["brush"] = BrushToStr(((StiSubReport)component).Brush);
                        properties["border"] = BorderToStr(((StiSubReport)component).Border);
                        properties["subReportPage"] = ((StiSubReport)component).SubReportPage != null ? ((StiSubReport)component).SubReportPage.Name : "[Not Assigned]";
                        properties["subReportUrl"] = ((StiSubReport)component).SubReportUrl != null ? StiEncodingHelper.Encode(((StiSubReport)component).SubReportUrl) : string.Empty;
                        properties["printOn"] = ((StiSubReport)component).PrintOn.ToString();
                        properties["printable"] = ((StiSubReport)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiSubReport)component).Enabled;
                        properties["canGrow"] = ((StiSubReport)component).CanGrow;
                        properties["canShrink"] = ((StiSubReport)component).CanShrink;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiSubReport)component).DockStyle.ToString();
                        properties["subReportParameters"] = GetSubReportParametersProperty((StiSubReport)component);
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // The zip code block mirrors the barcode layout for code and fore color; the code
                // falls back to an empty string when null and Ratio is stored as it is.
                case "StiZipCode":
                    {
                        properties["brush"] = BrushToStr(((StiZipCode)component).Brush);
                        properties["border"] = BorderToStr(((StiZipCode)component).Border);
                        properties["code"] = ((StiZipCode)component).Code != null ? StiEncodingHelper.Encode(((StiZipCode)component).Code.Value) : string.Empty;
                        properties["size"] = DoubleToStr(((StiZipCode)component).Size);
                        properties["foreColor"] = GetStringFromColor(((StiZipCode)component).ForeColor);
                        properties["ratio"] = ((StiZipCode)component).Ratio;
                        properties["growToHeight"] = ((StiZipCode)component).GrowToHeight;
                        properties["printOn"] = ((StiZipCode)component).PrintOn.ToString();
                        properties["printable"] = ((StiZipCode)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiZipCode)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiZipCode)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Charts carry data-binding keys: sorting, filters, data source, relation, master
                // component, count and business object, each with "[Not Assigned]" when the
                // reference is null. Unlike the data band, no filterEngine key is written here.
                case "StiChart":
                    {
                        properties["brush"] = BrushToStr(((StiChart)component).Brush);
                        properties["border"] = BorderToStr(((StiChart)component).Border);
                        properties["growToHeight"] = ((StiChart)component).GrowToHeight;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["printOn"] = ((StiChart)component).PrintOn.ToString();
                        properties["printable"] = ((StiChart)component).Printable;
                        // Sorting is built by GetSortDataProperty from the component itself, the
                        // same helper the data band, table and cross-tab blocks call.
                        properties["sortData"] = GetSortDataProperty(component);
                        // Filters pass through three steps: GetFiltersObject builds an object from
                        // the filter collection, JSON.Encode serializes it, and
                        // StiEncodingHelper.Encode encodes the JSON text. The client must reverse
                        // them in the opposite order.
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiChart)component).Filters)));
                        properties["filterMode"] = ((StiChart)component).FilterMode.ToString();
                        properties["filterOn"] = ((StiChart)component).FilterOn;
                        properties["dataSource"] = ((StiChart)component).DataSource != null ? ((StiChart)component).DataSource.Name : "[Not Assigned]";
                        // The relation is identified by NameInSource rather than Name, while data
                        // source and master component use Name.
                        properties["dataRelation"] = ((StiChart)component).DataRelation != null ? ((StiChart)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["masterComponent"] = ((StiChart)component).MasterComponent != null ? ((StiChart)component).MasterComponent.Name : "[Not Assigned]";
                        properties["countData"] = ((StiChart)component).CountData.ToString();
                        // The business object is identified by GetFullName, not a plain name.
                        properties["businessObject"] = ((StiChart)component).BusinessObject != null ? ((StiChart)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        properties["enabled"] = ((StiChart)component).Enabled;
                        // The chart style value is produced by StiChartHelper.GetStyle; gauges and
                        // maps below use their own helpers for the same purpose.
                        properties["chartStyle"] = StiChartHelper.GetStyle((StiChart)component);
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiChart)component).DockStyle.ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Gauges write only common placement keys plus gaugeStyle from
                // StiGaugeHelper.GetStyle.
                case "StiGauge":
                    {
                        properties["brush"] = BrushToStr(((StiGauge)component).Brush);
                        properties["border"] = BorderToStr(((StiGauge)component).Border);
                        properties["growToHeight"] = ((StiGauge)component).GrowToHeight;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["printOn"] = ((StiGauge)component).PrintOn.ToString();
                        properties["printable"] = ((StiGauge)component).Printable;
                        properties["enabled"] = ((StiGauge)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiGauge)component).DockStyle.ToString();
                        properties["gaugeStyle"] = StiGaugeHelper.GetStyle((StiGauge)component);
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Maps follow the gauge layout, with mapStyle from StiMapHelper.GetStyle.
                case "StiMap":
                    {
                        properties["brush"] = BrushToStr(((StiMap)component).Brush);
                        properties["border"] = BorderToStr(((StiMap)component).Border);
                        properties["growToHeight"] = ((StiMap)component).GrowToHeight;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["printOn"] = ((StiMap)component).PrintOn.ToString();
                        properties["printable"] = ((StiMap)component).Printable;
                        properties["enabled"] = ((StiMap)component).Enabled;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["dockStyle"] = ((StiMap)component).DockStyle.ToString();
                        properties["mapStyle"] = StiMapHelper.GetStyle((StiMap)component);
                        properties["anchor"] = component.Anchor.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Table cell text repeats the StiText keys and adds cellType, cellDockStyle and
                // fixedWidth. It writes no shiftMode, dockStyle, anchor, minSize or maxSize keys.
                case "StiTableCell":
                    {
                        properties["cellType"] = ((StiTableCell)component).CellType.ToString();
                        properties["cellDockStyle"] = ((StiTableCell)component).CellDockStyle.ToString();
                        properties["fixedWidth"] = ((StiTableCell)component).FixedWidth;
                        properties["border"] = BorderToStr(((StiTableCell)component).Border);
                        properties["brush"] = BrushToStr(((StiTableCell)component).Brush);
                        // Text.Value is read without a null test, as in the text block.
                        properties["text"] = StiEncodingHelper.Encode(((StiTableCell)component).Text.Value);
                        properties["textBrush"] = BrushToStr(((StiTableCell)component).TextBrush);
                        properties["font"] = FontToStr(((StiTableCell)component).Font);
                        properties["wordWrap"] = ((StiTableCell)component).WordWrap;
                        properties["hideZeros"] = ((StiTableCell)component).HideZeros;
                        properties["maxNumberOfLines"] = ((StiTableCell)component).MaxNumberOfLines.ToString();
                        properties["onlyText"] = ((StiTableCell)component).OnlyText;
                        // Margins follow the left;right;top;bottom order with culture-dependent
                        // formatting.
                        properties["textMargins"] = string.Format("{0};{1};{2};{3}", ((StiTableCell)component).Margins.Left, ((StiTableCell)component).Margins.Right, ((StiTableCell)component).Margins.Top, ((StiTableCell)component).Margins.Bottom);
                        properties["allowHtmlTags"] = ((StiTableCell)component).AllowHtmlTags;
                        properties["editableText"] = ((StiTableCell)component).Editable;
                        properties["textAngle"] = DoubleToStr(((StiTableCell)component).Angle);
                        properties["horAlignment"] = ((StiTableCell)component).HorAlignment.ToString();
                        properties["vertAlignment"] = ((StiTableCell)component).VertAlignment.ToString();
                        properties["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiTableCell)component).TextFormat);
                        properties["canBreak"] = ((StiTableCell)component).CanBreak;
                        properties["growToHeight"] = ((StiTableCell)component).GrowToHeight;
                        properties["printOn"] = ((StiTableCell)component).PrintOn.ToString();
                        properties["printable"] = ((StiTableCell)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["trimming"] = ((StiTableCell)component).TextOptions.Trimming.ToString();
                        properties["textOptionsRightToLeft"] = ((StiTableCell)component).TextOptions.RightToLeft;
                        properties["processAt"] = ((StiTableCell)component).ProcessAt.ToString();
                        properties["processingDuplicates"] = ((StiTableCell)component).ProcessingDuplicates.ToString();
                        properties["shrinkFontToFit"] = ((StiTableCell)component).ShrinkFontToFit;
                        properties["shrinkFontToFitMinimumSize"] = ((StiTableCell)component).ShrinkFontToFitMinimumSize.ToString();
                        properties["textType"] = ((StiTableCell)component).Type.ToString();
                        properties["enabled"] = ((StiTableCell)component).Enabled;
                        properties["canGrow"] = ((StiTableCell)component).CanGrow;
                        properties["canShrink"] = ((StiTableCell)component).CanShrink;
                        properties["editable"] = ((StiTableCell)component).Editable;
                    }
                    break;
                // Image cell keys mirror the StiImage block and add the three cell keys; as with
                // other cells, no placement or size-limit keys are written.
                case "StiTableCellImage":
                    {
                        properties["cellType"] = ((StiTableCellImage)component).CellType.ToString();
                        properties["cellDockStyle"] = ((StiTableCellImage)component).CellDockStyle.ToString();
                        properties["fixedWidth"] = ((StiTableCellImage)component).FixedWidth;
                        properties["border"] = BorderToStr(((StiTableCellImage)component).Border);
                        properties["brush"] = BrushToStr(((StiTableCellImage)component).Brush);
                        properties["horAlignment"] = ((StiTableCellImage)component).HorAlignment.ToString();
                        properties["vertAlignment"] = ((StiTableCellImage)component).VertAlignment.ToString();
                        properties["stretch"] = ((StiTableCellImage)component).Stretch;
                        properties["ratio"] = ((StiTableCellImage)component).AspectRatio;
                        properties["rotation"] = ((StiTableCellImage)component).ImageRotation.ToString();
                        properties["imageMultipleFactor"] = DoubleToStr(((StiTableCellImage)component).MultipleFactor);
                        properties["canBreak"] = ((StiTableCellImage)component).CanBreak;
                        properties["growToHeight"] = ((StiTableCellImage)component).GrowToHeight;
                        properties["printOn"] = ((StiTableCellImage)component).PrintOn.ToString();
                        properties["printable"] = ((StiTableCellImage)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["imageDataColumn"] = ((StiTableCellImage)component).DataColumn != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).DataColumn) : string.Empty;
                        // The embedded image is sent only when ExistImage reports one, otherwise
                        // as an empty string.
                        properties["imageSrc"] = ((StiTableCellImage)component).ExistImage() ? ImageToBase64(((StiTableCellImage)component).TakeImage()) : string.Empty;
                        properties["imageUrl"] = ((StiTableCellImage)component).ImageURL != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).ImageURL.Value) : string.Empty;
                        properties["imageFile"] = ((StiTableCellImage)component).File != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).File) : string.Empty;
                        properties["imageData"] = ((StiTableCellImage)component).ImageData != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).ImageData.Value) : string.Empty;
                        // This call casts to StiImage, which holds only while StiTableCellImage
                        // derives from StiImage; otherwise the cast throws InvalidCastException.
                        properties["imageContentForPaint"] = GetImageContentForPaint((StiImage)component);
                        properties["enabled"] = ((StiTableCellImage)component).Enabled;
                        properties["canGrow"] = ((StiTableCellImage)component).CanGrow;
                        properties["canShrink"] = ((StiTableCellImage)component).CanShrink;
                    }
                    break;
                // Check box cells mirror the StiCheckBox keys and add the three cell keys.
                // Checked.Value is read without a null test.
                case "StiTableCellCheckBox":
                    {
                        properties["cellType"] = ((StiTableCellCheckBox)component).CellType.ToString();
                        properties["cellDockStyle"] = ((StiTableCellCheckBox)component).CellDockStyle.ToString();
                        properties["fixedWidth"] = ((StiTableCellCheckBox)component).FixedWidth;
                        properties["brush"] = BrushToStr(((StiTableCellCheckBox)component).Brush);
                        properties["border"] = BorderToStr(((StiTableCellCheckBox)component).Border);
                        properties["checked"] = StiEncodingHelper.Encode(((StiTableCellCheckBox)component).Checked.Value);
                        properties["checkStyleForTrue"] = ((StiTableCellCheckBox)component).CheckStyleForTrue.ToString();
                        properties["checkStyleForFalse"] = ((StiTableCellCheckBox)component).CheckStyleForFalse.ToString();
                        properties["checkValues"] = ((StiTableCellCheckBox)component).Values;
                        properties["editable"] = ((StiTableCellCheckBox)component).Editable;
                        properties["textBrush"] = BrushToStr(((StiTableCellCheckBox)component).TextBrush);
                        properties["size"] = DoubleToStr(((StiTableCellCheckBox)component).Size);
                        properties["contourColor"] = GetStringFromColor(((StiTableCellCheckBox)component).ContourColor);
                        properties["growToHeight"] = ((StiTableCellCheckBox)component).GrowToHeight;
                        properties["printOn"] = ((StiTableCellCheckBox)component).PrintOn.ToString();
                        properties["printable"] = ((StiTableCellCheckBox)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["enabled"] = ((StiTableCellCheckBox)component).Enabled;
                    }
                    break;
                // Rich text cells mirror the StiRichText keys and add the cell keys; their content
                // comes from GetRichTextProperty.
                case "StiTableCellRichText":
                    {
                        properties["cellType"] = ((StiTableCellRichText)component).CellType.ToString();
                        properties["cellDockStyle"] = ((StiTableCellRichText)component).CellDockStyle.ToString();
                        properties["fixedWidth"] = ((StiTableCellRichText)component).FixedWidth;
                        properties["border"] = BorderToStr(((StiTableCellRichText)component).Border);
                        properties["richText"] = GetRichTextProperty((StiTableCellRichText)component);
                        properties["richTextDataColumn"] = ((StiTableCellRichText)component).DataColumn != null ? StiEncodingHelper.Encode(((StiTableCellRichText)component).DataColumn) : string.Empty;
                        properties["richTextUrl"] = ((StiTableCellRichText)component).DataUrl != null ? StiEncodingHelper.Encode(((StiTableCellRichText)component).DataUrl.Value) : string.Empty;
                        properties["editableText"] = ((StiTableCellRichText)component).Editable;
                        // Margins follow the left;right;top;bottom order with culture-dependent
                        // formatting.
                        properties["textMargins"] = string.Format("{0};{1};{2};{3}", ((StiTableCellRichText)component).Margins.Left, ((StiTableCellRichText)component).Margins.Right, ((StiTableCellRichText)component).Margins.Top, ((StiTableCellRichText)component).Margins.Bottom);
                        properties["onlyText"] = ((StiTableCellRichText)component).OnlyText;
                        properties["wordWrap"] = ((StiTableCellRichText)component).WordWrap;
                        properties["canBreak"] = ((StiTableCellRichText)component).CanBreak;
                        properties["growToHeight"] = ((StiTableCellRichText)component).GrowToHeight;
                        properties["printOn"] = ((StiTableCellRichText)component).PrintOn.ToString();
                        properties["printable"] = ((StiTableCellRichText)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["processAt"] = ((StiTableCellRichText)component).ProcessAt.ToString();
                        properties["enabled"] = ((StiTableCellRichText)component).Enabled;
                        properties["canGrow"] = ((StiTableCellRichText)component).CanGrow;
                        properties["canShrink"] = ((StiTableCellRichText)component).CanShrink;
                        properties["editable"] = ((StiTableCellRichText)component).Editable;
                    }
                    break;
                // Line primitives send color, size and style (as its integer value) and mark
                // themselves with isPrimitiveComponent set to true. They carry no border, brush,
                // position or size keys; enabled, printOn and printable are read through the base
                // component.
                case "StiHorizontalLinePrimitive":
                    {
                        properties["color"] = GetStringFromColor(((StiHorizontalLinePrimitive)component).Color);
                        properties["size"] = DoubleToStr(((StiHorizontalLinePrimitive)component).Size);
                        properties["style"] = ((int)((StiHorizontalLinePrimitive)component).Style).ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["enabled"] = component.Enabled;
                        properties["printOn"] = component.PrintOn.ToString();
                        properties["printable"] = component.Printable;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["isPrimitiveComponent"] = true;
                    }
                    break;
                // The vertical line writes the same keys as the horizontal line.
                case "StiVerticalLinePrimitive":
                    {
                        properties["color"] = GetStringFromColor(((StiVerticalLinePrimitive)component).Color);
                        properties["size"] = DoubleToStr(((StiVerticalLinePrimitive)component).Size);
                        properties["style"] = ((int)((StiVerticalLinePrimitive)component).Style).ToString();
                        properties["anchor"] = component.Anchor.ToString();
                        properties["enabled"] = component.Enabled;
                        properties["printOn"] = component.PrintOn.ToString();
                        properties["printable"] = component.Printable;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["isPrimitiveComponent"] = true;
                    }
                    break;
                // The rectangle adds four booleans, one per side, under leftSide, rightSide,
                // topSide and bottomSide.
                case "StiRectanglePrimitive":
                    {
                        properties["color"] = GetStringFromColor(((StiRectanglePrimitive)component).Color);
                        properties["size"] = DoubleToStr(((StiRectanglePrimitive)component).Size);
                        properties["style"] = ((int)((StiRectanglePrimitive)component).Style).ToString();
                        properties["leftSide"] = ((StiRectanglePrimitive)component).LeftSide;
                        properties["rightSide"] = ((StiRectanglePrimitive)component).RightSide;
                        properties["topSide"] = ((StiRectanglePrimitive)component).TopSide;
                        properties["bottomSide"] = ((StiRectanglePrimitive)component).BottomSide;
                        properties["anchor"] = component.Anchor.ToString();
                        properties["enabled"] = component.Enabled;
                        properties["printOn"] = component.PrintOn.ToString();
                        properties["printable"] = component.Printable;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["isPrimitiveComponent"] = true;
                    }
                    break;
                // The rounded rectangle adds the corner value under round, formatted by
                // DoubleToStr, and reads its flags through the cast instead of the base component.
                case "StiRoundedRectanglePrimitive":
                    {
                        properties["color"] = GetStringFromColor(((StiRoundedRectanglePrimitive)component).Color);
                        properties["size"] = DoubleToStr(((StiRoundedRectanglePrimitive)component).Size);
                        properties["style"] = ((int)((StiRoundedRectanglePrimitive)component).Style).ToString();
                        properties["round"] = DoubleToStr(((StiRoundedRectanglePrimitive)component).Round);
                        properties["anchor"] = component.Anchor.ToString();
                        properties["enabled"] = ((StiRoundedRectanglePrimitive)component).Enabled;
                        properties["printOn"] = ((StiRoundedRectanglePrimitive)component).PrintOn.ToString();
                        properties["printable"] = ((StiRoundedRectanglePrimitive)component).Printable;
                        properties["shiftMode"] = component.ShiftMode.ToString();
                        properties["isPrimitiveComponent"] = true;
                    }
                    break;
                // Bands publish minHeight and maxHeight through DoubleToStr in place of minSize
                // and maxSize, and no clientLeft or clientTop keys.
                case "StiPageHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiPageHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiPageHeaderBand)component).Border);
                        properties["printOn"] = ((StiPageHeaderBand)component).PrintOn.ToString();
                        properties["resetPageNumber"] = ((StiPageHeaderBand)component).ResetPageNumber;
                        properties["enabled"] = ((StiPageHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiPageHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiPageHeaderBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiPageHeaderBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiPageHeaderBand)component).MaxHeight);
                    }
                    break;
                // The page footer band writes the same keys as the page header band.
                case "StiPageFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiPageFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiPageFooterBand)component).Border);
                        properties["printOn"] = ((StiPageFooterBand)component).PrintOn.ToString();
                        properties["resetPageNumber"] = ((StiPageFooterBand)component).ResetPageNumber;
                        properties["enabled"] = ((StiPageFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiPageFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiPageFooterBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiPageFooterBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiPageFooterBand)component).MaxHeight);
                    }
                    break;
                // The report title band has printIfEmpty instead of printOn, with the same growth
                // and height keys.
                case "StiReportTitleBand":
                    {
                        properties["brush"] = BrushToStr(((StiReportTitleBand)component).Brush);
                        properties["border"] = BorderToStr(((StiReportTitleBand)component).Border);
                        properties["printIfEmpty"] = ((StiReportTitleBand)component).PrintIfEmpty;
                        properties["resetPageNumber"] = ((StiReportTitleBand)component).ResetPageNumber;
                        properties["enabled"] = ((StiReportTitleBand)component).Enabled;
                        properties["canGrow"] = ((StiReportTitleBand)component).CanGrow;
                        properties["canShrink"] = ((StiReportTitleBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiReportTitleBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiReportTitleBand)component).MaxHeight);
                    }
                    break;
                // The group header adds grouping keys. The condition is encoded or empty when
                // null; both sort directions and the summary type are sent as integer values.
                // SummaryExpression is read without a null test, turned to text by ToString and
                // then encoded.
                case "StiGroupHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiGroupHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiGroupHeaderBand)component).Border);
                        properties["canBreak"] = ((StiGroupHeaderBand)component).CanBreak;
                        properties["printOn"] = ((StiGroupHeaderBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiGroupHeaderBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiGroupHeaderBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiGroupHeaderBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiGroupHeaderBand)component).NewColumnAfter;
                        // The break threshold is a number formatted by DoubleToStr.
                        properties["breakIfLessThan"] = DoubleToStr(((StiGroupHeaderBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiGroupHeaderBand)component).SkipFirst;
                        properties["condition"] = ((StiGroupHeaderBand)component).Condition != null ? StiEncodingHelper.Encode(((StiGroupHeaderBand)component).Condition.Value) : string.Empty;
                        properties["sortDirection"] = ((int)((StiGroupHeaderBand)component).SortDirection).ToString();
                        properties["summarySortDirection"] = ((int)((StiGroupHeaderBand)component).SummarySortDirection).ToString();
                        properties["summaryExpression"] = StiEncodingHelper.Encode(((StiGroupHeaderBand)component).SummaryExpression.ToString());
                        properties["summaryType"] = ((int)((StiGroupHeaderBand)component).SummaryType).ToString();
                        properties["printOnAllPages"] = ((StiGroupHeaderBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiGroupHeaderBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiGroupHeaderBand)component).PrintAtBottom;
                        properties["keepGroupTogether"] = ((StiGroupHeaderBand)component).KeepGroupTogether;
                        properties["keepGroupHeaderTogether"] = ((StiGroupHeaderBand)component).KeepGroupHeaderTogether;
                        properties["enabled"] = ((StiGroupHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiGroupHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiGroupHeaderBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiGroupHeaderBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiGroupHeaderBand)component).MaxHeight);
                    }
                    break;
                // The group footer shares the header's page, column and break keys but writes no
                // grouping or sorting keys.
                case "StiGroupFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiGroupFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiGroupFooterBand)component).Border);
                        properties["canBreak"] = ((StiGroupFooterBand)component).CanBreak;
                        properties["printOn"] = ((StiGroupFooterBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiGroupFooterBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiGroupFooterBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiGroupFooterBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiGroupFooterBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiGroupFooterBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiGroupFooterBand)component).SkipFirst;
                        properties["resetPageNumber"] = ((StiGroupFooterBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiGroupFooterBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiGroupFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiGroupFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiGroupFooterBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiGroupFooterBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiGroupFooterBand)component).MaxHeight);
                    }
                    break;
                // Header, footer and column header/footer bands share one key set, including
                // printIfEmpty and printOnAllPages.
                case "StiHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiHeaderBand)component).Border);
                        properties["canBreak"] = ((StiHeaderBand)component).CanBreak;
                        properties["printOn"] = ((StiHeaderBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiHeaderBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiHeaderBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiHeaderBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiHeaderBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiHeaderBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiHeaderBand)component).SkipFirst;
                        properties["printIfEmpty"] = ((StiHeaderBand)component).PrintIfEmpty;
                        properties["printOnAllPages"] = ((StiHeaderBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiHeaderBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiHeaderBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiHeaderBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiHeaderBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiHeaderBand)component).MaxHeight);
                    }
                    break;
                // The footer band writes the same keys as the header band.
                case "StiFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiFooterBand)component).Border);
                        properties["canBreak"] = ((StiFooterBand)component).CanBreak;
                        properties["printOn"] = ((StiFooterBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiFooterBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiFooterBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiFooterBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiFooterBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiFooterBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiFooterBand)component).SkipFirst;
                        properties["printIfEmpty"] = ((StiFooterBand)component).PrintIfEmpty;
                        properties["printOnAllPages"] = ((StiFooterBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiFooterBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiFooterBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiFooterBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiFooterBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiFooterBand)component).MaxHeight);
                    }
                    break;
                // The column header band writes the same keys as the header band.
                case "StiColumnHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiColumnHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiColumnHeaderBand)component).Border);
                        properties["canBreak"] = ((StiColumnHeaderBand)component).CanBreak;
                        properties["printOn"] = ((StiColumnHeaderBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiColumnHeaderBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiColumnHeaderBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiColumnHeaderBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiColumnHeaderBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiColumnHeaderBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiColumnHeaderBand)component).SkipFirst;
                        properties["printIfEmpty"] = ((StiColumnHeaderBand)component).PrintIfEmpty;
                        properties["printOnAllPages"] = ((StiColumnHeaderBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiColumnHeaderBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiColumnHeaderBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiColumnHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiColumnHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiColumnHeaderBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiColumnHeaderBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiColumnHeaderBand)component).MaxHeight);
                    }
                    break;
                // The column footer band writes the same keys as the column header band.
                case "StiColumnFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiColumnFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiColumnFooterBand)component).Border);
                        properties["canBreak"] = ((StiColumnFooterBand)component).CanBreak;
                        properties["printOn"] = ((StiColumnFooterBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiColumnFooterBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiColumnFooterBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiColumnFooterBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiColumnFooterBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiColumnFooterBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiColumnFooterBand)component).SkipFirst;
                        properties["printIfEmpty"] = ((StiColumnFooterBand)component).PrintIfEmpty;
                        properties["printOnAllPages"] = ((StiColumnFooterBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiColumnFooterBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiColumnFooterBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiColumnFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiColumnFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiColumnFooterBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiColumnFooterBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiColumnFooterBand)component).MaxHeight);
                    }
                    break;
                // The data band adds multi-column keys, the full data-binding set including
                // filterEngine, and odd/even row styles that fall back to "[None]".
                case "StiDataBand":
                    {
                        properties["brush"] = BrushToStr(((StiDataBand)component).Brush);
                        properties["border"] = BorderToStr(((StiDataBand)component).Border);
                        properties["canBreak"] = ((StiDataBand)component).CanBreak;
                        properties["printOn"] = ((StiDataBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiDataBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiDataBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiDataBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiDataBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiDataBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiDataBand)component).SkipFirst;
                        properties["columns"] = ((StiDataBand)component).Columns.ToString();
                        properties["columnWidth"] = DoubleToStr(((StiDataBand)component).ColumnWidth);
                        properties["columnGaps"] = DoubleToStr(((StiDataBand)component).ColumnGaps);
                        properties["rightToLeft"] = ((StiDataBand)component).RightToLeft;
                        // Column direction is sent as an enum name and the minimum row count as
                        // ToString text.
                        properties["columnDirection"] = ((StiDataBand)component).ColumnDirection.ToString();
                        properties["minRowsInColumn"] = ((StiDataBand)component).MinRowsInColumn.ToString();
                        properties["sortData"] = GetSortDataProperty(component);
                        // Filters are built, serialized with JSON.Encode and then encoded, as in
                        // the chart block.
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        properties["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        properties["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        properties["filterOn"] = ((StiDataBand)component).FilterOn;
                        // Missing data source, relation, master and business object become "[Not
                        // Assigned]".
                        properties["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        properties["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        properties["countData"] = ((StiDataBand)component).CountData.ToString();
                        properties["oddStyle"] = string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? "[None]" : ((StiDataBand)component).OddStyle;
                        properties["evenStyle"] = string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? "[None]" : ((StiDataBand)component).EvenStyle;
                        properties["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        properties["calcInvisible"] = ((StiDataBand)component).CalcInvisible;
                        properties["printOnAllPages"] = ((StiDataBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiDataBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiDataBand)component).PrintAtBottom;
                        properties["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        properties["keepGroupTogether"] = ((StiDataBand)component).KeepGroupTogether;
                        properties["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        properties["enabled"] = ((StiDataBand)component).Enabled;
                        properties["canGrow"] = ((StiDataBand)component).CanGrow;
                        properties["canShrink"] = ((StiDataBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiDataBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiDataBand)component).MaxHeight);
                    }
                    break;
                // The table writes band keys through its own cast, then reads the data-binding and
                // data-band keys through a cast to StiDataBand, then adds table-only keys. It
                // writes no minHeight or maxHeight keys.
                case "StiTable":
                    {
                        properties["brush"] = BrushToStr(((StiTable)component).Brush);
                        properties["border"] = BorderToStr(((StiTable)component).Border);
                        properties["canBreak"] = ((StiTable)component).CanBreak;
                        properties["printOn"] = ((StiTable)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiTable)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiTable)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiTable)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiTable)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiTable)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiTable)component).SkipFirst;
                        properties["sortData"] = GetSortDataProperty(component);
                        // This and the following reads cast to StiDataBand, which holds only while
                        // StiTable derives from StiDataBand; otherwise InvalidCastException is
                        // thrown.
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        properties["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        properties["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        properties["filterOn"] = ((StiDataBand)component).FilterOn;
                        properties["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        properties["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        properties["countData"] = ((StiDataBand)component).CountData.ToString();
                        properties["oddStyle"] = string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? "[None]" : ((StiDataBand)component).OddStyle;
                        properties["evenStyle"] = string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? "[None]" : ((StiDataBand)component).EvenStyle;
                        properties["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        properties["calcInvisible"] = ((StiDataBand)component).CalcInvisible;
                        properties["printOnAllPages"] = ((StiDataBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiDataBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiDataBand)component).PrintAtBottom;
                        properties["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        properties["keepGroupTogether"] = ((StiDataBand)component).KeepGroupTogether;
                        properties["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        properties["enabled"] = ((StiDataBand)component).Enabled;
                        properties["canGrow"] = ((StiDataBand)component).CanGrow;
                        properties["canShrink"] = ((StiDataBand)component).CanShrink;
                        // tableAutoWidth is the ToString text of AutoWidth, a different key from
                        // the boolean autoWidth of text components.
                        properties["tableAutoWidth"] = ((StiTable)component).AutoWidth.ToString();
                        properties["autoWidthType"] = ((StiTable)component).AutoWidthType.ToString();
                        // Column, row, header-row and footer-row counts are sent as ToString text.
                        properties["columnCount"] = ((StiTable)component).ColumnCount.ToString();
                        properties["rowCount"] = ((StiTable)component).RowCount.ToString();
                        properties["headerRowsCount"] = ((StiTable)component).HeaderRowsCount.ToString();
                        properties["footerRowsCount"] = ((StiTable)component).FooterRowsCount.ToString();
                        properties["tableRightToLeft"] = ((StiTable)component).RightToLeft;
                        properties["dockableTable"] = ((StiTable)component).DockableTable;
                        // Header flags come from the table itself, with headerPrintOn as an enum
                        // name.
                        properties["headerPrintOn"] = ((StiTable)component).HeaderPrintOn.ToString();
                        properties["headerCanGrow"] = ((StiTable)component).HeaderCanGrow;
                        properties["headerCanShrink"] = ((StiTable)component).HeaderCanShrink;
                        properties["headerCanBreak"] = ((StiTable)component).HeaderCanBreak;
                        properties["headerPrintAtBottom"] = ((StiTable)component).HeaderPrintAtBottom;
                        properties["headerPrintIfEmpty"] = ((StiTable)component).HeaderPrintIfEmpty;
                        properties["headerPrintOnAllPages"] = ((StiTable)component).HeaderPrintOnAllPages;
                        properties["headerPrintOnEvenOddPages"] = ((StiTable)component).HeaderPrintOnEvenOddPages;
                        // Footer flags mirror the header flags with the footer prefix.
                        properties["footerPrintOn"] = ((StiTable)component).FooterPrintOn.ToString();
                        properties["footerCanGrow"] = ((StiTable)component).FooterCanGrow;
                        properties["footerCanShrink"] = ((StiTable)component).FooterCanShrink;
                        properties["footerCanBreak"] = ((StiTable)component).FooterCanBreak;
                        properties["footerPrintAtBottom"] = ((StiTable)component).FooterPrintAtBottom;
                        properties["footerPrintIfEmpty"] = ((StiTable)component).FooterPrintIfEmpty;
                        properties["footerPrintOnAllPages"] = ((StiTable)component).FooterPrintOnAllPages;
                        properties["footerPrintOnEvenOddPages"] = ((StiTable)component).FooterPrintOnEvenOddPages;
                        // The style id is the ToString text of TableStyleFX.StyleId, or "[None]"
                        // when no style object is set.
                        properties["styleId"] = ((StiTable)component).TableStyleFX != null ? ((StiTable)component).TableStyleFX.StyleId.ToString() : "[None]";
                    }
                    break;
                // The hierarchical band repeats the data band keys, reading the shared members
                // through a StiDataBand cast, and adds hierarchy keys.
                case "StiHierarchicalBand":
                    {
                        properties["brush"] = BrushToStr(((StiHierarchicalBand)component).Brush);
                        properties["border"] = BorderToStr(((StiHierarchicalBand)component).Border);
                        properties["canBreak"] = ((StiHierarchicalBand)component).CanBreak;
                        properties["printOn"] = ((StiHierarchicalBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiHierarchicalBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiHierarchicalBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiHierarchicalBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiHierarchicalBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiHierarchicalBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiHierarchicalBand)component).SkipFirst;
                        properties["columns"] = ((StiHierarchicalBand)component).Columns.ToString();
                        properties["columnWidth"] = DoubleToStr(((StiHierarchicalBand)component).ColumnWidth);
                        properties["columnGaps"] = DoubleToStr(((StiHierarchicalBand)component).ColumnGaps);
                        properties["rightToLeft"] = ((StiHierarchicalBand)component).RightToLeft;
                        properties["columnDirection"] = ((StiHierarchicalBand)component).ColumnDirection.ToString();
                        properties["minRowsInColumn"] = ((StiHierarchicalBand)component).MinRowsInColumn.ToString();
                        properties["sortData"] = GetSortDataProperty(component);
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        properties["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        properties["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        properties["filterOn"] = ((StiDataBand)component).FilterOn;
                        properties["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        properties["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        properties["countData"] = ((StiDataBand)component).CountData.ToString();
                        // The key columns are stored as they are, while parentValue, headers and
                        // footers are encoded. Indent is formatted by DoubleToStr.
                        properties["keyDataColumn"] = ((StiHierarchicalBand)component).KeyDataColumn;
                        properties["masterKeyDataColumn"] = ((StiHierarchicalBand)component).MasterKeyDataColumn;
                        properties["parentValue"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).ParentValue);
                        properties["indent"] = DoubleToStr(((StiHierarchicalBand)component).Indent);
                        properties["headers"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).Headers);
                        properties["footers"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).Footers);
                        properties["oddStyle"] = string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? "[None]" : ((StiDataBand)component).OddStyle;
                        properties["evenStyle"] = string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? "[None]" : ((StiDataBand)component).EvenStyle;
                        properties["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        properties["calcInvisible"] = ((StiDataBand)component).CalcInvisible;
                        properties["printOnAllPages"] = ((StiDataBand)component).PrintOnAllPages;
                        properties["resetPageNumber"] = ((StiDataBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiDataBand)component).PrintAtBottom;
                        properties["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        properties["keepGroupTogether"] = ((StiDataBand)component).KeepGroupTogether;
                        properties["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        properties["enabled"] = ((StiDataBand)component).Enabled;
                        properties["canGrow"] = ((StiDataBand)component).CanGrow;
                        properties["canShrink"] = ((StiDataBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiDataBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiDataBand)component).MaxHeight);
                    }
                    break;
                // The child band writes page, column and break keys like a group footer.
                case "StiChildBand":
                    {
                        properties["brush"] = BrushToStr(((StiChildBand)component).Brush);
                        properties["border"] = BorderToStr(((StiChildBand)component).Border);
                        properties["canBreak"] = ((StiChildBand)component).CanBreak;
                        properties["printOn"] = ((StiChildBand)component).PrintOn.ToString();
                        properties["newPageBefore"] = ((StiChildBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiChildBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiChildBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiChildBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiChildBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiChildBand)component).SkipFirst;
                        properties["resetPageNumber"] = ((StiChildBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiChildBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiChildBand)component).Enabled;
                        properties["canGrow"] = ((StiChildBand)component).CanGrow;
                        properties["canShrink"] = ((StiChildBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiChildBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiChildBand)component).MaxHeight);
                    }
                    break;
                // The empty band adds odd/even styles, with "[None]" when unset.
                case "StiEmptyBand":
                    {
                        properties["brush"] = BrushToStr(((StiEmptyBand)component).Brush);
                        properties["border"] = BorderToStr(((StiEmptyBand)component).Border);
                        properties["printOn"] = ((StiEmptyBand)component).PrintOn.ToString();
                        properties["oddStyle"] = string.IsNullOrEmpty(((StiEmptyBand)component).OddStyle) ? "[None]" : ((StiEmptyBand)component).OddStyle;
                        properties["evenStyle"] = string.IsNullOrEmpty(((StiEmptyBand)component).EvenStyle) ? "[None]" : ((StiEmptyBand)component).EvenStyle;
                        properties["resetPageNumber"] = ((StiEmptyBand)component).ResetPageNumber;
                        properties["enabled"] = ((StiEmptyBand)component).Enabled;
                        properties["canGrow"] = ((StiEmptyBand)component).CanGrow;
                        properties["canShrink"] = ((StiEmptyBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiEmptyBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiEmptyBand)component).MaxHeight);
                    }
                    break;
                // The summary band writes GrowToHeight under the key gGrowToHeight, not
                // growToHeight; the client must read that exact name.
                case "StiReportSummaryBand":
                    {
                        properties["brush"] = BrushToStr(((StiReportSummaryBand)component).Brush);
                        properties["border"] = BorderToStr(((StiReportSummaryBand)component).Border);
                        properties["canBreak"] = ((StiReportSummaryBand)component).CanBreak;
                        properties["gGrowToHeight"] = ((StiReportSummaryBand)component).GrowToHeight;
                        properties["newPageBefore"] = ((StiReportSummaryBand)component).NewPageBefore;
                        properties["newPageAfter"] = ((StiReportSummaryBand)component).NewPageAfter;
                        properties["newColumnBefore"] = ((StiReportSummaryBand)component).NewColumnBefore;
                        properties["newColumnAfter"] = ((StiReportSummaryBand)component).NewColumnAfter;
                        properties["breakIfLessThan"] = DoubleToStr(((StiReportSummaryBand)component).BreakIfLessThan);
                        properties["skipFirst"] = ((StiReportSummaryBand)component).SkipFirst;
                        properties["printIfEmpty"] = ((StiReportSummaryBand)component).PrintIfEmpty;
                        properties["resetPageNumber"] = ((StiReportSummaryBand)component).ResetPageNumber;
                        properties["printAtBottom"] = ((StiReportSummaryBand)component).PrintAtBottom;
                        properties["enabled"] = ((StiReportSummaryBand)component).Enabled;
                        properties["canGrow"] = ((StiReportSummaryBand)component).CanGrow;
                        properties["canShrink"] = ((StiReportSummaryBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiReportSummaryBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiReportSummaryBand)component).MaxHeight);
                    }
                    break;
                // The overlay band adds vertAlignment as an enum name.
                case "StiOverlayBand":
                    {
                        properties["brush"] = BrushToStr(((StiOverlayBand)component).Brush);
                        properties["border"] = BorderToStr(((StiOverlayBand)component).Border);
                        properties["printOn"] = ((StiOverlayBand)component).PrintOn.ToString();
                        properties["resetPageNumber"] = ((StiOverlayBand)component).ResetPageNumber;
                        properties["enabled"] = ((StiOverlayBand)component).Enabled;
                        properties["canGrow"] = ((StiOverlayBand)component).CanGrow;
                        properties["canShrink"] = ((StiOverlayBand)component).CanShrink;
                        properties["minHeight"] = DoubleToStr(((StiOverlayBand)component).MinHeight);
                        properties["maxHeight"] = DoubleToStr(((StiOverlayBand)component).MaxHeight);
                        properties["vertAlignment"] = ((StiOverlayBand)component).VertAlignment.ToString();
                    }
                    break;
                // The cross-tab writes data-binding keys without master or business object, plus
                // cross-tab keys. EmptyValue is encoded, the wrap gap formatted by DoubleToStr.
                case "StiCrossTab":
                    {
                        properties["brush"] = BrushToStr(((StiCrossTab)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossTab)component).Border);
                        properties["growToHeight"] = ((StiCrossTab)component).GrowToHeight;
                        properties["printOn"] = ((StiCrossTab)component).PrintOn.ToString();
                        properties["printable"] = ((StiCrossTab)component).Printable;
                        properties["clientLeft"] = DoubleToStr(component.Left);
                        properties["clientTop"] = DoubleToStr(component.Top);
                        properties["sortData"] = GetSortDataProperty(component);
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiCrossTab)component).Filters)));
                        properties["filterMode"] = ((StiCrossTab)component).FilterMode.ToString();
                        properties["filterOn"] = ((StiCrossTab)component).FilterOn;
                        properties["filterEngine"] = ((StiCrossTab)component).FilterEngine.ToString();
                        properties["dataSource"] = ((StiCrossTab)component).DataSource != null ? ((StiCrossTab)component).DataSource.Name : "[Not Assigned]";
                        properties["dataRelation"] = ((StiCrossTab)component).DataRelation != null ? ((StiCrossTab)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["crossTabEmptyValue"] = StiEncodingHelper.Encode(((StiCrossTab)component).EmptyValue);
                        properties["crossTabHorAlign"] = ((StiCrossTab)component).HorAlignment.ToString();
                        properties["printIfEmpty"] = ((StiCrossTab)component).PrintIfEmpty;
                        properties["rightToLeft"] = ((StiCrossTab)component).RightToLeft;
                        properties["crossTabWrap"] = ((StiCrossTab)component).Wrap;
                        properties["crossTabWrapGap"] = DoubleToStr(((StiCrossTab)component).WrapGap);
                        properties["enabled"] = ((StiCrossTab)component).Enabled;
                        properties["canGrow"] = ((StiCrossTab)component).CanGrow;
                        properties["canShrink"] = ((StiCrossTab)component).CanShrink;
                        // The field list is built by GetCrossTabFieldsProperties from the
                        // component cast with as.
                        properties["crossTabFields"] = GetCrossTabFieldsProperties(component as StiCrossTab);
                        properties["dockStyle"] = ((StiCrossTab)component).DockStyle.ToString();
                        properties["summaryDirection"] = ((StiCrossTab)component).SummaryDirection.ToString();
                        properties["minSize"] = DoubleToStr(component.MinSize.Width) + ";" + DoubleToStr(component.MinSize.Height);
                        properties["maxSize"] = DoubleToStr(component.MaxSize.Width) + ";" + DoubleToStr(component.MaxSize.Height);
                    }
                    break;
                // Cross bands report minWidth and maxWidth in place of the minHeight and maxHeight
                // of ordinary bands. This header band adds the same grouping keys as the group
                // header band.
                case "StiCrossGroupHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiCrossGroupHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossGroupHeaderBand)component).Border);
                        properties["printOn"] = ((StiCrossGroupHeaderBand)component).PrintOn.ToString();

                        properties["condition"] = ((StiCrossGroupHeaderBand)component).Condition != null ? StiEncodingHelper.Encode(((StiCrossGroupHeaderBand)component).Condition.Value) : string.Empty;
                        properties["sortDirection"] = ((int)((StiCrossGroupHeaderBand)component).SortDirection).ToString();
                        properties["summarySortDirection"] = ((int)((StiCrossGroupHeaderBand)component).SummarySortDirection).ToString();
                        properties["summaryExpression"] = StiEncodingHelper.Encode(((StiCrossGroupHeaderBand)component).SummaryExpression.ToString());
                        properties["summaryType"] = ((int)((StiCrossGroupHeaderBand)component).SummaryType).ToString();
                        properties["keepGroupTogether"] = ((StiCrossGroupHeaderBand)component).KeepGroupTogether;
                        properties["keepGroupHeaderTogether"] = ((StiCrossGroupHeaderBand)component).KeepGroupHeaderTogether;
                        properties["enabled"] = ((StiCrossGroupHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiCrossGroupHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiCrossGroupHeaderBand)component).CanShrink;
                        properties["canBreak"] = ((StiCrossGroupHeaderBand)component).CanBreak;
                        properties["minWidth"] = DoubleToStr(((StiCrossGroupHeaderBand)component).MinWidth);
                        properties["maxWidth"] = DoubleToStr(((StiCrossGroupHeaderBand)component).MaxWidth);
                    }
                    break;
                // The cross group footer adds keepGroupFooterTogether.
                case "StiCrossGroupFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiCrossGroupFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossGroupFooterBand)component).Border);
                        properties["printOn"] = ((StiCrossGroupFooterBand)component).PrintOn.ToString();
                        properties["enabled"] = ((StiCrossGroupFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiCrossGroupFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiCrossGroupFooterBand)component).CanShrink;
                        properties["canBreak"] = ((StiCrossGroupFooterBand)component).CanBreak;
                        properties["keepGroupFooterTogether"] = ((StiCrossGroupFooterBand)component).KeepGroupFooterTogether;
                        properties["minWidth"] = DoubleToStr(((StiCrossGroupFooterBand)component).MinWidth);
                        properties["maxWidth"] = DoubleToStr(((StiCrossGroupFooterBand)component).MaxWidth);
                    }
                    break;
                // The cross header band adds keepHeaderTogether.
                case "StiCrossHeaderBand":
                    {
                        properties["brush"] = BrushToStr(((StiCrossHeaderBand)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossHeaderBand)component).Border);
                        properties["enabled"] = ((StiCrossHeaderBand)component).Enabled;
                        properties["canGrow"] = ((StiCrossHeaderBand)component).CanGrow;
                        properties["canShrink"] = ((StiCrossHeaderBand)component).CanShrink;
                        properties["canBreak"] = ((StiCrossHeaderBand)component).CanBreak;
                        properties["keepHeaderTogether"] = ((StiCrossHeaderBand)component).KeepHeaderTogether;
                        properties["minWidth"] = DoubleToStr(((StiCrossHeaderBand)component).MinWidth);
                        properties["maxWidth"] = DoubleToStr(((StiCrossHeaderBand)component).MaxWidth);
                    }
                    break;
                // The cross footer band adds keepFooterTogether.
                case "StiCrossFooterBand":
                    {
                        properties["brush"] = BrushToStr(((StiCrossFooterBand)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossFooterBand)component).Border);
                        properties["enabled"] = ((StiCrossFooterBand)component).Enabled;
                        properties["canGrow"] = ((StiCrossFooterBand)component).CanGrow;
                        properties["canShrink"] = ((StiCrossFooterBand)component).CanShrink;
                        properties["canBreak"] = ((StiCrossFooterBand)component).CanBreak;
                        properties["keepFooterTogether"] = ((StiCrossFooterBand)component).KeepFooterTogether;
                        properties["minWidth"] = DoubleToStr(((StiCrossFooterBand)component).MinWidth);
                        properties["maxWidth"] = DoubleToStr(((StiCrossFooterBand)component).MaxWidth);
                    }
                    break;
                // The cross data band reads its data members through a StiDataBand cast and its
                // widths through StiCrossDataBand.
                case "StiCrossDataBand":
                    {
                        properties["brush"] = BrushToStr(((StiCrossDataBand)component).Brush);
                        properties["border"] = BorderToStr(((StiCrossDataBand)component).Border);
                        properties["sortData"] = GetSortDataProperty(component);
                        properties["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        properties["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        properties["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        properties["filterOn"] = ((StiDataBand)component).FilterOn;
                        properties["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        properties["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        properties["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        properties["countData"] = ((StiDataBand)component).CountData.ToString();
                        properties["oddStyle"] = string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? "[None]" : ((StiDataBand)component).OddStyle;
                        properties["evenStyle"] = string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? "[None]" : ((StiDataBand)component).EvenStyle;
                        properties["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        properties["calcInvisible"] = ((StiDataBand)component).CalcInvisible;
                        properties["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        properties["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        properties["enabled"] = ((StiDataBand)component).Enabled;
                        properties["canGrow"] = ((StiDataBand)component).CanGrow;
                        properties["canShrink"] = ((StiDataBand)component).CanShrink;
                        properties["canBreak"] = ((StiDataBand)component).CanBreak;
                        properties["minWidth"] = DoubleToStr(((StiCrossDataBand)component).MinWidth);
                        properties["maxWidth"] = DoubleToStr(((StiCrossDataBand)component).MaxWidth);
                    }
                    break;
            }

            // A type that no case matches returns only the common entries written before the
            // switch.
            return properties;
        }
    }
}
