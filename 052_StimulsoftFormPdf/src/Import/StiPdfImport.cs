/*
 * Converts a parsed PDF import document into a new StiForm, with one form page for each source
 * page. For each page it scales sizes by 4/3 and copies the margins and the background image. It
 * then fills the page in three passes: coloured surfaces become panels or the page background
 * colour, each import element is mapped onto a matching form element by a chain of type tests, and
 * each text run becomes a label. Every rectangle is flipped vertically, because source Y grows
 * upward from the page bottom while form geometry measures its top from the page top. The
 * AllElementsEnabled flag clears ReadOnly on every input element that has that property.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Import;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Import
{
    /// <summary>
    /// Holds no state. The only member with behaviour is the static converter below, so callers
    /// never need an instance, and the public constructor at the end does nothing.
    /// </summary>
    public class StiPdfImport
    {
        /// <summary>
        /// Walks the source document page by page, builds the form in place and returns it once
        /// every page is done. Within a page the order is fixed: colour surfaces first, then shapes
        /// and fields, then text labels. Each result is appended to the page's element list in that
        /// order, so the labels are always the last entries. An empty page list returns the form
        /// from GetEmpty with none of its page properties touched. AllElementsEnabled can only
        /// clear ReadOnly; it never makes an element read-only.
        /// </summary>
        public static StiForm StiImportFromPdf(StiPdfImportDocument document, bool AllElementsEnabled)
        {
            // One scale factor serves every coordinate, size, margin, thickness and font-based
            // division below. As a decimal, 4/3 is the rounded value 1.3333…, so a 612 by 792 page
            // becomes about 816 by 1056 with a tiny remainder in the last digits. Decimal avoids
            // binary floating-point error, but it cannot make the thirds exact.
            decimal k = 4m / 3m;

            // The first source page is written into form.Pages[0] without being added, so the loop
            // relies on the empty form already containing that page. Further pages are added only
            // from the second source page onward.
            StiForm form = StiForm.GetEmpty();

            // Source page i and form page i share the same index for the whole loop body, which is
            // why every later statement can address both lists with i.
            for (int i = 0; i < document.Pages.Count; i++)
            {
                if (i > 0)
                {
                    // The new page is appended before any of its properties are set, so
                    // form.Pages[i] is valid on the following lines.
                    StiFormPage page = new StiFormPage();
                    form.Pages.Add(page);
                }

                // Width and height are scaled independently. For example, a 595 by 842 source page
                // becomes about 793.33 by 1122.67.
                form.Pages[i].Width = document.Pages[i].Width * k;
                form.Pages[i].Height = document.Pages[i].Height * k;

                // The source supplies a single padding value, which is scaled and applied to all
                // four margins; 36 becomes 48 on each side.
                form.Pages[i].Margins = new StiPadding(document.Pages[i].Padding * k);

                // The background image is copied only when the source list exists and holds at
                // least one item. Otherwise the form page keeps the background image it already
                // had. ToArray hands the form its own array rather than the import list.
                if (document.Pages[i].BackgroundImage != null && document.Pages[i].BackgroundImage.Count > 0)
                {
                    form.Pages[i].BackgroundImage = document.Pages[i].BackgroundImage.ToArray();
                }

                // Colour surfaces are processed before any other element, so the panels they
                // produce are the first entries in the page's element list. If several surfaces
                // match the page size, each one overwrites the page background colour and the last
                // one wins.
                foreach (StiPdfImportColorSurfaceElement color in document.Pages[i].ColorSurfaceCollection)
                {
                    // A surface that exactly matches the page size becomes the page background
                    // colour instead of a panel. The comparison is exact decimal equality, so a
                    // surface that is a fraction of a point smaller is kept as a panel. Four
                    // colour components are read as alpha plus RGB, any other count as RGB.
                    if (color.Geometry.Height == document.Pages[i].Height && color.Geometry.Width == document.Pages[i].Width)
                    {
                        form.Pages[i].BackgroundColor = color.ARGBBackground.Count == 4
                            ? StiPdfImportUtils.BuildColor(color.ARGBBackground[0], color.ARGBBackground[1], color.ARGBBackground[2], color.ARGBBackground[3])
                            : StiPdfImportUtils.BuildColor(color.ARGBBackground[0], color.ARGBBackground[1], color.ARGBBackground[2]);

                        // Skipping the rest of the loop body means a full-page surface never
                        // becomes a panel, and its border settings are ignored.
                        continue;
                    }

                    // Any surface that differs from the page size in either dimension becomes a
                    // panel positioned and sized by its own rectangle.
                    StiPanelElement panel = new StiPanelElement();

                    // The two colour paths are handled differently: the four-component call is not
                    // guarded, while the three-component call sits inside a try block.
                    if (color.ARGBBackground.Count == 4)
                    {
                        panel.BackgroundColor = StiPdfImportUtils.BuildColor(color.ARGBBackground[0], color.ARGBBackground[1], color.ARGBBackground[2], color.ARGBBackground[3]);
                    }
                    else
                    {
                        // If the indexing or BuildColor throws, for example because the surface
                        // carries fewer than three components, the exception is discarded and the
                        // panel keeps the background colour it was constructed with.
                        try
                        {
                            panel.BackgroundColor = StiPdfImportUtils.BuildColor(color.ARGBBackground[0], color.ARGBBackground[1], color.ARGBBackground[2]);
                        }
                        catch
                        {
                        }
                    }

                    // Empties the caption and zeroes the inner padding. Most converted elements
                    // below get the same pair of resets before their geometry is set.
                    panel.Label.Value = "";
                    panel.Padding = new StiPadding(0);

                    // Scales X, width and height by k and flips Y to a top edge. The height gets 2
                    // extra units, but the maximum height does not. Example: a surface at X 50, Y
                    // 100, width 200, height 30 on a 792-high page gives X 66.67, top
                    // (792-100-30)*4/3 = 882.67, width 266.67, height 40+2 = 42, maximum height 40
                    // and maximum width 266.67.
                    panel.Geometry = new StiRectangleGeometry(color.Geometry.X * k, (document.Pages[i].Height - color.Geometry.Y - color.Geometry.Height) * k, color.Geometry.Width * k, (color.Geometry.Height * k) + 2).WithMaxHeight(color.Geometry.Height * k).WithMaxWidth(color.Geometry.Width * k);

                    // The border colour follows the same four-versus-three component rule as the
                    // background. When NeedBorder is false, the pen is made transparent only if no
                    // border colour was supplied at all. A non-empty colour list without
                    // NeedBorder leaves the pen at its default.
                    if (color.NeedBorder)
                    {
                        if (color.ARGBBorderColor.Count == 4)
                        {
                            panel.Border.PenColor = StiPdfImportUtils.BuildColor(color.ARGBBorderColor[0], color.ARGBBorderColor[1], color.ARGBBorderColor[2], color.ARGBBorderColor[3]);
                        }
                        else
                        {
                            // A failure while building a three-component border colour is
                            // swallowed, and the pen colour stays unchanged.
                            try
                            {
                                panel.Border.PenColor = StiPdfImportUtils.BuildColor(color.ARGBBorderColor[0], color.ARGBBorderColor[1], color.ARGBBorderColor[2]);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        if (color.ARGBBorderColor.Count == 0)
                        {
                            panel.Border.PenColor = Color.Transparent;
                        }
                    }

                    // The panel is added after all its properties are set. Full-page surfaces
                    // never reach this line.
                    form.Pages[i].Elements.Add(panel);
                }

                // Each element is tested against a nested chain of type checks and converted by
                // the first check that succeeds. An element whose type matches none of them
                // produces nothing and is skipped without error. Because the first match wins, the
                // order of the checks decides the branch if any of these import types inherits
                // from another.
                foreach (StiPdfImportElement element in document.Pages[i].Elements)
                {
                    // Null entries in the element list are skipped rather than stopping the page.
                    if (element is null)
                    {
                        continue;
                    }

                    // A path element becomes a line element. Its thickness is the scaled height
                    // rounded up to a whole number: a height of 0.75 gives 1, while 1.2 scales to
                    // 1.6 and rounds up to 2.
                    if (element is StiPdfImportPathElement path)
                    {
                        var gorizLine = new StiLineElement();
                        gorizLine.Padding = new StiPadding(0);

                        gorizLine.LineThickness = (int)Math.Ceiling(path.Geometry.Height * k);

                        // The geometry is the plain scaled and flipped rectangle, without the
                        // extra 2 units that most input fields receive, so the height and the
                        // maximum height are equal.
                        gorizLine.Geometry = new StiRectangleGeometry(path.Geometry.X * k, (document.Pages[i].Height - path.Geometry.Y - path.Geometry.Height) * k, path.Geometry.Width * k, path.Geometry.Height * k).WithMaxHeight(path.Geometry.Height * k).WithMaxWidth(path.Geometry.Width * k);

                        // The line colour is set only from a four-component list. Three components
                        // leave the line at its default colour.
                        if (path.ARGBBackground.Count == 4)
                        {
                            gorizLine.LineColor = StiPdfImportUtils.BuildColor(path.ARGBBackground[0], path.ARGBBackground[1], path.ARGBBackground[2], path.ARGBBackground[3]);
                        }

                        form.Pages[i].Elements.Add(gorizLine);
                    }
                    else
                    {
                        // A non-horizontal path is drawn as a thin filled panel spanning its two
                        // points. Entries 0 and 1 of PointCollection are read directly, so the
                        // collection must hold at least two points. The coordinates are assigned
                        // to int locals, so they are integer values.
                        if (element is StiPdfImportNotGorizontalPathElement line)
                        {
                            var panel = new StiPanelElement();

                            int x = 0;
                            int y = 0;
                            int height = 0;
                            int width = 0;

                            panel.Label.Value = "";
                            panel.Padding = new StiPadding(0);

                            // Whichever point has the larger Y, height becomes the positive
                            // difference and x receives the smaller Y, which is the lower end in
                            // source coordinates. Equal Y values give a height of 0.
                            if (line.PointCollection[0].Y > line.PointCollection[1].Y)
                            {
                                height = line.PointCollection[0].Y - line.PointCollection[1].Y;
                                x = line.PointCollection[1].Y;
                            }
                            else
                            {
                                height = line.PointCollection[1].Y - line.PointCollection[0].Y;
                                x = line.PointCollection[0].Y;
                            }

                            // Width is the absolute X difference. When the X values are equal, the
                            // else branch raises width to 1 so a vertical segment keeps a width.
                            // When the first X is greater, the integer difference is already at
                            // least 1, so width is never 0.
                            if (line.PointCollection[0].X > line.PointCollection[1].X)
                            {
                                width = line.PointCollection[0].X - line.PointCollection[1].X;
                                y = line.PointCollection[0].X;
                            }
                            else
                            {
                                width = line.PointCollection[1].X - line.PointCollection[0].X;

                                if (width == 0)
                                {
                                    width = 1;
                                }

                                y = line.PointCollection[1].X;
                            }

                            // The left edge is the smaller of the two X values. Top is
                            // (pageHeight - lowerY - height) * k. For example, points (100,200)
                            // and (100,260) on a 792 pt page give width 1, height 60, and top
                            // (792-200-60)*4/3 = 709.33.
                            panel.Geometry = new StiRectangleGeometry(Math.Min(line.PointCollection[0].X, line.PointCollection[1].X) * k, (document.Pages[i].Height - x - height) * k, width * k, height * k).WithMaxHeight(height * k).WithMaxWidth(width * k);

                            // The fill is set only from four components. The border pen is always
                            // made transparent, so only the fill shows.
                            if (line.ARGBBackground.Count == 4)
                            {
                                panel.BackgroundColor = StiPdfImportUtils.BuildColor(line.ARGBBackground[0], line.ARGBBackground[1], line.ARGBBackground[2], line.ARGBBackground[3]);
                            }

                            panel.Border.PenColor = Color.Transparent;

                            form.Pages[i].Elements.Add(panel);
                        }
                        else
                        {
                            // Line and rectangle elements take exactly the same route as path
                            // elements: a line element whose thickness is the scaled height
                            // rounded up, with the same flipped geometry and the same
                            // four-component colour rule.
                            if (element is StiPdfImportLineElement line2)//Line, Rectangle
                            {
                                var gorizLine = new StiLineElement();
                                gorizLine.Padding = new StiPadding(0);

                                gorizLine.LineThickness = (int)Math.Ceiling(line2.Geometry.Height * k);

                                gorizLine.Geometry = new StiRectangleGeometry(line2.Geometry.X * k, (document.Pages[i].Height - line2.Geometry.Y - line2.Geometry.Height) * k, line2.Geometry.Width * k, line2.Geometry.Height * k).WithMaxHeight(line2.Geometry.Height * k).WithMaxWidth(line2.Geometry.Width * k);

                                if (line2.ARGBBackground.Count == 4)
                                {
                                    gorizLine.LineColor = StiPdfImportUtils.BuildColor(line2.ARGBBackground[0], line2.ARGBBackground[1], line2.ARGBBackground[2], line2.ARGBBackground[3]);
                                }

                                form.Pages[i].Elements.Add(gorizLine);
                            }
                            else
                            {
                                // Text fields copy the most settings of any branch. ReadOnly is
                                // first taken from the source and only afterwards overridden, so
                                // the flag decides the final state whenever it is true.
                                if (element is StiPdfImportTextBoxElement textBox) //TextBox
                                {
                                    StiTextBoxElement textbox = new StiTextBoxElement();

                                    textbox.Text = textBox.Text;
                                    textbox.Name = textBox.Name;
                                    textbox.Tooltip = textBox.Tooltip;
                                    textbox.Visible = textBox.IsVisible;
                                    textbox.ReadOnly = textBox.IsReadOnly;

                                    // When AllElementsEnabled is true, a field locked in the PDF
                                    // becomes editable. When it is false, the source read-only
                                    // flag stands unchanged.
                                    if (AllElementsEnabled)
                                    {
                                        textbox.ReadOnly = false;
                                    }

                                    textbox.Required = textBox.Required;
                                    textbox.IsPassword = textBox.IsPassword;
                                    textbox.IsMultiline = textBox.IsMultiLine;
                                    textbox.ContentAlignment = textBox.TextHorizontalAlignment;
                                    textbox.BorderWeight = textBox.BorderThickness;
                                    textbox.Padding = new StiPadding(0);

                                    textbox.Label.Value = "";
                                    textbox.Description.Value = "";

                                    // The font object is assigned as is. The multiline line count
                                    // below reads its Size, so this assignment and the line count
                                    // depend on the source font being set.
                                    textbox.Font = textBox.Font;

                                    // Example: a box at X 72, Y 600, width 150, height 18 on a
                                    // 792-high page gives X 96, top (792-600-18)*4/3 = 232, width
                                    // 200, height 24+2 = 26, maximum height 24 and maximum width
                                    // 200.
                                    textbox.Geometry = new StiRectangleGeometry(textBox.Geometry.X * k, (document.Pages[i].Height - textBox.Geometry.Y - textBox.Geometry.Height) * k, textBox.Geometry.Width * k, (textBox.Geometry.Height * k) + 2).WithMaxHeight(textBox.Geometry.Height * k).WithMaxWidth(textBox.Geometry.Width * k);

                                    // Field border, background and text colours are taken only
                                    // from lists of exactly three components, unlike the
                                    // four-component rule for shapes. A four-value colour leaves
                                    // the field at its default.
                                    if (textBox.ARGBBorderColor.Count == 3)
                                    {
                                        textbox.BorderColor = StiPdfImportUtils.BuildColor(textBox.ARGBBorderColor[0], textBox.ARGBBorderColor[1], textBox.ARGBBorderColor[2]);
                                    }

                                    // A source length limit turns on the range check and uses the
                                    // limit count as the maximum.
                                    if (textBox.IsMaxLength)
                                    {
                                        textbox.UseRange = true;
                                        textbox.Maximum = textBox.MaxLengthCount;
                                    }

                                    if (textBox.IsMultiLine)
                                    {
                                        // Divides the unscaled box height by the scaled font size
                                        // and truncates the result. Example: height 60 and font
                                        // size 10 give 60 / 13.33 = 4.5, so LinesCount is 4. A box
                                        // shorter than one scaled font size gives 0.
                                        textbox.LinesCount = (int)(textBox.Geometry.Height / ((decimal)textBox.Font.Size * k));
                                    }

                                    if (textBox.ARGBBackground.Count == 3)
                                    {
                                        textbox.BackgroundColor = StiPdfImportUtils.BuildColor(textBox.ARGBBackground[0], textBox.ARGBBackground[1], textBox.ARGBBackground[2]);
                                    }

                                    if (textBox.ARGBForeground.Count == 3)
                                    {
                                        textbox.TextColor = StiPdfImportUtils.BuildColor(textBox.ARGBForeground[0], textBox.ARGBForeground[1], textBox.ARGBForeground[2]);
                                    }

                                    form.Pages[i].Elements.Add(textbox);
                                }
                                else
                                {
                                    // Number fields share the common copy, ReadOnly override,
                                    // reset and geometry steps with text fields, then add the
                                    // value, number format and range settings from the source.
                                    if (element is StiPdfImportNumberBoxElement numberBox)//NumberBox
                                    {
                                        StiNumberBoxElement numberbox = new StiNumberBoxElement();

                                        numberbox.Font = numberBox.Font;

                                        numberbox.Name = numberBox.Name;
                                        numberbox.Tooltip = numberBox.Tooltip;
                                        numberbox.Visible = numberBox.IsVisible;
                                        numberbox.ReadOnly = numberBox.IsReadOnly;

                                        if (AllElementsEnabled)
                                        {
                                            numberbox.ReadOnly = false;
                                        }

                                        numberbox.Required = numberBox.Required;
                                        numberbox.ContentAlignment = numberBox.TextHorizontalAlignment;
                                        numberbox.BorderWeight = numberBox.BorderThickness;

                                        numberbox.Padding = new StiPadding(0);

                                        numberbox.Label.Value = "";
                                        numberbox.Description.Value = "";

                                        // The geometry has the same shape as the text field
                                        // geometry: scaled and flipped, with 2 extra units in
                                        // height but not in the maximum height.
                                        numberbox.Geometry = new StiRectangleGeometry(numberBox.Geometry.X * k, (document.Pages[i].Height - numberBox.Geometry.Y - numberBox.Geometry.Height) * k, numberBox.Geometry.Width * k, (numberBox.Geometry.Height * k) + 2).WithMaxHeight(numberBox.Geometry.Height * k).WithMaxWidth(numberBox.Geometry.Width * k);

                                        // The text is parsed with the invariant culture, so a dot
                                        // is the decimal point and commas are accepted as group
                                        // separators: "1,234.50" gives 1234.50. Text such as "12.5
                                        // EUR", an empty string or null throws, and the value
                                        // falls back to 0.
                                        try
                                        {
                                            numberbox.Value = decimal.Parse(numberBox.Numbers, CultureInfo.InvariantCulture);
                                        }
                                        catch
                                        {
                                            numberbox.Value = 0;
                                        }

                                        if (numberBox.ARGBBorderColor.Count == 3)
                                        {
                                            numberbox.BorderColor = StiPdfImportUtils.BuildColor(numberBox.ARGBBorderColor[0], numberBox.ARGBBorderColor[1], numberBox.ARGBBorderColor[2]);
                                        }

                                        // A missing or empty symbol makes a plain number. Any
                                        // symbol switches the field to currency, keeps the symbol
                                        // text and places it on the right or left according to the
                                        // source flag.
                                        if (string.IsNullOrEmpty(numberBox.Symbol))
                                        {
                                            numberbox.NumberType = StiNumberType.Number;
                                        }
                                        else
                                        {
                                            numberbox.NumberType = StiNumberType.Currency;
                                            numberbox.Currency = numberBox.Symbol;
                                            if (numberBox.SymbolPlaseIsOnRightSyde)
                                            {
                                                numberbox.CurrencyLabelFormat = StiDisplayCurrencyAs.RightSide;
                                            }
                                            else
                                            {
                                                numberbox.CurrencyLabelFormat = StiDisplayCurrencyAs.LeftSide;
                                            }
                                        }

                                        // The decimal digit count is copied directly from the
                                        // source without any range adjustment.
                                        numberbox.DecimalDigits = numberBox.DecimalDigits;

                                        // Source codes 0, 1 and 2 map to False, True and Auto. Any
                                        // other value leaves the separator setting at the
                                        // element's default.
                                        if (numberBox.ThousandSeparator == 0)
                                        {
                                            numberbox.ThousandSeparator = StiThousandSeparator.False;
                                        }
                                        else
                                        {
                                            if (numberBox.ThousandSeparator == 1)
                                            {
                                                numberbox.ThousandSeparator = StiThousandSeparator.True;
                                            }
                                            else
                                            {
                                                if (numberBox.ThousandSeparator == 2)
                                                {
                                                    numberbox.ThousandSeparator = StiThousandSeparator.Auto;
                                                }
                                            }
                                        }

                                        // The length limit is stored as a Maximum range using the
                                        // limit count as text.
                                        if (numberBox.IsMaxLength)
                                        {
                                            numberbox.UseRange = true;
                                            numberbox.RangeFormat = StiNumberRangeFormat.Maximum;
                                            numberbox.Maximum = numberBox.MaxLengthCount.ToString();
                                        }

                                        // This check runs after the length limit. If both flags
                                        // are set, it overwrites the range format and the maximum,
                                        // so the min and max values win and the length limit is
                                        // lost.
                                        if (numberBox.IsMinMaxValues)
                                        {
                                            numberbox.UseRange = true;
                                            numberbox.RangeFormat = StiNumberRangeFormat.MinMaximum;
                                            numberbox.Minimum = numberBox.MinValue.ToString();
                                            numberbox.Maximum = numberBox.MaxValue.ToString();
                                        }

                                        // The background and text colours again need exactly three
                                        // components; otherwise the defaults stay.
                                        if (numberBox.ARGBBackground.Count == 3)
                                        {
                                            numberbox.BackgroundColor = StiPdfImportUtils.BuildColor(numberBox.ARGBBackground[0], numberBox.ARGBBackground[1], numberBox.ARGBBackground[2]);
                                        }

                                        if (numberBox.ARGBForeground.Count == 3)
                                        {
                                            numberbox.TextColor = StiPdfImportUtils.BuildColor(numberBox.ARGBForeground[0], numberBox.ARGBForeground[1], numberBox.ARGBForeground[2]);
                                        }

                                        form.Pages[i].Elements.Add(numberbox);
                                    }
                                    else
                                    {
                                        // Date fields follow the common pattern, but they set
                                        // HorizontalAlignment rather than ContentAlignment and
                                        // always start in the Value initial state.
                                        if (element is StiPdfImportDateTimeBoxElement dateTimeBox)//DateTimeBox
                                        {
                                            var dateTimeBoxElement = new StiDateTimeBoxElement();

                                            dateTimeBoxElement.Font = dateTimeBox.Font;

                                            dateTimeBoxElement.Name = dateTimeBox.Name;
                                            dateTimeBoxElement.Tooltip = dateTimeBox.Tooltip;
                                            dateTimeBoxElement.Visible = dateTimeBox.IsVisible;
                                            dateTimeBoxElement.ReadOnly = dateTimeBox.IsReadOnly;

                                            if (AllElementsEnabled)
                                            {
                                                dateTimeBoxElement.ReadOnly = false;
                                            }

                                            dateTimeBoxElement.Required = dateTimeBox.Required;
                                            dateTimeBoxElement.HorizontalAlignment = dateTimeBox.TextHorizontalAlignment;

                                            dateTimeBoxElement.Label.Value = "";
                                            dateTimeBoxElement.Description.Value = "";

                                            dateTimeBoxElement.BorderWeight = dateTimeBox.BorderThickness;
                                            dateTimeBoxElement.Padding = new StiPadding(0);

                                            dateTimeBoxElement.InitialState = StiDateTimeBoxValueChoise.Value;

                                            // This is the only input field that gets 6 extra
                                            // height units instead of 2. Example: a height of 20
                                            // scales to 26.67, so the height is 32.67 and the
                                            // maximum height stays 26.67.
                                            dateTimeBoxElement.Geometry = new StiRectangleGeometry(dateTimeBox.Geometry.X * k, (document.Pages[i].Height - dateTimeBox.Geometry.Y - dateTimeBox.Geometry.Height) * k, dateTimeBox.Geometry.Width * k, (dateTimeBox.Geometry.Height * k) + 6).WithMaxHeight(dateTimeBox.Geometry.Height * k).WithMaxWidth(dateTimeBox.Geometry.Width * k);

                                            // The Default, Date and Time formats map to
                                            // date-and-time, date-only and time-only. Any other
                                            // format leaves the value type at the element's
                                            // default.
                                            if (dateTimeBox.DateFormat is StiImportDateTimeFormat.Default)
                                            {
                                                dateTimeBoxElement.ValueType = StiDateTimeBoxType.DateAndTime;
                                            }
                                            else
                                                if (dateTimeBox.DateFormat is StiImportDateTimeFormat.Date)
                                            {
                                                dateTimeBoxElement.ValueType = StiDateTimeBoxType.OnlyDate;
                                            }
                                            else
                                                if (dateTimeBox.DateFormat is StiImportDateTimeFormat.Time)
                                            {
                                                dateTimeBoxElement.ValueType = StiDateTimeBoxType.OnlyTime;
                                            }


                                            // DateTime.Parse without a provider uses the current
                                            // culture, so the same date text can parse differently
                                            // on different machines. Unparsable or null text falls
                                            // back to the moment of import.
                                            try
                                            {
                                                dateTimeBoxElement.DateValue = DateTime.Parse(dateTimeBox.Date);
                                            }
                                            catch
                                            {
                                                dateTimeBoxElement.DateValue = DateTime.Now;
                                            }

                                            if (dateTimeBox.ARGBBorderColor.Count == 3)
                                            {
                                                dateTimeBoxElement.BorderColor = StiPdfImportUtils.BuildColor(dateTimeBox.ARGBBorderColor[0], dateTimeBox.ARGBBorderColor[1], dateTimeBox.ARGBBorderColor[2]);
                                            }

                                            if (dateTimeBox.ARGBBackground.Count == 3)
                                            {
                                                dateTimeBoxElement.BackgroundColor = StiPdfImportUtils.BuildColor(dateTimeBox.ARGBBackground[0], dateTimeBox.ARGBBackground[1], dateTimeBox.ARGBBackground[2]);
                                            }

                                            if (dateTimeBox.ARGBForeground.Count == 3)
                                            {
                                                dateTimeBoxElement.TextColor = StiPdfImportUtils.BuildColor(dateTimeBox.ARGBForeground[0], dateTimeBox.ARGBForeground[1], dateTimeBox.ARGBForeground[2]);
                                            }

                                            form.Pages[i].Elements.Add(dateTimeBoxElement);
                                        }
                                        else
                                        {
                                            // Drop-down fields become combo boxes. The options are
                                            // added in source order, so a source index refers to
                                            // the same entry in comboBox.Options.
                                            if (element is StiPdfImportDropDownBoxElement dropDownBox)//DropDownBox
                                            {
                                                var comboBox = new StiComboBoxElement();

                                                comboBox.Name = dropDownBox.Name;
                                                comboBox.Tooltip = dropDownBox.Tooltip;
                                                comboBox.Visible = dropDownBox.IsVisible;
                                                comboBox.ReadOnly = dropDownBox.IsReadOnly;

                                                if (AllElementsEnabled)
                                                {
                                                    comboBox.ReadOnly = false;
                                                }

                                                comboBox.Required = dropDownBox.Required;

                                                foreach (string str in dropDownBox.Options)
                                                {
                                                    comboBox.Options.Add(new StiSelectableTextItem() { Text = str });
                                                }

                                                // SelectedItemIndex -1 means nothing is selected.
                                                // Any other value is used directly as an index into
                                                // the options just added, so it must be smaller than
                                                // the option count.
                                                if (dropDownBox.SelectedItemIndex != -1)
                                                {
                                                    comboBox.Options[dropDownBox.SelectedItemIndex].IsSelected = true;
                                                }
                                                else
                                                {
                                                    // With no selected index, the source's selected text
                                                    // is kept as the custom option only when the field
                                                    // allows typed text.
                                                    if (dropDownBox.IsTextEditable)
                                                    {
                                                        comboBox.CustomOption.Text = dropDownBox.SelectedItem;
                                                    }
                                                }

                                                // Editable is copied after the selection is applied,
                                                // independently of which selection branch ran.
                                                comboBox.Editable = dropDownBox.IsTextEditable;

                                                comboBox.Label.Value = "";
                                                comboBox.Description.Value = "";

                                                comboBox.BorderWeight = dropDownBox.BorderThickness;
                                                comboBox.Padding = new StiPadding(0);
                                                comboBox.Font = dropDownBox.Font;

                                                comboBox.Geometry = new StiRectangleGeometry(dropDownBox.Geometry.X * k, (document.Pages[i].Height - dropDownBox.Geometry.Y - dropDownBox.Geometry.Height) * k, dropDownBox.Geometry.Width * k, (dropDownBox.Geometry.Height * k) + 2).WithMaxHeight(dropDownBox.Geometry.Height * k).WithMaxWidth(dropDownBox.Geometry.Width * k);

                                                if (dropDownBox.ARGBBorderColor.Count == 3)
                                                {
                                                    comboBox.BorderColor = StiPdfImportUtils.BuildColor(dropDownBox.ARGBBorderColor[0], dropDownBox.ARGBBorderColor[1], dropDownBox.ARGBBorderColor[2]);
                                                }

                                                if (dropDownBox.ARGBBackground.Count == 3)
                                                {
                                                    comboBox.BackgroundColor = StiPdfImportUtils.BuildColor(dropDownBox.ARGBBackground[0], dropDownBox.ARGBBackground[1], dropDownBox.ARGBBackground[2]);
                                                }

                                                if (dropDownBox.ARGBForeground.Count == 3)
                                                {
                                                    comboBox.TextColor = StiPdfImportUtils.BuildColor(dropDownBox.ARGBForeground[0], dropDownBox.ARGBForeground[1], dropDownBox.ARGBForeground[2]);
                                                }

                                                form.Pages[i].Elements.Add(comboBox);
                                            }
                                            else
                                            {
                                                // List boxes add the option list, the selection set
                                                // and the multiselection flag to the common field
                                                // settings.
                                                if (element is StiPdfImportListBoxElement listBox)//ListBox
                                                {
                                                    var listbox = new StiListBoxElement();

                                                    listbox.Font = listBox.Font;

                                                    listbox.Name = listBox.Name;
                                                    listbox.Tooltip = listBox.Tooltip;
                                                    listbox.Visible = listBox.IsVisible;
                                                    listbox.ReadOnly = listBox.IsReadOnly;

                                                    if (AllElementsEnabled)
                                                    {
                                                        listbox.ReadOnly = false;
                                                    }

                                                    listbox.Required = listBox.Required;
                                                    listbox.AllowMultiselection = listBox.IsMultipleSelection;

                                                    foreach (string str in listBox.Options)
                                                    {
                                                        listbox.Options.Add(new StiSelectableTextItem() { Text = str });
                                                    }

                                                    listbox.Label.Value = "";
                                                    listbox.Description.Value = "";

                                                    listbox.BorderWeight = listBox.BorderThickness;
                                                    listbox.Padding = new StiPadding(0);

                                                    listbox.Geometry = new StiRectangleGeometry(listBox.Geometry.X * k, (document.Pages[i].Height - listBox.Geometry.Y - listBox.Geometry.Height) * k, listBox.Geometry.Width * k, (listBox.Geometry.Height * k) + 2).WithMaxHeight(listBox.Geometry.Height * k).WithMaxWidth(listBox.Geometry.Width * k);

                                                    // More than one selected item forces multiselection
                                                    // on, even when the source did not allow it, so the
                                                    // element can represent every selected index.
                                                    if (listBox.SelectedItems.Count > 1)
                                                    {
                                                        listbox.AllowMultiselection = true;
                                                    }

                                                    // Each selected index is applied to the options in
                                                    // source order, so every index must refer to an
                                                    // existing option.
                                                    foreach (int index in listBox.SelectedItems)
                                                    {
                                                        listbox.Options[index].IsSelected = true;
                                                    }

                                                    if (listBox.ARGBBorderColor.Count == 3)
                                                    {
                                                        listbox.BorderColor = StiPdfImportUtils.BuildColor(listBox.ARGBBorderColor[0], listBox.ARGBBorderColor[1], listBox.ARGBBorderColor[2]);
                                                    }

                                                    if (listBox.ARGBBackground.Count == 3)
                                                    {
                                                        listbox.BackgroundColor = StiPdfImportUtils.BuildColor(listBox.ARGBBackground[0], listBox.ARGBBackground[1], listBox.ARGBBackground[2]);
                                                    }

                                                    if (listBox.ARGBForeground.Count == 3)
                                                    {
                                                        listbox.TextColor = StiPdfImportUtils.BuildColor(listBox.ARGBForeground[0], listBox.ARGBForeground[1], listBox.ARGBForeground[2]);
                                                    }

                                                    form.Pages[i].Elements.Add(listbox);
                                                }
                                                else
                                                {
                                                    // A radio group is split into one single-selection
                                                    // element per radio button. Each element receives
                                                    // the shared group name, and the name of its own
                                                    // button.
                                                    if (element is StiPdfImportSingleSelectionElement singleSelection)//SingleSelection
                                                    {
                                                        foreach (StiPdfImportRadioButtonElement rdb in singleSelection.RadioButtonsCollection)
                                                        {
                                                            // The per-button element takes its font, tooltip,
                                                            // visibility, read-only and required state from the
                                                            // group, but its name, geometry, checked state and
                                                            // colours from the button.
                                                            var singleSelect = new StiSingleSelectionElement(singleSelection.GroupName);

                                                            bool flag = false;

                                                            singleSelect.Font = singleSelection.Font;

                                                            singleSelect.Name = rdb.Name;
                                                            singleSelect.Tooltip = singleSelection.Tooltip;
                                                            singleSelect.Visible = singleSelection.IsVisible;
                                                            singleSelect.ReadOnly = singleSelection.IsReadOnly;

                                                            if (AllElementsEnabled)
                                                            {
                                                                singleSelect.ReadOnly = false;
                                                            }

                                                            singleSelect.Required = singleSelection.Required;

                                                            singleSelect.Label.Value = "";
                                                            singleSelect.Description.Value = "";

                                                            singleSelect.Padding = new StiPadding(0);

                                                            // The button rectangle is widened by 5 on both axes
                                                            // before scaling, and its top is raised by half its
                                                            // height again. Example: X 100, Y 500, width 10,
                                                            // height 10 on a 792-high page gives X 133.33, top
                                                            // (792-500-15)*4/3 = 369.33, width 20, height 20+2 =
                                                            // 22, and maxima of 20.
                                                            singleSelect.Geometry = new StiRectangleGeometry(rdb.Geometry.X * k, (document.Pages[i].Height - rdb.Geometry.Y - (rdb.Geometry.Height * 1.5m)) * k, (rdb.Geometry.Width + 5) * k, (rdb.Geometry.Height + 5) * k + 2).WithMaxHeight((rdb.Geometry.Height + 5) * k).WithMaxWidth((rdb.Geometry.Width + 5) * k);

                                                            // The flag simply mirrors IsChecked, so the single
                                                            // option added below is selected exactly when the
                                                            // button is checked.
                                                            if (rdb.IsChecked)
                                                            {
                                                                flag = true;
                                                            }
                                                            else
                                                            {
                                                                flag = false;
                                                            }

                                                            // Each element holds exactly one option with empty
                                                            // text, so the button's own label, if any, is not
                                                            // carried over.
                                                            singleSelect.Options.Add(new StiSingleSelectionOptionItem() { Text = "", IsSelected = flag });

                                                            if (rdb.ARGBBorderColor.Count == 3)
                                                            {
                                                                singleSelect.BorderColor = StiPdfImportUtils.BuildColor(rdb.ARGBBorderColor[0], rdb.ARGBBorderColor[1], rdb.ARGBBorderColor[2]);
                                                            }

                                                            if (rdb.ARGBBackground.Count == 3)
                                                            {
                                                                singleSelect.BackgroundColor = StiPdfImportUtils.BuildColor(rdb.ARGBBackground[0], rdb.ARGBBackground[1], rdb.ARGBBackground[2]);
                                                            }

                                                            if (rdb.ARGBForeground.Count == 3)
                                                            {
                                                                singleSelect.CheckColor = StiPdfImportUtils.BuildColor(rdb.ARGBForeground[0], rdb.ARGBForeground[1], rdb.ARGBForeground[2]);
                                                            }

                                                            form.Pages[i].Elements.Add(singleSelect);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Multiple-selection groups stay a single element,
                                                        // with one option for each source option.
                                                        if (element is StiPdfImportMultipleSelectionElement multipleSelection)//MultipleSelection
                                                        {
                                                            var multiSelect = new StiMultipleSelectionElement();

                                                            multiSelect.Font = multipleSelection.Font;

                                                            multiSelect.Name = multipleSelection.Name;
                                                            multiSelect.Tooltip = multipleSelection.Tooltip;
                                                            multiSelect.Visible = multipleSelection.IsVisible;
                                                            multiSelect.ReadOnly = multipleSelection.IsReadOnly;

                                                            if (AllElementsEnabled)
                                                            {
                                                                multiSelect.ReadOnly = false;
                                                            }

                                                            multiSelect.Required = multipleSelection.Required;

                                                            multiSelect.Label.Value = "";
                                                            multiSelect.Description.Value = "";

                                                            multiSelect.Padding = new StiPadding(0);

                                                            // The column count comes straight from the source
                                                            // and is set before the options are added.
                                                            multiSelect.Columns = multipleSelection.ColumnCount;

                                                            multiSelect.Geometry = new StiRectangleGeometry(multipleSelection.Geometry.X * k, (document.Pages[i].Height - multipleSelection.Geometry.Y - multipleSelection.Geometry.Height) * k, multipleSelection.Geometry.Width * k, (multipleSelection.Geometry.Height * k) + 2).WithMaxHeight(multipleSelection.Geometry.Height * k).WithMaxWidth(multipleSelection.Geometry.Width * k);

                                                            // Options are added in source order with empty text,
                                                            // and each carries only its checked state.
                                                            for (int j = 0; j < multipleSelection.Options.Count; j++)
                                                            {
                                                                multiSelect.Options.Add(new StiMultiSelectionOptionItem() { Text = "", IsSelected = multipleSelection.Options[j].isChecked });
                                                            }

                                                            if (multipleSelection.ARGBBorderColor.Count == 3)
                                                            {
                                                                multiSelect.BorderColor = StiPdfImportUtils.BuildColor(multipleSelection.ARGBBorderColor[0], multipleSelection.ARGBBorderColor[1], multipleSelection.ARGBBorderColor[2]);
                                                            }

                                                            if (multipleSelection.ARGBBackground.Count == 3)
                                                            {
                                                                multiSelect.BackgroundColor = StiPdfImportUtils.BuildColor(multipleSelection.ARGBBackground[0], multipleSelection.ARGBBackground[1], multipleSelection.ARGBBackground[2]);
                                                            }

                                                            if (multipleSelection.ARGBForeground.Count == 3)
                                                            {
                                                                multiSelect.CheckColor = StiPdfImportUtils.BuildColor(multipleSelection.ARGBForeground[0], multipleSelection.ARGBForeground[1], multipleSelection.ARGBForeground[2]);
                                                            }

                                                            form.Pages[i].Elements.Add(multiSelect);
                                                        }
                                                        else
                                                        {
                                                            // Checkboxes put the font on the element's text part
                                                            // rather than on the element. The checked state is
                                                            // taken from the source.
                                                            if (element is StiPdfImportCheckBoxElement checkbox)//checkbox
                                                            {
                                                                var checkboxObj = new StiCheckBoxElement();
                                                                checkboxObj.IsChecked = checkbox.isChecked;
                                                                checkboxObj.Text.Font = checkbox.Font;

                                                                checkboxObj.Name = checkbox.Name;
                                                                checkboxObj.Tooltip = checkbox.Tooltip;
                                                                checkboxObj.Visible = checkbox.IsVisible;
                                                                checkboxObj.ReadOnly = checkbox.IsReadOnly;

                                                                if (AllElementsEnabled)
                                                                {
                                                                    checkboxObj.ReadOnly = false;
                                                                }

                                                                checkboxObj.Required = checkbox.Required;

                                                                checkboxObj.Label.Value = "";
                                                                checkboxObj.Description.Value = "";

                                                                checkboxObj.Padding = new StiPadding(0);

                                                                checkboxObj.IsChecked = checkbox.isChecked;

                                                                checkboxObj.Geometry = new StiRectangleGeometry(checkbox.Geometry.X * k, (document.Pages[i].Height - checkbox.Geometry.Y - checkbox.Geometry.Height) * k, checkbox.Geometry.Width * k, (checkbox.Geometry.Height * k) + 2).WithMaxHeight(checkbox.Geometry.Height * k).WithMaxWidth(checkbox.Geometry.Width * k);

                                                                if (checkbox.ARGBBorderColor.Count == 3)
                                                                {
                                                                    checkboxObj.BorderColor = StiPdfImportUtils.BuildColor(checkbox.ARGBBorderColor[0], checkbox.ARGBBorderColor[1], checkbox.ARGBBorderColor[2]);
                                                                }

                                                                if (checkbox.ARGBBackground.Count == 3)
                                                                {
                                                                    checkboxObj.BackgroundColor = StiPdfImportUtils.BuildColor(checkbox.ARGBBackground[0], checkbox.ARGBBackground[1], checkbox.ARGBBackground[2]);
                                                                }

                                                                if (checkbox.ARGBForeground.Count == 3)
                                                                {
                                                                    checkboxObj.CheckColor = StiPdfImportUtils.BuildColor(checkbox.ARGBForeground[0], checkbox.ARGBForeground[1], checkbox.ARGBForeground[2]);
                                                                }

                                                                form.Pages[i].Elements.Add(checkboxObj);
                                                            }
                                                            else
                                                            {
                                                                // A radio button that appears on its own, outside a
                                                                // group, becomes a single-selection element with one
                                                                // option. No group name is passed, unlike the
                                                                // grouped case above.
                                                                if (element is StiPdfImportRadioButtonElement rdb)//RadioButton
                                                                {
                                                                    var singleSelect = new StiSingleSelectionElement();

                                                                    List<string> KidNams = new List<string>();
                                                                    KidNams.Add("");

                                                                    singleSelect.Options.Add(new StiSingleSelectionOptionItem() { Text = "", IsSelected = rdb.IsChecked });
                                                                    singleSelect.Font = rdb.Font;

                                                                    singleSelect.Name = rdb.Name;
                                                                    singleSelect.Tooltip = rdb.Tooltip;
                                                                    singleSelect.Visible = rdb.IsVisible;
                                                                    singleSelect.ReadOnly = rdb.IsReadOnly;

                                                                    if (AllElementsEnabled)
                                                                    {
                                                                        singleSelect.ReadOnly = false;
                                                                    }

                                                                    singleSelect.Required = rdb.Required;

                                                                    singleSelect.Label.Value = "";
                                                                    singleSelect.Description.Value = "";

                                                                    singleSelect.Padding = new StiPadding(0);

                                                                    // Unlike the grouped case, the rectangle here is not
                                                                    // widened by 5 or raised; it uses the common scaled
                                                                    // geometry with 2 extra height units.
                                                                    singleSelect.Geometry = new StiRectangleGeometry(rdb.Geometry.X * k, (document.Pages[i].Height - rdb.Geometry.Y - rdb.Geometry.Height) * k, rdb.Geometry.Width * k, (rdb.Geometry.Height * k) + 2).WithMaxHeight(rdb.Geometry.Height * k).WithMaxWidth(rdb.Geometry.Width * k);

                                                                    if (rdb.ARGBBorderColor.Count == 3)
                                                                    {
                                                                        singleSelect.BorderColor = StiPdfImportUtils.BuildColor(rdb.ARGBBorderColor[0], rdb.ARGBBorderColor[1], rdb.ARGBBorderColor[2]);
                                                                    }

                                                                    if (rdb.ARGBBackground.Count == 3)
                                                                    {
                                                                        singleSelect.BackgroundColor = StiPdfImportUtils.BuildColor(rdb.ARGBBackground[0], rdb.ARGBBackground[1], rdb.ARGBBackground[2]);
                                                                    }

                                                                    if (rdb.ARGBForeground.Count == 3)
                                                                    {
                                                                        singleSelect.CheckColor = StiPdfImportUtils.BuildColor(rdb.ARGBForeground[0], rdb.ARGBForeground[1], rdb.ARGBForeground[2]);
                                                                    }

                                                                    form.Pages[i].Elements.Add(singleSelect);
                                                                }
                                                                else
                                                                {
                                                                    // Images keep their raw bytes and are stretched to
                                                                    // the converted rectangle, because the aspect ratio
                                                                    // is not preserved.
                                                                    if (element is StiPdfImportImageElement image)//Image
                                                                    {
                                                                        var imageElement = new StiImageElement();
                                                                        imageElement.Image = image.ImageBytes;
                                                                        imageElement.PreserveAspectRatio = false;
                                                                        imageElement.Name = image.Name;
                                                                        imageElement.Tooltip = image.Tooltip;

                                                                        imageElement.Visible = image.IsVisible;
                                                                        imageElement.ReadOnly = image.IsReadOnly;

                                                                        if (AllElementsEnabled)
                                                                        {
                                                                            imageElement.ReadOnly = false;
                                                                        }

                                                                        imageElement.Label.Value = "";
                                                                        imageElement.Description.Value = "";

                                                                        imageElement.Padding = new StiPadding(0);

                                                                        imageElement.Geometry = new StiRectangleGeometry(image.Geometry.X * k, (document.Pages[i].Height - image.Geometry.Y - image.Geometry.Height) * k, image.Geometry.Width * k, (image.Geometry.Height * k) + 2).WithMaxHeight(image.Geometry.Height * k).WithMaxWidth(image.Geometry.Width * k);

                                                                        form.Pages[i].Elements.Add(imageElement);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Buttons copy their text, tooltip, visibility and
                                                                        // read-only state, but not a name or a required
                                                                        // flag. Font and colours are set on the text part.
                                                                        if (element is StiPdfImportButtonElement button)//Button
                                                                        {
                                                                            var btn = new StiButtonElement();
                                                                            btn.Text.Font = button.Font;

                                                                            btn.Tooltip = button.Tooltip;
                                                                            btn.Visible = button.IsVisible;
                                                                            btn.ReadOnly = button.IsReadOnly;

                                                                            if (AllElementsEnabled)
                                                                            {
                                                                                btn.ReadOnly = false;
                                                                            }

                                                                            btn.Padding = new StiPadding(0);

                                                                            btn.Text.Value = button.Text;

                                                                            // The button geometry has no extra height, so its
                                                                            // height equals its maximum height.
                                                                            btn.Geometry = new StiRectangleGeometry(button.Geometry.X * k, (document.Pages[i].Height - button.Geometry.Y - button.Geometry.Height) * k, button.Geometry.Width * k, (button.Geometry.Height * k)).WithMaxHeight(button.Geometry.Height * k).WithMaxWidth(button.Geometry.Width * k);

                                                                            // Clear-form takes priority over send-form. A button
                                                                            // with neither flag keeps the element's default
                                                                            // button type.
                                                                            if (button.IsClearForm)
                                                                            {
                                                                                btn.ButtonType = StiButtonType.ResetForm;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (button.IsSendForm)
                                                                                {
                                                                                    btn.ButtonType = StiButtonType.SendForm;

                                                                                    // The send formats are checked in a fixed order:
                                                                                    // FDF, then AllPdf, then HTML, then XFDF. The first
                                                                                    // true flag decides the format, and none leaves the
                                                                                    // default send type.
                                                                                    if (button.IsSendFDF)
                                                                                    {
                                                                                        btn.ButtonSendType = StiButtonSendType.FDF;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (button.IsSendAllPdf)
                                                                                        {
                                                                                            btn.ButtonSendType = StiButtonSendType.AllPdf;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (button.IsSendHtml)
                                                                                            {
                                                                                                btn.ButtonSendType = StiButtonSendType.HTML;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (button.IsSendXFDF)
                                                                                                {
                                                                                                    btn.ButtonSendType = StiButtonSendType.XFDF;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }

                                                                                    // The target URL is copied only for send-form
                                                                                    // buttons; reset buttons never receive it.
                                                                                    btn.FormSendURL = button.URL;
                                                                                }
                                                                            }

                                                                            // Button colours go on the text part and again need
                                                                            // exactly three components.
                                                                            if (button.ARGBBackground.Count == 3)
                                                                            {
                                                                                btn.Text.BackgroundColor = StiPdfImportUtils.BuildColor(button.ARGBBackground[0], button.ARGBBackground[1], button.ARGBBackground[2]);
                                                                            }

                                                                            if (button.ARGBForeground.Count == 3)
                                                                            {
                                                                                btn.Text.Color = StiPdfImportUtils.BuildColor(button.ARGBForeground[0], button.ARGBForeground[1], button.ARGBForeground[2]);
                                                                            }

                                                                            form.Pages[i].Elements.Add(btn);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Signature fields are copied with the common
                                                                            // settings and geometry only. They have no colour or
                                                                            // value mapping.
                                                                            if (element is StiPdfImportDigitalSignatureElement digitalSignatureElement)//Digital Signature
                                                                            {
                                                                                var digitalSignature = new StiPDFSignatureElement();

                                                                                digitalSignature.Name = digitalSignatureElement.Name;
                                                                                digitalSignature.Tooltip = digitalSignatureElement.Tooltip;
                                                                                digitalSignature.Visible = digitalSignatureElement.IsVisible;
                                                                                digitalSignature.ReadOnly = digitalSignatureElement.IsReadOnly;

                                                                                if (AllElementsEnabled)
                                                                                {
                                                                                    digitalSignature.ReadOnly = false;
                                                                                }

                                                                                digitalSignature.Required = digitalSignatureElement.Required;

                                                                                digitalSignature.Label.Value = "";
                                                                                digitalSignature.Description.Value = "";

                                                                                digitalSignature.Padding = new StiPadding(0);

                                                                                digitalSignature.Geometry = new StiRectangleGeometry(digitalSignatureElement.Geometry.X * k, (document.Pages[i].Height - digitalSignatureElement.Geometry.Y - digitalSignatureElement.Geometry.Height) * k, digitalSignatureElement.Geometry.Width * k, (digitalSignatureElement.Geometry.Height * k) + 2).WithMaxHeight(digitalSignatureElement.Geometry.Height * k).WithMaxWidth(digitalSignatureElement.Geometry.Width * k);

                                                                                form.Pages[i].Elements.Add(digitalSignature);
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Text runs are converted last, so every label comes after all fields and shapes
                // in the page's element list.
                foreach (StiPdfImportTextElement text in document.Pages[i].TextCollection)
                {
                    StiLabelElement label = new StiLabelElement();

                    // The run's text goes into the label's expression and is assigned as is.
                    label.Text.Expression = text.Text;
                    label.Text.Font = text.Font;

                    label.Padding = new StiPadding(0);

                    // X is shifted left by 2 before scaling. The top is the scaled distance from
                    // the page top to TextPosition.Y, minus 1.08 times the unscaled height.
                    // Example: position (72, 700), width 100, height 12 on a 792-high page gives X
                    // 93.33, top 122.67-12-0.96 = 109.71, width 133.33 and height 16.
                    label.Geometry = new StiRectangleGeometry((text.TextPosition.X - 2) * k, ((document.Pages[i].Height - text.TextPosition.Y) * k) - text.Geometry.Height - (text.Geometry.Height * 0.08m), text.Geometry.Width * k, text.Geometry.Height * k).WithMaxHeight(text.Geometry.Height * k).WithMaxWidth(text.Geometry.Width * k);

                    // Only the text colour is mapped, and only from three components; labels get
                    // no background or border colour here.
                    if (text.ARGBForeground.Count == 3)
                    {
                        label.Text.Color = StiPdfImportUtils.BuildColor(text.ARGBForeground[0], text.ARGBForeground[1], text.ARGBForeground[2]);
                    }

                    form.Pages[i].Elements.Add(label);

                }
            }

            // The returned form contains every page and element built above.
            return form;
        }

        /// <summary>
        /// The constructor does no work, and an instance is never needed to call the static
        /// converter.
        /// </summary>
        public StiPdfImport()
        {
        }
    }
}
