/*
 * Builds a new StiForm from a parsed PDF import document, one form page per source page, scaling
 * every position and size by the same 4/3 factor and recomputing each top edge as the page height
 * minus the source Y and height. Each page gets its size, margins and optional background image
 * first. Then three source collections are walked in a fixed order: colour surfaces, which become
 * the page background colour or panels; typed elements, which go through a chain of type checks to
 * matching form elements; and text runs, which become labels. Colours go through
 * StiPdfImportUtils.BuildColor, and the length of each component list picks the overload and, for
 * most field kinds, whether a colour is set at all. The AllElementsEnabled flag clears ReadOnly on
 * every element kind that copies it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;

using Stimulsoft.Form.Pdf.Export;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Utils;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Import.Image
{
    /// <summary>
    /// Has only a static method and no fields, so separate calls share nothing beyond the objects
    /// passed to them.
    /// </summary>
    public class StiPdfImport
    {
        #region Methods
        /// <summary>
        /// Returns a freshly built form and only reads from the document. Nothing here checks
        /// document, its Pages or a page's collections for null, so callers must supply all of
        /// them. AllElementsEnabled, when true, makes each imported field writable whatever its
        /// source read-only flag says. Elements are appended to each page in processing order:
        /// surface panels first, then typed elements in source order, then text labels.
        /// </summary>
        public static StiForm StiImportFromPdf(StiPdfImportDocument document, bool AllElementsEnabled)
        {
            // A single decimal factor of about 4/3 applied to every coordinate, size and padding.
            // For example, a 612 by 792 source page becomes 816 by 1056, and a 36 padding becomes
            // 48.
            var size = 1.3333333333333333333333333333m;
            // Page 0 is not created in the loop. The loop writes to result.Pages[0] directly, so
            // it relies on StiForm.GetEmpty() returning a form that already holds one page.
            var result = StiForm.GetEmpty();
            for (int index = 0; index < document.Pages.Count; index++)
            {
                // Every later source page gets a new StiFormPage appended here, which keeps
                // result.Pages[index] aligned with document.Pages[index] for the rest of the
                // iteration.
                if (index > 0)
                {
                    var page = new StiFormPage();
                    result.Pages.Add(page);
                }
                // Width and height are scaled independently by the same factor, so the aspect
                // ratio is kept.
                result.Pages[index].Width = document.Pages[index].Width * size;
                result.Pages[index].Height = document.Pages[index].Height * size;
                // The source padding is one value, so all four margins come out equal after
                // scaling.
                result.Pages[index].Margins = new StiPadding(document.Pages[index].Padding * size);

                // The background image is copied only when the list exists and holds at least one
                // entry. ToArray gives the form page its own array, separate from the source list.
                if (document.Pages[index].BackgroundImage != null && document.Pages[index].BackgroundImage.Count > 0)
                {
                    result.Pages[index].BackgroundImage = document.Pages[index].BackgroundImage.ToArray();
                }
                // Surfaces are handled before any other element, so their panels come first in the
                // page's Elements list.
                foreach (StiPdfImportColorSurfaceElement element in document.Pages[index].ColorSurfaceCollection)
                {
                    // A colour surface exactly as large as the page (exact decimal equality, no
                    // tolerance) becomes the page background colour and is not added as a panel;
                    // the colour list may hold four entries (alpha first) or three.
                    if (element.Geometry.Height == document.Pages[index].Height && element.Geometry.Width == document.Pages[index].Width)
                    {
                        // Only a list with exactly four entries uses the four-argument BuildColor.
                        // Any other count takes the three-argument overload with the first three
                        // entries, and this page-background branch has no try around it.
                        if (element.ARGBBackground.Count == 4)
                            result.Pages[index].BackgroundColor = StiPdfImportUtils.BuildColor(element.ARGBBackground[0], element.ARGBBackground[1], element.ARGBBackground[2], element.ARGBBackground[3]);
                        else
                            result.Pages[index].BackgroundColor = StiPdfImportUtils.BuildColor(element.ARGBBackground[0], element.ARGBBackground[1], element.ARGBBackground[2]);
                    }
                    else
                    {
                        // Any surface that does not exactly match the page size becomes a
                        // borderless-by-default panel with an empty label placed at the surface's
                        // rectangle.
                        var panel = new StiPanelElement();
                        if (element.ARGBBackground.Count == 4)
                            panel.BackgroundColor = StiPdfImportUtils.BuildColor(element.ARGBBackground[0], element.ARGBBackground[1], element.ARGBBackground[2], element.ARGBBackground[3]);
                        else
                        {
                            // When the three-component build throws, the exception is swallowed
                            // and the panel keeps whatever background colour it was created with.
                            try
                            {
                                panel.BackgroundColor = StiPdfImportUtils.BuildColor(element.ARGBBackground[0], element.ARGBBackground[1], element.ARGBBackground[2]);
                            }
                            catch
                            {

                            }
                        }
                        // The label is cleared and the padding zeroed so only the coloured
                        // rectangle remains, with no caption or inner spacing.
                        panel.Label.Value = "";
                        panel.Padding = new StiPadding(0);
                        // The top edge is the page height minus the surface's Y and height, then
                        // scaled. For example, on a 792-high page, a surface at x 50, y 100, width
                        // 200, height 20 gives left about 66.67, top 672 × 4/3 = 896, width about
                        // 266.67 and height 26.67 + 2 = 28.67. The max height passed stays at
                        // 26.67, without the extra 2.
                        panel.Geometry = new StiRectangleGeometry(element.Geometry.X * size,
                                                                 (document.Pages[index].Height - element.Geometry.Y - element.Geometry.Height) * size,
                                                                  element.Geometry.Width * size, element.Geometry.Height * size + 2)
                                                                  .WithMaxHeight(element.Geometry.Height * size)
                                                                  .WithMaxWidth(element.Geometry.Width * size);
                        // Border colour follows three cases. With NeedBorder set, the colour comes
                        // from the border list. Without it and with an empty border list, the pen
                        // is made transparent. Without it but with a non-empty list, the pen
                        // colour is left at the panel's default.
                        if (element.NeedBorder)
                        {
                            if (element.ARGBBorderColor.Count == 4)
                                panel.Border.PenColor = StiPdfImportUtils.BuildColor(element.ARGBBorderColor[0], element.ARGBBorderColor[1], element.ARGBBorderColor[2], element.ARGBBorderColor[3]);
                            else
                            {
                                // As with the background, a failing three-component border colour
                                // is caught and the pen colour stays unchanged.
                                try
                                {
                                    panel.Border.PenColor = StiPdfImportUtils.BuildColor(element.ARGBBorderColor[0], element.ARGBBorderColor[1], element.ARGBBorderColor[2]);
                                }
                                catch
                                {

                                }
                            }
                        }
                        else if (element.ARGBBorderColor.Count == 0)
                        {
                            panel.Border.PenColor = System.Drawing.Color.Transparent;
                        }
                        // The panel joins the page's element list. A surface that became the page
                        // background adds nothing here.
                        result.Pages[index].Elements.Add(panel);
                    }
                }
                // Null entries are skipped. For the rest, the first matching type check in the
                // chain decides the form element, and a type matching none of them produces
                // nothing. Each source element yields at most one form element, except a
                // single-selection group, which yields one per radio button.
                foreach (StiPdfImportElement element in document.Pages[index].Elements)
                {
                    if (element != null)
                    {
                        // A path element is turned into a line element laid over its bounding
                        // rectangle.
                        if (element is StiPdfImportPathElement)
                        {
                            var realElement = element as StiPdfImportPathElement;

                            var line = new StiLineElement();
                            line.Padding = new StiPadding(0);
                            // The thickness is the scaled rectangle height rounded up to a whole
                            // number. For example, a height of 0.5 scales to 0.667 and becomes 1,
                            // and a height of 3 scales to 4 and stays 4.
                            line.LineThickness = (int)Math.Ceiling(realElement.Geometry.Height * size);
                            // Same position and flip as the panels, but the height gets no extra
                            // 2, so it equals its own max height.
                            line.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // Line colour is applied only from a four-entry list. With three
                            // entries or none, the line keeps its default colour.
                            if (realElement.ARGBBackground.Count == 4)
                            {
                                line.LineColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2], realElement.ARGBBackground[3]);
                            }
                            result.Pages[index].Elements.Add(line);
                        }
                        else if (element is StiPdfImportNotGorizontalPathElement)
                        {
                            // A path described by two points becomes a filled, borderless panel
                            // covering the box between those points. Only PointCollection[0] and
                            // [1] are read, so the list needs at least two entries.
                            var realElement = element as StiPdfImportNotGorizontalPathElement;

                            var panel = new StiPanelElement();
                            // These are ints, and the point coordinates are subtracted as integers
                            // before any scaling.
                            int top = 0;
                            int width = 0;
                            int height = 0;
                            int leftCalc = 0;

                            panel.Label.Value = "";
                            panel.Padding = new StiPadding(0);
                            // The top is the smaller Y of the two points and the height is their
                            // difference. For example, points (10,100) and (10,40) give top 40 and
                            // height 60. Equal Y values give height 0, which is kept as is.
                            if (realElement.PointCollection[0].Y > realElement.PointCollection[1].Y)
                            {
                                height = realElement.PointCollection[0].Y - realElement.PointCollection[1].Y;
                                top = realElement.PointCollection[1].Y;
                            }
                            else
                            {
                                height = realElement.PointCollection[1].Y - realElement.PointCollection[0].Y;
                                top = realElement.PointCollection[0].Y;
                            }

                            // The X span is measured the same way, and the panel's left edge is
                            // taken from the smaller X; leftCalc is set and never read.
                            if (realElement.PointCollection[0].X > realElement.PointCollection[1].X)
                            {
                                width = realElement.PointCollection[0].X - realElement.PointCollection[1].X;
                                leftCalc = realElement.PointCollection[0].X;
                            }
                            else
                            {
                                width = realElement.PointCollection[1].X - realElement.PointCollection[0].X;
                                // This branch also catches equal X values, because the > test
                                // above is false for them. A vertical stroke therefore gets a
                                // width of 1 before scaling, about 1.33 after. A zero height gets
                                // no such minimum.
                                if (width == 0)
                                    width = 1;
                                leftCalc = realElement.PointCollection[1].X;
                            }
                            // Continuing the example on a 792-high page: left is 10 × 4/3 ≈ 13.33,
                            // top is (792 − 40 − 60) × 4/3 ≈ 922.67, width is 1 × 4/3 ≈ 1.33 and
                            // height is 60 × 4/3 = 80. No extra 2 is added to the height.
                            panel.Geometry = new StiRectangleGeometry(Math.Min(realElement.PointCollection[0].X, realElement.PointCollection[1].X) * size,
                                             (document.Pages[index].Height - top - height) * size,
                                             width * size, height * size)
                                              .WithMaxHeight(height * size)
                                              .WithMaxWidth(width * size);
                            // The fill comes only from a four-entry list. The border is always
                            // made transparent, so the stroke shows only as the panel's fill.
                            if (realElement.ARGBBackground.Count == 4)
                            {
                                panel.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2], realElement.ARGBBackground[3]);
                            }
                            panel.Border.PenColor = System.Drawing.Color.Transparent;
                            result.Pages[index].Elements.Add(panel);
                        }
                        else if (element is StiPdfImportLineElement)
                        {
                            // A line element is mapped exactly like a path element: a line with a
                            // rounded-up scaled thickness, the same rectangle, and a colour only
                            // from four components.
                            var realElement = element as StiPdfImportLineElement;

                            var line = new StiLineElement();
                            line.Padding = new StiPadding(0);
                            // Uses the same ceiling rule as path lines. For example, a height of
                            // 1.2 scales to 1.6 and gives a thickness of 2.
                            line.LineThickness = (int)Math.Ceiling(realElement.Geometry.Height * size);
                            line.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // A line whose colour list does not have four entries keeps the line
                            // element's default colour.
                            if (realElement.ARGBBackground.Count == 4)
                            {
                                line.LineColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2], realElement.ARGBBackground[3]);
                            }
                            result.Pages[index].Elements.Add(line);
                        }
                        else if (element is StiPdfImportTextBoxElement)
                        {
                            // A text field becomes a text box. Its value, name, tooltip,
                            // visibility, read-only, required, password, multiline, alignment and
                            // border weight are copied from the source before layout and colours
                            // are set.
                            var realElement = element as StiPdfImportTextBoxElement;
                            var textBox = new StiTextBoxElement();
                            textBox.Text = realElement.Text;
                            textBox.Name = realElement.Name;
                            textBox.Tooltip = realElement.Tooltip;
                            textBox.Visible = realElement.IsVisible;
                            textBox.ReadOnly = realElement.IsReadOnly;
                            // The override runs after the source ReadOnly is copied, so with the
                            // flag set every text box ends up editable.
                            if (AllElementsEnabled)
                            {
                                textBox.ReadOnly = false;
                            }
                            textBox.Required = realElement.Required;
                            textBox.IsPassword = realElement.IsPassword;
                            textBox.IsMultiline = realElement.IsMultiLine;
                            textBox.ContentAlignment = realElement.TextHorizontalAlignment;
                            // Border weight is copied unscaled, unlike geometry.
                            textBox.BorderWeight = realElement.BorderThickness;
                            textBox.Padding = new StiPadding(0);


                            // Label and description are blanked so the box shows no extra caption.
                            // The font is copied unchanged.
                            textBox.Label.Value = "";
                            textBox.Description.Value = "";
                            textBox.Font = realElement.Font;
                            // Input fields get 2 extra units of height after scaling, while the
                            // max height stays at the unpadded scaled height.
                            textBox.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                 realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                 .WithMaxHeight(realElement.Geometry.Height * size)
                                                 .WithMaxWidth(realElement.Geometry.Width * size);

                            // Field colours are taken only from three-entry lists here. A
                            // four-entry or empty list leaves the text box's default border
                            // colour.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                textBox.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }
                            // A source length limit is carried over by switching on the range and
                            // using the limit as the Maximum.
                            if (realElement.IsMaxLength)
                            {
                                textBox.UseRange = true;
                                textBox.Maximum = realElement.MaxLengthCount;
                            }
                            if (realElement.IsMultiLine)
                            {
                                // The line count is the unscaled field height divided by the
                                // scaled font size, truncated. For example, height 48 with a
                                // 12-point font gives 48 / 16 = 3, and height 40 gives 2.5, which
                                // truncates to 2.
                                textBox.LinesCount = (int)(realElement.Geometry.Height / ((decimal)realElement.Font.Size * size));
                            }
                            // Background and text colour follow the same rule: exactly three
                            // components or the text box's default.
                            if (realElement.ARGBBackground.Count == 3)
                            {
                                textBox.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                textBox.TextColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }

                            result.Pages[index].Elements.Add(textBox);
                        }
                        else if (element is StiPdfImportNumberBoxElement)
                        {
                            // A numeric field becomes a number box. Its common properties are
                            // copied the same way as for text boxes, and then value, currency,
                            // digits, separator and range settings are mapped.
                            var realElement = element as StiPdfImportNumberBoxElement;

                            var numberBox = new StiNumberBoxElement();
                            numberBox.Font = realElement.Font;
                            numberBox.Name = realElement.Name;
                            numberBox.Tooltip = realElement.Tooltip;
                            numberBox.Visible = realElement.IsVisible;
                            numberBox.ReadOnly = realElement.IsReadOnly;
                            // As with every field kind, the flag overrides the copied source
                            // ReadOnly and makes the number box editable.
                            if (AllElementsEnabled)
                            {
                                numberBox.ReadOnly = false;
                            }
                            numberBox.Required = realElement.Required;
                            numberBox.ContentAlignment = realElement.TextHorizontalAlignment;
                            numberBox.BorderWeight = realElement.BorderThickness;
                            numberBox.Padding = new StiPadding(0);

                            numberBox.Label.Value = "";
                            numberBox.Description.Value = "";
                            // Geometry matches the text box: scaled, flipped and 2 units taller
                            // than the max height.
                            numberBox.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            try
                            {
                                // The source string is parsed with the invariant culture, so a
                                // period is the decimal point. Text that fails to parse, such as
                                // "abc", leaves the value at 0.
                                numberBox.Value = decimal.Parse(realElement.Numbers, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                numberBox.Value = 0;
                            }

                            // The border colour is set only for a three-entry list. Any other
                            // count leaves the default.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                numberBox.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }
                            // An empty or null symbol makes a plain decimal box. Any symbol makes
                            // a currency box showing that symbol, placed inside the box as a
                            // suffix when the source says it belongs on the right, and as a prefix
                            // otherwise.
                            if (string.IsNullOrEmpty(realElement.Symbol))
                            {
                                numberBox.NumberType = StiNumberType.Decimal;
                            }
                            else
                            {
                                numberBox.NumberType = StiNumberType.Currency;
                                numberBox.Currency = realElement.Symbol;
                                if (realElement.SymbolPlaseIsOnRightSyde)
                                {
                                    numberBox.UnitAlignment = StiUnitAlignment.SuffixInside;
                                }
                                else
                                {
                                    numberBox.UnitAlignment = StiUnitAlignment.PrefixInside;
                                }
                            }

                            // The number of decimal digits is copied as given, with no clamping.
                            numberBox.DecimalDigits = realElement.DecimalDigits;
                            // Separator code 0 maps to Dot, and codes 1 and 2 both map to Comma.
                            // Any other code leaves the number box's default separator.
                            if (realElement.ThousandSeparator == 0)
                            {
                                numberBox.ThousandSeparator = StiThousandSeparator.Dot;
                            }
                            else if (realElement.ThousandSeparator == 1)
                            {
                                numberBox.ThousandSeparator = StiThousandSeparator.Comma;
                            }
                            else if (realElement.ThousandSeparator == 2)
                            {
                                numberBox.ThousandSeparator = StiThousandSeparator.Comma;
                            }

                            // A length limit becomes a digit-count range, with the limit as its
                            // Maximum.
                            if (realElement.IsMaxLength)
                            {
                                numberBox.UseRange = true;
                                numberBox.RangeFormat = StiNumberRangeFormat.Digits;
                                numberBox.Maximum = realElement.MaxLengthCount.ToString();
                            }
                            // This block runs after the length block. When a field has both flags,
                            // the range format ends up as Values and Maximum ends up as MaxValue,
                            // replacing the digit limit.
                            if (realElement.IsMinMaxValues)
                            {
                                numberBox.UseRange = true;
                                numberBox.RangeFormat = StiNumberRangeFormat.Values;
                                numberBox.Minimum = realElement.MinValue.ToString();
                                numberBox.Maximum = realElement.MaxValue.ToString();
                            }
                            // Background and text colours are set only from three-entry lists,
                            // matching the text box.
                            if (realElement.ARGBBackground.Count == 3)
                            {
                                numberBox.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                numberBox.TextColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }

                            result.Pages[index].Elements.Add(numberBox);
                        }
                        else if (element is StiPdfImportDateTimeBoxElement)
                        {
                            var realElement = element as StiPdfImportDateTimeBoxElement;

                            // A date field becomes a date-time box with its initial state set to
                            // Current. Alignment maps to HorizontalAlignment rather than
                            // ContentAlignment.
                            var dateBox = new StiDateTimeBoxElement();
                            dateBox.Font = realElement.Font;
                            dateBox.Name = realElement.Name;
                            dateBox.Tooltip = realElement.Tooltip;
                            dateBox.Visible = realElement.IsVisible;
                            dateBox.ReadOnly = realElement.IsReadOnly;
                            // The flag again overrides the source read-only value so the date box
                            // can be edited.
                            if (AllElementsEnabled)
                            {
                                dateBox.ReadOnly = false;
                            }
                            dateBox.Required = realElement.Required;
                            dateBox.HorizontalAlignment = realElement.TextHorizontalAlignment;
                            dateBox.Label.Value = "";
                            dateBox.Description.Value = "";
                            dateBox.BorderWeight = realElement.BorderThickness;
                            dateBox.Padding = new StiPadding(0);
                            dateBox.InitialState = StiDateTimeBoxValueChoise.Current;
                            // This box gets 6 extra units of height after scaling instead of the 2
                            // used by other fields. The max height still uses the plain scaled
                            // height.
                            dateBox.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 6)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);
                            // DateTime, Date and Time map to the matching box types. Any other
                            // format value leaves the box's default ValueType.
                            if (realElement.DateFormat == StiImportDateTimeFormat.DateTime)
                            {
                                dateBox.ValueType = StiDateTimeBoxType.DateTime;
                            }
                            else if (realElement.DateFormat == StiImportDateTimeFormat.Date)
                            {
                                dateBox.ValueType = StiDateTimeBoxType.Date;
                            }
                            else if (realElement.DateFormat == StiImportDateTimeFormat.Time)
                            {
                                dateBox.ValueType = StiDateTimeBoxType.Time;
                            }
                            try
                            {
                                // DateTime.Parse uses the current culture. A missing or
                                // unparseable date makes the box hold the moment of import
                                // instead.
                                dateBox.DateValue = DateTime.Parse(realElement.Date);
                            }
                            catch
                            {
                                dateBox.DateValue = DateTime.Now;
                            }

                            // Border, background and text colours each apply only when their list
                            // has exactly three entries.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                dateBox.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }
                            if (realElement.ARGBBackground.Count == 3)
                            {
                                dateBox.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                dateBox.TextColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }

                            result.Pages[index].Elements.Add(dateBox);
                        }
                        else if (element is StiPdfImportDropDownBoxElement)
                        {
                            var realElement = element as StiPdfImportDropDownBoxElement;

                            // A drop-down becomes a combo box with one option per source string,
                            // kept in source order so that source indices still match option
                            // positions.
                            var сomboBox = new StiComboBoxElement();
                            сomboBox.Name = realElement.Name;
                            сomboBox.Tooltip = realElement.Tooltip;
                            сomboBox.Visible = realElement.IsVisible;
                            сomboBox.ReadOnly = realElement.IsReadOnly;
                            // With the flag set, the combo box is editable regardless of the
                            // source read-only value.
                            if (AllElementsEnabled)
                            {
                                сomboBox.ReadOnly = false;
                            }
                            сomboBox.Required = realElement.Required;

                            foreach (string option in realElement.Options)
                            {
                                сomboBox.Options.Add(new StiSelectableTextItem() { Text = option });
                            }

                            // An index of -1 means nothing is selected. Any other value marks that
                            // option and must fall within the options added just above. Only when
                            // nothing is selected and typing is allowed does the selected text go
                            // into CustomOption.
                            if (realElement.SelectedItemIndex != -1)
                            {
                                сomboBox.Options[realElement.SelectedItemIndex].IsSelected = true;
                            }
                            else if (realElement.IsTextEditable)
                            {
                                сomboBox.CustomOption.Text = realElement.SelectedItem;
                            }
                            // Whether users can type their own value follows the source flag,
                            // independent of the selection handling above.
                            сomboBox.Editable = realElement.IsTextEditable;
                            сomboBox.Label.Value = "";
                            сomboBox.Description.Value = "";
                            сomboBox.BorderWeight = realElement.BorderThickness;
                            сomboBox.Padding = new StiPadding(0);
                            сomboBox.Font = realElement.Font;
                            // Geometry follows the common field rule: scaled, flipped and 2 units
                            // taller than the max height.
                            сomboBox.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // Only three-entry colour lists are applied. Any other count leaves
                            // the combo box's defaults.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                сomboBox.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }

                            if (realElement.ARGBBackground.Count == 3)
                            {
                                сomboBox.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                сomboBox.TextColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }

                            result.Pages[index].Elements.Add(сomboBox);
                        }
                        else if (element is StiPdfImportListBoxElement)
                        {
                            var realElement = element as StiPdfImportListBoxElement;

                            // A list field becomes a list box. Options are added in source order
                            // so the selected indices below address the same items.
                            var listBox = new StiListBoxElement();
                            listBox.Font = realElement.Font;
                            listBox.Name = realElement.Name;
                            listBox.Tooltip = realElement.Tooltip;
                            listBox.Visible = realElement.IsVisible;
                            listBox.ReadOnly = realElement.IsReadOnly;
                            // The flag override makes the list box selectable even if the source
                            // marked it read-only.
                            if (AllElementsEnabled)
                            {
                                listBox.ReadOnly = false;
                            }
                            listBox.Required = realElement.Required;
                            listBox.AllowMultiselection = realElement.IsMultipleSelection;
                            foreach (string option in realElement.Options)
                            {
                                listBox.Options.Add(new StiSelectableTextItem() { Text = option });
                            }

                            listBox.Label.Value = "";
                            listBox.Description.Value = "";
                            listBox.BorderWeight = realElement.BorderThickness;
                            listBox.Padding = new StiPadding(0);
                            listBox.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // Multiselection starts from the source flag but is forced on when
                            // more than one item is selected. For example, selections {0, 2} turn
                            // it on even if the source flag is false, while a single selection
                            // leaves the flag as the source set it.
                            if (realElement.SelectedItems.Count > 1)
                            {
                                listBox.AllowMultiselection = true;
                            }
                            // Each selected index is used directly as a position in Options, so it
                            // must be smaller than the number of options added.
                            foreach (int selItem in realElement.SelectedItems)
                            {
                                listBox.Options[selItem].IsSelected = true;
                            }

                            // Border, background and text colours each need exactly three
                            // components. Otherwise the defaults stay.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                listBox.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }

                            if (realElement.ARGBBackground.Count == 3)
                            {
                                listBox.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                listBox.TextColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }
                            result.Pages[index].Elements.Add(listBox);
                        }
                        else if (element is StiPdfImportSingleSelectionElement)
                        {
                            // A radio group does not become one element. Each of its buttons
                            // becomes its own single-selection element built with the group name,
                            // with one unlabeled option. Font, tooltip, visibility, read-only and
                            // required come from the group, while name, geometry, checked state
                            // and colours come from the individual button.
                            var realElement = element as StiPdfImportSingleSelectionElement;

                            foreach (var radioButtonElement in realElement.RadioButtonsCollection)
                            {
                                var singleSelection = new StiSingleSelectionElement(realElement.GroupName);
                                bool isChecked = false;
                                singleSelection.Font = realElement.Font;
                                singleSelection.Name = radioButtonElement.Name;
                                singleSelection.Tooltip = realElement.Tooltip;
                                singleSelection.Visible = realElement.IsVisible;
                                singleSelection.ReadOnly = realElement.IsReadOnly;
                                // The override applies to every button in the group when the flag
                                // is set.
                                if (AllElementsEnabled)
                                {
                                    singleSelection.ReadOnly = false;
                                }
                                singleSelection.Required = realElement.Required;
                                singleSelection.Label.Value = "";
                                singleSelection.Description.Value = "";
                                singleSelection.Padding = new StiPadding(0);
                                // Buttons get a different layout: 5 units are added to width and
                                // height before scaling, and the top subtracts 1.5 times the
                                // height. For example, a 10×10 button at x 100, y 200 on a
                                // 792-high page gives left about 133.33, top (792 − 200 − 15) ×
                                // 4/3 ≈ 769.33, width 20 and height 22, with a max height of 20.
                                singleSelection.Geometry = new StiRectangleGeometry(radioButtonElement.Geometry.X * size,
                                                                (document.Pages[index].Height - radioButtonElement.Geometry.Y - radioButtonElement.Geometry.Height * 1.5m) * size,
                                                                 (radioButtonElement.Geometry.Width + 5) * size, (radioButtonElement.Geometry.Height + 5) * size + 2)
                                                                 .WithMaxHeight((radioButtonElement.Geometry.Height + 5) * size)
                                                                 .WithMaxWidth((radioButtonElement.Geometry.Width + 5) * size);
                                // The option's selected state simply mirrors the button's
                                // IsChecked value.
                                if (radioButtonElement.IsChecked)
                                {
                                    isChecked = true;
                                }
                                else
                                {
                                    isChecked = false;
                                }
                                singleSelection.Options.Add(new StiSingleSelectionOptionItem() { Text = "", IsSelected = isChecked });
                                // Each button's own colour lists are used, again only when they
                                // hold exactly three entries. The foreground colour sets the check
                                // mark colour.
                                if (radioButtonElement.ARGBBorderColor.Count == 3)
                                {
                                    singleSelection.BorderColor = StiPdfImportUtils.BuildColor(radioButtonElement.ARGBBorderColor[0], radioButtonElement.ARGBBorderColor[1],
                                        radioButtonElement.ARGBBorderColor[2]);
                                }

                                if (radioButtonElement.ARGBBackground.Count == 3)
                                {
                                    singleSelection.BackgroundColor = StiPdfImportUtils.BuildColor(radioButtonElement.ARGBBackground[0], radioButtonElement.ARGBBackground[1],
                                        radioButtonElement.ARGBBackground[2]);
                                }
                                if (radioButtonElement.ARGBForeground.Count == 3)
                                {
                                    singleSelection.CheckColor = StiPdfImportUtils.BuildColor(radioButtonElement.ARGBForeground[0], radioButtonElement.ARGBForeground[1],
                                        radioButtonElement.ARGBForeground[2]);
                                }
                                result.Pages[index].Elements.Add(singleSelection);
                            }
                        }
                        else if (element is StiPdfImportMultipleSelectionElement)
                        {
                            var realElement = element as StiPdfImportMultipleSelectionElement;

                            // A checkbox group becomes one multiple-selection element laid out in
                            // the source's column count.
                            var multipleSelection = new StiMultipleSelectionElement();
                            multipleSelection.Font = realElement.Font;
                            multipleSelection.Name = realElement.Name;
                            multipleSelection.Tooltip = realElement.Tooltip;
                            multipleSelection.Visible = realElement.IsVisible;
                            multipleSelection.ReadOnly = realElement.IsReadOnly;
                            // The flag clears read-only for the whole group at once.
                            if (AllElementsEnabled)
                            {
                                multipleSelection.ReadOnly = false;
                            }
                            multipleSelection.Required = realElement.Required;
                            multipleSelection.Label.Value = "";
                            multipleSelection.Description.Value = "";
                            multipleSelection.Padding = new StiPadding(0);
                            multipleSelection.Columns = realElement.ColumnCount;
                            multipleSelection.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // One unlabeled option is added per source option, in order, carrying
                            // its checked state. An empty option list produces an element with no
                            // options.
                            for (int i = 0; i < realElement.Options.Count; i++)
                            {
                                multipleSelection.Options.Add(new StiMultiSelectionOptionItem() { Text = "", IsSelected = realElement.Options[i].isChecked });
                            }

                            // Border, background and check colours follow the same three-component
                            // rule as the other fields.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                multipleSelection.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }

                            if (realElement.ARGBBackground.Count == 3)
                            {
                                multipleSelection.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }

                            if (realElement.ARGBForeground.Count == 3)
                            {
                                multipleSelection.CheckColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }

                            result.Pages[index].Elements.Add(multipleSelection);
                        }
                        else if (element is StiPdfImportCheckBoxElement)
                        {
                            var realElement = element as StiPdfImportCheckBoxElement;

                            // A single checkbox becomes a checkbox element. The font goes on its
                            // Text part, and the checked state comes from the source's isChecked
                            // value.
                            var checkBoxEl = new StiCheckBoxElement();
                            checkBoxEl.IsChecked = realElement.isChecked;
                            checkBoxEl.Text.Font = realElement.Font;
                            checkBoxEl.Name = realElement.Name;
                            checkBoxEl.Tooltip = realElement.Tooltip;
                            checkBoxEl.Visible = realElement.IsVisible;
                            checkBoxEl.ReadOnly = realElement.IsReadOnly;
                            // With the flag set, the checkbox stays toggleable even when the
                            // source was read-only.
                            if (AllElementsEnabled)
                            {
                                checkBoxEl.ReadOnly = false;
                            }
                            checkBoxEl.Required = realElement.Required;
                            checkBoxEl.Label.Value = "";
                            checkBoxEl.Description.Value = "";
                            checkBoxEl.Padding = new StiPadding(0);
                            checkBoxEl.IsChecked = realElement.isChecked;
                            // Geometry is scaled, flipped and made 2 units taller than the max
                            // height, like the other fields.
                            checkBoxEl.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // The foreground colour sets the check mark colour, and only
                            // three-entry lists are applied.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                checkBoxEl.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }

                            if (realElement.ARGBBackground.Count == 3)
                            {
                                checkBoxEl.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                checkBoxEl.CheckColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }
                            result.Pages[index].Elements.Add(checkBoxEl);
                        }
                        else if (element is StiPdfImportRadioButtonElement)
                        {
                            var realElement = element as StiPdfImportRadioButtonElement;

                            // A radio button outside any group becomes a single-selection element
                            // created without a group name, holding one unlabeled option whose
                            // selected state is the button's checked state.
                            var singleSelection = new StiSingleSelectionElement();
                            var tempName = new List<string>();
                            tempName.Add("");
                            singleSelection.Options.Add(new StiSingleSelectionOptionItem() { Text = "", IsSelected = realElement.IsChecked });
                            singleSelection.Font = realElement.Font;
                            singleSelection.Name = realElement.Name;
                            singleSelection.Tooltip = realElement.Tooltip;
                            singleSelection.Visible = realElement.IsVisible;
                            singleSelection.ReadOnly = realElement.IsReadOnly;
                            // The flag override applies here too, after the source read-only value
                            // is copied.
                            if (AllElementsEnabled)
                            {
                                singleSelection.ReadOnly = false;
                            }
                            singleSelection.Required = realElement.Required;
                            singleSelection.Label.Value = "";
                            singleSelection.Description.Value = "";
                            singleSelection.Padding = new StiPadding(0);
                            // Unlike grouped buttons, a standalone button uses the common field
                            // geometry, with no 5-unit enlargement and no 1.5 × height shift.
                            singleSelection.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            // Border, background and check colours are each set only from
                            // three-entry lists.
                            if (realElement.ARGBBorderColor.Count == 3)
                            {
                                singleSelection.BorderColor = StiPdfImportUtils.BuildColor(realElement.ARGBBorderColor[0], realElement.ARGBBorderColor[1],
                                    realElement.ARGBBorderColor[2]);
                            }

                            if (realElement.ARGBBackground.Count == 3)
                            {
                                singleSelection.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                singleSelection.CheckColor = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }
                            result.Pages[index].Elements.Add(singleSelection);
                        }
                        else if (element is StiPdfImportImageElement)
                        {
                            var realElement = element as StiPdfImportImageElement;

                            // An image becomes an image element holding the source bytes as is.
                            // Aspect-ratio preservation is switched off, so the picture is fitted
                            // to the scaled box.
                            var image = new StiImageElement();
                            image.Image = realElement.ImageBytes;
                            image.PreserveAspectRatio = false;
                            image.Name = realElement.Name;
                            image.Tooltip = realElement.Tooltip;
                            image.Visible = realElement.IsVisible;
                            image.ReadOnly = realElement.IsReadOnly;
                            // Even images follow the flag and are made not read-only when it is
                            // set.
                            if (AllElementsEnabled)
                            {
                                image.ReadOnly = false;
                            }
                            image.Label.Value = "";
                            image.Description.Value = "";
                            image.Padding = new StiPadding(0);
                            // The image box is 2 units taller than its max height, like the input
                            // fields.
                            image.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            result.Pages[index].Elements.Add(image);
                        }
                        else if (element is StiPdfImportButtonElement)
                        {
                            var realElement = element as StiPdfImportButtonElement;

                            // A push button gets font, tooltip, visibility, read-only and caption
                            // text. No name, label, description or required flag is copied.
                            var button = new StiButtonElement();
                            button.Text.Font = realElement.Font;
                            button.Tooltip = realElement.Tooltip;
                            button.Visible = realElement.IsVisible;
                            button.ReadOnly = realElement.IsReadOnly;
                            if (AllElementsEnabled)
                            {
                                button.ReadOnly = false;
                            }
                            button.Padding = new StiPadding(0);
                            button.Text.Value = realElement.Text;
                            // Button geometry adds no extra height, so the height equals its max
                            // height.
                            button.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);
                            // ClearForm is checked first, so a source flagged as both clear and
                            // send becomes a clear button. For a send button, the format is chosen
                            // in the order FDF, PDF, HTML, XFDF, and with none of these flags the
                            // send type stays at its default. The target URL is copied only for
                            // send buttons.
                            if (realElement.IsClearForm)
                            {
                                button.ButtonType = StiButtonType.ClearForm;
                            }
                            else if (realElement.IsSendForm)
                            {
                                button.ButtonType = StiButtonType.SendForm;
                                if (realElement.IsSendFDF)
                                {
                                    button.ButtonSendType = StiButtonSendType.FDF;
                                }
                                else if (realElement.IsSendAllPdf)
                                {
                                    button.ButtonSendType = StiButtonSendType.PDF;
                                }
                                else if (realElement.IsSendHtml)
                                {
                                    button.ButtonSendType = StiButtonSendType.HTML;
                                }
                                else if (realElement.IsSendXFDF)
                                {
                                    button.ButtonSendType = StiButtonSendType.XFDF;
                                }
                                button.FormSendURL = realElement.URL;
                            }
                            // The button's background and text colours are set on its Text part,
                            // and only from three-entry lists.
                            if (realElement.ARGBBackground.Count == 3)
                            {
                                button.Text.BackgroundColor = StiPdfImportUtils.BuildColor(realElement.ARGBBackground[0], realElement.ARGBBackground[1],
                                    realElement.ARGBBackground[2]);
                            }
                            if (realElement.ARGBForeground.Count == 3)
                            {
                                button.Text.Color = StiPdfImportUtils.BuildColor(realElement.ARGBForeground[0], realElement.ARGBForeground[1],
                                    realElement.ARGBForeground[2]);
                            }
                            result.Pages[index].Elements.Add(button);
                        }
                        else if (element is StiPdfImportDigitalSignatureElement)
                        {
                            var realElement = element as StiPdfImportDigitalSignatureElement;

                            // A signature field becomes a PDF signature element with name,
                            // tooltip, visibility, read-only and required copied. No font or
                            // colours are taken from the source.
                            var signature = new StiPDFSignatureElement();
                            signature.Name = realElement.Name;
                            signature.Tooltip = realElement.Tooltip;
                            signature.Visible = realElement.IsVisible;
                            signature.ReadOnly = realElement.IsReadOnly;
                            // With the flag set, the signature field is made not read-only as
                            // well.
                            if (AllElementsEnabled)
                            {
                                signature.ReadOnly = false;
                            }
                            signature.Required = realElement.Required;

                            signature.Label.Value = "";
                            signature.Description.Value = "";
                            signature.Padding = new StiPadding(0);
                            // Same field geometry as the others: scaled, flipped and 2 units
                            // taller than the max height.
                            signature.Geometry = new StiRectangleGeometry(realElement.Geometry.X * size,
                                                            (document.Pages[index].Height - realElement.Geometry.Y - realElement.Geometry.Height) * size,
                                                             realElement.Geometry.Width * size, realElement.Geometry.Height * size + 2)
                                                             .WithMaxHeight(realElement.Geometry.Height * size)
                                                             .WithMaxWidth(realElement.Geometry.Width * size);

                            result.Pages[index].Elements.Add(signature);
                        }
                    }
                }
                // Text runs are processed after all other elements, so their labels come last in
                // the page's element list. Each run's text is used as the label's expression,
                // along with its font.
                foreach (StiPdfImportTextElement element in document.Pages[index].TextCollection)
                {
                    var textElem = new StiLabelElement();
                    textElem.Text.Expression = element.Text;
                    textElem.Text.Font = element.Font;
                    textElem.Padding = new StiPadding(0);
                    // Label placement uses its own formula. X is moved 2 units left before
                    // scaling, and the top is the scaled distance from the page top to the text
                    // position, minus the unscaled height and another 8% of it. For example, text
                    // at (50, 700) with height 12 on a 792-high page gives left 64 and top 92 ×
                    // 4/3 − 12 − 0.96 ≈ 109.71.
                    textElem.Geometry = new StiRectangleGeometry((element.TextPosition.X-2) * size,
                                                            (document.Pages[index].Height - element.TextPosition.Y) * size - (element.Geometry.Height)-(element.Geometry.Height*0.08m),
                                                             element.Geometry.Width * size, element.Geometry.Height * size)
                                                             .WithMaxHeight(element.Geometry.Height * size)
                                                             .WithMaxWidth(element.Geometry.Width * size);

                    // The text colour is set only from a three-entry list. Any other count leaves
                    // the label's default colour.
                    if (element.ARGBForeground.Count == 3)
                    {
                        textElem.Text.Color = StiPdfImportUtils.BuildColor(element.ARGBForeground[0], element.ARGBForeground[1],
                            element.ARGBForeground[2]);
                    }
                    result.Pages[index].Elements.Add(textElem);
                }
            }
            // Returns the form after all pages are processed. With zero source pages, the result
            // is whatever StiForm.GetEmpty() produced, unchanged.
            return result;
        }
        #endregion
    }
}
