/*
 * Converts a parsed PDF page model into an StiForm. For each source page it sizes a form page,
 * then appends panels for filled colour surfaces, controls or shapes for the typed page elements,
 * and labels for text runs. A single static method does all the work. Every coordinate and size
 * passes through the same 96/72 scale factor and a vertical flip, because the code treats source Y
 * as measured upward from the page bottom while form geometry is placed from the top. Within a
 * page, elements are appended in a fixed order: surfaces, then typed elements in collection order,
 * then text labels. The AllElementsEnabled flag replaces the source read-only state on every
 * control branch that copies one.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Items;
using System.Drawing;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Export.Import.Pdf;
using Stimulsoft.Form.Export.Import.Pdf.Elements;
using System.Globalization;
using Stimulsoft.Form.Export.Import.Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import.Pdf.Utils;


namespace Stimulsoft.Form.Pdf.Import
{
    /// <summary>
    /// Class provides methods for import of document from file in the form of PDF files. It allows you to convert the imported document to StiForm.
    /// </summary>
    public class StiPdfImport
    {
        /// <summary>
        /// Imports a document from a pdf file to a form.
        /// </summary>
        /// <param name="document">Instance of StiPdfImportDocument data model.</param>
        /// <param name="AllElementsEnabled">Does all elements is Enabled? If true, then all report elements which can be changed as enabled or disabled will be import as enabled.</param>
        /// <returns>Instance of the imported document from a file in a form of StiForm.</returns>
        public static StiForm StiImportFromPdf(StiPdfImportDocument document, bool AllElementsEnabled)
        {
            // Scales from 72 units per inch to 96 units per inch, about 1.3333, and every source
            // coordinate and size below is multiplied by it. A 612 by 792 source page becomes
            // about 816 by 1056. The decimal quotient is rounded at 28 places, so products can
            // land a tiny fraction below the whole number rather than exactly on it.
            decimal sizeMultiplier = 96m / 72m;

            // The loop writes into Pages[0] without adding it first, so it relies on the empty
            // form already holding one page. With zero source pages the loop never runs and this
            // empty form is returned as is.
            var report = StiForm.GetEmpty();

            // Source page i maps to form page i. The two lists stay in step because exactly one
            // form page is appended for each source page after the first, before that index is
            // used.
            for (int pageNumber = 0; pageNumber < document.Pages.Count; pageNumber++)
            {
                if (pageNumber > 0)
                {
                    // A fresh page is appended for every source page after the first; its size,
                    // margins and colours are all set on the following lines through the shared
                    // index.
                    var page = new StiFormPage();
                    report.Pages.Add(page);
                }

                // The source height stays in its original units and is reused unscaled in every Y
                // flip below, where the difference is scaled afterwards. Example: a source height
                // of 792 gives a form height of about 1056.
                report.Pages[pageNumber].Width = (decimal)document.Pages[pageNumber].Width * sizeMultiplier;
                report.Pages[pageNumber].Height = (decimal)document.Pages[pageNumber].Height * sizeMultiplier;
                // One padding value from the source page is scaled and passed to StiPadding. For
                // example, a padding of 36 becomes 48.
                report.Pages[pageNumber].Margins = new StiPadding(document.Pages[pageNumber].Padding * sizeMultiplier);

                // The image is copied only when the list exists and has entries; otherwise the
                // form page keeps the background image it already had. ToArray gives the form page
                // its own array built from the list's current contents.
                if (document.Pages[pageNumber].BackgroundImage != null && document.Pages[pageNumber].BackgroundImage.Count > 0)
                {
                    report.Pages[pageNumber].BackgroundImage = document.Pages[pageNumber].BackgroundImage.ToArray();
                }

                #region ColorSurface Part
                // Colour surfaces are handled first on each page, so their panels come before
                // every control and label in the page's element list. A surface exactly the size
                // of the page sets the page background colour instead of adding a panel.
                foreach (StiPdfImportColorSurfaceElement colorSurfaceElement in document.Pages[pageNumber].ColorSurfaceCollection)
                {
                    // The size test is exact decimal equality against the unscaled page size, and
                    // position is not checked. On a 612 by 792 page, a 612 by 792 surface sets the
                    // background, while a 612 by 791.5 surface becomes a panel.
                    if (colorSurfaceElement.Geometry.Height == (decimal)document.Pages[pageNumber].Height && colorSurfaceElement.Geometry.Width == (decimal)document.Pages[pageNumber].Width)
                    {
                        // Four channel entries go to the four-argument BuildColor; any other count
                        // goes to the three-argument form, which reads only the first three
                        // entries. When several page-sized surfaces exist, the last one processed
                        // decides the background.
                        if (colorSurfaceElement.ARGBBackground.Count == 4)
                            report.Pages[pageNumber].BackgroundColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBackground[0], colorSurfaceElement.ARGBBackground[1], colorSurfaceElement.ARGBBackground[2], colorSurfaceElement.ARGBBackground[3]);
                        else
                            report.Pages[pageNumber].BackgroundColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBackground[0], colorSurfaceElement.ARGBBackground[1], colorSurfaceElement.ARGBBackground[2]);
                    }
                    else
                    {
                        // A surface that is not page-sized becomes a panel with no padding and an
                        // empty label, positioned and coloured from the surface.
                        StiPanelElement element = new StiPanelElement();
                        if (colorSurfaceElement.ARGBBackground.Count == 4)
                        {
                            element.ElementBackgroundColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBackground[0], colorSurfaceElement.ARGBBackground[1], colorSurfaceElement.ARGBBackground[2], colorSurfaceElement.ARGBBackground[3]);
                        }
                        else
                        {
                            // With a channel count other than four, the three-argument build runs
                            // inside a try. If it throws, for instance because fewer than three
                            // entries are present, the exception is swallowed and the panel keeps
                            // its default background. One malformed surface therefore does not
                            // abort the import of the rest of the page.
                            try
                            {
                                element.ElementBackgroundColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBackground[0], colorSurfaceElement.ARGBBackground[1], colorSurfaceElement.ARGBBackground[2]);
                            }
                            catch { }
                        }
                        // The label is emptied and the padding zeroed, so the panel's box matches
                        // the surface rectangle computed on the next line.
                        element.Label = "";
                        element.ElementPadding = new StiPadding(0);
                        // Y is flipped from the bottom-based source as top = (pageHeight - Y -
                        // Height) * scale. Example on a 792-high page with Y 100 and height 50:
                        // (792 - 100 - 50) * 4/3 = 856. The panel height is the scaled height plus
                        // 2 (66.67 + 2 = 68.67), while max height and max width keep the unpadded
                        // scaled size (66.67).
                        element.Geometry = new StiRectangleGeometry(colorSurfaceElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - colorSurfaceElement.Geometry.Y - colorSurfaceElement.Geometry.Height) * sizeMultiplier, colorSurfaceElement.Geometry.Width * sizeMultiplier, (colorSurfaceElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(colorSurfaceElement.Geometry.Height * sizeMultiplier).WithMaxWidth(colorSurfaceElement.Geometry.Width * sizeMultiplier);
                        // Border handling has three outcomes. With NeedBorder, the colour comes
                        // from ARGBBorderColor: four entries directly, or three inside a try whose
                        // exception is swallowed. Without NeedBorder and with an empty border
                        // list, the border is made transparent. Without NeedBorder but with a
                        // non-empty list, nothing is set and the panel keeps its default border
                        // colour.
                        if (colorSurfaceElement.NeedBorder)
                        {
                            if (colorSurfaceElement.ARGBBorderColor.Count == 4)
                            {
                                element.ElementBorderColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBorderColor[0], colorSurfaceElement.ARGBBorderColor[1], colorSurfaceElement.ARGBBorderColor[2], colorSurfaceElement.ARGBBorderColor[3]);
                            }
                            else
                            {
                                try
                                {
                                    element.ElementBorderColor = StiPdfImportUtils.BuildColor(colorSurfaceElement.ARGBBorderColor[0], colorSurfaceElement.ARGBBorderColor[1], colorSurfaceElement.ARGBBorderColor[2]);
                                }
                                catch { }
                            }
                        }
                        else if (colorSurfaceElement.ARGBBorderColor.Count == 0)
                        {
                            element.ElementBorderColor = Color.Transparent;
                        }
                        // Each surface that is not page-sized adds exactly one panel, in the
                        // surface collection's order.
                        report.Pages[pageNumber].Elements.Add(element);
                    }
                }
                #endregion

                #region GeometricElements Part
                // Each element is dispatched by a chain of casts and type tests in this order:
                // path, non-horizontal path, line, text box, number box, date/time box, drop-down,
                // list box, single-selection group, multiple selection, check box, radio button,
                // image, button, signature. Only the first matching branch runs, so if one of
                // these types derives from another, the earlier check wins. Null items, and items
                // matching none of the types, add nothing.
                foreach (StiPdfImportElement item in document.Pages[pageNumber].Elements)
                {
                    if (item != null)
                    {
                        // A path is imported as a line control whose thickness comes from the
                        // path's height and whose box is the path's rectangle.
                        var varPathElement = item as StiPdfImportPathElement;
                        if (varPathElement != null)
                        {
                            // The line gets zero padding so its scaled rectangle is used without
                            // an inner offset.
                            StiLineElement lineElement = new StiLineElement();
                            lineElement.ElementPadding = new StiPadding(0);
                            // Thickness is the scaled height rounded up to a whole number, so any
                            // positive height yields at least 1. Height 0.75 gives 1; height 1
                            // scales to 1.333 and gives 2; height 0 gives 0.
                            lineElement.LineThickness = (int)Math.Ceiling(varPathElement.Geometry.Height * sizeMultiplier);
                            // Uses the same flip and scale as surfaces, but adds no extra height,
                            // so the geometry height equals its max height.
                            lineElement.Geometry = new StiRectangleGeometry(varPathElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varPathElement.Geometry.Y - varPathElement.Geometry.Height) * sizeMultiplier, varPathElement.Geometry.Width * sizeMultiplier, varPathElement.Geometry.Height * sizeMultiplier).WithMaxHeight(varPathElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varPathElement.Geometry.Width * sizeMultiplier);

                            // Only a four-entry channel list colours the line, and it goes into
                            // ElementTextColor. With any other count, the line keeps its default
                            // colour.
                            if (varPathElement.ARGBBackground.Count == 4)
                            {
                                lineElement.ElementTextColor = StiPdfImportUtils.BuildColor(varPathElement.ARGBBackground[0], varPathElement.ARGBBackground[1], varPathElement.ARGBBackground[2], varPathElement.ARGBBackground[3]);
                            }

                            // The line is appended after all surface panels of the page and in the
                            // element collection's order.
                            report.Pages[pageNumber].Elements.Add(lineElement);
                        }
                        else
                        {
                            // A slanted or vertical path is approximated by a panel covering the
                            // bounding box of its first two points. PointCollection must hold at
                            // least two points; any further points are ignored. These coordinates
                            // are integers and are cast to decimal before scaling.
                            if (item is StiPdfImportNotGorizontalPathElement varNotGorizontalPathElement)
                            {
                                var panelElement = new StiPanelElement();

                                // These hold, in unscaled integer units, the lower Y of the two
                                // points, the X picked by the branches below, and the box size.
                                int currentYCoord = 0;
                                int currentXCoord = 0;
                                int width = 0;
                                int height = 0;

                                panelElement.Label = "";
                                panelElement.ElementPadding = new StiPadding(0);
                                // Height is the absolute Y difference, and currentYCoord is the
                                // smaller Y, which the flip below uses like a bottom edge. Unlike
                                // width, a zero height is not raised to 1, so a segment with equal
                                // Y values yields a zero-height panel. Example: Y values 100 and
                                // 50 give height 50 and currentYCoord 50.
                                if (varNotGorizontalPathElement.PointCollection[0].Y > varNotGorizontalPathElement.PointCollection[1].Y)
                                {
                                    height = varNotGorizontalPathElement.PointCollection[0].Y - varNotGorizontalPathElement.PointCollection[1].Y;
                                    currentYCoord = varNotGorizontalPathElement.PointCollection[1].Y;
                                }
                                else
                                {
                                    height = varNotGorizontalPathElement.PointCollection[1].Y - varNotGorizontalPathElement.PointCollection[0].Y;
                                    currentYCoord = varNotGorizontalPathElement.PointCollection[0].Y;
                                }
                                // Width is always non-negative. Only the branch where X does not
                                // decrease forces a zero width up to 1, so a vertical segment
                                // still produces a visible panel. The geometry below uses the
                                // smaller X, not currentXCoord.
                                if (varNotGorizontalPathElement.PointCollection[0].X > varNotGorizontalPathElement.PointCollection[1].X)
                                {
                                    width = varNotGorizontalPathElement.PointCollection[0].X - varNotGorizontalPathElement.PointCollection[1].X;
                                    currentXCoord = varNotGorizontalPathElement.PointCollection[0].X;
                                }
                                else
                                {
                                    width = varNotGorizontalPathElement.PointCollection[1].X - varNotGorizontalPathElement.PointCollection[0].X;
                                    if (width == 0)
                                    {
                                        width = 1;
                                    }
                                    currentXCoord = varNotGorizontalPathElement.PointCollection[1].X;
                                }
                                // Worked example on a 792-high page with points (10, 100) and (10,
                                // 50): width 0 becomes 1 and height is 50. Left is 10 * 4/3 =
                                // 13.33, top is (792 - 50 - 50) * 4/3 = 922.67, and the size is
                                // 1.33 by 66.67. No extra height is added, so the panel height
                                // equals its max height.
                                panelElement.Geometry = new StiRectangleGeometry((decimal)Math.Min(varNotGorizontalPathElement.PointCollection[0].X, varNotGorizontalPathElement.PointCollection[1].X) * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - (decimal)currentYCoord - (decimal)height) * sizeMultiplier, (decimal)width * sizeMultiplier, (decimal)height * sizeMultiplier).WithMaxHeight((decimal)height * sizeMultiplier).WithMaxWidth((decimal)width * sizeMultiplier);

                                // As with surfaces and lines, only a four-entry list sets the
                                // fill; otherwise the panel keeps its default background.
                                if (varNotGorizontalPathElement.ARGBBackground.Count == 4)
                                {
                                    panelElement.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varNotGorizontalPathElement.ARGBBackground[0], varNotGorizontalPathElement.ARGBBackground[1], varNotGorizontalPathElement.ARGBBackground[2], varNotGorizontalPathElement.ARGBBackground[3]);
                                }

                                // The border is set transparent unconditionally here, whereas for
                                // surfaces it depends on NeedBorder and the border list.
                                panelElement.ElementBorderColor = Color.Transparent;

                                // The panel joins the page's element list in the element
                                // collection's order, between any surface panels and the text
                                // labels.
                                report.Pages[pageNumber].Elements.Add(panelElement);
                            }
                            else
                            {
                                //------------LineElement part---------------------------
                                var varLineElement = item as StiPdfImportLineElement;
                                // A line element is handled exactly like a path: same thickness
                                // rule, same flip without extra height, and the same four-entry
                                // colour rule.
                                if (varLineElement != null)
                                {
                                    StiLineElement line = new StiLineElement();
                                    line.ElementPadding = new StiPadding(0);
                                    // Thickness is the ceiling of height * 4/3. For example,
                                    // height 2 scales to 2.67 and gives a thickness of 3.
                                    line.LineThickness = (int)Math.Ceiling(varLineElement.Geometry.Height * sizeMultiplier);
                                    line.Geometry = new StiRectangleGeometry(varLineElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varLineElement.Geometry.Y - varLineElement.Geometry.Height) * sizeMultiplier, varLineElement.Geometry.Width * sizeMultiplier, varLineElement.Geometry.Height * sizeMultiplier).WithMaxHeight(varLineElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varLineElement.Geometry.Width * sizeMultiplier);
                                    if (varLineElement.ARGBBackground.Count == 4)
                                    {
                                        line.ElementTextColor = StiPdfImportUtils.BuildColor(varLineElement.ARGBBackground[0], varLineElement.ARGBBackground[1], varLineElement.ARGBBackground[2], varLineElement.ARGBBackground[3]);
                                    }

                                    report.Pages[pageNumber].Elements.Add(line);
                                }
                                else
                                {
                                    //------------TextBoxElement part---------------------------
                                    var varTextBoxElement = item as StiPdfImportTextBoxElement;
                                    // For a text box, state and content are copied first, then the
                                    // geometry, then the optional length, line-count and colour
                                    // settings.
                                    if (varTextBoxElement != null)
                                    {
                                        StiTextBoxElement textBox = new StiTextBoxElement();
                                        // Text, name and tooltip are taken as they are; no
                                        // trimming or defaulting is applied to null or empty
                                        // values.
                                        textBox.Text = varTextBoxElement.Text;
                                        textBox.Name = varTextBoxElement.Name;
                                        textBox.Tooltip = varTextBoxElement.Tooltip;
                                        textBox.Visible = varTextBoxElement.IsVisible;
                                        // Text and number boxes map the read-only flag onto
                                        // ReadOnly, while the later controls map it to Enabled =
                                        // !IsReadOnly. In both forms AllElementsEnabled overrides
                                        // the source value afterwards, so passing true always
                                        // yields an editable control.
                                        textBox.ReadOnly = varTextBoxElement.IsReadOnly;
                                        if (AllElementsEnabled) textBox.ReadOnly = false;
                                        textBox.Required = varTextBoxElement.Required;
                                        textBox.IsPassword = varTextBoxElement.IsPassword;
                                        textBox.IsMultiline = varTextBoxElement.IsMultiLine;
                                        textBox.ContentAlignment = varTextBoxElement.TextHorizontalAlignment;
                                        // Border weight is copied unscaled, unlike the geometry.
                                        textBox.ElementBorderWeight = varTextBoxElement.BorderThickness;
                                        textBox.ElementPadding = new StiPadding(0);
                                        textBox.Label = "";
                                        textBox.Description = "";
                                        textBox.ElementFont = varTextBoxElement.Font;
                                        // Form controls get 2 extra units of height beyond the
                                        // scaled source height, while the WithMaxHeight cap stays
                                        // at the unpadded value. Example: height 20 scales to
                                        // 26.67, giving a geometry height of 28.67 and a max
                                        // height of 26.67.
                                        textBox.Geometry = new StiRectangleGeometry(varTextBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varTextBoxElement.Geometry.Y - varTextBoxElement.Geometry.Height) * sizeMultiplier, varTextBoxElement.Geometry.Width * sizeMultiplier, (varTextBoxElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varTextBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varTextBoxElement.Geometry.Width * sizeMultiplier);

                                        // Control colours are applied only when exactly three
                                        // channel entries are present, and always through the
                                        // three-argument BuildColor. A four-entry list, which
                                        // surfaces and lines accept, is ignored here, and the
                                        // control keeps its default colour.
                                        if (varTextBoxElement.ARGBBorderColor.Count == 3)
                                        {
                                            textBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varTextBoxElement.ARGBBorderColor[0], varTextBoxElement.ARGBBorderColor[1], varTextBoxElement.ARGBBorderColor[2]);
                                        }
                                        // A maximum character count is expressed by switching the
                                        // range on and putting the count into Maximum.
                                        if (varTextBoxElement.IsMaxLength)
                                        {
                                            textBox.UseRange = true;
                                            textBox.Maximum = varTextBoxElement.MaxLengthCount;
                                        }
                                        if (varTextBoxElement.IsMultiLine)
                                        {
                                            // Lines are estimated by dividing the unscaled box
                                            // height by the scaled font size and truncating.
                                            // Height 48 with font size 12 gives 48 / 16 = 3;
                                            // height 50 gives 3.125, still 3. A box shorter than
                                            // one scaled line gives 0.
                                            textBox.LinesCount = (int)(varTextBoxElement.Geometry.Height / ((decimal)varTextBoxElement.Font.Size * sizeMultiplier));
                                        }
                                        if (varTextBoxElement.ARGBBackground.Count == 3)
                                        {
                                            textBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varTextBoxElement.ARGBBackground[0], varTextBoxElement.ARGBBackground[1], varTextBoxElement.ARGBBackground[2]);
                                        }
                                        if (varTextBoxElement.ARGBForeground.Count == 3)
                                        {
                                            textBox.ElementTextColor = StiPdfImportUtils.BuildColor(varTextBoxElement.ARGBForeground[0], varTextBoxElement.ARGBForeground[1], varTextBoxElement.ARGBForeground[2]);
                                        }

                                        report.Pages[pageNumber].Elements.Add(textBox);
                                    }
                                    else
                                    {
                                        //------------NumberBoxElement part---------------------------
                                        var varNumberBoxElement = item as StiPdfImportNumberBoxElement;
                                        // A number box shares the text box's handling of state,
                                        // geometry and three-entry colours, and adds value
                                        // parsing, number format and range settings.
                                        if (varNumberBoxElement != null)
                                        {
                                            StiNumberBoxElement numberBox = new StiNumberBoxElement();
                                            numberBox.ElementFont = varNumberBoxElement.Font;
                                            numberBox.Name = varNumberBoxElement.Name;
                                            numberBox.Tooltip = varNumberBoxElement.Tooltip;
                                            numberBox.Visible = varNumberBoxElement.IsVisible;
                                            numberBox.ReadOnly = varNumberBoxElement.IsReadOnly;
                                            // Here too, AllElementsEnabled clears ReadOnly after
                                            // the source value has been copied.
                                            if (AllElementsEnabled) numberBox.ReadOnly = false;
                                            numberBox.Required = varNumberBoxElement.Required;
                                            numberBox.ContentAlignment = varNumberBoxElement.TextHorizontalAlignment;
                                            numberBox.ElementBorderWeight = varNumberBoxElement.BorderThickness;
                                            numberBox.ElementPadding = new StiPadding(0);
                                            numberBox.Label = "";
                                            numberBox.Description = "";
                                            // Geometry is padded by 2 like the text box. A 15-unit
                                            // source height becomes 20 scaled, 22 in the geometry,
                                            // with a max height of 20.
                                            numberBox.Geometry = new StiRectangleGeometry(varNumberBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varNumberBoxElement.Geometry.Y - varNumberBoxElement.Geometry.Height) * sizeMultiplier, varNumberBoxElement.Geometry.Width * sizeMultiplier, (varNumberBoxElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varNumberBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varNumberBoxElement.Geometry.Width * sizeMultiplier);
                                            // The text is parsed with the invariant culture, so a
                                            // period is the decimal mark whatever the machine's
                                            // locale. Null, empty or non-numeric text throws
                                            // inside the try, and the value falls back to 0. For
                                            // example, "12.50" gives 12.50 and "abc" gives 0.
                                            try
                                            {
                                                numberBox.Value = decimal.Parse(varNumberBoxElement.Numbers, CultureInfo.InvariantCulture);
                                            }
                                            catch
                                            {
                                                numberBox.Value = 0;
                                            }

                                            if (varNumberBoxElement.ARGBBorderColor.Count == 3)
                                            {
                                                numberBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varNumberBoxElement.ARGBBorderColor[0], varNumberBoxElement.ARGBBorderColor[1], varNumberBoxElement.ARGBBorderColor[2]);
                                            }
                                            // A non-empty symbol turns the box into a currency
                                            // field showing that symbol; null or empty leaves it a
                                            // plain number field.
                                            if (string.IsNullOrEmpty(varNumberBoxElement.Symbol))
                                                numberBox.ElementNumberType = StiNumberType.Number;
                                            else
                                            {
                                                numberBox.ElementNumberType = StiNumberType.Currency;
                                                numberBox.ElementCurrency = varNumberBoxElement.Symbol;
                                                // The side flag picks the label order: true gives
                                                // CodeSymbol, false gives SymbolCode.
                                                if (varNumberBoxElement.SymbolPlaseIsOnRightSyde)
                                                    numberBox.ElementCurrencyLabelFormat = StiDisplayCurrencyAs.CodeSymbol;
                                                else
                                                    numberBox.ElementCurrencyLabelFormat = StiDisplayCurrencyAs.SymbolCode;
                                            }
                                            // Decimal digits are copied for both number and
                                            // currency boxes, after the type has been chosen.
                                            numberBox.ElementDecimalDigits = varNumberBoxElement.DecimalDigits;

                                            // Separator codes 0, 1 and 2 map to comma, period and
                                            // space. Any other code leaves the element's default
                                            // separator untouched.
                                            if (varNumberBoxElement.ThousandSeparator == 0)
                                                numberBox.ElementThousandSeparator = StiThousandSeparator.Comma;
                                            else if (varNumberBoxElement.ThousandSeparator == 1)
                                                numberBox.ElementThousandSeparator = StiThousandSeparator.Period;
                                            else if (varNumberBoxElement.ThousandSeparator == 2)
                                                numberBox.ElementThousandSeparator = StiThousandSeparator.Space;
                                            // Both range blocks can run. When the source sets a
                                            // maximum length and also min/max values, this block
                                            // runs first, and the next one then replaces
                                            // RangeFormat with Between and Maximum with MaxValue,
                                            // so the min/max settings win. Example: MaxLengthCount
                                            // 5 with MinValue 1 and MaxValue 100 ends as Between 1
                                            // and 100.
                                            if (varNumberBoxElement.IsMaxLength)
                                            {
                                                numberBox.UseRange = true;
                                                numberBox.RangeFormat = StiNumberRangeFormat.Equals;
                                                // The range bounds are stored as strings, so the
                                                // count is converted with ToString.
                                                numberBox.Maximum = varNumberBoxElement.MaxLengthCount.ToString();
                                            }
                                            if (varNumberBoxElement.IsMinMaxValues)
                                            {
                                                numberBox.UseRange = true;
                                                numberBox.RangeFormat = StiNumberRangeFormat.Between;
                                                // Minimum and Maximum are both written as strings of
                                                // the source bounds, replacing any Maximum set by
                                                // the length block above.
                                                numberBox.Minimum = varNumberBoxElement.MinValue.ToString();
                                                numberBox.Maximum = varNumberBoxElement.MaxValue.ToString();
                                            }
                                            if (varNumberBoxElement.ARGBBackground.Count == 3)
                                            {
                                                numberBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varNumberBoxElement.ARGBBackground[0], varNumberBoxElement.ARGBBackground[1], varNumberBoxElement.ARGBBackground[2]);
                                            }
                                            if (varNumberBoxElement.ARGBForeground.Count == 3)
                                            {
                                                numberBox.ElementTextColor = StiPdfImportUtils.BuildColor(varNumberBoxElement.ARGBForeground[0], varNumberBoxElement.ARGBForeground[1], varNumberBoxElement.ARGBForeground[2]);
                                            }

                                            report.Pages[pageNumber].Elements.Add(numberBox);
                                        }
                                        else
                                        {
                                            //------------DateBoxElement part---------------------------
                                            var varDateTimeBoxElement = item as StiPdfImportDateTimeBoxElement;
                                            // A date/time box maps the read-only flag to Enabled,
                                            // pads the height by 6 instead of 2, and parses its
                                            // value from text.
                                            if (varDateTimeBoxElement != null)
                                            {
                                                StiDateTimeBoxElement dateTimeBox = new StiDateTimeBoxElement();
                                                dateTimeBox.ElementFont = varDateTimeBoxElement.Font;
                                                dateTimeBox.Name = varDateTimeBoxElement.Name;
                                                dateTimeBox.Tooltip = varDateTimeBoxElement.Tooltip;
                                                dateTimeBox.Visible = varDateTimeBoxElement.IsVisible;
                                                // Enabled is the inverse of the source read-only
                                                // flag, and AllElementsEnabled then forces it on.
                                                dateTimeBox.Enabled = !varDateTimeBoxElement.IsReadOnly;
                                                if (AllElementsEnabled) dateTimeBox.Enabled = true;
                                                dateTimeBox.Required = varDateTimeBoxElement.Required;
                                                dateTimeBox.HorizontalAlignment = varDateTimeBoxElement.TextHorizontalAlignment;
                                                dateTimeBox.Label = "";
                                                dateTimeBox.Description = "";
                                                dateTimeBox.ElementBorderWeight = varDateTimeBoxElement.BorderThickness;
                                                dateTimeBox.ElementPadding = new StiPadding(0);
                                                // Every imported date box starts in the
                                                // SpecifiedValue state, paired with the DateValue
                                                // assigned further down.
                                                dateTimeBox.InitialState = StiDateTimeBoxValueChoise.SpecifiedValue;
                                                // The height padding is 6 here. Example: height 15
                                                // scales to 20, giving a geometry height of 26 and a
                                                // max height of 20.
                                                dateTimeBox.Geometry = new StiRectangleGeometry(varDateTimeBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varDateTimeBoxElement.Geometry.Y - varDateTimeBoxElement.Geometry.Height) * sizeMultiplier, varDateTimeBoxElement.Geometry.Width * sizeMultiplier, (varDateTimeBoxElement.Geometry.Height * sizeMultiplier) + 6).WithMaxHeight(varDateTimeBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varDateTimeBoxElement.Geometry.Width * sizeMultiplier);

                                                // Three source formats map to the matching box type.
                                                // Any other format leaves the element's default
                                                // type.
                                                if (varDateTimeBoxElement.DateFormat == StiImportDateTimeFormat.DateTime)
                                                {
                                                    dateTimeBox.ElementDateValueType = StiDateTimeBoxType.DateTime;
                                                }
                                                else if (varDateTimeBoxElement.DateFormat == StiImportDateTimeFormat.Date)
                                                {
                                                    dateTimeBox.ElementDateValueType = StiDateTimeBoxType.Date;
                                                }
                                                else if (varDateTimeBoxElement.DateFormat == StiImportDateTimeFormat.Time)
                                                {
                                                    dateTimeBox.ElementDateValueType = StiDateTimeBoxType.Time;
                                                }
                                                // DateTime.Parse uses the current thread culture, so
                                                // the same text can parse differently on different
                                                // machines. If the text is null or not a
                                                // recognisable date, the value becomes the local
                                                // time at the moment of import, so the result
                                                // differs from run to run.
                                                try
                                                {
                                                    dateTimeBox.DateValue = DateTime.Parse(varDateTimeBoxElement.Date);
                                                }
                                                catch
                                                {
                                                    dateTimeBox.DateValue = DateTime.Now;
                                                }

                                                // Border, background and text colours follow the
                                                // same three-entry rule as the other controls.
                                                if (varDateTimeBoxElement.ARGBBorderColor.Count == 3)
                                                {
                                                    dateTimeBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varDateTimeBoxElement.ARGBBorderColor[0], varDateTimeBoxElement.ARGBBorderColor[1], varDateTimeBoxElement.ARGBBorderColor[2]);
                                                }
                                                if (varDateTimeBoxElement.ARGBBackground.Count == 3)
                                                {
                                                    dateTimeBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varDateTimeBoxElement.ARGBBackground[0], varDateTimeBoxElement.ARGBBackground[1], varDateTimeBoxElement.ARGBBackground[2]);
                                                }
                                                if (varDateTimeBoxElement.ARGBForeground.Count == 3)
                                                {
                                                    dateTimeBox.ElementTextColor = StiPdfImportUtils.BuildColor(varDateTimeBoxElement.ARGBForeground[0], varDateTimeBoxElement.ARGBForeground[1], varDateTimeBoxElement.ARGBForeground[2]);
                                                }

                                                // The date box is appended in the element
                                                // collection's order, like the other controls.
                                                report.Pages[pageNumber].Elements.Add(dateTimeBox);
                                            }
                                            else
                                            {
                                                //------------DropDownBoxElement part---------------------------
                                                var varDropDownBoxElement = item as StiPdfImportDropDownBoxElement;
                                                // A drop-down becomes a combo box. Its options are
                                                // copied in source order, then either one listed
                                                // option is selected or a custom typed value is
                                                // stored.
                                                if (varDropDownBoxElement != null)
                                                {
                                                    StiComboBoxElement dropDownBox = new StiComboBoxElement();
                                                    dropDownBox.Name = varDropDownBoxElement.Name;
                                                    dropDownBox.Tooltip = varDropDownBoxElement.Tooltip;
                                                    dropDownBox.Visible = varDropDownBoxElement.IsVisible;
                                                    dropDownBox.Enabled = !varDropDownBoxElement.IsReadOnly;
                                                    if (AllElementsEnabled) dropDownBox.Enabled = true;
                                                    dropDownBox.Required = varDropDownBoxElement.Required;
                                                    // Options carry only their text; selection is
                                                    // applied afterwards by index, so the options must
                                                    // be added before that step.
                                                    foreach (string item1 in varDropDownBoxElement.Options)
                                                    {
                                                        dropDownBox.Options.Add(new StiSelectableTextItem { Text = item1 });
                                                    }
                                                    // SelectedItemIndex -1 means no listed option is
                                                    // chosen; any other value indexes the combo's
                                                    // Options list and must be within range. If it is -1
                                                    // and the box is editable, SelectedItem becomes the
                                                    // custom option text; if it is -1 and the box is not
                                                    // editable, nothing is selected. Example: options A,
                                                    // B and C with index 1 select B.
                                                    if (varDropDownBoxElement.SelectedItemIndex != -1)
                                                        dropDownBox.Options[varDropDownBoxElement.SelectedItemIndex].IsSelected = true;
                                                    else if (varDropDownBoxElement.IsTextEditable)
                                                        dropDownBox.CustomOption.Text = varDropDownBoxElement.SelectedItem;

                                                    dropDownBox.Editable = varDropDownBoxElement.IsTextEditable;
                                                    dropDownBox.Label = "";
                                                    dropDownBox.Description = "";
                                                    // Border weight is copied unscaled, while the
                                                    // geometry below is scaled and padded by 2 like the
                                                    // other controls.
                                                    dropDownBox.ElementBorderWeight = varDropDownBoxElement.BorderThickness;
                                                    dropDownBox.ElementPadding = new StiPadding(0);
                                                    dropDownBox.ElementFont = varDropDownBoxElement.Font;
                                                    dropDownBox.Geometry = new StiRectangleGeometry(varDropDownBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varDropDownBoxElement.Geometry.Y - varDropDownBoxElement.Geometry.Height) * sizeMultiplier, varDropDownBoxElement.Geometry.Width * sizeMultiplier, (varDropDownBoxElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varDropDownBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varDropDownBoxElement.Geometry.Width * sizeMultiplier);

                                                    if (varDropDownBoxElement.ARGBBorderColor.Count == 3)
                                                    {
                                                        dropDownBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varDropDownBoxElement.ARGBBorderColor[0], varDropDownBoxElement.ARGBBorderColor[1], varDropDownBoxElement.ARGBBorderColor[2]);
                                                    }
                                                    if (varDropDownBoxElement.ARGBBackground.Count == 3)
                                                    {
                                                        dropDownBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varDropDownBoxElement.ARGBBackground[0], varDropDownBoxElement.ARGBBackground[1], varDropDownBoxElement.ARGBBackground[2]);
                                                    }
                                                    if (varDropDownBoxElement.ARGBForeground.Count == 3)
                                                    {
                                                        dropDownBox.ElementTextColor = StiPdfImportUtils.BuildColor(varDropDownBoxElement.ARGBForeground[0], varDropDownBoxElement.ARGBForeground[1], varDropDownBoxElement.ARGBForeground[2]);
                                                    }
                                                    report.Pages[pageNumber].Elements.Add(dropDownBox);
                                                }
                                                else
                                                {
                                                    //------------ListBoxElement part---------------------------
                                                    var varListBoxElement = item as StiPdfImportListBoxElement;
                                                    // A list box copies its options in order and then
                                                    // marks each selected index.
                                                    if (varListBoxElement != null)
                                                    {
                                                        StiListBoxElement listBox = new StiListBoxElement();
                                                        listBox.ElementFont = varListBoxElement.Font;
                                                        listBox.Name = varListBoxElement.Name;
                                                        listBox.Tooltip = varListBoxElement.Tooltip;
                                                        listBox.Visible = varListBoxElement.IsVisible;
                                                        listBox.Enabled = !varListBoxElement.IsReadOnly;
                                                        if (AllElementsEnabled) listBox.Enabled = true;
                                                        listBox.Required = varListBoxElement.Required;
                                                        // The source flag is only the starting value; it can
                                                        // be forced on below.
                                                        listBox.AllowMultiselection = varListBoxElement.IsMultipleSelection;
                                                        foreach (string item2 in varListBoxElement.Options)
                                                        {
                                                            listBox.Options.Add(new StiSelectableTextItem { Text = item2 });
                                                        }
                                                        listBox.Label = "";
                                                        listBox.Description = "";
                                                        listBox.ElementBorderWeight = varListBoxElement.BorderThickness;
                                                        listBox.ElementPadding = new StiPadding(0);
                                                        listBox.Geometry = new StiRectangleGeometry(varListBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varListBoxElement.Geometry.Y - varListBoxElement.Geometry.Height) * sizeMultiplier, varListBoxElement.Geometry.Width * sizeMultiplier, (varListBoxElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varListBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varListBoxElement.Geometry.Width * sizeMultiplier);
                                                        // Multiselection is forced on when more than one
                                                        // index is selected, so that every imported
                                                        // selection can be represented. For example,
                                                        // IsMultipleSelection false with selected indices 0
                                                        // and 2 ends with multiselection on and both options
                                                        // selected. A single selected index leaves the flag
                                                        // as the source set it.
                                                        if (varListBoxElement.SelectedItems.Count > 1)
                                                        {
                                                            listBox.AllowMultiselection = true;
                                                        }

                                                        // Each selected index addresses the Options list and
                                                        // must be within its count. Duplicate indices simply
                                                        // select the same option again.
                                                        foreach (int item1 in varListBoxElement.SelectedItems)
                                                        {
                                                            listBox.Options[item1].IsSelected = true;
                                                        }

                                                        if (varListBoxElement.ARGBBorderColor.Count == 3)
                                                        {
                                                            listBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varListBoxElement.ARGBBorderColor[0], varListBoxElement.ARGBBorderColor[1], varListBoxElement.ARGBBorderColor[2]);
                                                        }
                                                        if (varListBoxElement.ARGBBackground.Count == 3)
                                                        {
                                                            listBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varListBoxElement.ARGBBackground[0], varListBoxElement.ARGBBackground[1], varListBoxElement.ARGBBackground[2]);
                                                        }
                                                        if (varListBoxElement.ARGBForeground.Count == 3)
                                                        {
                                                            listBox.ElementTextColor = StiPdfImportUtils.BuildColor(varListBoxElement.ARGBForeground[0], varListBoxElement.ARGBForeground[1], varListBoxElement.ARGBForeground[2]);
                                                        }
                                                        report.Pages[pageNumber].Elements.Add(listBox);
                                                    }
                                                    else
                                                    {
                                                        //------------SingleSelectionElement part---------------------------
                                                        var varSingleSelectionElement = item as StiPdfImportSingleSelectionElement;
                                                        // A radio group is not imported as one element. Each
                                                        // button in RadioButtonsCollection becomes its own
                                                        // single-selection element, built with the group's
                                                        // GroupName and holding one empty-text option. Font,
                                                        // tooltip, visibility, read-only and required state
                                                        // come from the group; name, geometry, checked state
                                                        // and colours come from the individual button. An
                                                        // empty collection adds nothing.
                                                        if (varSingleSelectionElement != null)
                                                        {
                                                            //------------CreateImportRadioButtonToStiSingleSelectionElementOptions---------------------------
                                                            foreach (StiPdfImportRadioButtonElement item1 in varSingleSelectionElement.RadioButtonsCollection)
                                                            {
                                                                // Passing the shared GroupName to each new element
                                                                // is the only link between the separate elements
                                                                // created from one group.
                                                                StiSingleSelectionElement radioButton = new StiSingleSelectionElement(varSingleSelectionElement.GroupName);
                                                                bool varIsSelected = false;
                                                                radioButton.ElementFont = varSingleSelectionElement.Font;
                                                                // The name comes from the individual button, not the
                                                                // group.
                                                                radioButton.Name = item1.Name;
                                                                radioButton.Tooltip = varSingleSelectionElement.Tooltip;
                                                                radioButton.Visible = varSingleSelectionElement.IsVisible;
                                                                radioButton.Enabled = !varSingleSelectionElement.IsReadOnly;
                                                                if (AllElementsEnabled) radioButton.Enabled = true;
                                                                radioButton.Required = varSingleSelectionElement.Required;
                                                                radioButton.Label = "";
                                                                radioButton.Description = "";
                                                                radioButton.ElementPadding = new StiPadding(0);
                                                                // The box is enlarged around the button: the top
                                                                // subtracts 1.5 times the height, width and height
                                                                // each gain 5 source units before scaling, and the
                                                                // height gains 2 more units after scaling. Example
                                                                // on a 792-high page with Y 700, width 10 and height
                                                                // 10: top = (792 - 700 - 15) * 4/3 = 102.67, width
                                                                // 20, height 22, max height 20.
                                                                radioButton.Geometry = new StiRectangleGeometry(item1.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - item1.Geometry.Y - item1.Geometry.Height * 1.5m) * sizeMultiplier, (item1.Geometry.Width + 5) * sizeMultiplier, (item1.Geometry.Height + 5) * sizeMultiplier + 2).WithMaxHeight((item1.Geometry.Height + 5) * sizeMultiplier).WithMaxWidth((item1.Geometry.Width + 5) * sizeMultiplier);

                                                                // varIsSelected just mirrors IsChecked and is
                                                                // recomputed for every button, so no state carries
                                                                // over from the previous button.
                                                                if (item1.IsChecked)
                                                                {
                                                                    varIsSelected = true;
                                                                }

                                                                else
                                                                {
                                                                    varIsSelected = false;
                                                                }
                                                                // The single option has empty text, so any visible
                                                                // caption comes from separate text labels rather
                                                                // than from the option.
                                                                radioButton.Options.Add(new StiSingleSelectionOptionItem { Text = "", IsSelected = varIsSelected });

                                                                if (item1.ARGBBorderColor.Count == 3)
                                                                {
                                                                    radioButton.ElementBorderColor = StiPdfImportUtils.BuildColor(item1.ARGBBorderColor[0], item1.ARGBBorderColor[1], item1.ARGBBorderColor[2]);
                                                                }
                                                                if (item1.ARGBBackground.Count == 3)
                                                                {
                                                                    radioButton.ElementBackgroundColor = StiPdfImportUtils.BuildColor(item1.ARGBBackground[0], item1.ARGBBackground[1], item1.ARGBBackground[2]);
                                                                }
                                                                if (item1.ARGBForeground.Count == 3)
                                                                {
                                                                    // Foreground channels colour the check mark rather
                                                                    // than the text for selection controls.
                                                                    radioButton.ElementCheckColor = StiPdfImportUtils.BuildColor(item1.ARGBForeground[0], item1.ARGBForeground[1], item1.ARGBForeground[2]);
                                                                }

                                                                // Every button of the group is appended as a
                                                                // separate page element, in collection order.
                                                                report.Pages[pageNumber].Elements.Add(radioButton);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //------------MultipleSelectionElement part---------------------------
                                                            var varMultiSelectionElement = item as StiPdfImportMultipleSelectionElement;
                                                            // A check-box group gets one option per source
                                                            // option, each with empty text and its own checked
                                                            // state; the column count is copied as is.
                                                            if (varMultiSelectionElement != null)
                                                            {
                                                                StiMultipleSelectionElement checkBoxGroup = new StiMultipleSelectionElement();
                                                                checkBoxGroup.ElementFont = varMultiSelectionElement.Font;
                                                                checkBoxGroup.Name = varMultiSelectionElement.Name;
                                                                checkBoxGroup.Tooltip = varMultiSelectionElement.Tooltip;
                                                                checkBoxGroup.Visible = varMultiSelectionElement.IsVisible;
                                                                checkBoxGroup.Enabled = !varMultiSelectionElement.IsReadOnly;
                                                                if (AllElementsEnabled) checkBoxGroup.Enabled = true;
                                                                checkBoxGroup.Required = varMultiSelectionElement.Required;
                                                                checkBoxGroup.Label = "";
                                                                checkBoxGroup.Description = "";
                                                                checkBoxGroup.ElementPadding = new StiPadding(0);
                                                                checkBoxGroup.Columns = varMultiSelectionElement.ColumnCount;
                                                                checkBoxGroup.Geometry = new StiRectangleGeometry(varMultiSelectionElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varMultiSelectionElement.Geometry.Y - varMultiSelectionElement.Geometry.Height) * sizeMultiplier, varMultiSelectionElement.Geometry.Width * sizeMultiplier, (varMultiSelectionElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varMultiSelectionElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varMultiSelectionElement.Geometry.Width * sizeMultiplier);
                                                                // Options are added by position, so the Nth source
                                                                // option's checked state becomes the Nth form
                                                                // option's selection.
                                                                for (int i = 0; i < varMultiSelectionElement.Options.Count; i++)
                                                                {
                                                                    checkBoxGroup.Options.Add(new StiMultiSelectionOptionItem { Text = "", IsSelected = varMultiSelectionElement.Options[i].isChecked });
                                                                }

                                                                if (varMultiSelectionElement.ARGBBorderColor.Count == 3)
                                                                {
                                                                    checkBoxGroup.ElementBorderColor = StiPdfImportUtils.BuildColor(varMultiSelectionElement.ARGBBorderColor[0], varMultiSelectionElement.ARGBBorderColor[1], varMultiSelectionElement.ARGBBorderColor[2]);
                                                                }
                                                                if (varMultiSelectionElement.ARGBBackground.Count == 3)
                                                                {
                                                                    checkBoxGroup.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varMultiSelectionElement.ARGBBackground[0], varMultiSelectionElement.ARGBBackground[1], varMultiSelectionElement.ARGBBackground[2]);
                                                                }
                                                                if (varMultiSelectionElement.ARGBForeground.Count == 3)
                                                                {
                                                                    // The foreground goes to the check colour, as for
                                                                    // radio buttons.
                                                                    checkBoxGroup.ElementCheckColor = StiPdfImportUtils.BuildColor(varMultiSelectionElement.ARGBForeground[0], varMultiSelectionElement.ARGBForeground[1], varMultiSelectionElement.ARGBForeground[2]);
                                                                }
                                                                report.Pages[pageNumber].Elements.Add(checkBoxGroup);
                                                            }
                                                            else
                                                            {
                                                                //------------CheckBoxElement part---------------------------
                                                                var varCheckBoxElement = item as StiPdfImportCheckBoxElement;
                                                                // A single check box copies its checked state,
                                                                // common state and three-entry colours, with
                                                                // geometry padded by 2.
                                                                if (varCheckBoxElement != null)
                                                                {
                                                                    StiCheckBoxElement checkBox = new StiCheckBoxElement();
                                                                    checkBox.IsChecked = varCheckBoxElement.isChecked;
                                                                    checkBox.ElementFont = varCheckBoxElement.Font;
                                                                    checkBox.Name = varCheckBoxElement.Name;
                                                                    checkBox.Tooltip = varCheckBoxElement.Tooltip;
                                                                    checkBox.Visible = varCheckBoxElement.IsVisible;
                                                                    checkBox.Enabled = !varCheckBoxElement.IsReadOnly;
                                                                    if (AllElementsEnabled) checkBox.Enabled = true;
                                                                    checkBox.Required = varCheckBoxElement.Required;
                                                                    checkBox.Label = "";
                                                                    checkBox.Description = "";
                                                                    checkBox.ElementPadding = new StiPadding(0);
                                                                    checkBox.IsChecked = varCheckBoxElement.isChecked;
                                                                    checkBox.Geometry = new StiRectangleGeometry(varCheckBoxElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varCheckBoxElement.Geometry.Y - varCheckBoxElement.Geometry.Height) * sizeMultiplier, varCheckBoxElement.Geometry.Width * sizeMultiplier, (varCheckBoxElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varCheckBoxElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varCheckBoxElement.Geometry.Width * sizeMultiplier);
                                                                    if (varCheckBoxElement.ARGBBorderColor.Count == 3)
                                                                    {
                                                                        checkBox.ElementBorderColor = StiPdfImportUtils.BuildColor(varCheckBoxElement.ARGBBorderColor[0], varCheckBoxElement.ARGBBorderColor[1], varCheckBoxElement.ARGBBorderColor[2]);
                                                                    }
                                                                    if (varCheckBoxElement.ARGBBackground.Count == 3)
                                                                    {
                                                                        checkBox.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varCheckBoxElement.ARGBBackground[0], varCheckBoxElement.ARGBBackground[1], varCheckBoxElement.ARGBBackground[2]);
                                                                    }
                                                                    if (varCheckBoxElement.ARGBForeground.Count == 3)
                                                                    {
                                                                        checkBox.ElementCheckColor = StiPdfImportUtils.BuildColor(varCheckBoxElement.ARGBForeground[0], varCheckBoxElement.ARGBForeground[1], varCheckBoxElement.ARGBForeground[2]);
                                                                    }
                                                                    report.Pages[pageNumber].Elements.Add(checkBox);
                                                                }
                                                                else
                                                                {
                                                                    //------------RadioButtonElement part---------------------------
                                                                    var varRadioButtonElement = item as StiPdfImportRadioButtonElement;
                                                                    // A radio button outside any group becomes a
                                                                    // single-selection element built without a group
                                                                    // name, holding exactly one option whose selection
                                                                    // follows IsChecked.
                                                                    if (varRadioButtonElement != null)
                                                                    {
                                                                        StiSingleSelectionElement radioButton = new StiSingleSelectionElement();
                                                                        var varStiSingleSelectionOption = new List<string>();
                                                                        varStiSingleSelectionOption.Add("");
                                                                        radioButton.Options.Add(new StiSingleSelectionOptionItem { Text = "", IsSelected = varRadioButtonElement.IsChecked });
                                                                        radioButton.ElementFont = varRadioButtonElement.Font;
                                                                        radioButton.Name = varRadioButtonElement.Name;
                                                                        radioButton.Tooltip = varRadioButtonElement.Tooltip;
                                                                        radioButton.Visible = varRadioButtonElement.IsVisible;
                                                                        radioButton.Enabled = !varRadioButtonElement.IsReadOnly;
                                                                        if (AllElementsEnabled) radioButton.Enabled = true;
                                                                        radioButton.Required = varRadioButtonElement.Required;
                                                                        radioButton.Label = "";
                                                                        radioButton.Description = "";
                                                                        radioButton.ElementPadding = new StiPadding(0);
                                                                        // Geometry uses the standard flip and 2-unit
                                                                        // padding, not the enlarged box used for grouped
                                                                        // buttons.
                                                                        radioButton.Geometry = new StiRectangleGeometry(varRadioButtonElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varRadioButtonElement.Geometry.Y - varRadioButtonElement.Geometry.Height) * sizeMultiplier, varRadioButtonElement.Geometry.Width * sizeMultiplier, (varRadioButtonElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varRadioButtonElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varRadioButtonElement.Geometry.Width * sizeMultiplier);

                                                                        if (varRadioButtonElement.ARGBBorderColor.Count == 3)
                                                                        {
                                                                            radioButton.ElementBorderColor = StiPdfImportUtils.BuildColor(varRadioButtonElement.ARGBBorderColor[0], varRadioButtonElement.ARGBBorderColor[1], varRadioButtonElement.ARGBBorderColor[2]);
                                                                        }
                                                                        if (varRadioButtonElement.ARGBBackground.Count == 3)
                                                                        {
                                                                            radioButton.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varRadioButtonElement.ARGBBackground[0], varRadioButtonElement.ARGBBackground[1], varRadioButtonElement.ARGBBackground[2]);
                                                                        }
                                                                        if (varRadioButtonElement.ARGBForeground.Count == 3)
                                                                        {
                                                                            radioButton.ElementCheckColor = StiPdfImportUtils.BuildColor(varRadioButtonElement.ARGBForeground[0], varRadioButtonElement.ARGBForeground[1], varRadioButtonElement.ARGBForeground[2]);
                                                                        }
                                                                        report.Pages[pageNumber].Elements.Add(radioButton);
                                                                    }
                                                                    else
                                                                    {
                                                                        //------------ImageElement part---------------------------
                                                                        var varImageElement = item as StiPdfImportImageElement;
                                                                        // An image copies its bytes and common state. No
                                                                        // font, colours or Required flag are taken from the
                                                                        // source.
                                                                        if (varImageElement != null)
                                                                        {
                                                                            StiImageElement image = new StiImageElement();
                                                                            // The image bytes are passed through unchanged, and
                                                                            // PreserveAspectRatio is turned off for every
                                                                            // imported image.
                                                                            image.Image = varImageElement.ImageBytes;
                                                                            image.PreserveAspectRatio = false;
                                                                            image.Name = varImageElement.Name;
                                                                            image.Tooltip = varImageElement.Tooltip;
                                                                            image.Visible = varImageElement.IsVisible;
                                                                            image.Enabled = !varImageElement.IsReadOnly;
                                                                            if (AllElementsEnabled) image.Enabled = true;
                                                                            image.Label = "";
                                                                            image.Description = "";
                                                                            image.ElementPadding = new StiPadding(0);
                                                                            // The standard flip and 2-unit height padding apply,
                                                                            // with the max size at the unpadded scaled values.
                                                                            image.Geometry = new StiRectangleGeometry(varImageElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varImageElement.Geometry.Y - varImageElement.Geometry.Height) * sizeMultiplier, varImageElement.Geometry.Width * sizeMultiplier, (varImageElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varImageElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varImageElement.Geometry.Width * sizeMultiplier);

                                                                            report.Pages[pageNumber].Elements.Add(image);
                                                                        }
                                                                        else
                                                                        {
                                                                            //------------ButtonElement part---------------------------
                                                                            var varButtonElement = item as StiPdfImportButtonElement;
                                                                            // A button copies no Name, Label, Required flag or
                                                                            // border colour, and its geometry gets no extra
                                                                            // height.
                                                                            if (varButtonElement != null)
                                                                            {
                                                                                StiButtonElement button = new StiButtonElement();
                                                                                button.ElementFont = varButtonElement.Font;
                                                                                button.Tooltip = varButtonElement.Tooltip;
                                                                                button.Visible = varButtonElement.IsVisible;
                                                                                button.Enabled = !varButtonElement.IsReadOnly;
                                                                                if (AllElementsEnabled) button.Enabled = true;
                                                                                button.ElementPadding = new StiPadding(0);
                                                                                button.Text = varButtonElement.Text;
                                                                                // With no padding, the geometry height equals the
                                                                                // max height, as for lines and paths.
                                                                                button.Geometry = new StiRectangleGeometry(varButtonElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varButtonElement.Geometry.Y - varButtonElement.Geometry.Height) * sizeMultiplier, varButtonElement.Geometry.Width * sizeMultiplier, (varButtonElement.Geometry.Height * sizeMultiplier)).WithMaxHeight(varButtonElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varButtonElement.Geometry.Width * sizeMultiplier);
                                                                                // ClearForm is checked before SendForm, so a source
                                                                                // button flagged as both becomes a clear button. A
                                                                                // button flagged as neither keeps its default type
                                                                                // and gets no URL.
                                                                                if (varButtonElement.IsClearForm)
                                                                                {
                                                                                    button.ButtonType = StiButtonType.ClearForm;
                                                                                }
                                                                                else if (varButtonElement.IsSendForm)
                                                                                {
                                                                                    // For a submit button, the formats are tried in the
                                                                                    // order FDF, whole PDF, HTML, XFDF, and the first
                                                                                    // flag that is set wins. If none is set, the send
                                                                                    // type keeps its default.
                                                                                    button.ButtonType = StiButtonType.SummitForm;
                                                                                    if (varButtonElement.IsSendFDF)
                                                                                    {
                                                                                        button.ButtonSendType = StiButtonSendType.FDF;
                                                                                    }
                                                                                    else if (varButtonElement.IsSendAllPdf)
                                                                                    {
                                                                                        button.ButtonSendType = StiButtonSendType.PdfDocument;
                                                                                    }
                                                                                    else if (varButtonElement.IsSendHtml)
                                                                                    {
                                                                                        button.ButtonSendType = StiButtonSendType.Html;
                                                                                    }
                                                                                    else if (varButtonElement.IsSendXFDF)
                                                                                    {
                                                                                        button.ButtonSendType = StiButtonSendType.Xfdf;
                                                                                    }
                                                                                    // The URL is copied only for submit buttons,
                                                                                    // whatever send type was chosen above.
                                                                                    button.FormSendURL = varButtonElement.URL;
                                                                                }
                                                                                // Only background and text colours are copied for
                                                                                // buttons, each requiring three entries.
                                                                                if (varButtonElement.ARGBBackground.Count == 3)
                                                                                {
                                                                                    button.ElementBackgroundColor = StiPdfImportUtils.BuildColor(varButtonElement.ARGBBackground[0], varButtonElement.ARGBBackground[1], varButtonElement.ARGBBackground[2]);
                                                                                }
                                                                                if (varButtonElement.ARGBForeground.Count == 3)
                                                                                {
                                                                                    button.ElementTextColor = StiPdfImportUtils.BuildColor(varButtonElement.ARGBForeground[0], varButtonElement.ARGBForeground[1], varButtonElement.ARGBForeground[2]);
                                                                                }

                                                                                report.Pages[pageNumber].Elements.Add(button);
                                                                            }
                                                                            else
                                                                            {
                                                                                //------------SignatureElement part---------------------------
                                                                                var varDigitalSignatureElement = item as StiPdfImportDigitalSignatureElement;
                                                                                // A signature field is always typed as an image
                                                                                // signature, with geometry padded like the other
                                                                                // controls.
                                                                                if (varDigitalSignatureElement != null)
                                                                                {
                                                                                    StiSignatureElement digSig = new StiSignatureElement();
                                                                                    digSig.Name = varDigitalSignatureElement.Name;
                                                                                    digSig.Tooltip = varDigitalSignatureElement.Tooltip;
                                                                                    digSig.Visible = varDigitalSignatureElement.IsVisible;
                                                                                    digSig.Enabled = !varDigitalSignatureElement.IsReadOnly;
                                                                                    if (AllElementsEnabled) digSig.Enabled = true;
                                                                                    digSig.Required = varDigitalSignatureElement.Required;
                                                                                    digSig.Label = "";
                                                                                    digSig.Description = "";
                                                                                    digSig.ElementPadding = new StiPadding(0);
                                                                                    digSig.SignatureType = StiSignatureType.Image;
                                                                                    digSig.Geometry = new StiRectangleGeometry(varDigitalSignatureElement.Geometry.X * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - varDigitalSignatureElement.Geometry.Y - varDigitalSignatureElement.Geometry.Height) * sizeMultiplier, varDigitalSignatureElement.Geometry.Width * sizeMultiplier, (varDigitalSignatureElement.Geometry.Height * sizeMultiplier) + 2).WithMaxHeight(varDigitalSignatureElement.Geometry.Height * sizeMultiplier).WithMaxWidth(varDigitalSignatureElement.Geometry.Width * sizeMultiplier);

                                                                                    report.Pages[pageNumber].Elements.Add(digSig);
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
                }
                #endregion

                #region Text Part
                // Text runs are converted after all shapes and controls, so their labels come last
                // in the page's element list. Each run becomes a label whose expression is the raw
                // text.
                foreach (StiPdfImportTextElement item in document.Pages[pageNumber].TextCollection)
                {
                    StiLabelElement label = new StiLabelElement();
                    label.Expression = item.Text;
                    label.ElementFont = item.Font;
                    label.ElementPadding = new StiPadding(0);
                    // Labels are placed from TextPosition rather than Geometry.X/Y. X shifts 2
                    // source units left, and the top is the flipped, scaled text Y minus 1.08
                    // times the unscaled geometry height. Example on a 792-high page with position
                    // (72, 700) and height 12: left = 70 * 4/3 = 93.33, top = 92 * 4/3 - 12 - 0.96
                    // = 109.71, height 16, with no extra padding.
                    label.Geometry = new StiRectangleGeometry((item.TextPosition.X - 2) * sizeMultiplier, ((decimal)document.Pages[pageNumber].Height - item.TextPosition.Y) * sizeMultiplier - item.Geometry.Height - item.Geometry.Height * 0.08m, item.Geometry.Width * sizeMultiplier, item.Geometry.Height * sizeMultiplier).WithMaxHeight(item.Geometry.Height * sizeMultiplier).WithMaxWidth(item.Geometry.Width * sizeMultiplier);
                    // Only a three-entry foreground list colours the label; otherwise it keeps its
                    // default text colour.
                    if (item.ARGBForeground.Count == 3)
                    {
                        label.ElementTextColor = StiPdfImportUtils.BuildColor(item.ARGBForeground[0], item.ARGBForeground[1], item.ARGBForeground[2]);
                    }

                    // Labels are appended in the text collection's order after everything else on
                    // the page.
                    report.Pages[pageNumber].Elements.Add(label);
                }
                #endregion
            }

            // The form holds one page per source page, each filled in the order surfaces, typed
            // elements, text.
            return report;
        }
    }
}
