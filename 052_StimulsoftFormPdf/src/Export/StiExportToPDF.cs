/*
 * Builds the bytes of a PDF from a form model. ExportToPdf first changes the form itself: it names
 * table cells and totals fields and appends zero-size hidden text boxes to the first page. It then
 * registers every font with the characters it must embed in one StiPdfFonts, sets the PDF/A and
 * read-only flags, and places each visible page through a one-cell grid holding an optional
 * background image and a StiPdfContainer. ExportContainer paints background strips for labels
 * whose ExceededMargins reach past the content area, then exports each element in turn. When the
 * license check returns true, it also draws two decoded texts, a hyperlink and an image once,
 * guarded by the static isFirst flag that ExportToPdf resets.
 */
namespace Stimulsoft.Form.Pdf.Export
{
    using System;
    using System.Text;
    using System.Linq;
    using System.Drawing;
    using Stimulsoft.Form.Items;
    using Stimulsoft.Form.Layout;
    using System.Drawing.Text;
    using Stimulsoft.Form.Fonts;
    using Stimulsoft.Form.Helpers;
    using System.Collections.Generic;
    using Stimulsoft.Form.Properties;
    using Stimulsoft.Form.Items.Elements;

    /// <summary>
    /// Every member is static, so all exports in the process share isFirst, tF and tTF.
    /// </summary>
    internal class StiExportToPDF
    {
        #region Methods

        /// <summary>
        /// ExportToPdf sets this to true at the start and again for each page added after the
        /// first. The first ExportContainer call after that draws the extra texts, link and image
        /// and clears it, so later calls for the same page skip them.
        /// </summary>
        private static bool isFirst = true;
        /// <summary>
        /// System font list, read once when the type initializes; Families[0] needs at least one
        /// installed family, otherwise indexing throws and type initialization fails.
        /// </summary>
        private static InstalledFontCollection preinstalledFonts = new InstalledFontCollection();
        /// <summary>
        /// Fallback font at 9 points in whichever installed family sorts first, so its face depends
        /// on the machine.
        /// </summary>
        private static Font defaultFont = new Font(preinstalledFonts.Families[0], 9f, FontStyle.Regular);
        /// <summary>
        /// Factor from form units to PDF units. The 4m / 3m multipliers in ExportContainer undo it:
        /// a 400-unit form width becomes 300, and 300 * 4 / 3 gives back 400.
        /// </summary>
        internal static decimal ScaleCoefficient => new decimal(0.75);
        /// <summary>
        /// Base64 text, decoded as UTF-8 at each use. Its characters are stored in the font map
        /// under tTF, and ExportContainer draws it near the bottom-left of the page.
        /// </summary>
        private static string tTS = "UG93ZXJlZCBieSBTdGltdWxzb2Z0IEZyYW1ld29yaw==";
        /// <summary>
        /// Base64 text, decoded as UTF-8 at each use. Its characters are stored in the font map
        /// under tF, and ExportContainer draws it centred at the top of the page.
        /// </summary>
        private static string tVS = "VHJpYWwgVmVyc2lvbg==";
        /// <summary>
        /// Bold 12-point Segoe UI; if that family is not installed, the FontFamily constructor
        /// throws while the type initializes.
        /// </summary>
        private static Font tF = new Font(new FontFamily("Segoe UI"), 12f, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// Same face and size as tF, with italic added to its bold style.
        /// </summary>
        private static Font tTF = new Font(tF, tF.Style | FontStyle.Italic);

        /// <summary>
        /// Returns the saved PDF bytes. The method edits the passed form: it requires form.Pages to
        /// have at least one entry and appends hidden elements to Pages[0] on every call, so
        /// exporting the same form twice adds those elements twice. PdfA sets only the PdfA1 flag,
        /// and ReadOnly sets DocumentIsReadOnly.
        /// </summary>
        internal static byte[] ExportToPdf(StiForm form, bool PdfA, bool ReadOnly)
        {
            // Assigns the table cell and totals names before any element is laid out, so the names
            // are already set when the cells reach the PDF.
            FillTablesNames(form);
            // Stores the form guid as the text of a hidden text box named StiFormGuid.
            // FontColector leaves this name out of its full-range fonts.
            form.Pages[0].Elements.Add(
                CreateInvisibleTextBoxElement("StiFormGuid", form.Guid));

            // A null or empty VersionKey adds no element.
            if (!string.IsNullOrEmpty(form.VersionKey))
            {
                form.Pages[0].Elements.Add(
                    CreateInvisibleTextBoxElement("StiVersionKey", form.VersionKey));
            }

            // Each additional field becomes one hidden text box, using the key as the element name
            // and the value as its text.
            if (form.AdditionalFields.Count > 0)
            {
                foreach (var field in form.AdditionalFields)
                {
                    form.Pages[0].Elements.Add(
                        CreateInvisibleTextBoxElement(field.Key, field.Value));
                }
            }

            // Resets the shared flag so this document gets the extra marks even if an earlier
            // export cleared it.
            isFirst = true;
            var pdfDocument = new StiPdfDocument();
            // GetAllItems is called twice in this method; each call asks the form again rather
            // than reusing the first result.
            var elements = form.GetAllItems();
            // Only a form holding at least one label, table or date-time box is passed to
            // StiJsGenerator.Initialize, and that call happens before any page is built.
            var isSignature = elements.Any(e => e is StiLabelElement || e is StiTableElement || e is StiDateTimeBoxElement);
            if (isSignature)
            {
                StiJsGenerator.Initialize(pdfDocument, form);
            }
            // Starts false. The first visible page reuses the page the new document already holds
            // and sets this to true; every later visible page is created with AddNewPage.
            var isFirstPage = false;

            // pdfFont gathers font numbers and character maps for the output document;
            // fontsCollector gathers, per font, the text whose characters must be embedded.
            var pdfFont = new StiPdfFonts();
            var fontsCollector = new StiFontsCollector();

            // Pre-pass over rich text elements. Only elements whose RTF yields no font families
            // are parsed here: their HTML is split into styled runs, and each run's FontBase is
            // registered with the element's text.
            var textElements = form.GetAllItems().Where(e => e is StiTextElement);
            textElements.ToList().ForEach(element =>
            {
                var richElement = element as StiTextElement;
                var richFontFamilies = RichTextParser.FindFontFamiliesInRTF(richElement.Text);
                var richFontSizes = RichTextParser.FindFontSizesInRTF(richElement.Text);

                if (richFontFamilies.Count == 0)
                {
                    // The document and page are temporary hosts for a StiPdfText used only for
                    // parsing; nothing placed on them reaches pdfDocument.
                    var doc = new StiPdfDocument();
                    var page = new StiPdfPage(doc);

                    var text = new StiPdfText(page);
                    // Builds a new Font from the element font's family, size and style, so the
                    // parser receives its own instance.
                    var elementFont = new Font(richElement.Font.FontFamily, richElement.Font.Size, richElement.Font.Style);
                    text.Font = elementFont;

                    text.HTMLText = richElement.HtmlTextString;
                    // Uses the plain text when it is non-empty and the HTML markup otherwise.
                    // Every run font of the element is credited with this same whole string.
                    var fontString = !string.IsNullOrEmpty(richElement.TextString) ? richElement.TextString : text.HTMLText;

                    // Each parsed state carries one FontBase. An element mixing, say, regular and
                    // bold runs adds both fonts with the full string.
                    var res = StiHtmlParser.Parse11(text);
                    foreach (var state in res)
                    {
                        fontsCollector.AddStaticFont(state.FontBase, fontString);
                    }
                }
            });

            // The collector returns a map from font to accumulated text for the whole form. Each
            // font is registered first and its characters are stored right after, the same pairing
            // used throughout this file.
            var fontsGroups = fontsCollector.CollectFonts(form);
            foreach (var font in fontsGroups.Keys)
            {
                pdfFont.GetFontNumber(font);
                pdfFont.StoreUnicodeSymbolsInMap(fontsGroups[font]);
            }

            // When the license check returns true, both drawing fonts and their decoded texts are
            // registered here, before InitFontsData. This lets ExportContainer draw those texts
            // later with glyphs already in the font data.
            var trialValid = StiLicenseHelper.LicenseCheck();
            if (trialValid)
            {
                // The ?? keeps a usable font in the call even if tTF were null; the static field
                // itself is not changed here.
                pdfFont.GetFontNumber(tTF ?? defaultFont);
                StringBuilder trialTxtFT = new(Encoding.UTF8.GetString(Convert.FromBase64String(tTS)));
                pdfFont.StoreUnicodeSymbolsInMap(trialTxtFT);

                pdfFont.GetFontNumber(tF ?? defaultFont);
                StringBuilder trialTxtST = new(Encoding.UTF8.GetString(Convert.FromBase64String(tVS)));
                pdfFont.StoreUnicodeSymbolsInMap(trialTxtST);
            }

            // Runs once, after every font and character above has been registered and before any
            // page is laid out. The resulting font info is attached to the document.
            pdfFont.InitFontsData(false);
            pdfDocument.PdfFontsInfo = pdfFont;

            // Only PdfA1 is set here; the background image check below also reads PdfA2 and PdfA3
            // as the document holds them.
            if (PdfA)
            {
                pdfDocument.PdfA1 = true;
            }
            if (ReadOnly)
            {
                pdfDocument.DocumentIsReadOnly = true;
            }

            // Hidden pages are skipped completely and use no PDF page. For pages [hidden, A, B], A
            // fills the document's existing first page and B gets a newly added page.
            foreach (var formPage in form.Pages)
            {
                if (formPage.Visible)
                {
                    StiPdfPage pdfPage;
                    if (isFirstPage)
                    {
                        pdfPage = pdfDocument.AddNewPage();
                        // Re-arms the shared flag so the first ExportContainer call for this added
                        // page draws the extra marks again.
                        isFirst = true;
                    }
                    else
                    {
                        pdfPage = pdfDocument.Pages[0];
                        isFirstPage = true;
                    }

                    // Same factor as ScaleCoefficient, held in a local. A page 800 wide with
                    // 40-unit side margins gives Width 600 and WidthForText (800 - 40 - 40) * 0.75
                    // = 540.
                    var scaleCoefficient = new decimal(0.75);
                    pdfPage.Width = formPage.Width * scaleCoefficient;
                    pdfPage.Height = formPage.Height * scaleCoefficient;
                    pdfPage.BackgroundColor = formPage.BackgroundColor;
                    pdfPage.WidthForText = (formPage.Width - formPage.Margins.Left - formPage.Margins.Right) * scaleCoefficient;
                    pdfPage.HeightForText = (formPage.Height - formPage.Margins.Top - formPage.Margins.Bottom) * scaleCoefficient;

                    // One-cell grid spanning the whole page; the watermark, if any, and the
                    // container are both placed in cell (0, 0).
                    var pageLayout = new StiGridLayout(1, 1);

                    // A page background image is drawn only when none of the three PDF/A flags is
                    // set, so PDF/A output has no page image.
                    if (formPage.BackgroundImage != null && !pdfDocument.PdfA1 && !pdfDocument.PdfA2 && !pdfDocument.PdfA3)
                    {
                        var watermark = new StiPdfWatermark(pdfPage);
                        watermark.Margin = new StiPadding(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
                        // Rounds the decimal page size to whole units with Math.Round's default
                        // midpoint-to-even rule: 595.5 becomes 596 and 594.5 becomes 594.
                        watermark.Width = (int)Math.Round(pdfPage.Width, 0);
                        watermark.Height = (int)Math.Round(pdfPage.Height, 0);
                        // Quality 1f is passed unchanged to the watermark.
                        watermark.Quality = 1f;
                        if (formPage.BackgroundImage != null)
                        {
                            watermark.ImageByte = formPage.BackgroundImage;
                        }
                        pageLayout.Add(watermark, 0, 0, 1, 1);
                    }

                    // Rectangle covering the whole page in PDF units, with its origin at (0, 0).
                    var pageFullDrawingArea = new StiRectangleD(decimal.Zero, decimal.Zero, pdfPage.Width, pdfPage.Height);
                    // The container receives the page's own elements, its content-area size and
                    // the scale factor, and uses the full page rectangle as its outer area.
                    var container = new StiPdfContainer(pdfPage, formPage.Elements, formPage.ContentAreaWidth, formPage.ContentAreaHeight, scaleCoefficient, pageFullDrawingArea, form);
                    // Converts the form margins to PDF units so the container's inner area matches
                    // WidthForText and HeightForText set above.
                    container.Margin = new StiPadding(formPage.Margins.Left * scaleCoefficient, formPage.Margins.Top * scaleCoefficient, formPage.Margins.Right * scaleCoefficient, formPage.Margins.Bottom * scaleCoefficient);
                    pageLayout.Add(container, 0, 0, 1, 1);
                    // Arranging the grid lays out the background and container inside the full
                    // page rectangle; this is where the page's content is placed.
                    pageLayout.Arrange(pageFullDrawingArea);
                }
            }

            // Serialises the document with all pages, fonts and flags set above.
            return pdfDocument.Save();
        }

        /// <summary>
        /// The element has zero size and zero padding, and its label and description are empty.
        /// CollectFontsFromLabel and CollectFontsFromDescription skip empty values, so it adds no
        /// label or description text to the font data.
        /// </summary>
        private static StiTextBoxElement CreateInvisibleTextBoxElement(string name, string text)
        {
            return new StiTextBoxElement()
            {
                Name = name,
                Text = text,
                Geometry = new StiRectangleGeometry(0m, 0m, 0m, 0m),
                Padding = new StiPadding(0m),
                Label =
                    {
                        Value = string.Empty
                    },
                Description =
                    {
                        Value = string.Empty
                    }
            };
        }

        /// <summary>
        /// Gives each table's totals fields and typed column cells fixed names. Indexes restart for
        /// every table, so two tables both produce TotalsField0 and Cell-0-0-... names.
        /// </summary>
        private static void FillTablesNames(StiForm form)
        {
            foreach (var item in form.GetAllItems())
            {
                //Fill in TableElement textboxes names
                if (item is StiTableElement)
                {
                    var table = (StiTableElement)item;
                    // Totals fields are named by position: the third field becomes TotalsField2.
                    var totals = table.TotalsRow.Fields;
                    for (int x = 0; x < totals.Count; x++)
                    {
                        totals[x].Name = $"TotalsField{x}";
                    }

                    // Column index x forms the first number in each cell name and the row index y
                    // the second. For example, row 2 of column 1 in a checkbox column becomes
                    // Cell-1-2-CheckBox.
                    for (int x = 0; x < table.Columns.Count; x++)
                    {
                        var column = table.Columns[x];
                        if (column is StiCheckBoxColumnItem checkBoxColumn)
                        {
                            int y = 0;
                            // ForEach runs at once on a copied list, so the captured x and the
                            // running y hold the current column and row while each name is built.
                            checkBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-CheckBox";
                                y++;
                            });

                        }
                        // The four column kinds are tested one after another and independently.
                        // Columns of any other kind keep their existing cell names.
                        var comboBoxColumn = column as StiComboBoxColumnItem;
                        if (column is StiComboBoxColumnItem)
                        {
                            int y = 0;
                            comboBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-ComboBox";
                                y++;
                            });
                        }
                        //NumberBox
                        var numberBoxColumn = column as StiNumberBoxColumnItem;
                        if (column is StiNumberBoxColumnItem)
                        {
                            int y = 0;
                            numberBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-NumberBox";
                                y++;
                            });
                        }
                        //TextBox
                        var textBoxColumn = column as StiTextBoxColumnItem;
                        if (column is StiTextBoxColumnItem)
                        {
                            int y = 0;
                            textBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-TextBox";
                                y++;
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively gathers fonts for a list of elements and registers them in pdfFont.
        /// ElementsFonts collects fonts that receive the whole filtered character range. labelFonts
        /// and labelFontTextStrings are parallel lists: index i holds a font and the text whose
        /// characters that font must carry. Missing element fonts are filled in with the default
        /// font on the elements themselves.
        /// </summary>
        private static void FontColector(IEnumerable<StiFormElement> container, StiPdfFonts pdfFont, StiForm form)
        {
            // An empty list skips all gathering, but the license block at the end still runs.
            if (container.Count() > 0)
            {
                StringBuilder sb = new StringBuilder();
                // Encoding.GetEncoding returns a read-only instance, and setting EncoderFallback
                // on it would throw, so a clone is changed instead. With an empty replacement
                // fallback, a character UTF-16 cannot encode, such as a lone surrogate, yields 0
                // bytes.
                var encoding = (Encoding)Encoding.GetEncoding("utf-16").Clone();
                encoding.EncoderFallback = new EncoderReplacementFallback("");
                char[] chars = new char[1];
                // Sixteen bytes is more than the two bytes UTF-16 needs for one char.
                Byte[] buf = new Byte[16];
                // These locals hide the static fields of the same names and are built the same
                // way, so each call reads the installed font list again.
                InstalledFontCollection preinstalledFonts = new InstalledFontCollection();
                Font defaultFont = new Font(preinstalledFonts.Families[0], 9f, FontStyle.Regular);
                List<Font> ElementsFonts = new();
                List<Font> usedFonts = new();
                List<Font> labelFonts = new();
                List<StringBuilder> labelFontTextStrings = new();

                foreach (var item in container)
                {
                    // Text box input is not known here, so its font goes to the full-range list.
                    // StiFormGuid is left out, while its empty label and description add nothing.
                    if (item is StiTextBoxElement element)
                    {
                        CollectFontsFromLabel(element.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (element.Font is null)
                        {
                            element.Font = defaultFont;
                        }
                        if (element.Name != "StiFormGuid")
                        {
                            ElementsFonts.Add(element.Font);
                        }

                        CollectFontsFromDescription(element.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    // The displayed value is stored together with the characters backtick, comma,
                    // period and space. For example, Value 12.5 adds "12.5`,. " to the font's
                    // text; ToString follows the current culture.
                    if (item is StiNumberBoxElement numberBoxElement)
                    {
                        CollectFontsFromLabel(numberBoxElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (numberBoxElement.Font is null)
                        {
                            numberBoxElement.Font = defaultFont;
                        }

                        // List.Contains and IndexOf use Font.Equals, which compares the font's
                        // properties. Two separately created fonts with the same family, size and
                        // style therefore share one entry, and their texts are joined.
                        if (!labelFonts.Contains(numberBoxElement.Font))
                        {
                            labelFonts.Add(numberBoxElement.Font);
                            StringBuilder sbText = new(numberBoxElement.Value.ToString());
                            sbText.Append("`,. ");
                            labelFontTextStrings.Add(sbText);
                        }
                        else
                        {
                            labelFontTextStrings[labelFonts.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.Value.ToString());
                            labelFontTextStrings[labelFonts.IndexOf(numberBoxElement.Font)].Append("`,. ");
                        }
                        // Unit label and currency text go into the same font entry as the value,
                        // because they use the element's font.
                        if (numberBoxElement.UnitLabel != null && numberBoxElement.UnitLabel.Length > 0)
                        {
                            if (numberBoxElement.Font is null)
                            {
                                numberBoxElement.Font = defaultFont;
                            }

                            if (!labelFonts.Contains(numberBoxElement.Font))
                            {
                                labelFonts.Add(numberBoxElement.Font);
                                StringBuilder sbText = new(numberBoxElement.UnitLabel);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.UnitLabel);
                            }
                        }

                        if (numberBoxElement.Currency != null && numberBoxElement.Currency.Length > 0)
                        {
                            if (numberBoxElement.Font is null)
                            {
                                numberBoxElement.Font = defaultFont;
                            }

                            if (!labelFonts.Contains(numberBoxElement.Font))
                            {
                                labelFonts.Add(numberBoxElement.Font);
                                StringBuilder sbText = new(numberBoxElement.Currency);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.Currency);
                            }
                        }

                        CollectFontsFromDescription(numberBoxElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiComboBoxElement comboBoxElement)
                    {
                        CollectFontsFromLabel(comboBoxElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (comboBoxElement.Font is null)
                        {
                            comboBoxElement.Font = defaultFont;
                        }

                        // An editable combo box accepts free text, so its font gets the full
                        // range; otherwise only the option texts are stored.
                        if (comboBoxElement.Editable)
                        {
                            ElementsFonts.Add(comboBoxElement.Font);
                        }
                        else
                        {
                            foreach (var option in comboBoxElement.Options)
                            {
                                if (!labelFonts.Contains(comboBoxElement.Font))
                                {
                                    labelFonts.Add(comboBoxElement.Font);
                                    StringBuilder sbText = new(option.Text);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(comboBoxElement.Font)].Append(option.Text);
                                }
                            }
                        }

                        CollectFontsFromDescription(comboBoxElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiListBoxElement listBoxElement)
                    {
                        CollectFontsFromLabel(listBoxElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (listBoxElement.Font is null)
                        {
                            listBoxElement.Font = defaultFont;
                        }
                        // Every option text is appended to the list box font's entry. Null or
                        // empty options add nothing to it.
                        if (listBoxElement.Options != null && listBoxElement.Options.Count > 0)
                        {
                            for (int i = 0; i < listBoxElement.Options.Count; i++)
                            {
                                if (!labelFonts.Contains(listBoxElement.Font))
                                {
                                    labelFonts.Add(listBoxElement.Font);
                                    StringBuilder sbText = new(listBoxElement.Options[i].Text);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(listBoxElement.Font)].Append(listBoxElement.Options[i].Text);
                                }
                            }
                        }

                        // Registers the list box font in pdfFont directly, even when there are no
                        // options, without storing characters for it at this point.
                        pdfFont.GetFontNumber(listBoxElement.Font);

                        CollectFontsFromDescription(listBoxElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiSingleSelectionElement singleSelectionElement)
                    {
                        CollectFontsFromLabel(singleSelectionElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (singleSelectionElement.Font is null)
                        {
                            singleSelectionElement.Font = defaultFont;
                        }
                        // With a custom option enabled, the font goes to the full range; otherwise
                        // only the listed option texts are stored.
                        if (singleSelectionElement.UseCustomOption)
                        {
                            ElementsFonts.Add(singleSelectionElement.Font);
                        }
                        else
                        {
                            foreach (var option in singleSelectionElement.Options)
                            {
                                if (!labelFonts.Contains(singleSelectionElement.Font))
                                {
                                    labelFonts.Add(singleSelectionElement.Font);
                                    StringBuilder sbText = new(option.Text);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(singleSelectionElement.Font)].Append(option.Text);
                                }
                            }
                        }

                        CollectFontsFromDescription(singleSelectionElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiMultipleSelectionElement multipleSectionElement)
                    {
                        CollectFontsFromLabel(multipleSectionElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (multipleSectionElement.Font is null)
                        {
                            multipleSectionElement.Font = defaultFont;
                        }
                        // Same rule as single selection: a custom option sends the font to the
                        // full range, and otherwise only the option texts are kept.
                        if (multipleSectionElement.UseCustomOption)
                        {
                            ElementsFonts.Add(multipleSectionElement.Font);
                        }
                        else
                        {
                            foreach (var option in multipleSectionElement.Options)
                            {
                                if (!labelFonts.Contains(multipleSectionElement.Font))
                                {
                                    labelFonts.Add(multipleSectionElement.Font);
                                    StringBuilder sbText = new(option.Text);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(multipleSectionElement.Font)].Append(option.Text);
                                }
                            }
                        }

                        CollectFontsFromDescription(multipleSectionElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiCheckBoxElement checkBoxElement)
                    {
                        CollectFontsFromLabel(checkBoxElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        // Checkbox caption text is stored under its own caption font, which is
                        // filled in with the default when missing. An empty caption adds nothing.
                        if (checkBoxElement.Text.Value != null && checkBoxElement.Text.Value.Length > 0)
                        {
                            if (checkBoxElement.Text.Font is null)
                            {
                                checkBoxElement.Text.Font = defaultFont;
                            }

                            if (!labelFonts.Contains(checkBoxElement.Text.Font))
                            {
                                labelFonts.Add(checkBoxElement.Text.Font);
                                StringBuilder sbText = new(checkBoxElement.Text.Value);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(checkBoxElement.Text.Font)].Append(checkBoxElement.Text.Value);
                            }
                        }

                        CollectFontsFromDescription(checkBoxElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }
                    // A line element contributes only its description text.
                    if (item is StiLineElement lineElement)
                    {
                        CollectFontsFromDescription(lineElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiSignatureElement signatureElement)
                    {
                        // The mode string chooses the font. "Type" uses SpecialFont at 20 points
                        // with FullName, a space and Initials, for example "Ann Lee AL". "Draw"
                        // uses the font and value of InsertedText. Any other mode adds no
                        // signature text.
                        if (signatureElement.CurrentSignatureMode == "Type")
                        {
                            Font signatureTextFont = new(signatureElement.SpecialFont, 20f);
                            if (!labelFonts.Contains(signatureTextFont))
                            {
                                labelFonts.Add(signatureTextFont);
                                StringBuilder sbText = new(signatureElement.FullName + " " + signatureElement.Initials);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(signatureTextFont)].Append(signatureElement.FullName + " " + signatureElement.Initials);
                            }
                        }
                        else if (signatureElement.CurrentSignatureMode == "Draw")
                        {
                            if (!labelFonts.Contains(signatureElement.InsertedText.Font))
                            {
                                labelFonts.Add(signatureElement.InsertedText.Font);
                                StringBuilder sbText = new(signatureElement.InsertedText.Value);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(signatureElement.InsertedText.Font)].Append(signatureElement.InsertedText.Value);
                            }
                        }

                        // The element font is filled in and registered after the mode-specific
                        // text; it receives no characters in this branch.
                        if (signatureElement.Font is null)
                        {
                            signatureElement.Font = defaultFont;
                        }
                        pdfFont.GetFontNumber(signatureElement.Font);

                        CollectFontsFromDescription(signatureElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }
                    if (item is StiPDFSignatureElement pdfSignatureElement)
                    {
                        CollectFontsFromLabel(pdfSignatureElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (pdfSignatureElement.Font is null)
                        {
                            pdfSignatureElement.Font = defaultFont;
                        }
                        if (!string.IsNullOrEmpty(pdfSignatureElement.Placeholder))
                        {
                            // The placeholder is drawn at 6 points bold in the element's font
                            // family, so that derived font, not the element font, receives the
                            // placeholder characters.
                            Font signatureTextFont = new(pdfSignatureElement.Font.FontFamily, 6f, FontStyle.Bold);
                            if (!labelFonts.Contains(signatureTextFont))
                            {
                                labelFonts.Add(signatureTextFont);
                                StringBuilder sbText = new(pdfSignatureElement.Placeholder);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(signatureTextFont)].Append(pdfSignatureElement.Placeholder);
                            }
                        }
                        // The element's own font is registered in pdfFont without characters in
                        // this branch.
                        pdfFont.GetFontNumber(pdfSignatureElement.Font);

                        CollectFontsFromDescription(pdfSignatureElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }
                    if (item is StiDateTimeBoxElement dateTimeBoxItem)
                    {
                        CollectFontsFromLabel(dateTimeBoxItem.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (dateTimeBoxItem.Font is null)
                        {
                            dateTimeBoxItem.Font = defaultFont;
                        }

                        // Fixed character set of digits, the letters A, P and M in both cases, and
                        // the English month and weekday names. Appending it means a formatted date
                        // or time built from these names has its glyphs available.
                        var dateTimeWords = "0123456789AaPpMmJanuaryFebruaryMarchAprilMayJuneJulyAugustSeptemberOctoberNovemberDecemberSundayMondayTuesdayWednesdayThursdayFridaySaturday";
                        // The formats, current value string and tooltip are joined with that fixed
                        // set into one string stored under the element font.
                        var dateTimeText = $"{dateTimeBoxItem.DateTimeFormat}{dateTimeBoxItem.TimeFormat}{dateTimeBoxItem.DateFormat}{dateTimeBoxItem.DateValueString}{dateTimeBoxItem.Tooltip}{dateTimeWords}";
                        if (!labelFonts.Contains(dateTimeBoxItem.Font))
                        {
                            labelFonts.Add(dateTimeBoxItem.Font);
                            StringBuilder sbText = new(dateTimeText);
                            labelFontTextStrings.Add(sbText);
                        }
                        else
                        {
                            labelFontTextStrings[labelFonts.IndexOf(dateTimeBoxItem.Font)].Append(dateTimeText);
                        }

                        CollectFontsFromDescription(dateTimeBoxItem.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    // Row labels, totals headers and values, and the totals row header are stored
                    // under the table font. Each column label is stored under that column's own
                    // font, combo box options under the table font, and text, number and label
                    // columns send the table font to the full range.
                    if (item is StiTableElement table)
                    {
                        CollectFontsFromLabel(table.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (table.Font is null)
                        {
                            table.Font = defaultFont;
                        }

                        if (table.RowsCollection.Labels.Count > 0)
                        {
                            foreach (var lb in table.RowsCollection.Labels)
                            {
                                if (!labelFonts.Contains(table.Font))
                                {
                                    labelFonts.Add(table.Font);
                                    StringBuilder sbText = new(lb);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(table.Font)].Append(lb);
                                }
                            }
                        }

                        if (table.TotalsRow.Fields.Count > 0)
                        {
                            foreach (var field in table.TotalsRow.Fields)
                            {
                                if (!labelFonts.Contains(table.Font))
                                {
                                    labelFonts.Add(table.Font);
                                    StringBuilder sbText = new(field.Header);
                                    sbText.Append(field.Value);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(table.Font)].Append(field.Header);
                                    // Header and value are appended separately, so a field with
                                    // header "Sum" and value "10" adds "Sum10".
                                    labelFontTextStrings[labelFonts.IndexOf(table.Font)].Append(field.Value);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(table.TotalsRow.Header))
                        {
                            if (!labelFonts.Contains(table.Font))
                            {
                                labelFonts.Add(table.Font);
                                StringBuilder sbText = new(table.TotalsRow.Header);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(table.Font)].Append(table.TotalsRow.Header);
                            }
                        }

                        if (table.Columns.Count > 0)
                        {
                            foreach (var column in table.Columns)
                            {
                                if (!labelFonts.Contains(column.Font))
                                {
                                    labelFonts.Add(column.Font);
                                    StringBuilder sbText = new(column.Label);
                                    labelFontTextStrings.Add(sbText);
                                }
                                else
                                {
                                    labelFontTextStrings[labelFonts.IndexOf(column.Font)].Append(column.Label);
                                }

                                if (column is StiComboBoxColumnItem comboBoxColumn)
                                {
                                    if (comboBoxColumn.ComboBoxOptions != null && comboBoxColumn.ComboBoxOptions.Count > 0)
                                    {
                                        foreach (var option in comboBoxColumn.ComboBoxOptions)
                                        {
                                            if (!labelFonts.Contains(table.Font))
                                            {
                                                labelFonts.Add(table.Font);
                                                StringBuilder sbText = new(option);
                                                labelFontTextStrings.Add(sbText);
                                            }
                                            else
                                            {
                                                labelFontTextStrings[labelFonts.IndexOf(table.Font)].Append(option);
                                            }
                                        }
                                    }
                                }
                                if (column is StiTextBoxColumnItem textBoxColumn)
                                {
                                    ElementsFonts.Add(table.Font);
                                }

                                if (column is StiNumberBoxColumnItem numberBoxColumn)
                                {
                                    ElementsFonts.Add(table.Font);
                                }

                                if (column is StiLabelColumnItem labelColumn)
                                {
                                    ElementsFonts.Add(table.Font);
                                }
                            }

                            // The description is collected inside the Columns check, so a table
                            // with no columns adds no description text.
                            CollectFontsFromDescription(table.Description, defaultFont, labelFonts, labelFontTextStrings);
                        }
                    }

                    // Nested elements are handled by a recursive call with its own lists. That
                    // call registers its fonts in pdfFont itself and also runs the license block
                    // again.
                    if (item is StiPanelElement panel)
                    {
                        CollectFontsFromLabel(panel.Label, defaultFont, labelFonts, labelFontTextStrings);

                        FontColector(panel.Elements, pdfFont, form);

                        CollectFontsFromDescription(panel.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiImageElement imageElement)
                    {
                        CollectFontsFromLabel(imageElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        CollectFontsFromDescription(imageElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    if (item is StiButtonElement buttonElement)
                    {
                        if (buttonElement.Text.Value != null && buttonElement.Text.Value.Length > 0)
                        {
                            if (buttonElement.Text.Font is null)
                            {
                                buttonElement.Text.Font = defaultFont;
                            }

                            if (!labelFonts.Contains(buttonElement.Text.Font))
                            {
                                labelFonts.Add(buttonElement.Text.Font);
                                StringBuilder sbText = new(buttonElement.Text.Value);
                                labelFontTextStrings.Add(sbText);
                            }
                            else
                            {
                                labelFontTextStrings[labelFonts.IndexOf(buttonElement.Text.Font)].Append(buttonElement.Text.Value);
                            }
                        }

                        // The button font is registered even when the caption is empty.
                        pdfFont.GetFontNumber(buttonElement.Text.Font);
                    }
                    if (item is StiBarCodeElement stiBarCodeElement)
                    {
                        CollectFontsFromLabel(stiBarCodeElement.Label, defaultFont, labelFonts, labelFontTextStrings);

                        CollectFontsFromDescription(stiBarCodeElement.Description, defaultFont, labelFonts, labelFontTextStrings);
                    }

                    // Same parsing as the pre-pass in ExportToPdf, but each run font is registered
                    // straight into pdfFont. The element's whole text is stored once per run font.
                    // RTF text that yields font families is not handled in this branch.
                    if (item is StiTextElement richElement)
                    {
                        var richFontFamilies = RichTextParser.FindFontFamiliesInRTF(richElement.Text);
                        var richFontSizes = RichTextParser.FindFontSizesInRTF(richElement.Text);

                        var allHtmlFonts = new List<Font>();

                        if (richFontFamilies.Count == 0)
                        {
                            var doc = new StiPdfDocument();
                            var page = new StiPdfPage(doc);

                            var text = new StiPdfText(page);
                            var elementFont = new Font(richElement.Font.FontFamily, richElement.Font.Size, richElement.Font.Style);
                            text.Font = elementFont;

                            text.HTMLText = richElement.HtmlTextString;

                            var res = StiHtmlParser.Parse11(text);
                            foreach (var state in res)
                            {
                                allHtmlFonts.Add(state.FontBase);
                            }

                            foreach (var font in allHtmlFonts)
                            {
                                pdfFont.GetFontNumber(font);
                                if (!string.IsNullOrEmpty(richElement.TextString))
                                {
                                    StringBuilder elementTexts = new(richElement.TextString);
                                    pdfFont.StoreUnicodeSymbolsInMap(elementTexts);
                                }
                                else
                                {
                                    // With empty plain text, the HTML string set on the parser
                                    // text is stored instead, markup characters included.
                                    StringBuilder elementTexts = new(text.HTMLText);
                                    pdfFont.StoreUnicodeSymbolsInMap(elementTexts);
                                }
                            }
                        }
                    }

                    // Label text is not copied into a static string here; a non-empty label sends
                    // its font to the full range.
                    if (item is StiLabelElement labelItem)
                    {
                        if (labelItem.Text.Value != null && labelItem.Text.Value.Length > 0)
                        {
                            if (labelItem.Text.Font is null)
                            {
                                labelItem.Text.Font = defaultFont;
                            }

                            ElementsFonts.Add(labelItem.Text.Font);
                        }
                    }

                    // Both the address font and its description font go to the full range. An
                    // address element's description is not passed through
                    // CollectFontsFromDescription.
                    if (item is StiAddressElement addressItem)
                    {
                        CollectFontsFromLabel(addressItem.Label, defaultFont, labelFonts, labelFontTextStrings);

                        if (addressItem.Font is null)
                        {
                            addressItem.Font = defaultFont;
                        }

                        ElementsFonts.Add(addressItem.Font);

                        if (addressItem.DescriptionFont is null)
                        {
                            addressItem.DescriptionFont = defaultFont;
                        }

                        ElementsFonts.Add(addressItem.DescriptionFont);
                    }
                }

                // Removes repeated full-range fonts, using the same property-based Font.Equals as
                // the other lists.
                foreach (var element in ElementsFonts)
                {
                    if (!usedFonts.Contains(element))
                    {
                        usedFonts.Add(element);
                    }
                }

                // The full range is built only when at least one font needs it. Five blocks of
                // code points are included only if some static text scanned here contains a
                // character from that block. For example, a label containing U+AC00 turns on the
                // whole 0xAC00 to 0xD7AF block. Only labelFontTextStrings is scanned.
                if (usedFonts.Count > 0)
                {
                    var isChinese = false;
                    var isJapaneese = false;
                    var isKorean = false;
                    var isPrivate = false;
                    var isCompat = false;
                    foreach (StringBuilder sb1 in labelFontTextStrings)
                    {
                        var nonces = sb1.ToString();
                        for (var ic = 0; ic < nonces.Length; ic++)
                        {
                            var ch1 = nonces[ic];
                            // 13312 is 0x3400, the start of the first block tested.
                            if (ch1 >= 13312 && ch1 <= 0x4DBF)
                                isChinese = true;
                            if (ch1 >= 0x4E00 && ch1 <= 0x9FFF)
                                isJapaneese = true;
                            if (ch1 >= 0xAC00 && ch1 <= 0xD7AF)
                                isKorean = true;
                            if (ch1 >= 0xE000 && ch1 <= 0xFAFF)
                                isPrivate = true;
                            if (ch1 >= 0xFB50 && ch1 <= 0xFDFF)
                                isCompat = true;
                        }
                    }
                    // Walks every code point from 0 to 0xFFFF, skips blocks not turned on above,
                    // and keeps each char the UTF-16 encoder turns into at least one byte.
                    // Surrogate values yield 0 bytes through the empty fallback and are dropped.
                    for (var ix = 0; ix <= 0xFFFF; ix++)
                    {
                        if (!isChinese && (ix >= 13312 && ix <= 0x4DBF))
                            continue;
                        if (!isJapaneese && (ix >= 0x4E00 && ix <= 0x9FFF))
                            continue;
                        if (!isKorean && (ix >= 0xAC00 && ix <= 0xD7AF))
                            continue;
                        if (!isPrivate && (ix >= 0xE000 && ix <= 0xFAFF))
                            continue;
                        if (!isCompat && (ix >= 0xFB50 && ix <= 0xFDFF))
                            continue;

                        chars[0] = (char)ix;
                        int bytes = encoding.GetBytes(chars, 0, 1, buf, 0);
                        if (bytes != 0)
                        {
                            sb.Append(chars[0].ToString());
                        }
                    }
                    // Each full-range font is paired with the same shared string, which is built
                    // once per call.
                    foreach (Font font in usedFonts)
                    {
                        pdfFont.GetFontNumber(font);
                        pdfFont.StoreUnicodeSymbolsInMap(sb);

                    }
                }

                // Index i in both lists refers to the same font. Every Add to labelFonts in this
                // method and its helpers is matched by an Add to labelFontTextStrings, so the
                // pairs stay aligned.
                for (int i = 0; i < labelFonts.Count; i++)
                {
                    pdfFont.GetFontNumber(labelFonts[i]);
                    pdfFont.StoreUnicodeSymbolsInMap(labelFontTextStrings[i]);
                }
            }

            // Same registration as in ExportToPdf. Here a null tTF is replaced by this call's
            // default font, and that change to the static field lasts for later calls.
            var isValid = StiLicenseHelper.LicenseCheck();
            if (isValid)
            {
                if (tTF is null)
                    tTF = defaultFont;
                pdfFont.GetFontNumber(tTF);
                StringBuilder trialTxtFT = new(Encoding.UTF8.GetString(Convert.FromBase64String(tTS)));
                pdfFont.StoreUnicodeSymbolsInMap(trialTxtFT);

                pdfFont.GetFontNumber(tF);
                StringBuilder trialTxtST = new(Encoding.UTF8.GetString(Convert.FromBase64String(tVS)));
                pdfFont.StoreUnicodeSymbolsInMap(trialTxtST);
            }
        }

        /// <summary>
        /// The parameter named ElementsFonts receives labelFonts at every call site, so label text
        /// goes to the static-text lists. Null or empty values are skipped. A missing label font is
        /// set to the default on the label itself. Two labels in the same font with "Name" and
        /// "Age" end up as one entry "NameAge".
        /// </summary>
        private static void CollectFontsFromLabel(
            StiLabelItem label,
            Font defaultFont,
            List<Font> ElementsFonts,
            List<StringBuilder> labelFontTextStrings)
        {
            if (label.Value != null && label.Value.Length > 0)
            {
                if (label.Font is null)
                {
                    label.Font = defaultFont;
                }

                if (!ElementsFonts.Contains(label.Font))
                {
                    ElementsFonts.Add(label.Font);
                    StringBuilder sbText = new(label.Value);
                    labelFontTextStrings.Add(sbText);
                }
                else
                {
                    labelFontTextStrings[ElementsFonts.IndexOf(label.Font)].Append(label.Value);
                }
            }
        }

        /// <summary>
        /// Works like CollectFontsFromLabel, but reads the description's value and font.
        /// </summary>
        private static void CollectFontsFromDescription(
            StiDescriptionItem description,
            Font defaultFont,
            List<Font> ElementsFonts,
            List<StringBuilder> labelFontTextStrings)
        {
            if (description.Value != null && description.Value.Length > 0)
            {
                if (description.Font is null)
                {
                    description.Font = defaultFont;
                }

                if (!ElementsFonts.Contains(description.Font))
                {
                    ElementsFonts.Add(description.Font);
                    StringBuilder sbText = new(description.Value);
                    labelFontTextStrings.Add(sbText);
                }
                else
                {
                    labelFontTextStrings[ElementsFonts.IndexOf(description.Font)].Append(description.Value);
                }
            }
        }

        /// <summary>
        /// Draws one container's elements onto pdfPage in two passes. The first pass paints
        /// background-colored panels that extend labels toward the container edges named in
        /// ExceededMargins. The second pass exports every element, so elements are drawn after
        /// those panels. drawingArea is the inner area after margins; containerFullDrawingArea is
        /// the outer one.
        /// </summary>
        internal static void ExportContainer(StiPdfPage pdfPage, IEnumerable<StiFormElement> container, StiRectangleD containerFullDrawingArea, StiRectangleD drawingArea, decimal scaleCoefficient, StiForm form)
        {
            #region BackgroundMargins

            foreach (var item in container)
            {
                if (item is StiLabelElement label)
                {
                    // Each side is read from the flags separately; the All flag then forces all
                    // four sides on.
                    bool isLeft = label.ExceededMargins.HasFlag(StiBorderSides.Left);
                    bool isRight = label.ExceededMargins.HasFlag(StiBorderSides.Right);
                    bool isTop = label.ExceededMargins.HasFlag(StiBorderSides.Top);
                    bool isBottom = label.ExceededMargins.HasFlag(StiBorderSides.Bottom);
                    bool isAll = label.ExceededMargins.HasFlag(StiBorderSides.All);

                    // oldHeight and prevWidth are the gaps between the outer and inner areas at
                    // the top and left, in PDF units. An outer X of 0 with an inner X of 30 gives
                    // prevWidth 30.
                    var oldHeight = drawingArea.Y - containerFullDrawingArea.Y;
                    var prevWidth = drawingArea.X - containerFullDrawingArea.X;

                    if (isAll)
                    {
                        isLeft = true;
                        isRight = true;
                        isTop = true;
                        isBottom = true;
                    }

                    // The left strip runs from the container's left edge to the label's inner left
                    // edge. Its Width is in form units and its rectangle in PDF units. For outer X
                    // 0, prevWidth 30, label X 20 and left padding 5, Width is 30 * 4 / 3 + 20 + 5
                    // = 65, and the rectangle width is 30 + 25 * 0.75 = 48.75, which equals 65 *
                    // 0.75.
                    if (isLeft)
                    {
                        var labelWithoutText = new StiPanelElement();
                        labelWithoutText.Label.Value = "";
                        labelWithoutText.BackgroundColor = label.Text.BackgroundColor;
                        labelWithoutText.Padding = new StiPadding(0m);
                        labelWithoutText.Width = ((containerFullDrawingArea.X + prevWidth) * 4m / 3m + label.Geometry.X) + item.Padding.Left;
                        labelWithoutText.Height = containerFullDrawingArea.Height * 4m / 3m;
                        labelWithoutText.Border.PenWidth = 0m;
                        var p = new StiRectangleD(
                            containerFullDrawingArea.X,
                            (drawingArea.Y + (label.Geometry.Y + item.Padding.Top) * scaleCoefficient),
                            (containerFullDrawingArea.X + drawingArea.X + (label.Geometry.X + item.Padding.Left) * scaleCoefficient),
                            ((label.Geometry.Height - item.Padding.Top - item.Padding.Bottom) * scaleCoefficient));
                        // The top and bottom flags extend the side strip. Top stretches it up to
                        // the container's top, bottom stretches it down toward the container's
                        // bottom, and both together use the full container height. Each later
                        // block overwrites the size and rectangle set by the one before.
                        if (isTop)
                        {
                            labelWithoutText.Height = oldHeight * 4m / 3m + label.Geometry.Y + label.Geometry.Height - label.Padding.Bottom;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X,
                            containerFullDrawingArea.Y,
                            (containerFullDrawingArea.X + prevWidth + (label.Geometry.X + label.Padding.Left) * scaleCoefficient),
                            oldHeight + (label.Geometry.Y + label.Geometry.Height + label.Padding.Top) * scaleCoefficient);
                        }
                        if (isBottom)
                        {
                            labelWithoutText.Height = (containerFullDrawingArea.Height - oldHeight) * 4m / 3m - label.Geometry.Y - item.Padding.Top;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X,
                            (containerFullDrawingArea.Y + oldHeight + (label.Geometry.Y + item.Padding.Top) * scaleCoefficient),
                            (containerFullDrawingArea.X + prevWidth + (label.Geometry.X + label.Padding.Left) * scaleCoefficient),
                            (containerFullDrawingArea.Height * 4m / 3m - label.Geometry.Y));
                        }
                        if (isTop && isBottom)
                        {
                            labelWithoutText.Height = containerFullDrawingArea.Height * 4m / 3m;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X,
                                containerFullDrawingArea.Y,
                                (containerFullDrawingArea.X + prevWidth + (label.Geometry.X + label.Padding.Left) * scaleCoefficient),
                                (containerFullDrawingArea.Y + containerFullDrawingArea.Height + (label.Geometry.Y + label.Geometry.Height + label.Padding.Top) * scaleCoefficient));
                        }

                        // Sends the helper panel through the normal element exporter with an empty
                        // outer rectangle.
                        StiPdfElementConverter.ExportElement(pdfPage, labelWithoutText, p, default(StiRectangleD), form);
                    }

                    if (isRight)
                    {
                        // The right strip starts at the label's right edge less its right padding
                        // and runs to the container's right edge. Its border color is set to the
                        // fill color and its pen width to 0.
                        var labelWithoutText = new StiPanelElement();
                        labelWithoutText.Label.Value = "";
                        labelWithoutText.BackgroundColor = label.Text.BackgroundColor;
                        labelWithoutText.Border.PenColor = label.Text.BackgroundColor;

                        // Width in form units: the space to the right of the inner area,
                        // multiplied by 4/3, minus the label's X and width, plus the panel's own
                        // right padding.
                        labelWithoutText.Width = ((containerFullDrawingArea.Width - prevWidth) * 4m / 3m - label.Geometry.X - item.Geometry.Width + labelWithoutText.Padding.Right);
                        labelWithoutText.Height = containerFullDrawingArea.Height;
                        labelWithoutText.Border.PenWidth = 0m;
                        var p = new StiRectangleD(
                            containerFullDrawingArea.X + prevWidth + (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            (drawingArea.Y + (label.Geometry.Y + item.Padding.Top) * scaleCoefficient),
                            containerFullDrawingArea.Width - prevWidth - (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            ((label.Geometry.Height - item.Padding.Top - item.Padding.Bottom) * scaleCoefficient));
                        if (isTop)
                        {
                            labelWithoutText.Height = oldHeight * 4m / 3m + label.Geometry.Y + label.Geometry.Height - label.Padding.Bottom;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X + prevWidth + (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            containerFullDrawingArea.Y,
                            containerFullDrawingArea.Width - prevWidth - (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            oldHeight + (label.Geometry.Y + label.Geometry.Height + label.Padding.Top) * scaleCoefficient);
                        }
                        if (isBottom)
                        {
                            labelWithoutText.Height = (containerFullDrawingArea.Height - oldHeight) * 4m / 3m - label.Geometry.Y - item.Padding.Top;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X + prevWidth + (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            containerFullDrawingArea.Y + oldHeight + (label.Geometry.Y + item.Padding.Top) * scaleCoefficient,
                            containerFullDrawingArea.Width - prevWidth - (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            (containerFullDrawingArea.Height * 4m / 3m - label.Geometry.Y));
                        }
                        if (isTop && isBottom)
                        {
                            labelWithoutText.Height = containerFullDrawingArea.Height * 4m / 3m;
                            p = new StiRectangleD(
                            containerFullDrawingArea.X + prevWidth + (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            containerFullDrawingArea.Y,
                            containerFullDrawingArea.Width - prevWidth - (label.Geometry.X + item.Geometry.Width - item.Padding.Right) * scaleCoefficient,
                            containerFullDrawingArea.Y + containerFullDrawingArea.Height + (label.Geometry.Y + label.Geometry.Height + label.Padding.Top) * scaleCoefficient);
                        }

                        StiPdfElementConverter.ExportElement(pdfPage, labelWithoutText, p, default(StiRectangleD), form);
                    }

                    if (isTop)
                    {
                        // The top strip covers the label's width between paddings, from the
                        // container top down to the label's top.
                        var labelWithoutText = new StiPanelElement();
                        labelWithoutText.Label.Value = "";
                        labelWithoutText.BackgroundColor = label.Text.BackgroundColor;
                        labelWithoutText.Border.PenColor = label.Text.BackgroundColor;

                        labelWithoutText.Padding = new StiPadding(0m);


                        labelWithoutText.Width = label.Geometry.Width;
                        // Form-unit height: the top gap multiplied by 4/3, plus the label's Y and
                        // top padding. A gap of 30 with Y 20 and padding 5 gives 40 + 25 = 65.
                        labelWithoutText.Height = oldHeight * 4m / 3m + label.Geometry.Y + item.Padding.Top;
                        labelWithoutText.Border.PenWidth = 0m;
                        var p = new StiRectangleD(
                            (drawingArea.X + (label.Geometry.X + item.Padding.Left) * scaleCoefficient),
                            containerFullDrawingArea.Y,
                            ((label.Geometry.Width - item.Padding.Left - item.Padding.Right) * scaleCoefficient),
                            oldHeight + (label.Padding.Top + label.Geometry.Y + item.Padding.Top) * scaleCoefficient);

                        StiPdfElementConverter.ExportElement(pdfPage, labelWithoutText, p, default(StiRectangleD), form);
                    }

                    if (isBottom)
                    {
                        // The bottom strip covers the label's width from the label's bottom down
                        // to the container bottom.
                        var labelWithoutText = new StiPanelElement();
                        labelWithoutText.Label.Value = "";
                        labelWithoutText.BackgroundColor = label.Text.BackgroundColor;
                        labelWithoutText.Border.PenColor = label.Text.BackgroundColor;
                        labelWithoutText.Padding = new StiPadding(0m);


                        labelWithoutText.Width = label.Geometry.Width;
                        // Converts by dividing by the scale factor, which gives the same result as
                        // the 4/3 multiply used elsewhere. For an outer height of 600 and inner Y
                        // of 30, 570 / 0.75 = 760 form units, before the label's height and Y are
                        // subtracted.
                        labelWithoutText.Height = (containerFullDrawingArea.Height - drawingArea.Y) / scaleCoefficient - label.Geometry.Height - label.Geometry.Y;
                        labelWithoutText.Border.PenWidth = 0m;
                        var p = new StiRectangleD(
                            drawingArea.X + (label.Geometry.X + item.Padding.Left) * scaleCoefficient,
                            (drawingArea.Y + (label.Geometry.Height + label.Geometry.Y - item.Padding.Bottom) * scaleCoefficient),
                                ((label.Geometry.Width - item.Padding.Left - item.Padding.Right) * scaleCoefficient),
                                (containerFullDrawingArea.Height - drawingArea.Y) - (label.Geometry.Height + label.Geometry.Y) * scaleCoefficient);

                        StiPdfElementConverter.ExportElement(pdfPage, labelWithoutText, p, default(StiRectangleD), form);
                    }
                }
            }
            #endregion
            // The inner rectangle removes the element's padding and the outer one keeps it, both
            // in PDF units. For inner origin (30, 30), geometry (100, 40, 200, 50) and padding 5
            // on every side, the inner rectangle is (108.75, 63.75, 142.5, 30) and the outer one
            // is (105, 60, 150, 37.5).
            foreach (var item in container)
            {
                var geometry = item.Geometry;

                var controlDrawingArea = new StiRectangleD(drawingArea.X + geometry.X * scaleCoefficient + item.Padding.Left * scaleCoefficient,
                    drawingArea.Y + geometry.Y * scaleCoefficient + item.Padding.Top * scaleCoefficient,
                    (geometry.Width - item.Padding.Left - item.Padding.Right) * scaleCoefficient,
                    (geometry.Height - item.Padding.Top - item.Padding.Bottom) * scaleCoefficient);

                var elementFullDrawingArea = new StiRectangleD(
                    drawingArea.X + geometry.X * scaleCoefficient,
                    drawingArea.Y + geometry.Y * scaleCoefficient,
                    geometry.Width * scaleCoefficient,
                    geometry.Height * scaleCoefficient);
                StiPdfElementConverter.ExportElement(pdfPage, item, controlDrawingArea, elementFullDrawingArea, form);
            }

            var isValid = StiLicenseHelper.LicenseCheck();
            // Runs only when the license check returns true and the shared flag is still set, so
            // at most one container call per re-arm adds these items.
            if (isValid && isFirst)
            {
                StiPdfText firstTextText = new(pdfPage);
                StiPdfText secondTextText = new(pdfPage);
                if (tTF is null)
                    tTF = defaultFont;
                if (tF is null)
                    tF = defaultFont;
                // The tVS text is drawn opaque red in tF, centred horizontally at the top edge. On
                // a page 600 wide with text 100 wide, x is (600 - 100) / 2 = 250.
                firstTextText.Font = tF;
                firstTextText.TextColor = Color.FromArgb(255, 255, 0, 0);
                firstTextText.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tVS));
                firstTextText.Margin = new StiPadding(0m, 0m, 0m, 0m);
                var firstGrid = new StiGridLayout(1, 1);
                firstGrid.Add(firstTextText, 0, 0, 1, 1);
                // Text size is measured with the same font used for drawing, so the arranged
                // rectangle fits the text exactly.
                var firstSizeText = StiPdfUtils.MeasureSize(firstTextText.TextLetters, firstTextText.Font);
                var firstArea = new StiRectangleD((pdfPage.Width - (decimal)firstSizeText.Width) / 2, 0, (decimal)firstSizeText.Width, (decimal)firstSizeText.Height);
                firstGrid.Arrange(firstArea);

                secondTextText.Font = tTF;
                // Alpha 50 out of 255 makes the tTS text a faint black.
                secondTextText.TextColor = Color.FromArgb(50, 0, 0, 0);
                secondTextText.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tTS));
                secondTextText.Margin = new StiPadding(0m, 0m, 0m, 0m);
                var secondGrid = new StiGridLayout(1, 1);
                secondGrid.Add(secondTextText, 0, 0, 1, 1);
                var secondSizeText = StiPdfUtils.MeasureSize(secondTextText.TextLetters, secondTextText.Font);
                // The tTS text is placed 11 units from the left edge, with its bottom 8 units
                // above the page bottom.
                var secondArea = new StiRectangleD(11, pdfPage.Height - (decimal)secondSizeText.Height - 8, (decimal)secondSizeText.Width, (decimal)secondSizeText.Height);
                secondGrid.Arrange(secondArea);

                // The hyperlink covers exactly the rectangle of the tTS text.
                var link = new StiPdfHyperLink(pdfPage);
                link.X = 11;
                link.Y = pdfPage.Height - (decimal)secondSizeText.Height - 8;
                link.Width = (decimal)secondSizeText.Width;
                link.Height = (decimal)secondSizeText.Height;
                var linkLayout = new StiGridLayout(1, 1);
                linkLayout.Add(link, 0, 0, 1, 1);
                var linkArea = new StiRectangleD(link.X, link.Y, link.Width, link.Height);
                linkLayout.Arrange(linkArea);

                // A 200 by 52 read-only image whose bytes come from SL.IB, with no margin.
                var pageLogo = new StiPdfImage(pdfPage);
                pageLogo.Width = 200f;
                pageLogo.Height = 52f;
                pageLogo.IsVisible = true;
                pageLogo.IsReadOnly = true;
                pageLogo.IsObligatory = false;
                pageLogo.ImageByte = SL.IB;
                pageLogo.Margin = new StiPadding(0m, 0m, 0m, 0m);

                var imageLayout = new StiGridLayout(1, 1);
                imageLayout.Add(pageLogo, 0, 0, 1, 1);

                // The image is placed 10 units in from the right edge. On a 600 by 800 page its
                // rectangle starts at x = 600 - 200 - 10 = 390 and y = 800 - 52 + 10 = 758.
                var imageArea = new StiRectangleD(pdfPage.Width - (decimal)pageLogo.Width - 10, pdfPage.Height - (decimal)pageLogo.Height + 10, (decimal)pageLogo.Width, (decimal)pageLogo.Height);
                imageLayout.Arrange(imageArea);

                // Clearing the flag stops further ExportContainer calls from drawing these items
                // again until ExportToPdf or a new page sets it back.
                isFirst = false;
            }
        }
        #endregion Methods
    }
}
