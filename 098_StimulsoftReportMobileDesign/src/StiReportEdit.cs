/*
 * Reads and writes properties of report objects by dotted property paths through reflection,
 * converting each value to and from text: numbers with dot decimals, colors as comma lists, fonts,
 * brushes and borders as '!'-separated fields, strings and expressions base64-encoded behind a
 * Base64Code; prefix, and images as data URLs. For strings, expressions, margins and Size, the
 * format GetPropertyValue writes is the one SetPropertyValue parses back. It also builds
 * per-component layout data for a page: rectangle, parent, nesting depth, index and children. It
 * applies moves and resizes with grid alignment, then re-sorts bands and corrects the page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Web;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Styles;


namespace Stimulsoft.Report.MobileDesign {
    internal partial class StiReportEdit {
        /// <summary>
        /// Sets some property of the report.
        /// </summary>
        public static void SetPropertyValue(StiReport report, string propertyName, object owner, object value) {
            // Get property info object
            PropertyInfo pi = null;
            // A dotted name such as "Border.Color" walks a chain of properties, while a single
            // name is looked up directly on owner.
            string[] names = propertyName.Split('.');
            object obj = null;
            if (names.Length == 1) {
                pi = owner.GetType().GetProperty(propertyName);
            }
            else {
                // Each step stores the current holder in obj before replacing owner with the
                // property's value. After the loop, pi is the last property and obj is the object
                // holding it: for "Border.Color" on a component, pi ends as Color and obj as the
                // component's Border. An unknown segment returns without changing anything.
                for (int index = 0; index < names.Length; index++) {
                    obj = owner;
                    pi = owner.GetType().GetProperty(names[index]);
                    if (pi != null) owner = pi.GetValue(owner, null);
                    else return;
                }
                // The loop left owner pointing at the final property's current value, so it is
                // reset to that property's holder before the value is written.
                owner = obj;
            }
            if (pi == null) return;

            // Strings arriving with the Base64Code; prefix are decoded first, matching what
            // GetPropertyValue emits for string and expression values, so the branches below see
            // plain text.
            if (value is string && ((string)value).StartsWith("Base64Code;")) value = StiEncodingHelper.DecodeString(((string)value).Replace("Base64Code;", ""));

            // One else-if chain keyed on the declared property type. Apart from string, bool and
            // the filters collection, every branch casts value to string. Pen style, paper kind
            // and the two group enums arrive as integers, while any other enum reaches Enum.Parse
            // by member name further down, so an enum listed here never reaches that branch.
            if (pi.PropertyType == typeof(string) || pi.PropertyType == typeof(bool)) pi.SetValue(owner, value, null);
            else if (pi.PropertyType == typeof(int)) pi.SetValue(owner, StrToInt((string)value), null);
            else if (pi.PropertyType == typeof(double)) pi.SetValue(owner, StrToDouble((string)value), null);
            else if (pi.PropertyType == typeof(float)) pi.SetValue(owner, (float)StrToDouble((string)value), null);
            else if (pi.PropertyType == typeof(StiPenStyle)) pi.SetValue(owner, (StiPenStyle)StrToInt((string)value), null);
            else if (pi.PropertyType == typeof(PaperKind)) pi.SetValue(owner, (PaperKind)StrToInt((string)value), null);
            else if (pi.PropertyType == typeof(StiGroupSortDirection)) pi.SetValue(owner, (StiGroupSortDirection)StrToInt((string)value), null);
            else if (pi.PropertyType == typeof(StiGroupSummaryType)) pi.SetValue(owner, (StiGroupSummaryType)StrToInt((string)value), null);
            else if (pi.PropertyType == typeof(System.Drawing.Color)) pi.SetValue(owner, StrToColor((string)value), null);
            else if (pi.PropertyType == typeof(StiBrush)) pi.SetValue(owner, StrToBrush((string)value), null);
            else if (pi.PropertyType == typeof(StiBorder)) pi.SetValue(owner, StrToBorder((string)value), null);
            else if (pi.PropertyType == typeof(StiMargins)) {
                // Expects four ';'-separated numbers in the order left;right;top;bottom, the same
                // order GetPropertyValue writes, e.g. "1;1;0.5;0.5".
                StiMargins margins = new StiMargins();
                string[] mms = ((string)value).Split(';');
                margins.Left = StrToDouble(mms[0]);
                margins.Right = StrToDouble(mms[1]);
                margins.Top = StrToDouble(mms[2]);
                margins.Bottom = StrToDouble(mms[3]);
                pi.SetValue(owner, margins, null);
            }
            else if (pi.PropertyType == typeof(Font)) pi.SetValue(owner, StrToFont((string)value), null);
            else if (pi.PropertyType == typeof(Size)) {
                // Starts from the current size, so input without exactly two ';'-separated parts
                // writes the old value back unchanged; "200;100" sets width 200 and height 100.
                Size size = (Size)pi.GetValue(owner, null);
                string[] sizes = ((string)value).Split(';');
                if (sizes.Length == 2) {
                    size.Width = StrToInt(sizes[0]);
                    size.Height = StrToInt(sizes[1]);
                }
                pi.SetValue(owner, size, null);
            }
            else if (pi.PropertyType == typeof(SizeD)) {
                // Same rule as for Size, with the parts parsed as doubles.
                SizeD size = (SizeD)pi.GetValue(owner, null);
                string[] sizes = ((string)value).Split(';');
                if (sizes.Length == 2) {
                    size.Width = StrToDouble(sizes[0]);
                    size.Height = StrToDouble(sizes[1]);
                }
                pi.SetValue(owner, size, null);
            }
            else if (pi.PropertyType == typeof(StiPage)) {
                // The value is a page name resolved through the report's page collection.
                StiPage page = report.Pages[(string)value];
                pi.SetValue(owner, page, null);
            }
            else if (pi.PropertyType.Name.StartsWith("Sti") && pi.PropertyType.Name.EndsWith("Expression") && pi.PropertyType.IsClass) {
                // Any class whose type name starts with Sti and ends with Expression is treated as
                // an expression: the text goes into the existing object's Value property, and when
                // the property holds null nothing is changed.
                object exp = pi.GetValue(owner, null);
                if (exp != null) {
                    PropertyInfo piNew = exp.GetType().GetProperty("Value");
                    if (piNew != null) piNew.SetValue(exp, (string)value, null);
                }
            }
            else if (pi.PropertyType.IsEnum) pi.SetValue(owner, Enum.Parse(pi.PropertyType, (string)value), null);
            else if (pi.PropertyType == typeof(StiDataRelation)) SetDataRelationProperty(owner, (string)value);
            else if (pi.PropertyType == typeof(StiDataSource)) SetDataSourceProperty(owner, (string)value);
            else if (pi.PropertyType == typeof(StiBusinessObject)) SetBusinessObjectProperty(owner, (string)value);
            else if (pi.PropertyType == typeof(StiComponent)) SetMasterComponentProperty(owner, (string)value);
            else if (pi.PropertyType == typeof(StiFiltersCollection)) SetFiltersProperty(owner, (Hashtable)value);
            else if (pi.PropertyType == typeof(string[]) && propertyName == "Sort") SetSortDataProperty((StiComponent)owner, (string)value);

            // Images sit outside the chain above. A string starting with data:image is decoded
            // into an image, and any other value, including an empty string, clears the property.
            if (pi.PropertyType == typeof(Image)) {
                var imgData = value as string;
                if (!string.IsNullOrEmpty(imgData) && imgData.StartsWith("data:image")) {
                    pi.SetValue(owner, Base64ToImage(imgData), null);
                } else {
                    pi.SetValue(owner, null, null);
                }
            }

            // Conditions, interaction and text format receive value uncast, and their helpers do
            // the conversion.
            if (pi.PropertyType == typeof(StiConditionsCollection)) SetConditionsProperty(owner, value);
            if (pi.PropertyType == typeof(StiInteraction)) SetInteractionProperty(owner, value);
            if (pi.PropertyType == typeof(StiFormatService)) SetTextFormatProperty(owner, value);
        }

        /// <summary>
        /// Gets some property of the report.
        /// </summary>
        public static object GetPropertyValue(string propertyName, object owner) {
            // Uses the same dotted-path walk as SetPropertyValue to find the final property and
            // its holder, then turns the value into text.
            if (owner == null) return null;
            PropertyInfo pi = null;
            string[] names = propertyName.Split('.');
            object obj = null;
            if (names.Length == 1) {
                pi = owner.GetType().GetProperty(propertyName);
            }
            else {
                for (int index = 0; index < names.Length; index++) {
                    obj = owner;
                    pi = owner.GetType().GetProperty(names[index]);
                    if (pi != null) owner = pi.GetValue(owner, null);
                    else return null;
                }
                owner = obj;
            }
            if (pi == null) return null;

            var value = pi.GetValue(owner, null);
            // A null property value yields an empty string, which keeps it apart from the null
            // returned for a null owner or an unknown property.
            if (value == null) return string.Empty;
            // Plain strings and the three expression types below are encoded and prefixed with
            // Base64Code;, which SetPropertyValue strips and decodes.
            if (value is string) return "Base64Code;" + StiEncodingHelper.Encode((string)value);
            // A bool is returned boxed as bool rather than as text, unlike every other case here.
            if (value is bool) return (bool)value;
            // Commas become dots, so a value formatted under a culture with a decimal comma is
            // sent as 12.5 rather than 12,5.
            if ((value is double) || (value is float)) return value.ToString().Replace(",", ".");
            if (value is int) return value.ToString();
            // Pen style goes out as its integer, matching the integer cast in SetPropertyValue;
            // other enums fall through to ToString and are written as their member name.
            if (value is StiPenStyle) return ((int)value).ToString();
            if (value is StiExpression) return "Base64Code;" + StiEncodingHelper.Encode(((StiExpression)value).Value);
            if (value is StiArgumentExpression) return "Base64Code;" + StiEncodingHelper.Encode(((StiArgumentExpression)value).Value);
            if (value is StiListOfArgumentsExpression) return "Base64Code;" + StiEncodingHelper.Encode(((StiListOfArgumentsExpression)value).Value);
            if (value is System.Drawing.Color) return GetStringFromColor((System.Drawing.Color)value);
            if (value is StiBrush) return BrushToStr((StiBrush)value);
            if (value is StiBorder) return BorderToStr((StiBorder)value);
            if (value is Font) return FontToStr((Font)value);
            // Written as width;height, the pair the Size branch of SetPropertyValue splits on ';'.
            if (value is System.Drawing.Size) return ((System.Drawing.Size)value).Width + ";" + ((System.Drawing.Size)value).Height;
            // Data relations, data sources and business objects are identified by name: relations
            // by NameInSource, sources by Name and business objects by their full name.
            if (value is StiDataRelation) return ((StiDataRelation)value).NameInSource;
            if (value is StiDataSource) return ((StiDataSource)value).Name;
            if (value is StiBusinessObject) return ((StiBusinessObject)value).GetFullName();

            // Filters and sort are read from the holder object, not from the property value, so
            // owner (restored by the path walk) is passed.
            if (value is StiFiltersCollection) return GetFiltersProperty(owner);
            if (value is string[] && propertyName == "Sort") return GetSortDataProperty((StiComponent)owner);

            if (value is Image) {
                return value == null ? string.Empty : ImageToBase64((Image)value);
            }
            // Uses the order left;right;top;bottom, matching the margins branch of
            // SetPropertyValue.
            if (value is StiMargins) return string.Format("{0};{1};{2};{3}", ((StiMargins)value).Left, ((StiMargins)value).Right, ((StiMargins)value).Top, ((StiMargins)value).Bottom);
            // Events are represented only by their script text.
            if (value is StiEvent) return ((StiEvent)value).Script;
            // Any type not matched above falls back to ToString.
            return value.ToString();
        }

        /// <summary>
        /// Returns a filter property.
        /// </summary>
        public static Hashtable GetFiltersProperty(object obj) {
            // Packs the three filter settings under fixed keys that SetFiltersProperty reads back,
            // so a key renamed here must be renamed there too.
            Hashtable filters = new Hashtable();
            filters["filterData"] = GetFilterDataProperty(obj);
            filters["filterOn"] = GetFilterOnProperty(obj);
            filters["filterMode"] = GetFilterModeProperty(obj);
            return filters;
        }

        /// <summary>
        /// Unpacks the Hashtable built by GetFiltersProperty; a missing key reads as null from the
        /// Hashtable and is passed on as null.
        /// </summary>
        public static void SetFiltersProperty(object obj, Hashtable value) {
            SetFilterDataProperty(obj, value["filterData"]);
            SetFilterOnProperty(obj, value["filterOn"]);
            SetFilterModeProperty(obj, value["filterMode"]);
        }

        /// <summary>
        /// Lowercases only the first character. text must be non-empty, since text[0] on an empty
        /// string throws IndexOutOfRangeException.
        /// </summary>
        public static string LowerFirstChar(string text) {
            return text[0].ToString().ToLower() + text.Substring(1);
        }

        /// <summary>
        /// Capitalizes the first letter of each dot-separated segment, so "border.color" becomes
        /// "Border.Color"; every segment must be non-empty.
        /// </summary>
        public static string UpperFirstChar(string text) {
            var parts = text.Split('.');
            if (parts.Length == 1) return text[0].ToString().ToUpper() + text.Substring(1);
            string value = string.Empty;
            foreach (var part in parts) {
                // Adds the dot before every segment except the first.
                if (value != string.Empty) value += ".";
                value += part[0].ToString().ToUpper() + part.Substring(1);
            }
            return value;
        }

        /// <summary>
        /// Expects a data URL and keeps only the text after the "base64," marker: the index is the
        /// marker's position plus its seven characters.
        /// </summary>
        public static Image Base64ToImage(string base64String) {
            int index = base64String.IndexOf("base64,") + 7;
            base64String = base64String.Substring(index);

            return StiImageConverter.StringToImage(base64String);
        }

        /// <summary>
        /// Picks the data URL media type by testing the bytes for metafile, BMP, JPEG, GIF and SVG
        /// in that order, falling back to PNG when none matches.
        /// </summary>
        public static string ImageToBase64(byte[] image) {
            string contentType = "data:image/png;base64,";
            if (StiImageHelper.IsMetafile(image)) contentType = "data:image/x-wmf;base64,";
            else if (StiImageHelper.IsBmp(image)) contentType = "data:image/bmp;base64,";
            else if (StiImageHelper.IsJpeg(image)) contentType = "data:image/jpeg;base64,";
            else if (StiImageHelper.IsGif(image)) contentType = "data:image/gif;base64,";
            else if (StiImageHelper.IsSvg(image)) contentType = "data:image/svg+xml;base64,";

            return contentType + Convert.ToBase64String(image);
        }

        /// <summary>
        /// Converts the image to bytes first, so the format checks above apply to it.
        /// </summary>
        public static string ImageToBase64(Image image) {
            return ImageToBase64(StiImageConverter.ImageToBytes(image, false));
        }

        #region Helper

        /// <summary>
        /// Represents converting common types of properties to the string, the necessary format for sending to the client side.
        /// </summary>
        public static string FontToStr(Font font) {
            // Produces name!size!bold!italic!underline!strikeout with each style as 1 or 0, e.g.
            // "Arial!10!1!0!0!0" for bold 10-point Arial.
            return string.Format("{0}!{1}!{2}!{3}!{4}!{5}",
                font.Name,
                font.Size.ToString(),
                font.Bold ? "1" : "0",
                font.Italic ? "1" : "0",
                font.Underline ? "1" : "0",
                font.Strikeout ? "1" : "0");
        }

        /// <summary>
        /// Encodes a brush as a type code followed by '!'-separated fields: 0 empty, 1 solid, 2
        /// hatch, 3 gradient, 4 glare, 5 glass. A null brush, or one matching none of these types,
        /// yields "none".
        /// </summary>
        public static string BrushToStr(StiBrush brush) {
            string brushText = "none";
            // EmptyBrush
            if (brush is StiEmptyBrush) {
                brushText = "0";
            }
            // SolidBrush
            else if (brush is StiSolidBrush) {
                var brushSolid = brush as StiSolidBrush;
                // Opaque red gives "1!255,0,0".
                brushText = string.Format("1!{0}", GetStringFromColor(brushSolid.Color));
            }
            // HatchBrush
            else if (brush is StiHatchBrush) {
                var brushHatch = brush as StiHatchBrush;
                // The hatch style is sent as its integer value after the fore and back colors.
                brushText = string.Format("2!{0}!{1}!{2}", GetStringFromColor(brushHatch.ForeColor), GetStringFromColor(brushHatch.BackColor), ((int)brushHatch.Style).ToString());
            }
            // GradientBrush
            else if (brush is StiGradientBrush) {
                var brushGradient = brush as StiGradientBrush;
                brushText = string.Format("3!{0}!{1}!{2}", GetStringFromColor(brushGradient.StartColor), GetStringFromColor(brushGradient.EndColor), brushGradient.Angle.ToString());
            }
            // GlareBrush
            else if (brush is StiGlareBrush) {
                var brushGlare = brush as StiGlareBrush;
                brushText = string.Format("4!{0}!{1}!{2}!{3}!{4}", GetStringFromColor(brushGlare.StartColor), GetStringFromColor(brushGlare.EndColor), brushGlare.Angle.ToString(), brushGlare.Focus.ToString(), brushGlare.Scale.ToString());
            }
            // GlassBrush
            else if (brush is StiGlassBrush) {
                var brushGlass = brush as StiGlassBrush;
                brushText = string.Format("5!{0}!{1}!{2}", GetStringFromColor(brushGlass.Color), brushGlass.Blend.ToString(), brushGlass.DrawHatch ? "1" : "0");
            }
            return brushText;
        }

        public static string BorderToStr(StiBorder border) {
            // The four side flags, in left, top, right, bottom order, form one comma-joined field.
            // Size, color, style number, shadow flag, shadow size, shadow brush and the topmost
            // flag follow, separated by '!'. The shadow brush text has '!' separators of its own
            // and is nested as a single field through StiEncodingHelper.Encode.
            return string.Format("{0},{1},{2},{3}!{4}!{5}!{6}!{7}!{8}!{9}!{10}",
                border.IsLeftBorderSidePresent ? "1" : "0",
                border.IsTopBorderSidePresent ? "1" : "0",
                border.IsRightBorderSidePresent ? "1" : "0",
                border.IsBottomBorderSidePresent ? "1" : "0",
                border.Size.ToString(),
                GetStringFromColor(border.Color),
                ((int)border.Style).ToString(),
                border.DropShadow ? "1" : "0",
                border.ShadowSize.ToString(),
                StiEncodingHelper.Encode(BrushToStr(border.ShadowBrush)),
                border.Topmost ? "1" : "0"
            );
        }

        /// <summary>
        /// Fully transparent colors become "transparent" whatever their RGB. Opaque colors omit
        /// alpha ("255,0,0" for red), and partly transparent ones put alpha first ("128,255,0,0").
        /// </summary>
        public static string GetStringFromColor(System.Drawing.Color color) {
            if (color.A == 0) {
                return "transparent";
            }
            else if (color.A == 255) {
                return string.Format("{0},{1},{2}",
                    color.R.ToString(),
                    color.G.ToString(),
                    color.B.ToString());
            }
            else {
                return string.Format("{0},{1},{2},{3}",
                    color.A.ToString(),
                    color.R.ToString(),
                    color.G.ToString(),
                    color.B.ToString());
            }
        }

        /// <summary>
        /// Adds the component first. When it has no name, one is generated through StiNameCreation
        /// using the page's report. The component ends up selected.
        /// </summary>
        public static void AddComponentToPage(StiComponent component, StiPage currentPage) {
            currentPage.Components.Add(component);
            if (string.IsNullOrEmpty(component.Name))
                component.Name = StiNameCreation.CreateName(currentPage.Report, StiNameCreation.GenerateName(component));
            component.Select();
        }

        public static string GetParentName(StiComponent comp) {
            if (comp.Parent != null) return comp.Parent.Name;
            return string.Empty;
        }

        /// <summary>
        /// Returns the nesting depth below the page: a component directly on the page gives 0, one
        /// inside a band on the page gives 1, and one in a panel inside that band gives 2. A
        /// component without a parent also gives 0.
        /// </summary>
        public static int GetParentIndex(StiComponent comp) {
            int result = 0;


            // A cross-line primitive spans a start point and an end point, so its depth is the
            // deeper of the two.
            if (comp is StiCrossLinePrimitive) {
                var parentStart = GetParentIndex((comp as StiCrossLinePrimitive).GetStartPoint());
                var parentEnd = GetParentIndex((comp as StiCrossLinePrimitive).GetEndPoint());
                return Math.Max(parentStart, parentEnd);
            }

            var parent = comp.Parent;
            while (true) {
                if (parent == null || parent is StiPage) break;
                parent = parent.Parent;
                result++;
            }
            return result;
        }

        /// <summary>
        /// Returns the component's position in its parent's component list, or the list length if
        /// the component is not found; Parent must not be null.
        /// </summary>
        public static int GetComponentIndex(StiComponent component) {
            var comps = component.Parent.GetComponentsList();
            var index = 0;
            foreach (var comp in comps) {
                if (comp == component) return index;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Returns the names of all components that are child on the current component separated by commas.
        /// </summary>
        public static string GetAllChildComponents(StiComponent component) {
            // Matches by parent name rather than reference over every component from the page's
            // GetComponents, listing only those whose direct parent has this component's name.
            var childComps = string.Empty;
            if (component == null) return childComps;

            var page = component.Page;
            if (page == null) return childComps;

            var allComponents = page.GetComponents();
            foreach (StiComponent comp in allComponents) {
                // A cross-line primitive counts as a child when either its start point or its end
                // point has this component as parent.
                if (comp is StiCrossLinePrimitive) {
                    var mStart = (comp as StiCrossLinePrimitive).GetStartPoint();
                    var mEnd = (comp as StiCrossLinePrimitive).GetEndPoint();

                    if (GetParentName(mStart) == component.Name || GetParentName(mEnd) == component.Name) {
                        childComps += comp.Name + ",";
                    }
                }
                else if (GetParentName(comp) == component.Name) {
                    childComps += comp.Name + ",";
                }
            }
            // Drops the trailing comma, giving e.g. "Text1,Text2"; an empty result stays empty.
            if (childComps != "") childComps = childComps.Substring(0, childComps.Length - 1);

            return childComps;
        }

        /// <summary>
        /// Builds, for each component on the page and keyed by its name, the layout data used to
        /// rebuild the page: rectangle, parent name and depth, index within the parent, child
        /// names, and left and top as strings.
        /// </summary>
        public static Hashtable GetPropsRebuildPage(StiReport report, StiPage currentPage) {
            var props = new Hashtable();
            foreach (StiComponent comp in currentPage.GetComponents()) {
                var compProps = new Hashtable();
                props[comp.Name] = compProps;
                compProps["componentRect"] = GetComponentRect(comp);
                compProps["parentName"] = GetParentName(comp);
                compProps["parentIndex"] = GetParentIndex(comp).ToString();
                compProps["componentIndex"] = GetComponentIndex(comp).ToString();
                compProps["childs"] = GetAllChildComponents(comp);
                compProps["clientLeft"] = DoubleToStr(comp.Left);
                compProps["clientTop"] = DoubleToStr(comp.Top);
            }

            return props;
        }

        /// <summary>
        /// Maps each page name to its position in the report as a string, so the first page maps to
        /// "0".
        /// </summary>
        internal static Hashtable GetPageIndexes(StiReport report) {
            var props = new Hashtable();
            for (int index = 0; index < report.Pages.Count; index++) {
                props[report.Pages[index].Name] = index.ToString();
            }

            return props;
        }

        /// <summary>
        /// Moves or resizes comp by a delta rather than to an absolute rectangle. Differences
        /// between the current rectangle (converted from hundredths of an inch into page units) and
        /// the requested one are grid-aligned and passed to the page's ChangePosition.
        /// </summary>
        public static void SetComponentRectWithOffset(StiComponent comp, RectangleD newCompRect, string command, string resizeType, Hashtable compProps) {
            var currentPage = comp.Page;
            var currentRect = currentPage.Unit.ConvertFromHInches(comp.GetPaintRectangle());

            // Clears selection across the page, so the only component this method selects is comp,
            // just before ChangePosition.
            foreach (StiComponent componentSel in currentPage.GetComponents()) {
                componentSel.IsSelected = false;
            }
            var alignedRect = new RectangleD();
            // Multi resize types send position and size deltas together. X and Y are current minus
            // requested, while width and height are requested minus current: moving left from 50
            // to 60 and widening from 20 to 30 gives (-10, 0, 10, 0).
            if (!string.IsNullOrEmpty(resizeType) && resizeType.StartsWith("Multi")) {
                alignedRect = new RectangleD(
                        currentRect.Left - newCompRect.Left,
                        currentRect.Top - newCompRect.Top,
                        newCompRect.Width - currentRect.Width,
                        newCompRect.Height - currentRect.Height).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
            }
            else if (command == "MoveComponent") {
                // A move carries only the position delta, with zero width and height.
                alignedRect = new RectangleD(
                        currentRect.Left - newCompRect.Left,
                        currentRect.Top - newCompRect.Top,
                        0,
                        0).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
            }
            else if (command == "ResizeComponent") {

                // The invert flags come from compProps, and a missing key counts as false.
                var invertWidth = compProps["invertWidth"] != null && (bool)compProps["invertWidth"];
                var invertHeight = compProps["invertHeight"] != null && (bool)compProps["invertHeight"];

                // Dragging a left or top edge changes position and size by the same amount, while
                // a right or bottom edge changes only size. Without inversion, dragging the left
                // edge from 50 to 45 gives (5, 0, 5, 0). With invertWidth, both parts become
                // -(current width + requested width), e.g. -(20 + 5) = -25.
                switch (resizeType) {
                    case "Left":
                        alignedRect = new RectangleD(
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        0,
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        0
                        ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                         break;

                    // ResizeWidth, ResizeHeight and ResizeDiagonal share the arithmetic of the
                    // Right, Bottom and RightBottom edges.
                    case "Right":
                    case "ResizeWidth":
                        alignedRect = new RectangleD(
                        0,
                        0,
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (newCompRect.Width - currentRect.Width),
                        0
                        ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                          break;

                    case "Top":
                        alignedRect = new RectangleD(
                        0,
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top),
                        0,
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top)
                        ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                           break;
                    case "Bottom":
                    case "ResizeHeight":
                        alignedRect = new RectangleD(
                        0,
                        0,
                        0,
                        invertHeight? -(currentRect.Height + newCompRect.Height)  :(newCompRect.Height - currentRect.Height)
                        ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                         break;
                    // Corner handles combine the horizontal and vertical rules of their two edges.
                    case "LeftTop":
                        alignedRect = new RectangleD(
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top),
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top)
                    ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                        break;

                    case "LeftBottom":
                        alignedRect = new RectangleD(
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        0,
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (currentRect.Left - newCompRect.Left),
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (newCompRect.Height - currentRect.Height)
                    ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                        break;

                    case "RightTop":
                        alignedRect = new RectangleD(
                        0,
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top),
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (newCompRect.Width - currentRect.Width),
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (currentRect.Top - newCompRect.Top)
                    ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                        break;

                    case "RightBottom":
                    case "ResizeDiagonal":
                        alignedRect = new RectangleD(
                        0,
                        0,
                        invertWidth ? -(currentRect.Width + newCompRect.Width) : (newCompRect.Width - currentRect.Width),
                        invertHeight ? -(currentRect.Height + newCompRect.Height) : (newCompRect.Height - currentRect.Height)
                    ).AlignToGrid(currentPage.GridSize, comp.Report.Info.AlignToGrid);
                        break;
                }
            }
            // Selects comp just before the page applies the delta, since ChangePosition is called
            // on the page, not on comp.
            comp.Select();
            currentPage.ChangePosition(alignedRect);

            // A cross-line primitive takes its end points from the rectangle after the move, so
            // the paint rectangle is read again here.
            if (comp is StiCrossLinePrimitive) {
                ChangeRectPrimitivePoints(comp, currentPage.Unit.ConvertFromHInches(comp.GetPaintRectangle()));
            }

            // Cross bands are re-sorted by left position and all other bands by top position, so
            // band order in the container follows their new placement.
            if (comp is StiCrossDataBand || comp is StiCrossHeaderBand || comp is StiCrossFooterBand || comp is StiCrossGroupHeaderBand || comp is StiCrossGroupFooterBand) {
                comp.GetContainer().Components.SortBandsByLeftPosition();
            }
            else if (comp is StiBand) {
                comp.GetContainer().Components.SortBandsByTopPosition();
            }
            // The page is corrected only after the band sort, as in SetComponentRect; Normalize
            // and Invert follow only on this offset path.
            comp.Page.Correct();
            comp.Page.Normalize();
            comp.Invert();
        }

        /// <summary>
        /// This method is designed to change the size of the component, taking into account the grid of the current page.
        /// </summary>
        public static void SetComponentRect(StiComponent component, RectangleD rect, bool alignToGrid = true) {
            // Unlike SetComponentRectWithOffset, rect is the absolute new rectangle, and other
            // components' selection is left as it is.
            component.Select();
            if (alignToGrid) {
                // Alignment uses the page's grid size and passes along the report's AlignToGrid
                // setting.
                rect = rect.AlignToGrid(component.Page.GridSize, component.Report.Info.AlignToGrid);
            }
            // For cross-line primitives the end points move to the new rectangle before the
            // rectangle itself is applied.
            if (component is StiCrossLinePrimitive) {
                ChangeRectPrimitivePoints(component, rect);
            }
            component.SetPaintRectangle(rect);
            // Same band re-sort as after an offset move: cross bands by left position, other bands
            // by top position.
            if (component is StiCrossDataBand || component is StiCrossHeaderBand || component is StiCrossFooterBand || component is StiCrossGroupHeaderBand || component is StiCrossGroupFooterBand) {
                component.GetContainer().Components.SortBandsByLeftPosition();
            }
            else if (component is StiBand) {
                component.GetContainer().Components.SortBandsByTopPosition();
            }
            component.Page.Correct();
        }

        public static string GetComponentRect(StiComponent component) {
            // Returns left!top!width!height from GetPaintRectangle(false, false), each value
            // formatted by DoubleToStr.
            var rect = component.GetPaintRectangle(false, false);
            return string.Format("{0}!{1}!{2}!{3}",
                DoubleToStr(rect.Left),
                DoubleToStr(rect.Top),
                DoubleToStr(rect.Width),
                DoubleToStr(rect.Height));
        }

        /// <summary>
        /// Returns the page as width!height.
        /// </summary>
        public static string GetPageSize(StiPage page) {
            return string.Format("{0}!{1}",
                DoubleToStr(page.PageWidth),
                DoubleToStr(page.PageHeight));
        }

        /// <summary>
        /// Margins go out as left!top!right!bottom, unlike the left;right;top;bottom string
        /// GetPropertyValue produces for StiMargins.
        /// </summary>
        public static string GetPageMargins(StiPage page) {
            var mg = page.Margins;
            return string.Format("{0}!{1}!{2}!{3}",
                DoubleToStr(mg.Left),
                DoubleToStr(mg.Top),
                DoubleToStr(mg.Right),
                DoubleToStr(mg.Bottom));
        }
        #endregion
    }
}
