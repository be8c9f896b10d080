/*
 * Builds a flat key-to-value snapshot of one report component's editable properties so that a
 * mobile web designer can show and edit them. GetAllProperties first writes entries shared by most
 * components, then switches on the component's runtime type name and writes the entries for that
 * kind. Colors, fonts, borders and numbers are turned into strings by helpers such as BrushToStr,
 * FontToStr and DoubleToStr. Text and expressions go through StiEncodingHelper.Encode, and images
 * are sent inline as PNG data URIs. The table is read-only with respect to the component: nothing
 * is assigned back.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Web;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;

using sx = Stimulsoft.Base.Context;
using sc = Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {
        #region Public Static Methods
        /// <summary>
        /// Returns a new Hashtable whose keys are the camel-case property names the client reads
        /// and whose values are strings, booleans or whatever the called helpers return. The common
        /// entries go in first. Each switch case then adds or overwrites keys for one component
        /// type. The component must not be null, because its Report, Alias, ComponentStyle and
        /// Interaction are read before any check. Each call builds a fresh table, so callers may
        /// change the result without touching the component.
        /// </summary>
        public static Hashtable GetAllProperties(StiComponent component)
        {
            // Hashtable keeps only the last value written for a key, so a later assignment in a
            // switch case replaces an earlier common entry with the same name.
            Hashtable table = new Hashtable();
            var report = component.Report;

            // The alias is encoded in the same way as every other free-text value in the table.
            // The client must decode it before showing it.
            table["aliasName"] = StiEncodingHelper.Encode(component.Alias);
            // An empty or null style name is sent as the literal "[None]", so the client never
            // receives an empty value for this key. For example, "" becomes "[None]" and "Style1"
            // stays "Style1".
            table["componentStyle"] = !string.IsNullOrEmpty(component.ComponentStyle) ? component.ComponentStyle : "[None]";
            // The interaction settings are flattened by GetInteractionProperty. The table only
            // holds whatever that helper returns.
            table["interaction"] = GetInteractionProperty(component.Interaction);

            // Pages get no restrictions, locked or linked entries. A client that reads these keys
            // for a page finds them missing rather than false.
            if (!(component is StiPage))
            {
                // Restrictions are sent as the enum's ToString text, not as a number, so combined
                // values arrive as the enum's own text form.
                table["restrictions"] = component.Restrictions.ToString();
                table["locked"] = component.Locked;
                table["linked"] = component.Linked;
            }

            // Only bands get a headerSize entry, computed by GetComponentHeaderSize. Other
            // components have no such key.
            if ((component != null) && (component is StiBand))
            {
                table["headerSize"] = GetComponentHeaderSize(component);
            }

            // Dispatch uses the exact runtime type name without the namespace, not an "is" test. A
            // subclass with a different class name matches no case and gets only the common
            // entries above, and a type from another namespace with the same simple name would
            // match. There is no default branch.
            switch (component.GetType().Name)
            {
                #region StiPage
                // Page case. Every cast in it is to StiPage. It writes no clientLeft, clientTop,
                // shiftMode or dockStyle entries, because a page is not placed inside a container.
                case "StiPage":
                    {
                        table["border"] = BorderToStr(((StiPage)component).Border);
                        table["brush"] = BrushToStr(((StiPage)component).Brush);
                        table["orientation"] = ((StiPage)component).Orientation.ToString();

                        // Page sizes go through DoubleToStr, like the other numeric sizes, so all
                        // lengths reach the client in one string format.
                        table["unitWidth"] = DoubleToStr(((StiPage)component).PageWidth);
                        table["unitHeight"] = DoubleToStr(((StiPage)component).PageHeight);

                        // Margins are packed by GetPageMargins into whatever single value that
                        // helper produces, rather than four separate keys.
                        table["unitMargins"] = GetPageMargins((StiPage)component);

                        table["columns"] = ((StiPage)component).Columns.ToString();
                        table["columnWidth"] = DoubleToStr(((StiPage)component).ColumnWidth);
                        table["columnGaps"] = DoubleToStr(((StiPage)component).ColumnGaps);
                        table["rightToLeft"] = ((StiPage)component).RightToLeft;
                        // The paper size is sent as its numeric enum value, not its name. For
                        // example, an enum member with value 9 becomes the string "9". Enums sent
                        // with ToString elsewhere arrive as names instead.
                        table["paperSize"] = ((int)((StiPage)component).PaperSize).ToString();

                        // The watermark entries are kept apart from the page's own brush and
                        // border. They all carry the "waterMark"/"watermark" prefix, with the
                        // mixed capitalisation the client expects.
                        table["waterMarkRatio"] = ((StiPage)component).Watermark.AspectRatio;
                        table["waterMarkRightToLeft"] = ((StiPage)component).Watermark.RightToLeft;

                        table["waterMarkEnabled"] = ((StiPage)component).Watermark.Enabled;
                        // The enabled flag and its expression are sent side by side. The
                        // expression text is encoded like other user-entered text.
                        table["waterMarkEnabledExpression"] = StiEncodingHelper.Encode(((StiPage)component).Watermark.EnabledExpression);

                        table["waterMarkAngle"] = DoubleToStr(((StiPage)component).Watermark.Angle);
                        table["waterMarkText"] = StiEncodingHelper.Encode(((StiPage)component).Watermark.Text);
                        table["waterMarkFont"] = FontToStr(((StiPage)component).Watermark.Font);
                        table["waterMarkTextBrush"] = BrushToStr(((StiPage)component).Watermark.TextBrush);
                        table["waterMarkTextBehind"] = ((StiPage)component).Watermark.ShowBehind;

                        table["waterMarkImageBehind"] = ((StiPage)component).Watermark.ShowImageBehind;
                        table["waterMarkImageAlign"] = ((StiPage)component).Watermark.ImageAlignment.ToString();
                        table["waterMarkMultipleFactor"] = DoubleToStr(((StiPage)component).Watermark.ImageMultipleFactor);
                        table["waterMarkStretch"] = ((StiPage)component).Watermark.ImageStretch;
                        table["waterMarkTiling"] = ((StiPage)component).Watermark.ImageTiling;
                        table["waterMarkTransparency"] = ((StiPage)component).Watermark.ImageTransparency.ToString();
                        // When a watermark image exists it is re-encoded as PNG by ImageToBase64
                        // and prefixed to form a data URI, so the browser can show it without
                        // another request. With no image the value is an empty string.
                        table["watermarkImageSrc"] = ((StiPage)component).Watermark.Image != null ? "data:image/png;base64," + ImageToBase64(((StiPage)component).Watermark.Image, ImageFormat.Png) : string.Empty;
                        table["watermarkImageHyperlink"] = ((StiPage)component).Watermark.ImageHyperlink;
                        // The size is "width;height" in the image's own pixel units. For example,
                        // a 200 by 100 image gives "200;100". With no image it is "0;0", which
                        // matches the empty imageSrc above.
                        table["watermarkImageSize"] = ((StiPage)component).Watermark.Image != null ? ((StiPage)component).Watermark.Image.Width.ToString() + ";" + ((StiPage)component).Watermark.Image.Height.ToString() : "0;0";
                        // The helper receives the table built so far, so every watermark entry set
                        // above is already present when it runs. Moving this line earlier would
                        // change what the helper can read.
                        table["watermarkImageContentForPaint"] = GetWatermarkImageContentForPaint((StiPage)component, table);

                        // StopBeforePrint is sent with ToString, giving the text form of the
                        // page's value.
                        table["stopBeforePrint"] = ((StiPage)component).StopBeforePrint.ToString();

                        table["titleBeforeHeader"] = ((StiPage)component).TitleBeforeHeader;

                        // The alias is written again here with the same encoding as the common
                        // entry, so the page's value equals the one written before the switch.
                        table["aliasName"] = StiEncodingHelper.Encode(((StiComponent)component).Alias);

                        table["largeHeight"] = ((StiPage)component).LargeHeight;
                        // Both large-height factors are sent as ToString text rather than through
                        // DoubleToStr, so their format follows the value type's default string
                        // conversion.
                        table["largeHeightFactor"] = ((StiPage)component).LargeHeightFactor.ToString();
                        table["largeHeightAutoFactor"] = ((StiPage)component).LargeHeightAutoFactor.ToString();

                        // Conditional formatting is flattened by GetConditionsProperty. Every case
                        // in this switch writes this key, but a type that matches no case does not
                        // get it.
                        table["conditions"] = GetConditionsProperty(component);

                        table["resetPageNumber"] = ((StiPage)component).ResetPageNumber;
                        table["printOnPreviousPage"] = ((StiPage)component).PrintOnPreviousPage;
                        table["printHeadersFootersFromPreviousPage"] = ((StiPage)component).PrintHeadersFootersFromPreviousPage;

                        table["enabled"] = ((StiComponent)component).Enabled;
                        table["mirrorMargins"] = ((StiPage)component).MirrorMargins;

                        // Segment counts describe how the page is split across several sheets in
                        // each direction. They are sent as plain ToString text.
                        table["segmentPerWidth"] = ((StiPage)component).SegmentPerWidth.ToString();
                        table["segmentPerHeight"] = ((StiPage)component).SegmentPerHeight.ToString();
                    }
                    break;
                #endregion

                #region StiText
                // Plain text case. The text expression, font, brushes, alignment and format are
                // sent together so the client can render the component and edit it.
                case "StiText":
                    {
                        table["border"] = BorderToStr(((StiText)component).Border);
                        table["brush"] = BrushToStr(((StiText)component).Brush);

                        // Only the expression's Value string is sent, encoded. Text.Value is read
                        // without a null check, so this case expects Text to be set.
                        table["text"] = StiEncodingHelper.Encode(((StiText)component).Text.Value);

                        table["textBrush"] = BrushToStr(((StiText)component).TextBrush);

                        table["font"] = FontToStr(((StiText)component).Font);

                        table["wordWrap"] = ((StiText)component).WordWrap;
                        table["hideZeros"] = ((StiText)component).HideZeros;
                        table["maxNumberOfLines"] = ((StiText)component).MaxNumberOfLines.ToString();
                        table["onlyText"] = ((StiText)component).OnlyText;

                        // Margins become "left;right;top;bottom", in that order, using
                        // string.Format's default conversion rather than DoubleToStr. For example,
                        // Left 2, Right 2, Top 0, Bottom 1 gives "2;2;0;1". The same order is used
                        // by the other text-like cases.
                        table["textMargins"] = string.Format("{0};{1};{2};{3}",
                                                    ((StiText)component).Margins.Left,
                                                    ((StiText)component).Margins.Right,
                                                    ((StiText)component).Margins.Top,
                                                    ((StiText)component).Margins.Bottom);

                        table["allowHtmlTags"] = ((StiText)component).AllowHtmlTags;
                        table["editableText"] = ((StiText)component).Editable;
                        // The rotation angle goes through DoubleToStr, like the other sizes,
                        // rather than ToString.
                        table["textAngle"] = DoubleToStr(((StiText)component).Angle);

                        table["horAlignment"] = ((StiText)component).HorAlignment.ToString();
                        table["vertAlignment"] = ((StiText)component).VertAlignment.ToString();

                        // The text format object is turned into a client-side format item by
                        // StiTextFormatHelper, not into a plain string.
                        table["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiText)component).TextFormat);

                        table["canBreak"] = ((StiText)component).CanBreak;
                        table["growToHeight"] = ((StiText)component).GrowToHeight;
                        table["autoWidth"] = ((StiText)component).AutoWidth;

                        table["printOn"] = ((StiText)component).PrintOn.ToString();
                        table["printable"] = ((StiText)component).Printable;
                        // Left and Top are the component's position inside its container, sent as
                        // DoubleToStr strings. Only components placed inside a band or panel get
                        // these keys, not bands or pages.
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);
                        
                        // The trimming mode is nested inside TextOptions, and so is the
                        // right-to-left flag on the next entry. That flag is distinct from a
                        // container's rightToLeft key.
                        table["trimming"] = ((StiText)component).TextOptions.Trimming.ToString();

                        table["textOptionsRightToLeft"] = ((StiText)component).TextOptions.RightToLeft;

                        table["processAt"] = ((StiText)component).ProcessAt.ToString();
                        table["processingDuplicates"] = ((StiText)component).ProcessingDuplicates.ToString();

                        table["shrinkFontToFit"] = ((StiText)component).ShrinkFontToFit;
                        // The minimum size for shrink-to-fit is sent as ToString text next to the
                        // boolean that turns the feature on.
                        table["shrinkFontToFitMinimumSize"] = ((StiText)component).ShrinkFontToFitMinimumSize.ToString();

                        table["textType"] = ((StiText)component).Type.ToString();

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        // "editable" holds the same Editable value as "editableText" above. The
                        // two keys are filled from one property.
                        table["editable"] = ((StiText)component).Editable;

                        // Shift mode and dock style are sent as enum names. Band cases do not
                        // write these keys.
                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiTextInCells
                // StiTextInCells is handled with casts to StiText for the shared text members and
                // to StiTextInCells only for the cell-specific ones. The StiText casts succeed
                // only because the component is also a StiText.
                case "StiTextInCells":
                    {
                        // Unlike the plain text case, this case sends no vertAlignment, angle,
                        // trimming or shrink-to-fit keys.
                        table["border"] = BorderToStr(((StiText)component).Border);
                        table["brush"] = BrushToStr(((StiText)component).Brush);

                        table["text"] = StiEncodingHelper.Encode(((StiText)component).Text.Value);

                        table["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiText)component).TextFormat);

                        table["textBrush"] = BrushToStr(((StiText)component).TextBrush);
                        table["font"] = FontToStr(((StiText)component).Font);
                        table["horAlignment"] = ((StiText)component).HorAlignment.ToString();
                        table["wordWrap"] = ((StiText)component).WordWrap;

                        table["textMargins"] = string.Format("{0};{1};{2};{3}",
                                                    ((StiText)component).Margins.Left,
                                                    ((StiText)component).Margins.Right,
                                                    ((StiText)component).Margins.Top,
                                                    ((StiText)component).Margins.Bottom);

                        table["onlyText"] = ((StiText)component).OnlyText;

                        // Cell width, cell height and the two spacings are lengths sent through
                        // DoubleToStr. They describe the grid that each character is drawn in.
                        table["cellWidth"] = DoubleToStr(((StiTextInCells)component).CellWidth);
                        table["cellHeight"] = DoubleToStr(((StiTextInCells)component).CellHeight);
                        table["horizontalSpacing"] = DoubleToStr(((StiTextInCells)component).HorSpacing);
                        table["verticalSpacing"] = DoubleToStr(((StiTextInCells)component).VertSpacing);
                        // The right-to-left flag comes from the StiText side of the component and
                        // is sent under the container-style key "rightToLeft", not
                        // "textOptionsRightToLeft".
                        table["rightToLeft"] = ((StiText)component).RightToLeft;

                        table["editableText"] = ((StiText)component).Editable;
                        table["canBreak"] = ((StiText)component).CanBreak;
                        table["growToHeight"] = ((StiText)component).GrowToHeight;

                        table["printOn"] = ((StiText)component).PrintOn.ToString();
                        table["printable"] = ((StiText)component).Printable;
                        table["hideZeros"] = ((StiText)component).HideZeros;
                        // ContinuousText is the only boolean in this case that comes from
                        // StiTextInCells rather than StiText or StiComponent.
                        table["continuousText"] = ((StiTextInCells)component).ContinuousText;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);
                        
                        table["processAt"] = ((StiText)component).ProcessAt.ToString();
                        
                        table["textType"] = ((StiText)component).Type.ToString();

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiRichText
                // Rich text case. It sends no brush, font or alignment keys, because those live
                // inside the rich text content that GetRichTextProperty returns.
                case "StiRichText":
                    {
                        table["border"] = BorderToStr(((StiRichText)component).Border);

                        // The rich content is prepared by GetRichTextProperty. The data column and
                        // URL that follow are alternative sources, each sent empty when unset.
                        table["richText"] = GetRichTextProperty((StiRichText)component);
                        // A null DataColumn becomes an empty string instead of a missing key, so
                        // the client can always read the key. DataUrl is an expression, so its
                        // Value is encoded, not the expression object.
                        table["richTextDataColumn"] = ((StiRichText)component).DataColumn != null ? StiEncodingHelper.Encode(((StiRichText)component).DataColumn) : string.Empty;
                        table["richTextUrl"] = ((StiRichText)component).DataUrl != null ? StiEncodingHelper.Encode(((StiRichText)component).DataUrl.Value) : string.Empty;

                        table["editableText"] = ((StiRichText)component).Editable;

                        table["textMargins"] = string.Format("{0};{1};{2};{3}",
                                                    ((StiRichText)component).Margins.Left,
                                                    ((StiRichText)component).Margins.Right,
                                                    ((StiRichText)component).Margins.Top,
                                                    ((StiRichText)component).Margins.Bottom);

                        // OnlyText and WordWrap follow the margins as in the plain text case. The
                        // rich text case does not send hideZeros or maxNumberOfLines.
                        table["onlyText"] = ((StiRichText)component).OnlyText;
                        table["wordWrap"] = ((StiRichText)component).WordWrap;

                        table["canBreak"] = ((StiRichText)component).CanBreak;
                        table["growToHeight"] = ((StiRichText)component).GrowToHeight;

                        table["printOn"] = ((StiRichText)component).PrintOn.ToString();
                        table["printable"] = ((StiRichText)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["processAt"] = ((StiRichText)component).ProcessAt.ToString();
                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        table["editable"] = ((StiRichText)component).Editable;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiImage
                // Image case. The image can come from an embedded picture, a data column, a URL
                // expression, a file path or an image data expression, and each source has its own
                // key, empty when unset.
                case "StiImage":
                    {
                        table["border"] = BorderToStr(((StiImage)component).Border);
                        table["brush"] = BrushToStr(((StiImage)component).Brush);

                        table["horAlignment"] = ((StiImage)component).HorAlignment.ToString();
                        table["vertAlignment"] = ((StiImage)component).VertAlignment.ToString();

                        // Stretch and AspectRatio are sent as booleans under "stretch" and
                        // "ratio".
                        table["stretch"] = ((StiImage)component).Stretch;
                        table["ratio"] = ((StiImage)component).AspectRatio;

                        // The rotation is sent as its enum name, and the multiple factor is a
                        // double formatted by DoubleToStr.
                        table["rotation"] = ((StiImage)component).ImageRotation.ToString();
                        table["imageMultipleFactor"] = DoubleToStr(((StiImage)component).MultipleFactor);

                        table["canBreak"] = ((StiImage)component).CanBreak;
                        table["growToHeight"] = ((StiImage)component).GrowToHeight;

                        table["printOn"] = ((StiImage)component).PrintOn.ToString();

                        table["printable"] = ((StiImage)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);

                        // Each optional source becomes an empty string when null. Only the
                        // expression-based sources, ImageURL and ImageData, are unwrapped through
                        // .Value before encoding.
                        table["imageDataColumn"] = ((StiImage)component).DataColumn != null ? StiEncodingHelper.Encode(((StiImage)component).DataColumn) : string.Empty;
                        // The embedded image is re-encoded as PNG whatever its original format, so
                        // the data URI always declares image/png.
                        table["imageSrc"] = ((StiImage)component).Image != null ? "data:image/png;base64," + ImageToBase64(((StiImage)component).Image, ImageFormat.Png) : string.Empty;
                        table["imageUrl"] = ((StiImage)component).ImageURL != null ? StiEncodingHelper.Encode(((StiImage)component).ImageURL.Value) : string.Empty;
                        table["imageFile"] = ((StiImage)component).File != null ? StiEncodingHelper.Encode(((StiImage)component).File) : string.Empty;
                        table["imageData"] = ((StiImage)component).ImageData != null ? StiEncodingHelper.Encode(((StiImage)component).ImageData.Value) : string.Empty;
                        // GetImageContentForPaint builds the preview content separately from
                        // imageSrc. Unlike the watermark helper, it is given only the component,
                        // not the table.
                        table["imageContentForPaint"] = GetImageContentForPaint((StiImage)component);

                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiBarCode
                // Bar code case. It sends colors, font and angle but no brush key. Fore and back
                // colors are sent as plain colors through GetStringFromColor.
                case "StiBarCode":
                    {
                        table["border"] = BorderToStr(((StiBarCode)component).Border);

                        // A null Code expression becomes an empty string. Otherwise its Value is
                        // encoded.
                        table["code"] = ((StiBarCode)component).Code != null ? StiEncodingHelper.Encode(((StiBarCode)component).Code.Value) : string.Empty;
                        // The bar code type is identified by its ServiceName, so the client
                        // chooses the symbology by that name rather than by class name.
                        table["codeType"] = ((StiBarCode)component).BarCodeType.ServiceName;

                        table["horAlignment"] = ((StiBarCode)component).HorAlignment.ToString();
                        table["vertAlignment"] = ((StiBarCode)component).VertAlignment.ToString();

                        table["font"] = FontToStr(((StiBarCode)component).Font);

                        // The angle is cast to int and sent as a number string, while most other
                        // enums in this method are sent as names.
                        table["barCodeAngle"] = ((int)((StiBarCode)component).Angle).ToString();

                        table["autoScale"] = ((StiBarCode)component).AutoScale;

                        table["showLabelText"] = ((StiBarCode)component).ShowLabelText;

                        // ForeColor and BackColor are plain colors, so GetStringFromColor is used
                        // instead of BrushToStr.
                        table["foreColor"] = GetStringFromColor(((StiBarCode)component).ForeColor);
                        table["backColor"] = GetStringFromColor(((StiBarCode)component).BackColor);

                        // GrowToHeight is read through StiComponent rather than StiBarCode. The
                        // value is the same property either way.
                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);
                        
                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiShape
                // Shape case. The fill comes from the brush, and the outline is described by
                // style, size and color rather than by a border object.
                case "StiShape":
                    {
                        table["brush"] = BrushToStr(((StiShape)component).Brush);

                        // The shape kind is sent as the runtime class name of the ShapeType
                        // object. The cast to object only lets GetType be called. A new shape
                        // class is therefore reported by its own class name.
                        table["shapeType"] = ((object)((StiShape)component).ShapeType).GetType().Name;
                        // The line style is sent as its numeric enum value, and the line size goes
                        // through DoubleToStr.
                        table["shapeBorderStyle"] = ((int)((StiShape)component).Style).ToString();
                        table["size"] = DoubleToStr(((StiShape)component).Size);

                        // The border color is a plain color and uses GetStringFromColor, as the
                        // bar code colors do.
                        table["shapeBorderColor"] = GetStringFromColor(((StiShape)component).BorderColor);

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiPanel
                // Panel case. A panel is a container, so it sends column layout keys like a page
                // or data band, plus its own position.
                case "StiPanel":
                    {
                        table["brush"] = BrushToStr(((StiPanel)component).Brush);

                        table["border"] = BorderToStr(((StiPanel)component).Border);

                        // Columns is sent with ToString, while column width and gaps go through
                        // DoubleToStr as lengths.
                        table["columns"] = ((StiPanel)component).Columns.ToString();
                        table["columnWidth"] = DoubleToStr(((StiPanel)component).ColumnWidth);
                        table["columnGaps"] = DoubleToStr(((StiPanel)component).ColumnGaps);
                        table["rightToLeft"] = ((StiPanel)component).RightToLeft;

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiClone
                // Clone case. A clone shows another container's content, so besides brush and
                // border it mainly sends which container it points to.
                case "StiClone":
                    {
                        table["brush"] = BrushToStr(((StiClone)component).Brush);

                        table["border"] = BorderToStr(((StiClone)component).Border);

                        // The source container is identified by its Name. With none set the value
                        // is "[Not Assigned]", the same marker used for unset data sources and
                        // relations.
                        table["container"] = ((StiClone)component).Container != null ? ((StiClone)component).Container.Name : "[Not Assigned]";

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiCheckBox
                // Check box case. The checked expression, the glyphs for true and false and the
                // value pairs are sent together.
                case "StiCheckBox":
                    {
                        table["brush"] = BrushToStr(((StiCheckBox)component).Brush);
                        table["border"] = BorderToStr(((StiCheckBox)component).Border);

                        // Checked.Value is read without a null check, so this case expects the
                        // Checked expression to exist.
                        table["checked"] = StiEncodingHelper.Encode(((StiCheckBox)component).Checked.Value);

                        table["checkStyleForTrue"] = ((StiCheckBox)component).CheckStyleForTrue.ToString();
                        table["checkStyleForFalse"] = ((StiCheckBox)component).CheckStyleForFalse.ToString();

                        // Values is stored as it is, with no encoding or conversion, so the table
                        // holds whatever object the property returns.
                        table["checkValues"] = ((StiCheckBox)component).Values;

                        table["editable"] = ((StiCheckBox)component).Editable;
                        table["textBrush"] = BrushToStr(((StiCheckBox)component).TextBrush);
                        // The glyph size is a length sent through DoubleToStr. The contour color
                        // on the next entry is a plain color, not a brush.
                        table["size"] = DoubleToStr(((StiCheckBox)component).Size);

                        table["contourColor"] = GetStringFromColor(((StiCheckBox)component).ContourColor);

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiSubReport
                // Subreport case. The target page and URL are sent next to the usual position and
                // print entries, and the parameters are added last.
                case "StiSubReport":
                    {
                        table["brush"] = BrushToStr(((StiSubReport)component).Brush);
                        table["border"] = BorderToStr(((StiSubReport)component).Border);
                        // The target page is named by Name, or "[Not Assigned]" when none is set.
                        table["subReportPage"] = ((StiSubReport)component).SubReportPage != null ? ((StiSubReport)component).SubReportPage.Name : "[Not Assigned]";

                        // SubReportUrl is encoded directly, not through a Value member, so it is a
                        // plain string here.
                        table["subReportUrl"] = ((StiSubReport)component).SubReportUrl != null ? StiEncodingHelper.Encode(((StiSubReport)component).SubReportUrl) : string.Empty;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["canGrow"] = ((StiComponent)component).CanGrow;
                        table["canShrink"] = ((StiComponent)component).CanShrink;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();

                        // Subreport parameters are flattened by GetSubReportParametersProperty.
                        // The key is filled after the common component entries of this case.
                        table["subReportParameters"] = GetSubReportParametersProperty((StiSubReport)component);
                    }
                    break;
                #endregion

                #region StiZipCode
                // Zip code case. It has a brush, border, code expression and a single fore color.
                // The code is empty when unset.
                case "StiZipCode":
                    {
                        table["brush"] = BrushToStr(((StiZipCode)component).Brush);
                        table["border"] = BorderToStr(((StiZipCode)component).Border);

                        table["code"] = ((StiZipCode)component).Code != null ? StiEncodingHelper.Encode(((StiZipCode)component).Code.Value) : string.Empty;

                        table["size"] = DoubleToStr(((StiZipCode)component).Size);
                        table["foreColor"] = GetStringFromColor(((StiZipCode)component).ForeColor);
                        // Ratio is sent as the raw property value, with no string conversion.
                        table["ratio"] = ((StiZipCode)component).Ratio;

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiChart
                // Chart case. Alongside appearance and position it sends the full data binding
                // (source, relation, master, business object, sort and filter) that a data band
                // also has.
                case "StiChart":
                    {
                        table["brush"] = BrushToStr(((StiChart)component).Brush);
                        table["border"] = BorderToStr(((StiChart)component).Border);

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;
                        // Sort settings are flattened by GetSortDataProperty, which receives the
                        // component itself, not its sort array.
                        table["sortData"] = GetSortDataProperty(component);
                        // Filters go through three steps: GetFiltersObject builds a client object,
                        // JSON.Encode serialises it to text, and the text is encoded. The client
                        // must decode and then parse to get the filter list back. Data bands and
                        // cross-tabs use the same pipeline.
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiChart)component).Filters)));
                        table["filterMode"] = ((StiChart)component).FilterMode.ToString();
                        table["filterOn"] = ((StiChart)component).FilterOn;
                        // The data source is sent by Name, but the relation by NameInSource, so
                        // the two keys use different identifiers. Each is "[Not Assigned]" when
                        // null.
                        table["dataSource"] = ((StiChart)component).DataSource != null ? ((StiChart)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiChart)component).DataRelation != null ? ((StiChart)component).DataRelation.NameInSource : "[Not Assigned]";
                        table["masterComponent"] = ((StiChart)component).MasterComponent != null ? ((StiChart)component).MasterComponent.Name : "[Not Assigned]";
                        // CountData is sent as ToString text.
                        table["countData"] = ((StiChart)component).CountData.ToString();
                        // A business object is sent by its GetFullName path, not its short name,
                        // or "[Not Assigned]" when none is set.
                        table["businessObject"] = ((StiChart)component).BusinessObject != null ? ((StiChart)component).BusinessObject.GetFullName() : "[Not Assigned]";

                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        // The chart style value comes from StiChartHelper.GetStyle, so its shape
                        // depends on that helper.
                        table["chartStyle"] = StiChartHelper.GetStyle((StiChart)component);

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();
                    }
                    break;
                #endregion

                #region StiGauge
                // Gauge case. It has the same common position and print keys as the chart, with no
                // data binding, and the style comes from StiGaugeHelper.
                case "StiGauge":
                    {
                        table["brush"] = BrushToStr(((StiGauge)component).Brush);
                        table["border"] = BorderToStr(((StiGauge)component).Border);

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;

                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();

                        table["gaugeStyle"] = StiGaugeHelper.GetStyle((StiGauge)component);
                    }
                    break;
                #endregion

                #region StiMap
                // Map case. It mirrors the gauge case, with the style taken from StiMapHelper.
                case "StiMap":
                    {
                        table["brush"] = BrushToStr(((StiMap)component).Brush);
                        table["border"] = BorderToStr(((StiMap)component).Border);

                        table["growToHeight"] = ((StiComponent)component).GrowToHeight;

                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);

                        table["printOn"] = ((StiComponent)component).PrintOn.ToString();
                        table["printable"] = ((StiComponent)component).Printable;

                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiComponent)component).Enabled;

                        table["shiftMode"] = component.ShiftMode.ToString();
                        table["dockStyle"] = ((StiComponent)component).DockStyle.ToString();

                        table["mapStyle"] = StiMapHelper.GetStyle((StiMap)component);
                    }
                    break;
                #endregion

                #region StiTableCell
                // Table cell case. It is largely the plain text case with three cell-specific keys
                // first: cell type, cell dock style and fixed width. It sends no shiftMode or
                // dockStyle keys.
                case "StiTableCell":
                    {
                        table["cellType"] = ((StiTableCell)component).CellType.ToString();
                        table["cellDockStyle"] = ((StiTableCell)component).CellDockStyle.ToString();

                        table["fixedWidth"] = ((StiTableCell)component).FixedWidth;

                        table["border"] = BorderToStr(((StiTableCell)component).Border);
                        table["brush"] = BrushToStr(((StiTableCell)component).Brush);

                        // The cell's text expression Value is encoded without a null check, as in
                        // the plain text case.
                        table["text"] = StiEncodingHelper.Encode(((StiTableCell)component).Text.Value);

                        table["textBrush"] = BrushToStr(((StiTableCell)component).TextBrush);

                        table["font"] = FontToStr(((StiTableCell)component).Font);

                        table["wordWrap"] = ((StiTableCell)component).WordWrap;
                        table["hideZeros"] = ((StiTableCell)component).HideZeros;
                        table["maxNumberOfLines"] = ((StiTableCell)component).MaxNumberOfLines.ToString();
                        table["onlyText"] = ((StiTableCell)component).OnlyText;

                        table["textMargins"] = string.Format("{0};{1};{2};{3}",
                                                    ((StiTableCell)component).Margins.Left,
                                                    ((StiTableCell)component).Margins.Right,
                                                    ((StiTableCell)component).Margins.Top,
                                                    ((StiTableCell)component).Margins.Bottom);

                        table["allowHtmlTags"] = ((StiTableCell)component).AllowHtmlTags;
                        // These entries read Editable through a StiText cast, so this case relies
                        // on a table cell also being a StiText. "editable" at the end reads the
                        // same property.
                        table["editableText"] = ((StiText)component).Editable;
                        // The angle, margins, alignment and format follow the same rules as the
                        // plain text case, so the client can share one editor for both.
                        table["textAngle"] = DoubleToStr(((StiTableCell)component).Angle);

                        table["horAlignment"] = ((StiTableCell)component).HorAlignment.ToString();
                        table["vertAlignment"] = ((StiTableCell)component).VertAlignment.ToString();

                        table["textFormat"] = StiTextFormatHelper.GetTextFormatItem(((StiTableCell)component).TextFormat);

                        table["canBreak"] = ((StiTableCell)component).CanBreak;
                        table["growToHeight"] = ((StiTableCell)component).GrowToHeight;

                        table["printOn"] = ((StiTableCell)component).PrintOn.ToString();
                        table["printable"] = ((StiTableCell)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["trimming"] = ((StiTableCell)component).TextOptions.Trimming.ToString();

                        table["textOptionsRightToLeft"] = ((StiTableCell)component).TextOptions.RightToLeft;

                        table["processAt"] = ((StiTableCell)component).ProcessAt.ToString();
                        table["processingDuplicates"] = ((StiTableCell)component).ProcessingDuplicates.ToString();

                        table["shrinkFontToFit"] = ((StiTableCell)component).ShrinkFontToFit;
                        table["shrinkFontToFitMinimumSize"] = ((StiTableCell)component).ShrinkFontToFitMinimumSize.ToString();

                        table["textType"] = ((StiTableCell)component).Type.ToString();

                        table["enabled"] = ((StiTableCell)component).Enabled;

                        table["canGrow"] = ((StiTableCell)component).CanGrow;
                        table["canShrink"] = ((StiTableCell)component).CanShrink;

                        table["editable"] = ((StiText)component).Editable;
                    }
                    break;
                #endregion

                #region StiTableCellImage
                // Image table cell case. It is the image case plus the three cell keys, and it
                // also sends no shiftMode or dockStyle.
                case "StiTableCellImage":
                    {
                        table["cellType"] = ((StiTableCellImage)component).CellType.ToString();
                        table["cellDockStyle"] = ((StiTableCellImage)component).CellDockStyle.ToString();

                        table["fixedWidth"] = ((StiTableCellImage)component).FixedWidth;

                        table["border"] = BorderToStr(((StiTableCellImage)component).Border);
                        table["brush"] = BrushToStr(((StiTableCellImage)component).Brush);

                        table["horAlignment"] = ((StiTableCellImage)component).HorAlignment.ToString();
                        table["vertAlignment"] = ((StiTableCellImage)component).VertAlignment.ToString();

                        table["stretch"] = ((StiTableCellImage)component).Stretch;
                        table["ratio"] = ((StiTableCellImage)component).AspectRatio;

                        table["rotation"] = ((StiTableCellImage)component).ImageRotation.ToString();
                        table["imageMultipleFactor"] = DoubleToStr(((StiTableCellImage)component).MultipleFactor);

                        table["canBreak"] = ((StiTableCellImage)component).CanBreak;
                        table["growToHeight"] = ((StiTableCellImage)component).GrowToHeight;

                        table["printOn"] = ((StiTableCellImage)component).PrintOn.ToString();
                        table["printable"] = ((StiTableCellImage)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);

                        // Each image source is empty when null, with the same data URI and
                        // encoding rules as the image case.
                        table["imageDataColumn"] = ((StiTableCellImage)component).DataColumn != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).DataColumn) : string.Empty;
                        table["imageSrc"] = ((StiTableCellImage)component).Image != null ? "data:image/png;base64," + ImageToBase64(((StiTableCellImage)component).Image, ImageFormat.Png) : string.Empty;
                        table["imageUrl"] = ((StiTableCellImage)component).ImageURL != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).ImageURL.Value) : string.Empty;
                        table["imageFile"] = ((StiTableCellImage)component).File != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).File) : string.Empty;
                        table["imageData"] = ((StiTableCellImage)component).ImageData != null ? StiEncodingHelper.Encode(((StiTableCellImage)component).ImageData.Value) : string.Empty;
                        // The preview helper takes a StiImage, so the cell is cast to StiImage
                        // here. This relies on an image cell being a StiImage.
                        table["imageContentForPaint"] = GetImageContentForPaint((StiImage)component);

                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiTableCellImage)component).Enabled;

                        table["canGrow"] = ((StiTableCellImage)component).CanGrow;
                        table["canShrink"] = ((StiTableCellImage)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiTableCellCheckBox
                // Check box table cell case. It is the check box case with the cell keys in front.
                // It sends no canGrow, canShrink, shiftMode or dockStyle entries.
                case "StiTableCellCheckBox":
                    {
                        table["cellType"] = ((StiTableCellCheckBox)component).CellType.ToString();
                        table["cellDockStyle"] = ((StiTableCellCheckBox)component).CellDockStyle.ToString();

                        table["fixedWidth"] = ((StiTableCellCheckBox)component).FixedWidth;

                        table["brush"] = BrushToStr(((StiTableCellCheckBox)component).Brush);
                        table["border"] = BorderToStr(((StiTableCellCheckBox)component).Border);

                        // As in the check box case, Checked.Value is read directly, so the Checked
                        // expression must be set.
                        table["checked"] = StiEncodingHelper.Encode(((StiTableCellCheckBox)component).Checked.Value);

                        table["checkStyleForTrue"] = ((StiTableCellCheckBox)component).CheckStyleForTrue.ToString();
                        table["checkStyleForFalse"] = ((StiTableCellCheckBox)component).CheckStyleForFalse.ToString();

                        table["checkValues"] = ((StiTableCellCheckBox)component).Values;

                        table["editable"] = ((StiTableCellCheckBox)component).Editable;
                        table["textBrush"] = BrushToStr(((StiTableCellCheckBox)component).TextBrush);
                        table["size"] = DoubleToStr(((StiTableCellCheckBox)component).Size);

                        table["contourColor"] = GetStringFromColor(((StiTableCellCheckBox)component).ContourColor);

                        table["growToHeight"] = ((StiTableCellCheckBox)component).GrowToHeight;

                        table["printOn"] = ((StiTableCellCheckBox)component).PrintOn.ToString();
                        table["printable"] = ((StiTableCellCheckBox)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["enabled"] = ((StiTableCellCheckBox)component).Enabled;
                    }
                    break;
                #endregion

                #region StiTableCellRichText
                // Rich text table cell case. It is the rich text case with cell type, cell dock
                // style and fixed width added first.
                case "StiTableCellRichText":
                    {
                        table["cellType"] = ((StiTableCellRichText)component).CellType.ToString();
                        table["cellDockStyle"] = ((StiTableCellRichText)component).CellDockStyle.ToString();

                        table["fixedWidth"] = ((StiTableCellRichText)component).FixedWidth;

                        table["border"] = BorderToStr(((StiTableCellRichText)component).Border);

                        // GetRichTextProperty is called with the cell itself, so it accepts this
                        // cell type as well as StiRichText.
                        table["richText"] = GetRichTextProperty((StiTableCellRichText)component);
                        table["richTextDataColumn"] = ((StiTableCellRichText)component).DataColumn != null ? StiEncodingHelper.Encode(((StiTableCellRichText)component).DataColumn) : string.Empty;
                        table["richTextUrl"] = ((StiTableCellRichText)component).DataUrl != null ? StiEncodingHelper.Encode(((StiTableCellRichText)component).DataUrl.Value) : string.Empty;

                        table["editableText"] = ((StiTableCellRichText)component).Editable;

                        table["textMargins"] = string.Format("{0};{1};{2};{3}",
                                                    ((StiTableCellRichText)component).Margins.Left,
                                                    ((StiTableCellRichText)component).Margins.Right,
                                                    ((StiTableCellRichText)component).Margins.Top,
                                                    ((StiTableCellRichText)component).Margins.Bottom);

                        table["onlyText"] = ((StiTableCellRichText)component).OnlyText;
                        table["wordWrap"] = ((StiTableCellRichText)component).WordWrap;

                        table["canBreak"] = ((StiTableCellRichText)component).CanBreak;
                        table["growToHeight"] = ((StiTableCellRichText)component).GrowToHeight;

                        table["printOn"] = ((StiTableCellRichText)component).PrintOn.ToString();
                        table["printable"] = ((StiTableCellRichText)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["conditions"] = GetConditionsProperty(component);

                        table["processAt"] = ((StiTableCellRichText)component).ProcessAt.ToString();
                        table["enabled"] = ((StiTableCellRichText)component).Enabled;

                        table["canGrow"] = ((StiTableCellRichText)component).CanGrow;
                        table["canShrink"] = ((StiTableCellRichText)component).CanShrink;

                        table["editable"] = ((StiTableCellRichText)component).Editable;
                    }
                    break;
                #endregion

                #region StiPageHeaderBand
                // Page header band case. Bands send brush, border, print mode, conditions and
                // grow/shrink flags, but no position keys, because their place comes from their
                // order on the page.
                case "StiPageHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiPageHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiPageHeaderBand)component).Border);

                        table["printOn"] = ((StiPageHeaderBand)component).PrintOn.ToString();

                        table["conditions"] = GetConditionsProperty(component);
                        // ResetPageNumber is sent for page header and footer bands just as for
                        // data-driven bands.
                        table["resetPageNumber"] = ((StiPageHeaderBand)component).ResetPageNumber;
                        table["enabled"] = ((StiPageHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiPageHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiPageHeaderBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiPageFooterBand
                // Page footer band case. It uses the same keys as the page header band.
                case "StiPageFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiPageFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiPageFooterBand)component).Border);

                        table["printOn"] = ((StiPageFooterBand)component).PrintOn.ToString();

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiPageFooterBand)component).ResetPageNumber;
                        table["enabled"] = ((StiPageFooterBand)component).Enabled;
                        table["canGrow"] = ((StiPageFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiPageFooterBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiReportTitleBand
                // Report title band case. It sends printIfEmpty where the page bands send printOn.
                case "StiReportTitleBand":
                    {
                        table["brush"] = BrushToStr(((StiReportTitleBand)component).Brush);
                        table["border"] = BorderToStr(((StiReportTitleBand)component).Border);

                        table["printIfEmpty"] = ((StiReportTitleBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiReportTitleBand)component).ResetPageNumber;
                        table["enabled"] = ((StiReportTitleBand)component).Enabled;
                        table["canGrow"] = ((StiReportTitleBand)component).CanGrow;
                        table["canShrink"] = ((StiReportTitleBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiGroupHeaderBand
                // Group header band case. Besides the layout flags, it carries the grouping
                // expression and the sorting and summary settings that decide group order.
                case "StiGroupHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiGroupHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiGroupHeaderBand)component).Border);

                        table["canBreak"] = ((StiGroupHeaderBand)component).CanBreak;

                        table["printOn"] = ((StiGroupHeaderBand)component).PrintOn.ToString();

                        // The new-page and new-column flags are sent before and after the band as
                        // four separate booleans.
                        table["newPageBefore"] = ((StiGroupHeaderBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiGroupHeaderBand)component).NewPageAfter;
                        
                        table["newColumnBefore"] = ((StiGroupHeaderBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiGroupHeaderBand)component).NewColumnAfter;
                        
                        table["skipFirst"] = ((StiGroupHeaderBand)component).SkipFirst;
                        // The group condition's Value is encoded, or is an empty string when there
                        // is no condition expression.
                        table["condition"] = ((StiGroupHeaderBand)component).Condition != null ? StiEncodingHelper.Encode(((StiGroupHeaderBand)component).Condition.Value) : string.Empty;
                        // Both sort directions are sent as numeric enum values. For example, a
                        // member with value 1 becomes "1", so the client maps numbers rather than
                        // names.
                        table["sortDirection"] = ((int)((StiGroupHeaderBand)component).SortDirection).ToString();
                        table["summarySortDirection"] = ((int)((StiGroupHeaderBand)component).SummarySortDirection).ToString();
                        // The summary expression is turned into text through object.ToString
                        // before encoding. The cast to object only makes ToString be called on the
                        // value as it stands.
                        table["summaryExpression"] = StiEncodingHelper.Encode(((object)((StiGroupHeaderBand)component).SummaryExpression).ToString());
                        // The summary type is a numeric enum string, like the sort directions.
                        table["summaryType"] = ((int)((StiGroupHeaderBand)component).SummaryType).ToString();
                        
                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiGroupHeaderBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiGroupHeaderBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiGroupHeaderBand)component).PrintAtBottom;
                        // Two separate keep-together flags are sent: one for the whole group and
                        // one for the header only.
                        table["keepGroupTogether"] = ((StiGroupHeaderBand)component).KeepGroupTogether;
                        table["keepGroupHeaderTogether"] = ((StiGroupHeaderBand)component).KeepGroupHeaderTogether;
                        table["enabled"] = ((StiGroupHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiGroupHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiGroupHeaderBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiGroupFooterBand
                // Group footer band case. It has the group header's layout flags but no grouping
                // expression, sort or summary keys.
                case "StiGroupFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiGroupFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiGroupFooterBand)component).Border);

                        table["canBreak"] = ((StiGroupFooterBand)component).CanBreak;

                        table["printOn"] = ((StiGroupFooterBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiGroupFooterBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiGroupFooterBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiGroupFooterBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiGroupFooterBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiGroupFooterBand)component).SkipFirst;

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiGroupFooterBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiGroupFooterBand)component).PrintAtBottom;
                        table["enabled"] = ((StiGroupFooterBand)component).Enabled;
                        table["canGrow"] = ((StiGroupFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiGroupFooterBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiHeaderBand
                // Header band case. It adds printIfEmpty and printOnAllPages to the layout flags
                // shared with group bands.
                case "StiHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiHeaderBand)component).Border);

                        table["canBreak"] = ((StiHeaderBand)component).CanBreak;

                        table["printOn"] = ((StiHeaderBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiHeaderBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiHeaderBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiHeaderBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiHeaderBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiHeaderBand)component).SkipFirst;
                        table["printIfEmpty"] = ((StiHeaderBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiHeaderBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiHeaderBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiHeaderBand)component).PrintAtBottom;
                        table["enabled"] = ((StiHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiHeaderBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiFooterBand
                // Footer band case. It uses the same keys as the header band.
                case "StiFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiFooterBand)component).Border);

                        table["canBreak"] = ((StiFooterBand)component).CanBreak;

                        table["printOn"] = ((StiFooterBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiFooterBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiFooterBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiFooterBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiFooterBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiFooterBand)component).SkipFirst;
                        table["printIfEmpty"] = ((StiFooterBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiFooterBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiFooterBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiFooterBand)component).PrintAtBottom;
                        table["enabled"] = ((StiFooterBand)component).Enabled;
                        table["canGrow"] = ((StiFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiFooterBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiColumnHeaderBand
                // Column header band case. It uses the same keys as the header band.
                case "StiColumnHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiColumnHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiColumnHeaderBand)component).Border);

                        table["canBreak"] = ((StiColumnHeaderBand)component).CanBreak;

                        table["printOn"] = ((StiColumnHeaderBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiColumnHeaderBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiColumnHeaderBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiColumnHeaderBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiColumnHeaderBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiColumnHeaderBand)component).SkipFirst;
                        table["printIfEmpty"] = ((StiColumnHeaderBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiColumnHeaderBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiColumnHeaderBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiColumnHeaderBand)component).PrintAtBottom;
                        table["enabled"] = ((StiColumnHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiColumnHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiColumnHeaderBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiColumnFooterBand
                // Column footer band case. It uses the same keys as the header band.
                case "StiColumnFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiColumnFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiColumnFooterBand)component).Border);

                        table["canBreak"] = ((StiColumnFooterBand)component).CanBreak;

                        table["printOn"] = ((StiColumnFooterBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiColumnFooterBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiColumnFooterBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiColumnFooterBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiColumnFooterBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiColumnFooterBand)component).SkipFirst;
                        table["printIfEmpty"] = ((StiColumnFooterBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiColumnFooterBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiColumnFooterBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiColumnFooterBand)component).PrintAtBottom;
                        table["enabled"] = ((StiColumnFooterBand)component).Enabled;
                        table["canGrow"] = ((StiColumnFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiColumnFooterBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiDataBand
                // Data band case. It has the largest set of keys among the bands: layout flags,
                // multi-column layout, the full data binding and the odd/even row styles.
                case "StiDataBand":
                    {
                        table["brush"] = BrushToStr(((StiDataBand)component).Brush);
                        table["border"] = BorderToStr(((StiDataBand)component).Border);

                        table["canBreak"] = ((StiDataBand)component).CanBreak;

                        table["printOn"] = ((StiDataBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiDataBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiDataBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiDataBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiDataBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiDataBand)component).SkipFirst;

                        // The column count and direction are sent with ToString, and the column
                        // width and gaps through DoubleToStr. MinRowsInColumn is the minimum row
                        // count for each column.
                        table["columns"] = ((StiDataBand)component).Columns.ToString();
                        table["columnWidth"] = DoubleToStr(((StiDataBand)component).ColumnWidth);
                        table["columnGaps"] = DoubleToStr(((StiDataBand)component).ColumnGaps);
                        table["rightToLeft"] = ((StiDataBand)component).RightToLeft;
                        table["columnDirection"] = ((StiDataBand)component).ColumnDirection.ToString();
                        table["minRowsInColumn"] = ((StiDataBand)component).MinRowsInColumn.ToString();
                        table["sortData"] = GetSortDataProperty(component);
                        // Filters use the same GetFiltersObject, JSON.Encode and Encode pipeline
                        // as the chart. The data band also sends filterEngine, which the chart
                        // case does not.
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        table["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        table["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        table["filterOn"] = ((StiDataBand)component).FilterOn;
                        table["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        table["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        table["countData"] = ((StiDataBand)component).CountData.ToString();
                        // Empty or null odd/even style names become "[None]", as the component
                        // style does at the top.
                        table["oddStyle"] = !string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? ((StiDataBand)component).OddStyle : "[None]";
                        table["evenStyle"] = !string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? ((StiDataBand)component).EvenStyle : "[None]";
                        // Business objects are named by GetFullName, or "[Not Assigned]" when
                        // null.
                        table["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        table["calcInvisible"] = ((StiDataBand)component).CalcInvisible;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiDataBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiDataBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiDataBand)component).PrintAtBottom;
                        // The band-specific flags for empty details and for keeping the group and
                        // details together are sent as booleans.
                        table["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        table["keepGroupTogether"] = ((StiDataBand)component).KeepGroupTogether;
                        table["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        table["enabled"] = ((StiDataBand)component).Enabled;
                        table["canGrow"] = ((StiDataBand)component).CanGrow;
                        table["canShrink"] = ((StiDataBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiTable
                // Table case. A table acts as a data band, so most keys are read through
                // StiDataBand casts. Table-only settings for auto width, row and column counts and
                // separate header/footer print options follow.
                case "StiTable":
                    {
                        table["brush"] = BrushToStr(((StiTable)component).Brush);
                        table["border"] = BorderToStr(((StiTable)component).Border);

                        table["canBreak"] = ((StiTable)component).CanBreak;

                        table["printOn"] = ((StiTable)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiTable)component).NewPageBefore;
                        table["newPageAfter"] = ((StiTable)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiTable)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiTable)component).NewColumnAfter;

                        table["skipFirst"] = ((StiTable)component).SkipFirst;
                        table["sortData"] = GetSortDataProperty(component);
                        // From here on the values are read through a StiDataBand cast. These
                        // entries rely on a table being a data band, and they match the data band
                        // case key for key.
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiDataBand)component).Filters)));
                        table["filterEngine"] = ((StiDataBand)component).FilterEngine.ToString();
                        table["filterMode"] = ((StiDataBand)component).FilterMode.ToString();
                        table["filterOn"] = ((StiDataBand)component).FilterOn;
                        table["dataSource"] = ((StiDataBand)component).DataSource != null ? ((StiDataBand)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiDataBand)component).DataRelation != null ? ((StiDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        table["masterComponent"] = ((StiDataBand)component).MasterComponent != null ? ((StiDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        table["countData"] = ((StiDataBand)component).CountData.ToString();
                        table["oddStyle"] = !string.IsNullOrEmpty(((StiDataBand)component).OddStyle) ? ((StiDataBand)component).OddStyle : "[None]";
                        table["evenStyle"] = !string.IsNullOrEmpty(((StiDataBand)component).EvenStyle) ? ((StiDataBand)component).EvenStyle : "[None]";
                        table["businessObject"] = ((StiDataBand)component).BusinessObject != null ? ((StiDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        table["calcInvisible"] = ((StiDataBand)component).CalcInvisible;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiDataBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiDataBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiDataBand)component).PrintAtBottom;
                        table["printIfDetailEmpty"] = ((StiDataBand)component).PrintIfDetailEmpty;
                        table["keepGroupTogether"] = ((StiDataBand)component).KeepGroupTogether;
                        table["keepDetailsTogether"] = ((StiDataBand)component).KeepDetailsTogether;
                        table["enabled"] = ((StiDataBand)component).Enabled;
                        table["canGrow"] = ((StiDataBand)component).CanGrow;
                        table["canShrink"] = ((StiDataBand)component).CanShrink;

                        // AutoWidth is sent with ToString under "tableAutoWidth", so it does not
                        // clash with the text component's boolean "autoWidth" key.
                        table["tableAutoWidth"] = ((StiTable)component).AutoWidth.ToString();
                        table["autoWidthType"] = ((StiTable)component).AutoWidthType.ToString();

                        // The row and column counts and the header and footer row counts are sent
                        // as integer strings.
                        table["columnCount"] = ((StiTable)component).ColumnCount.ToString();
                        table["rowCount"] = ((StiTable)component).RowCount.ToString();

                        table["headerRowsCount"] = ((StiTable)component).HeaderRowsCount.ToString();
                        table["footerRowsCount"] = ((StiTable)component).FooterRowsCount.ToString();

                        // The right-to-left flag is sent as "tableRightToLeft", not "rightToLeft".
                        table["tableRightToLeft"] = ((StiDataBand)component).RightToLeft;

                        table["dockableTable"] = ((StiTable)component).DockableTable;

                        // The header row block has its own print settings, sent with a "header"
                        // prefix. The footer settings below mirror them with a "footer" prefix.
                        table["headerPrintOn"] = ((StiTable)component).HeaderPrintOn.ToString();
                        table["headerCanGrow"] = ((StiTable)component).HeaderCanGrow;
                        table["headerCanShrink"] = ((StiTable)component).HeaderCanShrink;
                        table["headerCanBreak"] = ((StiTable)component).HeaderCanBreak;
                        table["headerPrintAtBottom"] = ((StiTable)component).HeaderPrintAtBottom;
                        table["headerPrintIfEmpty"] = ((StiTable)component).HeaderPrintIfEmpty;
                        table["headerPrintOnAllPages"] = ((StiTable)component).HeaderPrintOnAllPages;
                        table["headerPrintOnEvenOddPages"] = ((StiTable)component).HeaderPrintOnEvenOddPages;

                        table["footerPrintOn"] = ((StiTable)component).FooterPrintOn.ToString();
                        table["footerCanGrow"] = ((StiTable)component).FooterCanGrow;
                        table["footerCanShrink"] = ((StiTable)component).FooterCanShrink;
                        table["footerCanBreak"] = ((StiTable)component).FooterCanBreak;
                        table["footerPrintAtBottom"] = ((StiTable)component).FooterPrintAtBottom;
                        table["footerPrintIfEmpty"] = ((StiTable)component).FooterPrintIfEmpty;
                        table["footerPrintOnAllPages"] = ((StiTable)component).FooterPrintOnAllPages;
                        table["footerPrintOnEvenOddPages"] = ((StiTable)component).FooterPrintOnEvenOddPages;

                        // The table style is identified by the StyleId of TableStyleFX, or
                        // "[None]" when no style object is set.
                        table["styleId"] = ((StiTable)component).TableStyleFX != null ? ((StiTable)component).TableStyleFX.StyleId.ToString() : "[None]";
                    }
                    break;
                #endregion

                #region StiHierarchicalBand
                // Hierarchical band case. It is the data band case plus the key columns, parent
                // value, indent and header/footer lists that build a tree from flat rows.
                case "StiHierarchicalBand":
                    {
                        table["brush"] = BrushToStr(((StiHierarchicalBand)component).Brush);
                        table["border"] = BorderToStr(((StiHierarchicalBand)component).Border);

                        table["canBreak"] = ((StiHierarchicalBand)component).CanBreak;

                        table["printOn"] = ((StiHierarchicalBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiHierarchicalBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiHierarchicalBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiHierarchicalBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiHierarchicalBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiHierarchicalBand)component).SkipFirst;

                        table["columns"] = ((StiHierarchicalBand)component).Columns.ToString();
                        table["columnWidth"] = DoubleToStr(((StiHierarchicalBand)component).ColumnWidth);
                        table["columnGaps"] = DoubleToStr(((StiHierarchicalBand)component).ColumnGaps);
                        table["rightToLeft"] = ((StiHierarchicalBand)component).RightToLeft;
                        table["columnDirection"] = ((StiHierarchicalBand)component).ColumnDirection.ToString();
                        table["minRowsInColumn"] = ((StiHierarchicalBand)component).MinRowsInColumn.ToString();
                        table["sortData"] = GetSortDataProperty(component);
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiHierarchicalBand)component).Filters)));
                        table["filterEngine"] = ((StiHierarchicalBand)component).FilterEngine.ToString();
                        table["filterMode"] = ((StiHierarchicalBand)component).FilterMode.ToString();
                        table["filterOn"] = ((StiHierarchicalBand)component).FilterOn;
                        table["dataSource"] = ((StiHierarchicalBand)component).DataSource != null ? ((StiHierarchicalBand)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiHierarchicalBand)component).DataRelation != null ? ((StiHierarchicalBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        table["masterComponent"] = ((StiHierarchicalBand)component).MasterComponent != null ? ((StiHierarchicalBand)component).MasterComponent.Name : "[Not Assigned]";
                        table["countData"] = ((StiHierarchicalBand)component).CountData.ToString();
                        // The key and master key column names are stored raw, without encoding,
                        // unlike most other strings in this table.
                        table["keyDataColumn"] = ((StiHierarchicalBand)component).KeyDataColumn;
                        table["masterKeyDataColumn"] = ((StiHierarchicalBand)component).MasterKeyDataColumn;
                        // ParentValue, Headers and Footers are encoded. Indent is a length sent
                        // through DoubleToStr.
                        table["parentValue"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).ParentValue);
                        table["indent"] = DoubleToStr(((StiHierarchicalBand)component).Indent);
                        table["headers"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).Headers);
                        table["footers"] = StiEncodingHelper.Encode(((StiHierarchicalBand)component).Footers);
                        table["oddStyle"] = !string.IsNullOrEmpty(((StiHierarchicalBand)component).OddStyle) ? ((StiHierarchicalBand)component).OddStyle : "[None]";
                        table["evenStyle"] = !string.IsNullOrEmpty(((StiHierarchicalBand)component).EvenStyle) ? ((StiHierarchicalBand)component).EvenStyle : "[None]";
                        table["businessObject"] = ((StiHierarchicalBand)component).BusinessObject != null ? ((StiHierarchicalBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        table["calcInvisible"] = ((StiHierarchicalBand)component).CalcInvisible;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printOnAllPages"] = ((StiHierarchicalBand)component).PrintOnAllPages;
                        table["resetPageNumber"] = ((StiHierarchicalBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiHierarchicalBand)component).PrintAtBottom;
                        table["printIfDetailEmpty"] = ((StiHierarchicalBand)component).PrintIfDetailEmpty;
                        table["keepGroupTogether"] = ((StiHierarchicalBand)component).KeepGroupTogether;
                        table["keepDetailsTogether"] = ((StiHierarchicalBand)component).KeepDetailsTogether;
                        table["enabled"] = ((StiHierarchicalBand)component).Enabled;
                        table["canGrow"] = ((StiHierarchicalBand)component).CanGrow;
                        table["canShrink"] = ((StiHierarchicalBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiChildBand
                // Child band case. It has the shared band layout flags with no data binding or
                // printIfEmpty.
                case "StiChildBand":
                    {
                        table["brush"] = BrushToStr(((StiChildBand)component).Brush);
                        table["border"] = BorderToStr(((StiChildBand)component).Border);

                        table["canBreak"] = ((StiChildBand)component).CanBreak;

                        table["printOn"] = ((StiChildBand)component).PrintOn.ToString();

                        table["newPageBefore"] = ((StiChildBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiChildBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiChildBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiChildBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiChildBand)component).SkipFirst;

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiChildBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiChildBand)component).PrintAtBottom;
                        table["enabled"] = ((StiChildBand)component).Enabled;
                        table["canGrow"] = ((StiChildBand)component).CanGrow;
                        table["canShrink"] = ((StiChildBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiEmptyBand
                // Empty band case. It has the print mode and odd/even styles but no page-break or
                // column-break flags.
                case "StiEmptyBand":
                    {
                        table["brush"] = BrushToStr(((StiEmptyBand)component).Brush);
                        table["border"] = BorderToStr(((StiEmptyBand)component).Border);

                        table["printOn"] = ((StiEmptyBand)component).PrintOn.ToString();

                        table["oddStyle"] = !string.IsNullOrEmpty(((StiEmptyBand)component).OddStyle) ? ((StiEmptyBand)component).OddStyle : "[None]";
                        table["evenStyle"] = !string.IsNullOrEmpty(((StiEmptyBand)component).EvenStyle) ? ((StiEmptyBand)component).EvenStyle : "[None]";

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiEmptyBand)component).ResetPageNumber;
                        table["enabled"] = ((StiEmptyBand)component).Enabled;
                        table["canGrow"] = ((StiEmptyBand)component).CanGrow;
                        table["canShrink"] = ((StiEmptyBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiReportSummaryBand
                // Report summary band case. It has the layout flags and printIfEmpty, but no
                // printOn key.
                case "StiReportSummaryBand":
                    {
                        table["brush"] = BrushToStr(((StiReportSummaryBand)component).Brush);
                        table["border"] = BorderToStr(((StiReportSummaryBand)component).Border);

                        table["canBreak"] = ((StiReportSummaryBand)component).CanBreak;
                        // GrowToHeight is stored under the key "gGrowToHeight" for this band only,
                        // so a client reading "growToHeight" finds nothing here.
                        table["gGrowToHeight"] = ((StiReportSummaryBand)component).GrowToHeight;

                        table["newPageBefore"] = ((StiReportSummaryBand)component).NewPageBefore;
                        table["newPageAfter"] = ((StiReportSummaryBand)component).NewPageAfter;

                        table["newColumnBefore"] = ((StiReportSummaryBand)component).NewColumnBefore;
                        table["newColumnAfter"] = ((StiReportSummaryBand)component).NewColumnAfter;

                        table["skipFirst"] = ((StiReportSummaryBand)component).SkipFirst;
                        table["printIfEmpty"] = ((StiReportSummaryBand)component).PrintIfEmpty;

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiReportSummaryBand)component).ResetPageNumber;
                        table["printAtBottom"] = ((StiReportSummaryBand)component).PrintAtBottom;
                        table["enabled"] = ((StiReportSummaryBand)component).Enabled;
                        table["canGrow"] = ((StiReportSummaryBand)component).CanGrow;
                        table["canShrink"] = ((StiReportSummaryBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiOverlayBand
                // Overlay band case. It uses the same small set of keys as the page header band.
                case "StiOverlayBand":
                    {
                        table["brush"] = BrushToStr(((StiOverlayBand)component).Brush);
                        table["border"] = BorderToStr(((StiOverlayBand)component).Border);

                        table["printOn"] = ((StiOverlayBand)component).PrintOn.ToString();

                        table["conditions"] = GetConditionsProperty(component);
                        table["resetPageNumber"] = ((StiOverlayBand)component).ResetPageNumber;
                        table["enabled"] = ((StiOverlayBand)component).Enabled;
                        table["canGrow"] = ((StiOverlayBand)component).CanGrow;
                        table["canShrink"] = ((StiOverlayBand)component).CanShrink;
                    }
                    break;
                #endregion

                #region StiCrossTab
                // Cross-tab case. It combines the data binding keys with cross-tab layout options.
                // Its fields are flattened by GetCrossTabFieldsProperties.
                case "StiCrossTab":
                    {
                        table["brush"] = BrushToStr(((StiCrossTab)component).Brush);
                        table["border"] = BorderToStr(((StiCrossTab)component).Border);

                        table["growToHeight"] = ((StiCrossTab)component).GrowToHeight;

                        table["printOn"] = ((StiCrossTab)component).PrintOn.ToString();
                        table["printable"] = ((StiCrossTab)component).Printable;
                        table["clientLeft"] = DoubleToStr(component.Left);
                        table["clientTop"] = DoubleToStr(component.Top);
                        table["sortData"] = GetSortDataProperty(component);
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiCrossTab)component).Filters)));
                        table["filterMode"] = ((StiCrossTab)component).FilterMode.ToString();
                        table["filterOn"] = ((StiCrossTab)component).FilterOn;
                        table["filterEngine"] = ((StiCrossTab)component).FilterEngine.ToString();
                        table["dataSource"] = ((StiCrossTab)component).DataSource != null ? ((StiCrossTab)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiCrossTab)component).DataRelation != null ? ((StiCrossTab)component).DataRelation.NameInSource : "[Not Assigned]";
                        // EmptyValue is the text shown in empty cells. It is encoded, and the
                        // horizontal alignment goes under the cross-tab-specific key
                        // "crossTabHorAlign".
                        table["crossTabEmptyValue"] = StiEncodingHelper.Encode(((StiCrossTab)component).EmptyValue);
                        table["crossTabHorAlign"] = ((StiCrossTab)component).HorAlignment.ToString();
                        table["printIfEmpty"] = ((StiCrossTab)component).PrintIfEmpty;
                        table["rightToLeft"] = ((StiCrossTab)component).RightToLeft;
                        table["crossTabWrap"] = ((StiCrossTab)component).Wrap;
                        // The wrap gap is a length sent through DoubleToStr, next to the boolean
                        // that turns wrapping on.
                        table["crossTabWrapGap"] = DoubleToStr(((StiCrossTab)component).WrapGap);
                        table["crossTabPrintTitle"] = ((StiCrossTab)component).PrintTitleOnAllPages;
                        table["conditions"] = GetConditionsProperty(component);
                        table["enabled"] = ((StiCrossTab)component).Enabled;
                        table["canGrow"] = ((StiCrossTab)component).CanGrow;
                        table["canShrink"] = ((StiCrossTab)component).CanShrink;
                        // A pattern cast ("as") is used here instead of a direct cast. The switch
                        // already guarantees the type, so the value is never null at this point.
                        table["crossTabFields"] = GetCrossTabFieldsProperties(component as StiCrossTab);
                        table["dockStyle"] = ((StiCrossTab)component).DockStyle.ToString();
                        // The summary direction is sent as its enum name.
                        table["summaryDirection"] = ((StiCrossTab)component).SummaryDirection.ToString();
                    }
                    break;
                #endregion

                #region StiCrossGroupHeaderBand
                // Cross group header band case. It carries the same condition, sort and summary
                // keys as the group header band, in the same numeric and encoded forms, but no
                // page-break flags.
                case "StiCrossGroupHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiCrossGroupHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiCrossGroupHeaderBand)component).Border);

                        table["printOn"] = ((StiCrossGroupHeaderBand)component).PrintOn.ToString();

                        // An unset condition becomes an empty string, and a set one has its Value
                        // encoded.
                        table["condition"] = ((StiCrossGroupHeaderBand)component).Condition != null ? StiEncodingHelper.Encode(((StiCrossGroupHeaderBand)component).Condition.Value) : string.Empty;
                        table["sortDirection"] = ((int)((StiCrossGroupHeaderBand)component).SortDirection).ToString();
                        table["summarySortDirection"] = ((int)((StiCrossGroupHeaderBand)component).SummarySortDirection).ToString();
                        table["summaryExpression"] = StiEncodingHelper.Encode(((object)((StiCrossGroupHeaderBand)component).SummaryExpression).ToString());
                        table["summaryType"] = ((int)((StiCrossGroupHeaderBand)component).SummaryType).ToString();
                        
                        table["conditions"] = GetConditionsProperty(component);
                        table["keepGroupTogether"] = ((StiCrossGroupHeaderBand)component).KeepGroupTogether;
                        table["keepGroupHeaderTogether"] = ((StiCrossGroupHeaderBand)component).KeepGroupHeaderTogether;
                        table["enabled"] = ((StiCrossGroupHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiCrossGroupHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiCrossGroupHeaderBand)component).CanShrink;
                        table["canBreak"] = ((StiCrossGroupHeaderBand)component).CanBreak;
                    }
                    break;
                #endregion

                #region StiCrossGroupFooterBand
                // Cross group footer band case. It sends a single keep-together flag for the
                // footer.
                case "StiCrossGroupFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiCrossGroupFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiCrossGroupFooterBand)component).Border);

                        table["printOn"] = ((StiCrossGroupFooterBand)component).PrintOn.ToString();

                        table["conditions"] = GetConditionsProperty(component);
                        table["enabled"] = ((StiCrossGroupFooterBand)component).Enabled;
                        table["canGrow"] = ((StiCrossGroupFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiCrossGroupFooterBand)component).CanShrink;
                        table["canBreak"] = ((StiCrossGroupFooterBand)component).CanBreak;
                        table["keepGroupFooterTogether"] = ((StiCrossGroupFooterBand)component).KeepGroupFooterTogether;
                    }
                    break;
                #endregion

                #region StiCrossHeaderBand
                // Cross header band case. It has keepHeaderTogether and no print mode key.
                case "StiCrossHeaderBand":
                    {
                        table["brush"] = BrushToStr(((StiCrossHeaderBand)component).Brush);
                        table["border"] = BorderToStr(((StiCrossHeaderBand)component).Border);

                        table["conditions"] = GetConditionsProperty(component);
                        table["enabled"] = ((StiCrossHeaderBand)component).Enabled;
                        table["canGrow"] = ((StiCrossHeaderBand)component).CanGrow;
                        table["canShrink"] = ((StiCrossHeaderBand)component).CanShrink;
                        table["canBreak"] = ((StiCrossHeaderBand)component).CanBreak;
                        table["keepHeaderTogether"] = ((StiCrossHeaderBand)component).KeepHeaderTogether;
                    }
                    break;
                #endregion

                #region StiCrossFooterBand
                // Cross footer band case. It mirrors the cross header band with
                // keepFooterTogether.
                case "StiCrossFooterBand":
                    {
                        table["brush"] = BrushToStr(((StiCrossFooterBand)component).Brush);
                        table["border"] = BorderToStr(((StiCrossFooterBand)component).Border);

                        table["conditions"] = GetConditionsProperty(component);
                        table["enabled"] = ((StiCrossFooterBand)component).Enabled;
                        table["canGrow"] = ((StiCrossFooterBand)component).CanGrow;
                        table["canShrink"] = ((StiCrossFooterBand)component).CanShrink;
                        table["canBreak"] = ((StiCrossFooterBand)component).CanBreak;
                        table["keepFooterTogether"] = ((StiCrossFooterBand)component).KeepFooterTogether;
                    }
                    break;
                #endregion

                #region StiCrossDataBand
                // Cross data band case. It has the data band's binding keys but no page-break,
                // column-break or multi-column layout keys.
                case "StiCrossDataBand":
                    {
                        table["brush"] = BrushToStr(((StiCrossDataBand)component).Brush);
                        table["border"] = BorderToStr(((StiCrossDataBand)component).Border);

                        table["sortData"] = GetSortDataProperty(component);
                        // Filters use the same three-step encoding as the data band, so one client
                        // decoder serves every data component.
                        table["filterData"] = StiEncodingHelper.Encode(JSON.Encode(GetFiltersObject(((StiCrossDataBand)component).Filters)));
                        table["filterEngine"] = ((StiCrossDataBand)component).FilterEngine.ToString();
                        table["filterMode"] = ((StiCrossDataBand)component).FilterMode.ToString();
                        table["filterOn"] = ((StiCrossDataBand)component).FilterOn;
                        table["dataSource"] = ((StiCrossDataBand)component).DataSource != null ? ((StiCrossDataBand)component).DataSource.Name : "[Not Assigned]";
                        table["dataRelation"] = ((StiCrossDataBand)component).DataRelation != null ? ((StiCrossDataBand)component).DataRelation.NameInSource : "[Not Assigned]";
                        table["masterComponent"] = ((StiCrossDataBand)component).MasterComponent != null ? ((StiCrossDataBand)component).MasterComponent.Name : "[Not Assigned]";
                        table["countData"] = ((StiCrossDataBand)component).CountData.ToString();
                        table["oddStyle"] = !string.IsNullOrEmpty(((StiCrossDataBand)component).OddStyle) ? ((StiCrossDataBand)component).OddStyle : "[None]";
                        table["evenStyle"] = !string.IsNullOrEmpty(((StiCrossDataBand)component).EvenStyle) ? ((StiCrossDataBand)component).EvenStyle : "[None]";
                        table["businessObject"] = ((StiCrossDataBand)component).BusinessObject != null ? ((StiCrossDataBand)component).BusinessObject.GetFullName() : "[Not Assigned]";
                        table["calcInvisible"] = ((StiCrossDataBand)component).CalcInvisible;

                        table["conditions"] = GetConditionsProperty(component);
                        table["printIfDetailEmpty"] = ((StiCrossDataBand)component).PrintIfDetailEmpty;
                        table["keepDetailsTogether"] = ((StiCrossDataBand)component).KeepDetailsTogether;
                        table["enabled"] = ((StiCrossDataBand)component).Enabled;
                        table["canGrow"] = ((StiCrossDataBand)component).CanGrow;
                        table["canShrink"] = ((StiCrossDataBand)component).CanShrink;
                        table["canBreak"] = ((StiCrossDataBand)component).CanBreak;
                    }
                    break;
                    #endregion
            }

            // The table is returned with the common entries, which are always present, plus
            // whatever the matching case added. For an unmatched type only the common entries are
            // present.
            return table;
        }
        #endregion
    }
}
