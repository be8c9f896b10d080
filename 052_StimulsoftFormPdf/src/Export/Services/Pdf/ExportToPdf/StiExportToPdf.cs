/*
 * Turns a form model into the bytes of a PDF document. ExportToPdf first changes the form itself:
 * it names table cells and totals fields, and adds hidden text boxes to the first page that carry
 * the form GUID, the version key and the additional fields. It then works out every font and the
 * characters each font must render, and registers them with the PDF font tables before any page is
 * laid out. After that, each visible page gets a PDF page at 0.75 scale, an optional background
 * watermark and a container over its elements, and ExportContainer draws a container's elements,
 * plus a licence-gated overlay once per page under the static isFirst flag. FontColector and its
 * two helpers are a recursive collector that groups fixed text by font, and the static fields are
 * shared by every export in the process.
 */
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Expressions;
using Stimulsoft.Form.Pdf.Export.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.RichTextParser;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Link;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Watermark;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf
{
    /// <summary>
    /// Stateless apart from its static fields, so every export in the process reads and writes the
    /// same isFirst flag and overlay fonts.
    /// </summary>
    internal class StiExportToPDF
    {
        /// <summary>
        /// Fallback font: the first installed font family, at 9 points. At least one font family
        /// must be installed, because indexing an empty family list throws while the class
        /// initialises.
        /// </summary>
        private static Font defaultFont = new Font(new InstalledFontCollection().Families[0], 9);
        /// <summary>
        /// Scale from form units to PDF units: an 800-unit width becomes 600. ExportContainer
        /// multiplies by 4/3 to go back the other way.
        /// </summary>
        internal static decimal ScaleCoefficient => 0.75m;

        /// <summary>
        /// Changes the passed form before exporting it, because cells are renamed and hidden boxes
        /// are appended to Pages[0]. Exporting the same form object twice therefore adds a second
        /// set of hidden boxes. Fonts must be fully registered and InitFontsData called before any
        /// page is arranged. The result is whatever pdfDocument.Save returns.
        /// </summary>
        internal static byte[] ExportToPdf(StiForm form, bool PdfA, bool ReadOnly)
        {
            // Runs first so table cell and totals names are fixed before GetAllItems, the font
            // collectors or the JS generator read the form.
            FillTablesNames(form);
            // Needs at least one page, because Pages[0] is indexed directly. The box is zero-sized
            // with empty label and description, so it carries the GUID as data without showing
            // anything.
            form.Pages[0].Elements.Add(CreateInvisibleTextBoxElement("StiFormGuid", form.Guid));
            // A version key is written only when it is non-empty, so forms without one get no
            // StiVersionKey box.
            if (!string.IsNullOrEmpty(form.VersionKey))
                form.Pages[0].Elements.Add(CreateInvisibleTextBoxElement("StiVersionKey", form.VersionKey));
            // Each additional field becomes its own hidden box, with the key as the element name
            // and the value as its text. Duplicate keys give duplicate names.
            if (form.AdditionalFields.Count > 0)
                foreach (var field in form.AdditionalFields)
                {
                    form.Pages[0].Elements.Add(CreateInvisibleTextBoxElement(field.Key, field.Value));
                }


            // Rearms the overlay flag that ExportContainer clears after drawing, so this export
            // starts with it set whatever a previous export left.
            isFirst = true;
            var pdfDocument = new StiPdfDocument();

            // Collected after the hidden boxes were added, so they take part in the font gathering
            // below.
            var allItems = form.GetAllItems();
            // Script support is set up only when the form has a label, table or date-time box;
            // otherwise StiJsGenerator is never initialised for this document.
            var isJSExists = allItems.Any(e => e is StiLabelElement || e is StiTableElement || e is StiDateTimeBoxElement);
            if (isJSExists)
                StiJsGenerator.Initialize(pdfDocument, form);

            // False means no visible page has been placed yet. The first visible page reuses the
            // document's existing Pages[0] instead of adding one.
            var isFirstPage = false;

            #region Fonts
            // The pdfFont registry and the collector stay separate until their results meet in the
            // loop below.
            var pdfFont = new StiPdfFonts();
            StiFontsCollector collector = new StiFontsCollector();

            // Pre-pass over text elements whose text has no RTF font families. Their HTML is
            // parsed to find the fonts actually used, and each font is handed to the collector
            // together with the element's text.
            var texts = allItems.Where(e => e is StiTextElement).ToList();
            texts.ForEach(element =>
            {
                var textElement = (StiTextElement)element;
                // Only the family list decides the branch; when RTF families are present, nothing
                // is added here for that element.
                var elementStrings = RichTextParser.FindFontFamiliesInRTF(textElement.Text);
                var elementSizes = RichTextParser.FindFontSizesInRTF(textElement.Text);

                if (elementStrings.Count == 0)
                {
                    // A throwaway document and page that exist only to host the StiPdfText for
                    // parsing. Nothing from them reaches pdfDocument.
                    var pdfDoc1 = new StiPdfDocument();
                    var invisibleParentPage = new StiPdfPage(pdfDoc1);
                    var pdfTextElement1 = new StiPdfText(invisibleParentPage);
                    // A new Font is built from family, size and style so the parser gets its own
                    // instance rather than the element's font object.
                    var oldTextWithStyles = new Font(textElement.Font.FontFamily, textElement.Font.Size, textElement.Font.Style);
                    pdfTextElement1.Font = oldTextWithStyles;
                    pdfTextElement1.HTMLText = textElement.HtmlTextString;

                    // Plain text is preferred when present; otherwise the raw HTML string is used
                    // as the character source for every font found.
                    var imitatedJsonNode = !string.IsNullOrEmpty(textElement.TextString) ? textElement.TextString : pdfTextElement1.HTMLText;
                    // Each parsed run exposes a FontBase. All runs register the same text, so a
                    // font used for one word still gets the whole element's characters.
                    var FontsList = StiHtmlParser.Parse11(pdfTextElement1);
                    foreach (var item in FontsList)
                    {
                        collector.AddStaticFont(item.FontBase, imitatedJsonNode);
                    }
                }
            });


            // Gathers the visible strings of the whole form, after bidirectional conversion, as
            // one combined character source for CollectFonts.
            var stringBuilder = AllTextCollector(form);
            // Returns a map keyed by font with the characters to embed for each. Its keys and
            // values feed the registry pairwise below.
            var Fonts = collector.CollectFonts(form, stringBuilder.ToString());

            foreach (var font in Fonts.Keys)
            {
                // GetFontNumber and StoreUnicodeSymbolsInMap are called as a pair for the same
                // font, the order used everywhere in this file.
                pdfFont.GetFontNumber(font);
                pdfFont.StoreUnicodeSymbolsInMap(Fonts[font]);
            }

            // When the licence check returns true, the two overlay fonts and their texts are
            // registered here. Their glyphs must exist before InitFontsData, because
            // ExportContainer draws them later.
            var license = StiLicenseHelper.LicenseCheck();
            if (license)
            {
                // Falls back to the 9-point default if the underline font field was cleared to
                // null.
                pdfFont.GetFontNumber(tTF ?? defaultFont);
                // tTS is base64 text decoded as UTF-8. Its characters are stored for the font
                // registered just above.
                StringBuilder allInputText = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tTS)));
                pdfFont.StoreUnicodeSymbolsInMap(allInputText);
                pdfFont.GetFontNumber(tF ?? defaultFont);
                StringBuilder allnputText = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tVS)));
                pdfFont.StoreUnicodeSymbolsInMap(allnputText);
            }

            // Called once, after every font and character set has been stored. A font first
            // registered after this point would not have been in the set that was initialised.
            pdfFont.InitFontsData(false);
            pdfDocument.PdfFontsInfo = pdfFont;
            #endregion

            // Only the PDF/A-1 flag is set here, although the background-image check below also
            // tests the PDF/A-2 and PDF/A-3 flags.
            if (PdfA)
            {
                pdfDocument.PdfA1 = true;
            }
            if (ReadOnly)
            {
                pdfDocument.DocumentIsReadOnly = true;
            }

            // Invisible pages are skipped entirely and produce no PDF page, so PDF page numbers
            // can be lower than form page indexes.
            foreach (StiFormPage page in form.Pages)
            {
                if (page.Visible)
                {
                    StiPdfPage pdfPage;

                    // Example: for pages [hidden, A, B], A takes Pages[0] through the else branch
                    // and B gets AddNewPage. The else branch also rearms isFirst, so each added
                    // page can receive the overlay again.
                    if (isFirstPage)
                    {
                        pdfPage = pdfDocument.AddNewPage();
                        isFirst = true;
                    }
                    else
                    {
                        pdfPage = pdfDocument.Pages[0];
                        isFirstPage = true;
                    }

                    // A local with the same 0.75 as the class property. It is used for every size
                    // on this page and passed on to the container.
                    decimal ScaleCoefficient = 0.75m;
                    // Example: an 800 by 1100 form page becomes a 600 by 825 PDF page.
                    pdfPage.Width = page.Width * ScaleCoefficient;
                    pdfPage.Height = page.Height * ScaleCoefficient;
                    pdfPage.BackgroundColor = page.BackgroundColor;
                    // Text area excludes the margins: width 800 with left and right margins of 40
                    // gives (800 - 80) * 0.75 = 540.
                    pdfPage.WidthForText = (page.Width - page.Margins.Left - page.Margins.Right) * ScaleCoefficient;
                    pdfPage.HeightForText = (page.Height - page.Margins.Top - page.Margins.Bottom) * ScaleCoefficient;

                    // A single cell that both the watermark and the container occupy. The
                    // watermark is added first when present.
                    var layout = new StiGridLayout(1, 1);

                    // Background images are left out whenever any PDF/A flag is set on the
                    // document, and then only the container is laid out.
                    if (page.BackgroundImage != null && !pdfDocument.PdfA1 && !pdfDocument.PdfA2 && !pdfDocument.PdfA3)
                    {
                        // The watermark covers the whole page with no margin, and its size is
                        // rounded to whole units (600.4 gives 600).
                        var watermark = new StiPdfWatermark(pdfPage)
                        {
                            Margin = new StiPadding(0, 0, 0, 0),
                            Width = (int)Math.Round(pdfPage.Width, 0),
                            Height = (int)Math.Round(pdfPage.Height, 0),
                            Quality = 1
                        };

                        if (page.BackgroundImage != null)
                            watermark.ImageByte = page.BackgroundImage;
                        layout.Add(watermark, 0, 0, 1, 1);
                    }



                    // The full page rectangle from the origin. Margins are applied through the
                    // container's Margin, not through this rectangle.
                    var sizesForPage = new StiRectangleD(0, 0, pdfPage.Width, pdfPage.Height);

                    // The container receives the page's elements, the content area size in form
                    // units and the scale. Margins are scaled into PDF units here: a margin of 40
                    // becomes 30.
                    var container = new StiPdfContainer(pdfPage, page.Elements, page.ContentAreaWidth, page.ContentAreaHeight, ScaleCoefficient, sizesForPage, form)
                    {
                        Margin = new StiPadding(page.Margins.Left * ScaleCoefficient, page.Margins.Top * ScaleCoefficient, page.Margins.Right * ScaleCoefficient, page.Margins.Bottom * ScaleCoefficient)
                    };

                    layout.Add(container, 0, 0, 1, 1);
                    // Arranging the grid against the full page lays out the watermark and
                    // container for this page.
                    layout.Arrange(sizesForPage);
                }
            }

            // Runs only after every visible page has been arranged, and serialises the whole
            // document.
            return pdfDocument.Save();
        }

        /// <summary>
        /// Builds a zero-size, zero-padding text box with empty label and description, so the value
        /// travels in the PDF as a named field without visible output.
        /// </summary>
        static StiTextBoxElement CreateInvisibleTextBoxElement(string name, string text)
        {
            return new StiTextBoxElement()
            {
                Name = name,
                Text = text,
                Geometry = new StiRectangleGeometry(0, 0, 0, 0),
                Padding = new StiPadding(0),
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
        /// Gives table parts position-based names. Totals fields become TotalsField0, TotalsField1
        /// and so on, and cells become Cell-column-row-kind; for example, the third cell of column
        /// 1 in a check-box column is Cell-1-2-CheckBox. Numbering restarts for every table, and
        /// column types not listed keep their cell names.
        /// </summary>
        static void FillTablesNames(StiForm form)
        {
            foreach (var item in form.GetAllItems())
            {
                if (item is StiTableElement tableElement)
                {
                    var totalsFields = tableElement.TotalsRow.Fields;

                    for (int i = 0; i < totalsFields.Count; i++)
                    {
                        totalsFields[i].Name = $"TotalsField{i}";
                    }

                    for (int x = 0; x < tableElement.Columns.Count; x++)
                    {
                        var column = tableElement.Columns[x];
                        // Row counter for this column. The lambdas capture and increment it, so
                        // rows count from 0 in cell order.
                        var y = 0;


                        if (column is StiCheckBoxColumnItem checkBoxColumn)
                        {
                            // ToList takes a snapshot before the lambda renames each cell.
                            checkBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-CheckBox";

                                y++;
                            });
                        }
                        else if (column is StiComboBoxColumnItem comboBoxColumn)
                        {
                            comboBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-ComboBox";

                                y++;
                            });
                        }
                        else if (column is StiNumberBoxColumnItem numberBoxColumn)
                        {
                            numberBoxColumn.Cells.ToList().ForEach(c =>
                            {
                                c.Name = $"Cell-{x}-{y}-NumberBox";

                                y++;
                            });
                        }
                        else if (column is StiTextBoxColumnItem textBoxColumn)
                        {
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
        /// Walks a set of elements and registers fonts in two ways. Fonts in fonts (typed input
        /// such as text boxes, editable combos, labels and address fields) receive the whole Basic
        /// Multilingual Plane except large blocks that no fixed text uses. Fonts in labelsFonts1
        /// receive only the exact text paired with them in allFontText. Null element fonts are
        /// replaced with a 9-point default on the elements themselves. Panels recurse, and the
        /// licence block at the end runs on every call, recursive ones included.
        /// </summary>
        static void FontColector(IEnumerable<StiFormElement> container, StiPdfFonts pdfFont, StiForm form)
        {
            // An empty set skips all collection, but the licence registration below still runs.
            if (container.Count() > 0)
            {
                StringBuilder allInputText = new StringBuilder();
                // Cloned because Encoding.GetEncoding returns a read-only instance whose fallback
                // cannot be set. The empty replacement makes characters that cannot be encoded,
                // such as unpaired surrogates, produce zero bytes.
                Encoding enc = (Encoding)Encoding.GetEncoding("utf-16").Clone();
                enc.EncoderFallback = new EncoderReplacementFallback("");
                // A one-character input and a 16-byte output buffer reused for every code point
                // tested below.
                char[] chars = new char[1];
                byte[] bytesEncoded = new byte[16];
                // A local 9-point default, separate from the static field, assigned to any element
                // font found to be null.
                var defaultFont = new Font(new InstalledFontCollection().Families[0], 9);
                // Full-range fonts, possibly with repeats, which are removed into usedFonts later.
                List<Font> fonts = new List<Font>();
                List<Font> usedFonts = new List<Font>();
                // Parallel to allFontText: the text at index i belongs to the font at index i.
                // Every add below appends to both lists together to keep the indexes aligned.
                List<Font> labelsFonts1 = new List<Font>();
                List<StringBuilder> allFontText = new List<StringBuilder>();
                foreach (var element in container)
                {
                    if (element is StiTextBoxElement textBoxElement)
                    {
                        // The label is collected before the element font is defaulted, so label
                        // and element fonts are tracked independently.
                        CollectFontsFromLabel(textBoxElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (textBoxElement.Font == null)
                        {
                            textBoxElement.Font = defaultFont;
                        }
                        // The hidden GUID box is left out so its font does not pull in the full
                        // character range.
                        if (textBoxElement.Name != "StiFormGuid")
                            fonts.Add(textBoxElement.Font);
                        CollectFontsFromDescription(textBoxElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiNumberBoxElement numberBoxElement)
                    {
                        CollectFontsFromLabel(numberBoxElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (numberBoxElement.Font == null)
                            numberBoxElement.Font = defaultFont;
                        // Contains and IndexOf use Font.Equals, which compares family, size, style
                        // and unit, so two equal font instances share one text entry.
                        if (!labelsFonts1.Contains(numberBoxElement.Font))
                        {
                            labelsFonts1.Add(numberBoxElement.Font);
                            // The value is stored with a backtick, comma, period and space so that
                            // grouping and decimal characters also get glyphs.
                            StringBuilder sb = new StringBuilder(numberBoxElement.Value.ToString());
                            sb.Append("`,. ");
                            allFontText.Add(sb);
                        }
                        else
                        {
                            allFontText[labelsFonts1.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.Value.ToString());
                            allFontText[labelsFonts1.IndexOf(numberBoxElement.Font)].Append("`,. ");
                        }

                        // Unit label text goes into the same per-font entry as the value.
                        if (numberBoxElement.UnitLabel != null && numberBoxElement.UnitLabel.Length > 0)
                        {
                            if (numberBoxElement.Font == null)
                                numberBoxElement.Font = defaultFont;
                            if (!labelsFonts1.Contains(numberBoxElement.Font))
                            {
                                labelsFonts1.Add(numberBoxElement.Font);
                                StringBuilder sb = new StringBuilder(numberBoxElement.UnitLabel);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.UnitLabel);
                            }
                        }
                        // Currency text likewise joins the number box font's entry.
                        if (numberBoxElement.Currency != null && numberBoxElement.Currency.Length > 0)
                        {
                            if (numberBoxElement.Font == null)
                                numberBoxElement.Font = defaultFont;
                            if (!labelsFonts1.Contains(numberBoxElement.Font))
                            {
                                labelsFonts1.Add(numberBoxElement.Font);
                                StringBuilder sb = new StringBuilder(numberBoxElement.Currency);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(numberBoxElement.Font)].Append(numberBoxElement.Currency);
                            }
                        }
                        CollectFontsFromDescription(numberBoxElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiComboBoxElement comboBoxElement)
                    {
                        CollectFontsFromLabel(comboBoxElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (comboBoxElement.Font == null)
                            comboBoxElement.Font = defaultFont;
                        // An editable combo can take any typed text, so its font goes to the
                        // full-range set. A fixed combo only needs its option texts.
                        if (comboBoxElement.Editable)
                        {
                            fonts.Add(comboBoxElement.Font);
                        }
                        else
                        {
                            foreach (var option in comboBoxElement.Options)
                            {
                                if (!labelsFonts1.Contains(comboBoxElement.Font))
                                {
                                    labelsFonts1.Add(comboBoxElement.Font);
                                    StringBuilder sb = new StringBuilder(option.Text);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(comboBoxElement.Font)].Append(option.Text);
                                }
                            }
                        }
                        CollectFontsFromDescription(comboBoxElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiListBoxElement listBoxElement)
                    {
                        CollectFontsFromLabel(listBoxElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (listBoxElement.Font == null)
                            listBoxElement.Font = defaultFont;
                        // Option texts share one entry per list box font. An empty or null option
                        // list adds nothing for that font.
                        if (listBoxElement.Options != null && listBoxElement.Options.Count > 0)
                        {
                            for (int i = 0; i < listBoxElement.Options.Count; i++)
                            {
                                if (!labelsFonts1.Contains(listBoxElement.Font))
                                {
                                    labelsFonts1.Add(listBoxElement.Font);
                                    StringBuilder sb = new StringBuilder(listBoxElement.Options[i].Text);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(listBoxElement.Font)].Append(listBoxElement.Options[i].Text);
                                }
                            }
                        }
                        // Registered directly even with no options, so the font exists in the
                        // registry without stored text from this branch.
                        pdfFont.GetFontNumber(listBoxElement.Font);
                        CollectFontsFromDescription(listBoxElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiSingleSelectionElement singleSelectionElement)
                    {
                        CollectFontsFromLabel(singleSelectionElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (singleSelectionElement.Font == null)
                            singleSelectionElement.Font = defaultFont;
                        // A custom option lets users type, so the font needs the full range
                        // instead of just the option labels.
                        if (singleSelectionElement.UseCustomOption)
                        {
                            fonts.Add(singleSelectionElement.Font);
                        }
                        else
                        {
                            foreach (var option in singleSelectionElement.Options)
                            {
                                if (!labelsFonts1.Contains(singleSelectionElement.Font))
                                {
                                    labelsFonts1.Add(singleSelectionElement.Font);
                                    StringBuilder sb = new StringBuilder(option.Text);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(singleSelectionElement.Font)].Append(option.Text);
                                }
                            }
                        }
                        CollectFontsFromDescription(singleSelectionElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiMultipleSelectionElement multipleSelectionElement)
                    {
                        CollectFontsFromLabel(multipleSelectionElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (multipleSelectionElement.Font == null)
                            multipleSelectionElement.Font = defaultFont;
                        if (multipleSelectionElement.UseCustomOption)
                        {
                            fonts.Add(multipleSelectionElement.Font);
                        }
                        else
                        {

                            foreach (var option in multipleSelectionElement.Options)
                            {
                                if (!labelsFonts1.Contains(multipleSelectionElement.Font))
                                {
                                    labelsFonts1.Add(multipleSelectionElement.Font);
                                    StringBuilder sb = new StringBuilder(option.Text);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(multipleSelectionElement.Font)].Append(option.Text);
                                }
                            }
                        }
                        CollectFontsFromDescription(multipleSelectionElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiCheckBoxElement checkBoxElement)
                    {
                        CollectFontsFromLabel(checkBoxElement.Label, defaultFont, labelsFonts1, allFontText);
                        // Check box caption text uses Text.Font, separate from the Label font
                        // collected above.
                        if (checkBoxElement.Text.Value != null && checkBoxElement.Text.Value.Length > 0)
                        {
                            if (checkBoxElement.Text.Font == null)
                            {
                                checkBoxElement.Text.Font = defaultFont;
                            }
                            if (!labelsFonts1.Contains(checkBoxElement.Text.Font))
                            {
                                labelsFonts1.Add(checkBoxElement.Text.Font);
                                StringBuilder sb = new StringBuilder(checkBoxElement.Text.Value);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(checkBoxElement.Text.Font)].Append(checkBoxElement.Text.Value);
                            }
                        }
                        CollectFontsFromDescription(checkBoxElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiLineElement lineElement)
                    {
                        CollectFontsFromDescription(lineElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiSignatureElement signatureElement)
                    {
                        // Typed signatures use SpecialFont at a fixed 20 points, and the full name
                        // and initials separated by a space are stored for it.
                        if (signatureElement.CurrentSignatureMode == "Type")
                        {
                            var specialFont = new Font(signatureElement.SpecialFont, 20);
                            if (!labelsFonts1.Contains(specialFont))
                            {
                                labelsFonts1.Add(specialFont);
                                StringBuilder sb = new StringBuilder(signatureElement.FullName + " " + signatureElement.Initials);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(specialFont)].Append(signatureElement.FullName + " " + signatureElement.Initials);
                            }
                        }

                        // In draw mode the inserted caption's own font is tracked; unlike the
                        // other branches, no default is assigned when it is null.
                        if (signatureElement.CurrentSignatureMode == "Draw")
                        {
                            if (!labelsFonts1.Contains(signatureElement.InsertedText.Font))
                            {
                                labelsFonts1.Add(signatureElement.InsertedText.Font);
                                StringBuilder sb = new StringBuilder(signatureElement.InsertedText.Value);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(signatureElement.InsertedText.Font)].Append(signatureElement.InsertedText.Value);
                            }
                        }
                        if (signatureElement.Font == null)
                            signatureElement.Font = defaultFont;
                        // The element font is registered whatever the signature mode, without
                        // stored text from this branch.
                        pdfFont.GetFontNumber(signatureElement.Font);
                        CollectFontsFromDescription(signatureElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiPDFSignatureElement pdfSignatureElement)
                    {
                        CollectFontsFromLabel(pdfSignatureElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (pdfSignatureElement.Font == null)
                            pdfSignatureElement.Font = defaultFont;
                        if (!string.IsNullOrEmpty(pdfSignatureElement.Placeholder))
                        {
                            // Placeholder text is tracked under the element's family at 6 points
                            // bold, a separate Font from the element font.
                            var specialFont = new Font(pdfSignatureElement.Font.FontFamily, 6, FontStyle.Bold);
                            if (!labelsFonts1.Contains(specialFont))
                            {
                                labelsFonts1.Add(specialFont);
                                StringBuilder sb = new StringBuilder(pdfSignatureElement.Placeholder);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(specialFont)].Append(pdfSignatureElement.Placeholder);
                            }
                        }
                        pdfFont.GetFontNumber(pdfSignatureElement.Font);
                        CollectFontsFromDescription(pdfSignatureElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiDateTimeBoxElement dateElement)
                    {
                        CollectFontsFromLabel(dateElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (dateElement.Font == null)
                            dateElement.Font = defaultFont;
                        // Digits, AM/PM letters and English month and day names, so any date this
                        // box formats has glyphs. The element's formats, current value and tooltip
                        // are added in front.
                        var allDateBoxFieldsText = "0123456789AaPpMmJanuaryFebruaryMarchAprilMayJuneJulyAugustSeptemberOctoberNovemberDecemberSundayMondayTuesdayWednesdayThursdayFridaySaturday";
                        var allDateBoxFieldsTextWithCustomDateAndTime = $"{dateElement.DateTimeFormat}{dateElement.TimeFormat}{dateElement.DateFormat}{dateElement.DateValueString}{dateElement.Tooltip}{allDateBoxFieldsText}";
                        if (!labelsFonts1.Contains(dateElement.Font))
                        {
                            labelsFonts1.Add(dateElement.Font);
                            StringBuilder sb = new StringBuilder(allDateBoxFieldsTextWithCustomDateAndTime);
                            allFontText.Add(sb);
                        }
                        else
                        {
                            allFontText[labelsFonts1.IndexOf(dateElement.Font)].Append(allDateBoxFieldsTextWithCustomDateAndTime);
                        }

                        CollectFontsFromDescription(dateElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiTableElement tableElement)
                    {
                        CollectFontsFromLabel(tableElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (tableElement.Font == null)
                            tableElement.Font = defaultFont;
                        // Row labels, totals, the totals header and combo options all share the
                        // table font's entry, while column headers use each column's own font.
                        if (tableElement.RowsCollection.Labels.Count > 0)
                        {
                            foreach (var l in tableElement.RowsCollection.Labels)
                            {
                                if (!labelsFonts1.Contains(tableElement.Font))
                                {
                                    labelsFonts1.Add(tableElement.Font);
                                    StringBuilder sb = new StringBuilder(l);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(tableElement.Font)].Append(l);
                                }
                            }
                        }
                        // Both header and value of every totals field are stored, in that order.
                        if (tableElement.TotalsRow.Fields.Count > 0)
                        {
                            foreach (var f in tableElement.TotalsRow.Fields)
                            {
                                if (!labelsFonts1.Contains(tableElement.Font))
                                {
                                    labelsFonts1.Add(tableElement.Font);
                                    StringBuilder sb = new StringBuilder(f.Header);
                                    sb.Append(f.Value);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(tableElement.Font)].Append(f.Header);
                                    allFontText[labelsFonts1.IndexOf(tableElement.Font)].Append(f.Value);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(tableElement.TotalsRow.Header))
                        {
                            if (!labelsFonts1.Contains(tableElement.Font))
                            {
                                labelsFonts1.Add(tableElement.Font);
                                StringBuilder sb = new StringBuilder(tableElement.TotalsRow.Header);
                                allFontText.Add(sb);
                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(tableElement.Font)].Append(tableElement.TotalsRow.Header);
                            }
                        }
                        // The table description is collected only inside this branch, so a table
                        // with no columns does not contribute its description.
                        if (tableElement.Columns.Count > 0)
                        {
                            foreach (var column in tableElement.Columns)
                            {
                                if (!labelsFonts1.Contains(column.Font))
                                {
                                    labelsFonts1.Add(column.Font);
                                    StringBuilder sb = new StringBuilder(column.Label);
                                    allFontText.Add(sb);
                                }
                                else
                                {
                                    allFontText[labelsFonts1.IndexOf(column.Font)].Append(column.Label);
                                }
                                if (column is StiComboBoxColumnItem comboBoxColumn)
                                {
                                    if (comboBoxColumn.ComboBoxOptions != null && comboBoxColumn.ComboBoxOptions.Count > 0)
                                    {
                                        foreach (var c in comboBoxColumn.ComboBoxOptions)
                                        {
                                            if (!labelsFonts1.Contains(tableElement.Font))
                                            {
                                                labelsFonts1.Add(tableElement.Font);
                                                StringBuilder sb = new StringBuilder(c);
                                                allFontText.Add(sb);
                                            }
                                            else
                                            {
                                                allFontText[labelsFonts1.IndexOf(tableElement.Font)].Append(c);
                                            }
                                        }
                                    }
                                }
                                // Text, number and label columns take free input or computed
                                // values, so each adds the table font to the full-range set. The
                                // repeats are removed later.
                                if (column is StiTextBoxColumnItem textBoxColumn)
                                {
                                    fonts.Add(tableElement.Font);
                                }
                                if (column is StiNumberBoxColumnItem numberBoxColumn)
                                {
                                    fonts.Add(tableElement.Font);
                                }
                                if (column is StiLabelColumnItem labelColumn)
                                {
                                    fonts.Add(tableElement.Font);
                                }
                            }
                            CollectFontsFromDescription(tableElement.Description, defaultFont, labelsFonts1, allFontText);
                        }
                    }
                    if (element is StiPanelElement panelElement)
                    {
                        CollectFontsFromLabel(panelElement.Label, defaultFont, labelsFonts1, allFontText);
                        // The recursive call keeps its own lists and registers them itself;
                        // nothing from the panel's children lands in this call's lists.
                        FontColector(panelElement.Elements, pdfFont, form);
                        CollectFontsFromDescription(panelElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    if (element is StiImageElement imageElement)
                    {
                        CollectFontsFromLabel(imageElement.Label, defaultFont, labelsFonts1, allFontText);
                        CollectFontsFromDescription(imageElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    // Buttons have no label or description here. Only the caption text is tracked,
                    // and its font is registered even when the caption is empty.
                    if (element is StiButtonElement buttonElement)
                    {
                        if (buttonElement.Text.Value != null && buttonElement.Text.Value.Length > 0)
                        {
                            if (buttonElement.Text.Font == null)
                            {
                                buttonElement.Text.Font = defaultFont;
                            }
                            if (!labelsFonts1.Contains(buttonElement.Text.Font))
                            {
                                labelsFonts1.Add(buttonElement.Text.Font);
                                StringBuilder sb = new StringBuilder(buttonElement.Text.Value);
                                allFontText.Add(sb);

                            }
                            else
                            {
                                allFontText[labelsFonts1.IndexOf(buttonElement.Text.Font)].Append(buttonElement.Text.Value);

                            }
                        }
                        pdfFont.GetFontNumber(buttonElement.Text.Font);
                    }
                    if (element is StiBarCodeElement barCodeElement)
                    {
                        CollectFontsFromLabel(barCodeElement.Label, defaultFont, labelsFonts1, allFontText);
                        CollectFontsFromDescription(barCodeElement.Description, defaultFont, labelsFonts1, allFontText);
                    }
                    // Text elements register directly into pdfFont, not into the lists. It follows
                    // the same RTF test and HTML parse as the pre-pass in ExportToPdf.
                    if (element is StiTextElement textElement)
                    {
                        var elementStrings = RichTextParser.FindFontFamiliesInRTF(textElement.Text);
                        var elementSizes = RichTextParser.FindFontSizesInRTF(textElement.Text);

                        List<Font> textFonts = new List<Font>();

                        if (elementStrings.Count == 0)
                        {
                            var pdfDoc1 = new StiPdfDocument();
                            var invisibleParentPage = new StiPdfPage(pdfDoc1);
                            var pdfTextElement1 = new StiPdfText(invisibleParentPage);
                            var oldTextWithStyles = new Font(textElement.Font.FontFamily, textElement.Font.Size, textElement.Font.Style);
                            pdfTextElement1.Font = oldTextWithStyles;
                            pdfTextElement1.HTMLText = textElement.HtmlTextString;
                            var FontsList = StiHtmlParser.Parse11(pdfTextElement1);
                            foreach (var item in FontsList)
                            {
                                textFonts.Add(item.FontBase);
                            }
                            // Every font found in the HTML gets the element's whole text, the
                            // plain string when set, otherwise the raw HTML.
                            foreach (var font in textFonts)
                            {
                                pdfFont.GetFontNumber(font);
                                if (!string.IsNullOrEmpty(textElement.TextString))
                                {
                                    StringBuilder allInputText2 = new StringBuilder(textElement.TextString);
                                    pdfFont.StoreUnicodeSymbolsInMap(allInputText2);
                                }
                                else
                                {
                                    StringBuilder allInputText2 = new StringBuilder(pdfTextElement1.HTMLText);
                                    pdfFont.StoreUnicodeSymbolsInMap(allInputText2);
                                }
                            }
                        }
                    }
                    // A label's text can be computed at render time, so its font is put into the
                    // full-range set whenever it has any text.
                    if (element is StiLabelElement label)
                    {
                        if (label.Text.Value != null && label.Text.Value.Length > 0)
                        {
                            if (label.Text.Font == null)
                            {
                                label.Text.Font = defaultFont;
                            }
                            fonts.Add(label.Text.Font);
                        }
                    }
                    // Address inputs take free text, so both the field font and the description
                    // font go to the full range. The element's Description item itself is not
                    // collected here.
                    if (element is StiAddressElement addressElement)
                    {
                        CollectFontsFromLabel(addressElement.Label, defaultFont, labelsFonts1, allFontText);
                        if (addressElement.Font == null)
                            addressElement.Font = defaultFont;
                        fonts.Add(addressElement.Font);
                        if (addressElement.DescriptionFont == null)
                            addressElement.DescriptionFont = defaultFont;
                        fonts.Add(addressElement.DescriptionFont);
                        
                    }
                }


                // Removes repeats by Font.Equals so each full-range font is stored once.
                foreach (var f in fonts)
                {
                    if (!usedFonts.Contains(f))
                        usedFonts.Add(f);
                }

                if (usedFonts.Count > 0)
                {
                    // These flags look only at fixed text in allFontText. Example: if any label
                    // contains a character in the 0xAC00–0xD7AF range, that whole block is added
                    // for every full-range font.
                    bool isChineseNeeded = false;
                    bool isJapaneseNeeded = false;
                    bool isKoreanNeeded = false;
                    bool isPUANeeded = false;
                    bool isPresentationFormsNeeded = false;
                    foreach (StringBuilder i in allFontText)
                    {
                        string text = i.ToString();
                        for (int j = 0; j < text.Length; j++)
                        {
                            char c = text[j];
                            if (c >= 0x3400 && c <= 0x4DBF) // CJK Extension A
                                isChineseNeeded = true;
                            if (c >= 0x4E00 && c <= 0x9FFF) // CJK Unified Ideographs
                                isJapaneseNeeded = true;
                            if (c >= 0xAC00 && c <= 0xD7AF) //Korean characters
                                isKoreanNeeded = true;
                            if (c >= 0xE000 && c <= 0xFAFF) //Private Use Area (PUA) and CJK compatibility ideographs
                                isPUANeeded = true;
                            if (c >= 0xFB50 && c <= 0xFDFF) //Arabic presentation forms A
                                isPresentationFormsNeeded = true; 
                        }
                    }
                    // Walks every code point from 0 to 0xFFFF and skips the blocks whose flag
                    // stayed false. Everything else that encodes, including control characters, is
                    // appended once to a shared set.
                    for (int charIndex = 0; charIndex <= 0xFFFF; charIndex++)
                    {
                        if (!isChineseNeeded && charIndex >= 0x3400 && charIndex <= 0x4DBF)
                            continue;
                        if (!isJapaneseNeeded && charIndex >= 0x4E00 && charIndex <= 0x9FFF)
                            continue;
                        if (!isKoreanNeeded && charIndex >= 0xAC00 && charIndex <= 0xD7AF)
                            continue;
                        if (!isPUANeeded && (charIndex >= 0xE000 && charIndex <= 0xFAFF))
                            continue;
                        if (!isPresentationFormsNeeded && charIndex >= 0xFB50 && charIndex <= 0xFDFF)
                            continue;

                        chars[0] = (char)charIndex;
                        // Returns 0 for unpaired surrogates because of the empty fallback set
                        // above, so the whole 0xD800–0xDFFF range is left out.
                        int bytesInUnicode = enc.GetBytes(chars, 0, 1, bytesEncoded, 0);

                        if (bytesInUnicode != 0)
                        {
                            allInputText.Append(chars[0].ToString());
                        }
                    }

                    // The same large character set is stored for every full-range font.
                    foreach (var font in usedFonts)
                    {
                        pdfFont.GetFontNumber(font);
                        pdfFont.StoreUnicodeSymbolsInMap(allInputText);
                    }
                }

                // Index pairing: font i receives exactly the text gathered at allFontText[i].
                for (int i1 = 0; i1 < labelsFonts1.Count; i1++)
                {
                    pdfFont.GetFontNumber(labelsFonts1[i1]);
                    pdfFont.StoreUnicodeSymbolsInMap(allFontText[i1]);
                }
            }

            // Repeats the overlay font registration from ExportToPdf. Only tTF is defaulted here;
            // tF is passed as it stands.
            var license = StiLicenseHelper.LicenseCheck();
            if (license)
            {
                if (tTF == null)
                    tTF = defaultFont;
                pdfFont.GetFontNumber(tTF);
                StringBuilder allInputText = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tTS)));
                pdfFont.StoreUnicodeSymbolsInMap(allInputText);
                pdfFont.GetFontNumber(tF);
                StringBuilder allnputText = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tVS)));
                pdfFont.StoreUnicodeSymbolsInMap(allnputText);
            }
        }

        /// <summary>
        /// Adds a non-empty label's text under its font, first giving the label itself the default
        /// font if it has none. Null or empty label text changes nothing, not even the font.
        /// </summary>
        private static void CollectFontsFromLabel(StiLabelItem label, Font defaultFont, List<Font> ElementsFonts, List<StringBuilder> labelFontTextStrings)
        {
            if (label.Value != null && label.Value.Length > 0)
            {
                if (label.Font == null)
                {
                    label.Font = defaultFont;
                }
                if (!ElementsFonts.Contains(label.Font))
                {
                    ElementsFonts.Add(label.Font);
                    StringBuilder sb = new StringBuilder(label.Value);
                    labelFontTextStrings.Add(sb);

                }
                else
                {
                    // An existing entry is found by font equality and extended, which keeps the
                    // index pairing with ElementsFonts.
                    labelFontTextStrings[ElementsFonts.IndexOf(label.Font)].Append(label.Value);

                }
            }
        }
        /// <summary>
        /// Same rule as CollectFontsFromLabel, applied to description items.
        /// </summary>
        private static void CollectFontsFromDescription(StiDescriptionItem description, Font defaultFont, List<Font> ElementsFonts, List<StringBuilder> labelFontTextStrings)
        {
            if (description.Value != null && description.Value.Length > 0)
            {
                if (description.Font == null)
                {
                    description.Font = defaultFont;
                }
                if (!ElementsFonts.Contains(description.Font))
                {
                    ElementsFonts.Add(description.Font);
                    StringBuilder sb = new StringBuilder(description.Value);
                    labelFontTextStrings.Add(sb);

                }
                else
                {
                    labelFontTextStrings[ElementsFonts.IndexOf(description.Font)].Append(description.Value);

                }
            }
        }
        /// <summary>
        /// Set by ExportToPdf and for each added page, and cleared by ExportContainer after it
        /// draws the overlay, so the overlay appears at most once between resets.
        /// </summary>
        static bool isFirst = true;
        /// <summary>
        /// Bold 12-point font for the overlay caption, measured in points.
        /// </summary>
        static Font tF = new Font(new FontFamily("Segoe UI"), 12, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// Same as tF with underline added. Static initialisers run in textual order, so tF must
        /// stay declared above this line.
        /// </summary>
        static Font tTF = new Font(tF, tF.Style | FontStyle.Underline);
        /// <summary>
        /// Base64 text decoded as UTF-8 wherever it is used. tTS is drawn at the bottom-left and
        /// tVS at the top centre.
        /// </summary>
        static string tTS = "UG93ZXJlZCBieSBTdGltdWxzb2Z0IEZyYW1ld29yaw==";
        static string tVS = "VHJpYWwgVmVyc2lvbg==";

        /// <summary>
        /// Draws one container in two passes. First, each label with exceeded margins gets filler
        /// panels in its background colour stretching from the label to the edges of
        /// containerFullDrawingArea, the area including margins. Then every element is exported
        /// into drawingArea, the inner area. Panel sizes are in form units (PDF units times 4/3),
        /// while the drawing rectangles are in PDF units.
        /// </summary>
        internal static void ExportContainer(StiPdfPage pdfPage,
            IEnumerable<StiFormElement> container, StiRectangleD containerFullDrawingArea, StiRectangleD drawingArea, decimal scaleCoefficient, StiForm form)
        {
            foreach (var element in container)
            {
                if (element is StiLabelElement labelElement)
                {
                    var isLeftExceeded = labelElement.ExceededMargins.HasFlag(StiBorderSides.Left);
                    var isRightExceeded = labelElement.ExceededMargins.HasFlag(StiBorderSides.Right);
                    var isTopExceeded = labelElement.ExceededMargins.HasFlag(StiBorderSides.Top);
                    var isBottomExceeded = labelElement.ExceededMargins.HasFlag(StiBorderSides.Bottom);
                    // HasFlag with All is true only when every side bit is set.
                    var isLeftRightTopBottomExceeded = labelElement.ExceededMargins.HasFlag(StiBorderSides.All);

                    // Offsets of the inner area from the outer area, in PDF units. Example: outer
                    // Y 0 and inner Y 30 give a 30-unit top band.
                    decimal heightUnitTop = drawingArea.Y - containerFullDrawingArea.Y;
                    decimal heightUnitLeft = drawingArea.X - containerFullDrawingArea.X;

                    if (isLeftRightTopBottomExceeded)
                    {
                        isLeftExceeded = true;
                        isRightExceeded = true;
                        isTopExceeded = true;
                        isBottomExceeded = true;
                    }


                    // Left band: from the container's left edge up to the label's left edge,
                    // matching the label's height unless top or bottom is also exceeded.
                    if (isLeftExceeded) //All on the left of the element
                    {
                        var panel = new StiPanelElement();
                        panel.Label.Value = "";
                        panel.BackgroundColor = labelElement.Text.BackgroundColor;
                        panel.Padding = new StiPadding(0);
                        panel.Width = (containerFullDrawingArea.X + heightUnitLeft) * 4 / 3 + labelElement.Geometry.X + element.Padding.Left;
                        panel.Height = (containerFullDrawingArea.Height) * 4 / 3;
                        panel.Border.PenWidth = 0;

                        // Example: outer X 0, inner X 30, label X 40 and padding 0 give width 0 +
                        // 30 + 40 * 0.75 = 60. The height is the label height minus padding,
                        // scaled.
                        var drawPDF = new StiRectangleD(containerFullDrawingArea.X, drawingArea.Y + (labelElement.Geometry.Y + element.Padding.Top) * scaleCoefficient, containerFullDrawingArea.X + drawingArea.X + (labelElement.Geometry.X + element.Padding.Left) * scaleCoefficient, (labelElement.Geometry.Height - element.Padding.Top - element.Padding.Bottom) * scaleCoefficient);

                        // Top, then bottom, then both: each later check replaces the rectangle set
                        // by an earlier one, so the both-sides case wins.
                        if (isTopExceeded)
                        {
                            panel.Height = (heightUnitTop) * 4 / 3 + labelElement.Geometry.Y + labelElement.Geometry.Height - labelElement.Padding.Bottom;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y, containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + labelElement.Padding.Left) * scaleCoefficient, (heightUnitTop) + (labelElement.Geometry.Y + labelElement.Geometry.Height + labelElement.Padding.Top) * scaleCoefficient);
                        }
                        if (isBottomExceeded)
                        {
                            panel.Height = (containerFullDrawingArea.Height - heightUnitTop) * 4 / 3 - labelElement.Geometry.Y - element.Padding.Top;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y + heightUnitTop + (labelElement.Geometry.Y + element.Padding.Top) * scaleCoefficient, containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + labelElement.Padding.Left) * scaleCoefficient, (containerFullDrawingArea.Height) * 4 / 3 - labelElement.Geometry.Y);
                        }
                        if (isTopExceeded && isBottomExceeded)
                        {
                            panel.Height = containerFullDrawingArea.Height * 4 / 3;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y, containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + labelElement.Padding.Left) * scaleCoefficient, containerFullDrawingArea.Y + containerFullDrawingArea.Height + (labelElement.Geometry.Y + labelElement.Geometry.Height + labelElement.Padding.Top) * scaleCoefficient);
                        }

                        // An empty rectangle is passed as the element area because the panel is
                        // only a fill.
                        StiPdfElementConverter.ExportElement(pdfPage, panel, drawPDF, new StiRectangleD(), form);
                    }

                    // Right band: from the label's right edge to the container's right edge.
                    if (isRightExceeded) //All on the right of the element
                    {
                        var panel = new StiPanelElement();
                        panel.Label.Value = "";
                        panel.BackgroundColor = labelElement.Text.BackgroundColor;
                        panel.Border.PenColor = labelElement.Text.BackgroundColor;
                        panel.Width = (containerFullDrawingArea.Width - heightUnitLeft) * 4 / 3 - labelElement.Geometry.X - element.Geometry.Width + panel.Padding.Right;
                        panel.Height = containerFullDrawingArea.Height;
                        panel.Border.PenWidth = 0;

                        // Example: outer width 600, heightUnitLeft 30, label X 40 and width 100
                        // give X = 30 + 140 * 0.75 = 135 and width = 600 - 30 - 105 = 465.
                        StiRectangleD drawPDF = new StiRectangleD(containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, drawingArea.Y + (labelElement.Geometry.Y + element.Padding.Top) * scaleCoefficient, containerFullDrawingArea.Width - heightUnitLeft - (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, (labelElement.Geometry.Height - element.Padding.Top - element.Padding.Bottom) * scaleCoefficient);

                        if (isTopExceeded)
                        {
                            panel.Height = (heightUnitTop) * 4 / 3 + labelElement.Geometry.Y + labelElement.Geometry.Height - labelElement.Padding.Bottom;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Y, containerFullDrawingArea.Width - heightUnitLeft - (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, (heightUnitTop) + (labelElement.Geometry.Y + labelElement.Geometry.Height + labelElement.Padding.Top) * scaleCoefficient);
                        }
                        if (isBottomExceeded)
                        {
                            panel.Height = (containerFullDrawingArea.Height - heightUnitTop) * 4 / 3 - labelElement.Geometry.Y - element.Padding.Top;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + element.Geometry.Width - labelElement.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Y + heightUnitTop + (labelElement.Geometry.Y + element.Padding.Top) * scaleCoefficient, containerFullDrawingArea.Width - heightUnitLeft - (labelElement.Geometry.X + element.Geometry.Width - labelElement.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Height * 4 / 3 - labelElement.Geometry.Y);
                        }
                        if (isTopExceeded && isBottomExceeded)
                        {
                            panel.Height = containerFullDrawingArea.Height * 4 / 3;
                            drawPDF = new StiRectangleD(containerFullDrawingArea.X + heightUnitLeft + (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Y, containerFullDrawingArea.Width - heightUnitLeft - (labelElement.Geometry.X + element.Geometry.Width - element.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Y + containerFullDrawingArea.Height + (labelElement.Geometry.Y + labelElement.Geometry.Height + labelElement.Padding.Top) * scaleCoefficient);
                        }
                        StiPdfElementConverter.ExportElement(pdfPage, panel, drawPDF, new StiRectangleD(), form);
                    }
                    // Top band: the label's width, from the container's top edge down to the
                    // label's top edge.
                    if (isTopExceeded)
                    {
                        var panel = new StiPanelElement();
                        panel.Label.Value = "";
                        panel.BackgroundColor = labelElement.Text.BackgroundColor;
                        panel.Border.PenColor = labelElement.Text.BackgroundColor;
                        panel.Padding = new StiPadding(0);
                        panel.Width = labelElement.Geometry.Width;
                        panel.Height = heightUnitTop * 4 / 3 + labelElement.Geometry.Y + element.Padding.Top;
                        panel.Border.PenWidth = 0;
                        StiRectangleD drawPDF = new StiRectangleD(drawingArea.X + (labelElement.Geometry.X + element.Padding.Left) * scaleCoefficient, containerFullDrawingArea.Y, (labelElement.Geometry.Width - element.Padding.Left - element.Padding.Right) * scaleCoefficient, heightUnitTop + (labelElement.Padding.Top + labelElement.Geometry.Y + element.Padding.Top) * scaleCoefficient);
                        StiPdfElementConverter.ExportElement(pdfPage, panel, drawPDF, new StiRectangleD(), form);
                    }
                    // Bottom band: from the label's bottom edge to the container's bottom edge.
                    // The height is divided by the scale to turn PDF units back into form units.
                    if (isBottomExceeded)
                    {
                        var panel = new StiPanelElement();
                        panel.Label.Value = "";
                        panel.BackgroundColor = labelElement.Text.BackgroundColor;
                        panel.Border.PenColor = labelElement.Text.BackgroundColor;
                        panel.Padding = new StiPadding(0);
                        panel.Width = labelElement.Geometry.Width;
                        panel.Height = (containerFullDrawingArea.Height - drawingArea.Y) / scaleCoefficient - labelElement.Geometry.Height - labelElement.Geometry.Y;
                        panel.Border.PenWidth = 0;
                        StiRectangleD drawPDF = new StiRectangleD(drawingArea.X + (labelElement.Geometry.X + element.Padding.Left) * scaleCoefficient, drawingArea.Y + (labelElement.Geometry.Height + labelElement.Geometry.Y - element.Padding.Bottom) * scaleCoefficient, (labelElement.Geometry.Width - element.Padding.Left - element.Padding.Right) * scaleCoefficient, containerFullDrawingArea.Height - drawingArea.Y - (labelElement.Geometry.Height + labelElement.Geometry.Y) * scaleCoefficient);
                        StiPdfElementConverter.ExportElement(pdfPage, panel, drawPDF, new StiRectangleD(), form);
                    }
                }
            }

            // Runs after all filler bands, so every element, the labels included, is exported
            // after the bands drawn for it.
            foreach (var element in container)
            {
                var geometry = element.Geometry;

                StiRectangleD drawingAreaForElement;
                StiRectangleD drawingAreaForOwnerBox;

                // Inner box without padding. Example: inner X 30, element X 40, left padding 5 and
                // width 100 give X = 30 + 30 + 3.75 = 63.75 and width = (100 - 10) * 0.75 = 67.5.
                drawingAreaForOwnerBox = new StiRectangleD(
                       drawingArea.X + geometry.X * scaleCoefficient + element.Padding.Left * scaleCoefficient,
                       drawingArea.Y + geometry.Y * scaleCoefficient + element.Padding.Top * scaleCoefficient,
                       (geometry.Width - element.Padding.Left - element.Padding.Right) * scaleCoefficient,
                       (geometry.Height - element.Padding.Top - element.Padding.Bottom) * scaleCoefficient);

                // Full element rectangle including padding, passed as the second area.
                drawingAreaForElement = new StiRectangleD(
                       drawingArea.X + geometry.X * scaleCoefficient,
                       drawingArea.Y + geometry.Y * scaleCoefficient,
                       geometry.Width * scaleCoefficient,
                       geometry.Height * scaleCoefficient);


                StiPdfElementConverter.ExportElement(pdfPage, element, drawingAreaForOwnerBox, drawingAreaForElement, form);
            }

            // Overlay drawn only when the licence check returns true, and only while isFirst is
            // still set for this page.
            var license = StiLicenseHelper.LicenseCheck();
            if (license)
            {
                if (isFirst)
                {
                    var label = new StiPdfText(pdfPage);

                    var order = new StiPdfText(pdfPage);

                    if (tTF == null)
                        tTF = defaultFont;

                    if (tF == null)
                        tF = defaultFont;
                    // Opaque red caption. Its width is measured first so it can be centred: a
                    // 100-wide text on a 600-wide page starts at X 250.
                    label.Font = tF;
                    label.TextColor = Color.FromArgb(255, 255, 0, 0);
                    label.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tVS));
                    label.Margin = new StiPadding(0, 0, 0, 0);

                    var gridLabel = new StiGridLayout(1, 1);
                    gridLabel.Add(label, 0, 0, 1, 1);
                    var measure = StiPdfUtils.MeasureSize(label.TextLetters, label.Font);
                    var drawLAbelRect = new StiRectangleD((pdfPage.Width - (decimal)measure.Width) / 2, 0, (decimal)measure.Width, (decimal)measure.Height);
                    gridLabel.Arrange(drawLAbelRect);


                    order.Font = tTF;
                    // Black at alpha 50, placed 11 units from the left and 8 units above the
                    // bottom edge.
                    order.TextColor = Color.FromArgb(50, 0, 0, 0);
                    order.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tTS));
                    order.Margin = new StiPadding(0, 0, 0, 0);

                    var gridOrder = new StiGridLayout(1, 1);
                    gridOrder.Add(order, 0, 0, 1, 1);
                    var measure2 = StiPdfUtils.MeasureSize(order.TextLetters, order.Font);
                    var drawOrderRect = new StiRectangleD((decimal)11, pdfPage.Height - (decimal)measure2.Height - (decimal)8, (decimal)measure2.Width, (decimal)measure2.Height);
                    gridOrder.Arrange(drawOrderRect);

                    // Link area with exactly the bounds of the text above it.
                    var localreference = new StiPdfHyperLink(pdfPage);
                    localreference.X = (decimal)11;
                    localreference.Y = pdfPage.Height - (decimal)measure2.Height - (decimal)8;
                    localreference.Width = (decimal)measure2.Width;
                    localreference.Height = (decimal)measure2.Height;


                    var gridHyperLink = new StiGridLayout(1, 1);
                    gridHyperLink.Add(localreference, 0, 0, 1, 1);
                    var hyperlinkPosition = new StiRectangleD(localreference.X, localreference.Y, localreference.Width, localreference.Height);

                    gridHyperLink.Arrange(hyperlinkPosition);


                    // A 200 by 52 read-only image. Its rectangle starts 10 units in from the right
                    // edge and at Height - 52 + 10, so on an 800-high page it spans Y 758 to 810.
                    var img = new StiPdfImage(pdfPage);
                    img.Width = 200;
                    img.Height = 52;
                    img.IsVisible = true;
                    img.IsReadOnly = true;
                    img.IsObligatory = false;
                    img.ImageByte = SL.IB;
                    img.Margin = new StiPadding(0, 0, 0, 0);


                    var gridImg = new StiGridLayout(1, 1);
                    gridImg.Add(img, 0, 0, 1, 1);
                    var drawImgRect = new StiRectangleD(pdfPage.Width - (decimal)img.Width - 10, pdfPage.Height - (decimal)img.Height + 10, (decimal)img.Width, (decimal)img.Height);
                    gridImg.Arrange(drawImgRect);

                    // Cleared only after the whole overlay is placed, so later calls for this page
                    // draw no second copy.
                    isFirst = false;
                }
            }
        }

        /// <summary>
        /// Joins the visible strings of the form into one character source after
        /// StiBidirectionalConvert2.ConvertString with the same flags each time. Each element kind
        /// is found by a fresh GetAllItems scan, and the order of appends does not affect the set
        /// of characters.
        /// </summary>
        private static StringBuilder AllTextCollector(StiForm form)
        {
            StringBuilder allInputText = new StringBuilder();

            #region Stylechecks
            var textBoxes = form.GetAllItems().Where(e => e is StiTextBoxElement).ToList();
            textBoxes.ForEach(element =>
            {
                var textBoxElement = (StiTextBoxElement)element;
                // Text box values are included as entered, since a prefilled value has to render
                // with the form.
                allInputText.Append(StiBidirectionalConvert2.ConvertString(textBoxElement.Text, false, true, false));
            });

            var comboBoxFonts = form.GetAllItems().Where(e => e is StiComboBoxElement).ToList();
            comboBoxFonts.ForEach(element =>
            {
                var comboBoxElement = (StiComboBoxElement)element;
                foreach (var option in comboBoxElement.Options)
                {
                    allInputText.Append(StiBidirectionalConvert2.ConvertString(option.Text, false, true, false));
                }
            });

            var listBoxFonts = form.GetAllItems().Where(e => e is StiListBoxElement).ToList();
            listBoxFonts.ForEach(element =>
            {
                var listBoxElement = (StiListBoxElement)element;
                foreach (var option in listBoxElement.Options)
                {
                    allInputText.Append(StiBidirectionalConvert2.ConvertString(option.Text, false, true, false));
                }
            });

            // For check boxes only the caption is included; the Label comes later through the
            // labeled-element scan.
            var checkBoxes = form.GetAllItems().Where(e => e is StiCheckBoxElement).ToList();
            checkBoxes.ForEach(element =>
            {
                var checkBoxElement = (StiCheckBoxElement)element;
                allInputText.Append(StiBidirectionalConvert2.ConvertString(checkBoxElement.Text.Value, false, true, false));
            });

            var multipleSelectionElements = form.GetAllItems().Where(e => e is StiMultipleSelectionElement).ToList();
            multipleSelectionElements.ForEach(element =>
            {
                var multipleSelectionElement = (StiMultipleSelectionElement)element;
                foreach (var option in multipleSelectionElement.Options)
                {
                    allInputText.Append(StiBidirectionalConvert2.ConvertString(option.Text, false, true, false));
                }
            });

            var textElements = form.GetAllItems().Where(e => e is StiTextElement).ToList();
            textElements.ForEach(element =>
            {
                var textElement = (StiTextElement)element;
                allInputText.Append(StiBidirectionalConvert2.ConvertString(textElement.Text, false, true, false));
            });

            var buttonElements = form.GetAllItems().Where(e => e is StiButtonElement).ToList();
            buttonElements.ForEach(element =>
            {
                var buttonElement = (StiButtonElement)element;
                allInputText.Append(StiBidirectionalConvert2.ConvertString(buttonElement.Text.Value, false, true, false));
            });
            var addresElements = form.GetAllItems().Where(e => e is StiAddressElement).ToList();
            addresElements.ForEach(element =>
            {
                var addressElement = (StiAddressElement)element;
                // Every address value and its field label are added, twelve strings per element.
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.StreetAddress, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.StreetAddress2, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.StreetAddressLabel, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.StreetAddress2Label, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.City, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.CityLabel, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.State, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.StateLabel, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.ZipCode, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.ZipCodeLabel, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.Country, false, true, false));
                allInputText.Append(StiBidirectionalConvert2.ConvertString(addressElement.CountryLabel, false, true, false));
            });
            var tableElements = form.GetAllItems().Where(e => e is StiTableElement).ToList();
            tableElements.ForEach(element =>
            {
                var tableElement = (StiTableElement)element;
                if (tableElement.RowsCollection.Labels.Count > 0)
                {
                    foreach (var l in tableElement.RowsCollection.Labels)
                    {
                        allInputText.Append(StiBidirectionalConvert2.ConvertString(l, false, true, false));
                    }
                }
                // Only totals headers are added here, not values, unlike FontColector, which
                // stores both.
                if (tableElement.TotalsRow.Fields.Count > 0)
                {
                    foreach (var f in tableElement.TotalsRow.Fields)
                    {
                        allInputText.Append(StiBidirectionalConvert2.ConvertString(f.Header, false, true, false));
                    }
                }
                if (!string.IsNullOrEmpty(tableElement.TotalsRow.Header))
                {
                    allInputText.Append(StiBidirectionalConvert2.ConvertString(tableElement.TotalsRow.Header, false, true, false));
                }
                if (tableElement.Columns.Count > 0)
                {
                    foreach (var column in tableElement.Columns)
                    {
                        allInputText.Append(StiBidirectionalConvert2.ConvertString(column.Label, false, true, false));
                        if (column is StiComboBoxColumnItem comboBoxColumn)
                        {
                            if (comboBoxColumn.ComboBoxOptions != null && comboBoxColumn.ComboBoxOptions.Count > 0)
                            {
                                foreach (var c in comboBoxColumn.ComboBoxOptions)
                                {
                                    allInputText.Append(StiBidirectionalConvert2.ConvertString(c, false, true, false));
                                }
                            }
                        }
                        // Cell texts are taken only from text box columns; other column kinds
                        // contribute only their labels and combo options.
                        if (column is StiTextBoxColumnItem textBoxColumn)
                        {
                            if (textBoxColumn.Cells != null)
                            {
                                foreach (var c in textBoxColumn.Cells)
                                {
                                    allInputText.Append(StiBidirectionalConvert2.ConvertString(c.Text, false, true, false));
                                }
                            }
                        }
                    }
                }
            });
            // Covers every element implementing the interface, so labels handled in the branches
            // above are counted again here. Repeats do not change which characters appear.
            var labeledElements = form.GetAllItems().Where(e => e is IStiLabeledElement).ToList();
            labeledElements.ForEach(element =>
            {
                var labeledElement = (IStiLabeledElement)element;
                allInputText.Append(StiBidirectionalConvert2.ConvertString(labeledElement.Label.Value, false, true, false));
            });
            // Description values are gathered the same way for every element with a description.
            var descriptionedElements = form.GetAllItems().Where(e => e is IStiDescriptionedElement).ToList();

            descriptionedElements.ForEach(element =>
            {
                var descriptionedElement = (IStiDescriptionedElement)element;
                allInputText.Append(StiBidirectionalConvert2.ConvertString(descriptionedElement.Description.Value, false, true, false));
            });
            #endregion
            // The StringBuilder itself is returned, and ExportToPdf turns it into a string for
            // CollectFonts.
            return allInputText;
        }
    }
}
