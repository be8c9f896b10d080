/*
 * Converts a form into PDF bytes in two phases. ExportToPdf first prepares the form: it names
 * table cells and totals fields, and it appends hidden text boxes that carry the form's Guid and
 * VersionKey. It then walks every element of every page through FontColector, so each font and the
 * characters it must render are registered in one StiPdfFonts before InitFontsData runs. After
 * that it sizes one PDF page per visible form page, scaled by 0.75, and arranges an optional
 * background image and a StiPdfContainer in a 1x1 grid layout. ExportContainer is the
 * per-container drawing step: it paints label background extensions, exports each element into
 * padded and scaled rectangles, and draws the trial overlay at most once per reset of the shared
 * static isFirst flag.
 */
namespace Stimulsoft.Form.Export.Services.Pdf.ExportToPdf
{
    using Stimulsoft.Form.Components;
    using Stimulsoft.Form.Export.Pdf.Document;
    using Stimulsoft.Form.Export.Pdf.ExportToPdf;
    using Stimulsoft.Form.Export.Pdf.Fonts;
    using Stimulsoft.Form.Export.Pdf.FormToPdfConverter;
    using Stimulsoft.Form.Export.Pdf.FormToPdfConverter.TextParser.RichTextParser;
    using Stimulsoft.Form.Export.Pdf.Image;
    using Stimulsoft.Form.Export.Pdf.Link;
    using Stimulsoft.Form.Export.Pdf.Page;
    using Stimulsoft.Form.Export.Pdf.Text;
    using Stimulsoft.Form.Export.Pdf.Utils;
    using Stimulsoft.Form.Export.Pdf.Watermark;
    using Stimulsoft.Form.Helpers;
    using Stimulsoft.Form.Items;
    using Stimulsoft.Form.Items.Elements;
    using Stimulsoft.Form.Layout;
    using Stimulsoft.Form.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Static-only helper. All of its state lives in static fields, so every export in the process
    /// shares isFirst, tF and tTF.
    /// </summary>
    internal class StiExportToPDF
    {
        /// <summary>
        /// Enumerated once when the class initializes. The family that defaultFont takes first
        /// depends on the fonts installed on the machine.
        /// </summary>
        private static InstalledFontCollection preinstalledFonts = new InstalledFontCollection();
        /// <summary>
        /// Nine-point regular fallback that ExportContainer uses when tF or tTF is null.
        /// FontColector builds its own local font of the same kind instead of reading this one.
        /// </summary>
        private static Font defaultFont = new Font(preinstalledFonts.Families[0], 9f, FontStyle.Regular);

        /// <summary>
        /// decimal(75, 0, 0, false, 2) is 75 divided by 10^2, i.e. 0.75. ExportToPdf builds the
        /// same value locally rather than reading this property.
        /// </summary>
        internal static decimal ScaleCoefficient => new decimal(75, 0, 0, false, 2);

        /// <summary>
        /// Base64 text that is decoded as UTF-8 and drawn as the faint bottom line in trial mode.
        /// FontColector stores its characters for tTF so that its glyphs get embedded.
        /// </summary>
        private static string tTS = "UG93ZXJlZCBieSBTdGltdWxzb2Z0IEZyYW1ld29yaw==";
        /// <summary>
        /// Base64 text that is decoded as UTF-8 and drawn with tF, centered at the top of the page,
        /// in trial mode.
        /// </summary>
        private static string tVS = "VHJpYWwgVmVyc2lvbg==";
        /// <summary>
        /// Bold 12-point font for the top trial text. Its family is looked up by name when the
        /// class initializes.
        /// </summary>
        private static Font tF = new Font(new FontFamily("Segoe UI"), 12, FontStyle.Bold);
        /// <summary>
        /// Same family and size as tF with Underline added to its existing Bold style, so the
        /// bottom trial text is bold and underlined.
        /// </summary>
        private static Font tTF = new Font(tF, tF.Style | FontStyle.Underline);
        /// <summary>
        /// Shared gate for the trial overlay. ExportContainer draws the overlay only while this is
        /// true and then clears it; ExportToPdf sets it back to true at the start of an export and
        /// for each added PDF page.
        /// </summary>
        private static bool isFirst = true;

        /// <summary>
        /// Returns the saved PDF bytes. PdfA only switches PdfA1 on and ReadOnly only switches
        /// DocumentIsReadOnly on; passing false leaves whatever a new StiPdfDocument holds. The
        /// form passed in is changed: table cell names are rewritten, and hidden elements are
        /// appended to its first page on every call.
        /// </summary>
        internal static byte[] ExportToPdf(StiForm form, bool PdfA, bool ReadOnly)
        {
            // Runs first, so the positional names already exist when fonts are collected and
            // elements are exported.
            FillTablesNames(form);
            // Appends a zero-size, zero-padding text box holding form.Guid to the first page, so
            // Pages[0] must exist. FontColector recognizes the name StiFormGuid and keeps this
            // box's font out of the broad character set.
            form.Pages[0].Elements
                .Add(new StiTextBoxElement
                {
                    Name = "StiFormGuid",
                    Text = form.Guid,
                    Label = string.Empty,
                    Description = string.Empty,
                    Geometry = new StiRectangleGeometry(0, 0, 0, 0),
                    ElementPadding = new StiPadding(0)
                });

            // Added only for a non-empty key. Unlike the Guid box, its name is not excluded in
            // FontColector, so its ElementFont joins fontsWithRECT and receives the broad
            // character set.
            if (!string.IsNullOrEmpty(form.VersionKey))
                form.Pages[0].Elements
                    .Add(new StiTextBoxElement
                    {
                        Name = "StiVersionKey",
                        Text = form.VersionKey,
                        Label = string.Empty,
                        Description = string.Empty,
                        Geometry = new StiRectangleGeometry(0, 0, 0, 0),
                        ElementPadding = new StiPadding(0)
                    });
            // Re-arms the shared trial flag, so the first page of this export can get the overlay
            // even after an earlier export cleared the flag.
            isFirst = true;
            // One document per call. The font registry, the PDF/A and read-only flags, and the
            // pages are all attached to this document before Save runs.
            var pdfDocument = new StiPdfDocument();

            // StiPdfExpressionsInitializer runs only when GetAllItems finds at least one
            // StiLabelElement or StiTableElement; forms with neither type skip it.
            bool isExprInRender = form.GetAllItems()
                .Any(e => e is StiLabelElement || e is StiTableElement);
            if (isExprInRender)
                StiPdfExpressionsInitializer.Initialize(pdfDocument, form);

            // Despite its name, false here means the document's first page has not been used yet.
            // The first visible page reuses Pages[0] and sets this to true; every later visible
            // page calls AddNewPage.
            bool isFirstPage = false;
            // One font registry is shared by all pages. FontColector fills it page by page,
            // recursing into panels, and InitFontsData runs only once, after every page's elements
            // have been seen.
            StiPdfFonts pdfFont = new StiPdfFonts();
            // Hidden pages are visited here as well, so their fonts and texts are registered even
            // though no PDF page is produced for them.
            foreach (var page in form.Pages)
                FontColector(page.Elements, pdfFont, form);
            pdfFont.InitFontsData(false);
            // Assigned before the page loop, so font collection is finished before any container
            // is built or arranged.
            pdfDocument.PdfFontsInfo = pdfFont;

            if (PdfA)
                pdfDocument.PdfA1 = true;

            if (ReadOnly)
                pdfDocument.DocumentIsReadOnly = true;

            // Only visible pages create or reuse a PDF page. A hidden page contributes nothing
            // from here on.
            foreach (var page in form.Pages)
            {
                if (page.Visible)
                {
                    StiPdfPage pdfPage = null;
                    if (isFirstPage)
                    {
                        pdfPage = pdfDocument.AddNewPage();
                        // Each newly added PDF page re-arms the trial overlay for that page.
                        isFirst = true;
                    }
                    else
                    {
                        // The first visible form page is placed on the page the new document
                        // already holds, rather than on an added one.
                        pdfPage = pdfDocument.Pages[0];

                        isFirstPage = true;
                    }
                    // This is 0.75. Worked example: a page 800 wide with margins of 20 on the left
                    // and right gives Width 600 and WidthForText (800 - 20 - 20) * 0.75 = 570.
                    var scaleCoefficient = new decimal(75, 0, 0, false, 2);
                    pdfPage.Width = page.Width * scaleCoefficient;
                    pdfPage.Height = page.Height * scaleCoefficient;
                    pdfPage.BackgroundColor = page.BackgroundColor;
                    pdfPage.WidthForText = (page.Width - page.Margins.Left - page.Margins.Right) * scaleCoefficient;
                    pdfPage.HeightForText = (page.Height - page.Margins.Top - page.Margins.Bottom) * scaleCoefficient;

                    // A 1x1 grid. The background watermark and the container both sit in cell
                    // (0,0), and Arrange gives both of them the full page rectangle.
                    var layout = new StiGridLayout(1, 1);
                    // Background
                    if (page.BackgroundImage != null && !pdfDocument.PdfA1 && !pdfDocument.PdfA2 && !pdfDocument.PdfA3)
                    {
                        // The background image is skipped for PDF/A-1, A-2 and A-3 output. PdfA1
                        // comes from the PdfA argument, while A2 and A3 come from the document's
                        // own state. Width and Height are the page size rounded to whole units;
                        // for example, a page width of 600.0 gives 600.
                        var wmark = new StiPdfWatermark(pdfPage)
                        {
                            Margin = new StiPadding(0, 0, 0, 0),
                            Width = (int)Math.Round(pdfPage.Width, 0),
                            Height = (int)Math.Round(pdfPage.Height, 0),
                            Quality = 1f
                        };
                        if (page.BackgroundImage != null)
                            wmark.ImageByte = page.BackgroundImage;
                        // The watermark is added to the cell before the container. Both are then
                        // placed by the single Arrange call below.
                        layout.Add(wmark, 0, 0);
                    }
                    // Container
                    var rectangle = new StiRectangleD(0, 0, pdfPage.Width, pdfPage.Height);
                    // The container receives the page's elements, the content area size, the
                    // scale, the full page rectangle and the form. Its Margin is the page margins
                    // scaled by 0.75, so a left margin of 40 becomes 30.
                    var container = new StiPdfContainer(pdfPage, page.Elements,
                        page.ContentAreaWidth, page.ContentAreaHeight, scaleCoefficient, rectangle, form)
                    {
                        Margin = new StiPadding(page.Margins.Left * scaleCoefficient, page.Margins.Top * scaleCoefficient,
                            page.Margins.Right * scaleCoefficient, page.Margins.Bottom * scaleCoefficient),
                    };
                    layout.Add(container, 0, 0);
                    // Arrange is the only call that hands the page rectangle to the watermark and
                    // the container. Nothing else is done to this page afterwards.
                    layout.Arrange(rectangle);
                }
            }
            // Saved once, after every visible page has been arranged.
            byte[] bufFromStreamReader = pdfDocument.Save();

            return bufFromStreamReader;
        }

        /// <summary>
        /// Gives table cells and totals fields names built from their position, so each name is
        /// distinct within its table. Worked example: in column 2, a check box column with three
        /// cells gets Cell-2-0-CheckBox, Cell-2-1-CheckBox and Cell-2-2-CheckBox. Existing names
        /// are overwritten on every export.
        /// </summary>
        private static void FillTablesNames(StiForm form)
        {
            var allItems = form.GetAllItems();

            // Goes through every item of the form, including items nested inside other items, as
            // far as GetAllItems returns them.
            foreach (var item in allItems)
            {
                if (item is StiTableElement)
                {
                    var element = (StiTableElement)item;

                    // Totals fields are numbered by their index: TotalsField0, TotalsField1 and so
                    // on.
                    var totalsFields = element.TotalsRow.Fields;
                    for (var i = 0; i < totalsFields.Count; i++)
                        totalsFields[i].Name = $"TotalsField{i}";

                    for (var x = 0; x < element.Columns.Count; x++)
                    {
                        var column = element.Columns[x];
                        // Row counter for this column only. It restarts at 0 for each column and
                        // is advanced inside each lambda after the name is set.
                        var y = 0;

                        // Only check box, combo box, number box and text box columns are renamed;
                        // cells of any other column type keep their names. The suffix records the
                        // type of the column.
                        var checkBoxColumn = column as StiCheckBoxColumnItem;
                        if (column is StiCheckBoxColumnItem)
                            checkBoxColumn.Cells.ToList().ForEach(c => { c.Name = $"Cell-{x}-{y}-CheckBox"; y++; });

                        var comboBoxColumn = column as StiComboBoxColumnItem;
                        if (column is StiComboBoxColumnItem)
                            comboBoxColumn.Cells.ToList().ForEach(c => { c.Name = $"Cell-{x}-{y}-ComboBox"; y++; });

                        var numberBoxColumn = column as StiNumberBoxColumnItem;
                        if (column is StiNumberBoxColumnItem)
                            numberBoxColumn.Cells.ToList().ForEach(c => { c.Name = $"Cell-{x}-{y}-NumberBox"; y++; });

                        var textBoxColumn = column as StiTextBoxColumnItem;
                        if (column is StiTextBoxColumnItem)
                            textBoxColumn.Cells.ToList().ForEach(c => { c.Name = $"Cell-{x}-{y}-TextBox"; y++; });
                    }
                }
            }
        }

        /// <summary>
        /// Registers with pdfFont every font that this container's elements use, together with the
        /// characters to embed for it. Fonts whose text is gathered here go into fontsWithFORM,
        /// with their text at the same index in textForFontList. Fonts with no collected text go
        /// into fontsWithRECT and receive a broad set of BMP characters. Missing element fonts are
        /// replaced by a 9-point default that is written back into the element. Panels recurse with
        /// their own lists.
        /// </summary>
        private static void FontColector(IEnumerable<StiFormElement> container, StiPdfFonts pdfFont, StiForm form)
        {
            bool trialmode;
            // An empty container skips all the font work but still reaches the license section at
            // the end.
            if (container.Count() > 0)
            {
                #region fonts
                // Receives every BMP character that passes the block filter and encodes in UTF-16.
                // It is filled only when fontsWithRECT holds at least one font.
                StringBuilder unicodePrecache = new StringBuilder();
                // The clone is needed because Encoding.GetEncoding returns a read-only instance
                // whose EncoderFallback cannot be set. The empty replacement makes an unencodable
                // character produce zero bytes instead of an exception or a substitute, and the
                // precache loop tests for exactly that.
                var encodingemtystrings = (Encoding)Encoding.GetEncoding("utf-16").Clone();
                encodingemtystrings.EncoderFallback = new EncoderReplacementFallback(string.Empty);
                // One-character input and a 16-byte output buffer, reused for every code point
                // tested. UTF-16 needs at most 2 bytes for one char.
                char[] charscyr = new char[1];
                byte[] buffertestah = new byte[16];

                // A fresh collection is read on each call, including every recursive call. Its
                // first family becomes this call's default font, which shadows the static
                // defaultFont.
                InstalledFontCollection preinstalledFontsSV = new InstalledFontCollection();
                var systemFontFamily = preinstalledFontsSV.Families[0];
                var defaultFont = new Font(systemFontFamily, 9, FontStyle.Regular);

                // fontsWithRECT may hold the same font many times; the duplicates are removed into
                // uniqueFonts later. fontsWithFORM and textForFontList are parallel lists, so
                // every Add to fontsWithFORM must be paired with an Add to textForFontList.
                List<Font> fontsWithRECT = new List<Font>();
                List<Font> uniqueFonts = new List<Font>();
                List<Font> fontsWithFORM = new List<Font>();
                List<StringBuilder> textForFontList = new List<StringBuilder>();

                // Each element type is tested with its own if and not else-if, so an element that
                // matches more than one type is handled by every block it matches.
                foreach (var item in container)
                {
                    // Text box: the label and description text are stored. The element font goes
                    // to fontsWithRECT because no value text is collected for it.
                    if (item is StiTextBoxElement cellTextBox)
                    {
                        // This is the lookup-or-add pattern used throughout the method. A new font
                        // is appended with a new builder holding the text; a known font gets the
                        // text appended to the builder found through IndexOf. Contains and IndexOf
                        // use Font equality, so two separately created fonts that compare equal
                        // share one builder.
                        if (cellTextBox.Label != null && cellTextBox.Label.Length > 0)
                        {
                            // The null font is filled in on the element itself, so the element
                            // keeps this default after collection.
                            if (cellTextBox.LabelFont == null)
                                cellTextBox.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(cellTextBox.LabelFont))
                            {
                                fontsWithFORM.Add(cellTextBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(cellTextBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(cellTextBox.LabelFont)].Append(cellTextBox.Label);
                        }
                        if (cellTextBox.ElementFont == null)
                            cellTextBox.ElementFont = defaultFont;
                        // Leaves out the hidden Guid box added by ExportToPdf, so its font does
                        // not pull in the broad character set.
                        if (cellTextBox.Name != "StiFormGuid")
                            fontsWithRECT.Add(cellTextBox.ElementFont);
                        if (cellTextBox.Description != null && cellTextBox.Description.Length > 0)
                        {
                            if (cellTextBox.DescriptionFont == null)
                                cellTextBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(cellTextBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(cellTextBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(cellTextBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(cellTextBox.DescriptionFont)].Append(cellTextBox.Description);
                        }
                    }
                    // Number box: the text of the current Value plus the four characters backtick,
                    // comma, period and space are stored for ElementFont. The unit label and the
                    // currency text are stored under the same font.
                    if (item is StiNumberBoxElement numberBox)
                    {
                        if (numberBox.Label != null && numberBox.Label.Length > 0)
                        {
                            if (numberBox.LabelFont == null)
                                numberBox.LabelFont = defaultFont;

                            if (!fontsWithFORM.Contains(numberBox.LabelFont))
                            {
                                fontsWithFORM.Add(numberBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(numberBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(numberBox.LabelFont)].Append(numberBox.Label);
                        }
                        if (numberBox.ElementFont == null)
                            numberBox.ElementFont = defaultFont;
                        if (!fontsWithFORM.Contains(numberBox.ElementFont))
                        {
                            fontsWithFORM.Add(numberBox.ElementFont);
                            // Worked example: Value 42 on a font not seen before starts the
                            // builder as "42`,. ". When the font is already known, the same two
                            // pieces are appended to its builder.
                            StringBuilder strBuild = new StringBuilder(numberBox.Value.ToString());
                            strBuild.Append("`,. ");
                            textForFontList.Add(strBuild);
                        }
                        else
                        {
                            textForFontList[fontsWithFORM.IndexOf(numberBox.ElementFont)].Append(numberBox.Value.ToString());
                            textForFontList[fontsWithFORM.IndexOf(numberBox.ElementFont)].Append("`,. ");
                        }
                        // The unit label and the currency go into the same builder as the value,
                        // because all three are keyed on ElementFont.
                        if (numberBox.UnitLabel != null && numberBox.UnitLabel.Length > 0)
                        {
                            if (numberBox.ElementFont == null)
                                numberBox.ElementFont = defaultFont;

                            if (!fontsWithFORM.Contains(numberBox.ElementFont))
                            {
                                fontsWithFORM.Add(numberBox.ElementFont);
                                StringBuilder strBuild = new StringBuilder(numberBox.UnitLabel);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(numberBox.ElementFont)].Append(numberBox.UnitLabel);
                        }
                        if (numberBox.ElementCurrency != null && numberBox.ElementCurrency.Length > 0)
                        {
                            if (numberBox.ElementFont == null)
                                numberBox.ElementFont = defaultFont;

                            if (!fontsWithFORM.Contains(numberBox.ElementFont))
                            {
                                fontsWithFORM.Add(numberBox.ElementFont);
                                StringBuilder strBuild = new StringBuilder(numberBox.ElementCurrency);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(numberBox.ElementFont)].Append(numberBox.ElementCurrency);
                        }
                        // The description uses DescriptionFont, which may be a different entry
                        // from ElementFont in the parallel lists.
                        if (numberBox.Description != null && numberBox.Description.Length > 0)
                        {
                            if (numberBox.DescriptionFont == null)
                                numberBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(numberBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(numberBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(numberBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(numberBox.DescriptionFont)].Append(numberBox.Description);

                        }
                    }
                    // Combo box: when it is not editable, every option text is stored for
                    // ElementFont. An editable box sends ElementFont to fontsWithRECT instead,
                    // which gives it the broad character set.
                    if (item is StiComboBoxElement comboBox)
                    {
                        if (comboBox.Label != null && comboBox.Label.Length > 0)
                        {
                            if (comboBox.LabelFont == null)
                                comboBox.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(comboBox.LabelFont))
                            {
                                fontsWithFORM.Add(comboBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(comboBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(comboBox.LabelFont)].Append(comboBox.Label);
                        }
                        if (comboBox.ElementFont == null)
                            comboBox.ElementFont = defaultFont;
                        if (!comboBox.Editable)
                        {
                            // With no options and Editable false, ElementFont is not registered by
                            // this block at all.
                            foreach (var comboBoxOption in comboBox.Options)
                            {
                                if (!fontsWithFORM.Contains(comboBox.ElementFont))
                                {
                                    fontsWithFORM.Add(comboBox.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(comboBoxOption.Text);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(comboBox.ElementFont)].Append(comboBoxOption.Text);
                            }
                        }
                        else
                            fontsWithRECT.Add(comboBox.ElementFont);
                        if (comboBox.Description != null && comboBox.Description.Length > 0)
                        {
                            if (comboBox.DescriptionFont == null)
                                comboBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(comboBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(comboBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(comboBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(comboBox.DescriptionFont)].Append(comboBox.Description);
                        }

                    }
                    // List box: the option texts are stored for ElementFont.
                    if (item is StiListBoxElement listBox)
                    {
                        if (listBox.Label != null && listBox.Label.Length > 0)
                        {
                            if (listBox.LabelFont == null)
                                listBox.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(listBox.LabelFont))
                            {
                                fontsWithFORM.Add(listBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(listBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(listBox.LabelFont)].Append(listBox.Label);
                        }
                        if (listBox.ElementFont == null)
                            listBox.ElementFont = defaultFont;


                        if (listBox.Options != null && listBox.Options.Count > 0)
                        {
                            for (int i = 0; i < listBox.Options.Count; i++)
                            {
                                if (!fontsWithFORM.Contains(listBox.ElementFont))
                                {
                                    fontsWithFORM.Add(listBox.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(listBox.Options[i].Text);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(listBox.ElementFont)].Append(listBox.Options[i].Text);
                            }
                        }
                        // This registers the font with pdfFont directly, so it is known even when
                        // the list has no options.
                        pdfFont.GetFontNumber(listBox.ElementFont);
                        if (listBox.Description != null && listBox.Description.Length > 0)
                        {
                            if (listBox.DescriptionFont == null)
                                listBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(listBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(listBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(listBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(listBox.DescriptionFont)].Append(listBox.Description);
                        }
                    }
                    // Single selection: the same split as the combo box, keyed on UseCustomOption
                    // instead of Editable. When custom options are used, the font goes to
                    // fontsWithRECT.
                    if (item is StiSingleSelectionElement radioButton)
                    {
                        if (radioButton.Label != null && radioButton.Label.Length > 0)
                        {
                            if (radioButton.LabelFont == null)
                                radioButton.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(radioButton.LabelFont))
                            {
                                fontsWithFORM.Add(radioButton.LabelFont);
                                StringBuilder strBuild = new StringBuilder(radioButton.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(radioButton.LabelFont)].Append(radioButton.Label);
                        }
                        if (radioButton.ElementFont == null)
                            radioButton.ElementFont = defaultFont;

                        if (!radioButton.UseCustomOption)
                        {
                            foreach (var comboBoxOption in radioButton.Options)
                            {
                                if (!fontsWithFORM.Contains(radioButton.ElementFont))
                                {
                                    fontsWithFORM.Add(radioButton.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(comboBoxOption.Text);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(radioButton.ElementFont)].Append(comboBoxOption.Text);
                            }
                        }
                        else
                            fontsWithRECT.Add(radioButton.ElementFont);

                        if (radioButton.Description != null && radioButton.Description.Length > 0)
                        {
                            if (radioButton.DescriptionFont == null)
                                radioButton.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(radioButton.DescriptionFont))
                            {
                                fontsWithFORM.Add(radioButton.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(radioButton.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(radioButton.DescriptionFont)].Append(radioButton.Description);

                        }
                    }
                    // Multiple selection follows the same rules as single selection: fixed option
                    // texts are stored, and custom options send the font to fontsWithRECT.
                    if (item is StiMultipleSelectionElement checkList)
                    {
                        if (checkList.Label != null && checkList.Label.Length > 0)
                        {
                            if (checkList.LabelFont == null)
                                checkList.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(checkList.LabelFont))
                            {
                                fontsWithFORM.Add(checkList.LabelFont);
                                StringBuilder strBuild = new StringBuilder(checkList.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(checkList.LabelFont)].Append(checkList.Label);
                        }

                        if (checkList.ElementFont == null)
                            checkList.ElementFont = defaultFont;

                        if (!checkList.UseCustomOption)
                        {
                            foreach (var comboBoxOption in checkList.Options)
                            {
                                if (!fontsWithFORM.Contains(checkList.ElementFont))
                                {
                                    fontsWithFORM.Add(checkList.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(comboBoxOption.Text);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(checkList.ElementFont)].Append(comboBoxOption.Text);
                            }
                        }
                        else
                            fontsWithRECT.Add(checkList.ElementFont);
                        if (checkList.Description != null && checkList.Description.Length > 0)
                        {
                            if (checkList.DescriptionFont == null)
                                checkList.DescriptionFont = defaultFont;
                            if (!fontsWithFORM.Contains(checkList.DescriptionFont))
                            {
                                fontsWithFORM.Add(checkList.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(checkList.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(checkList.DescriptionFont)].Append(checkList.Description);
                        }
                    }
                    // Check box: the caption Text is stored only if it is non-empty, and
                    // ElementFont is defaulted only inside that branch.
                    if (item is StiCheckBoxElement checkBox)
                    {
                        if (checkBox.Label != null && checkBox.Label.Length > 0)
                        {
                            if (checkBox.LabelFont == null)
                                checkBox.LabelFont = defaultFont;

                            if (!fontsWithFORM.Contains(checkBox.LabelFont))
                            {
                                fontsWithFORM.Add(checkBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(checkBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(checkBox.LabelFont)].Append(checkBox.Label);
                        }
                        if (checkBox.Text != null && checkBox.Text.Length > 0)
                        {
                            if (checkBox.ElementFont == null)
                                checkBox.ElementFont = defaultFont;

                            if (!fontsWithFORM.Contains(checkBox.ElementFont))
                            {
                                fontsWithFORM.Add(checkBox.ElementFont);
                                StringBuilder strBuild = new StringBuilder(checkBox.Text);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(checkBox.ElementFont)].Append(checkBox.Text);
                        }
                        if (checkBox.Description != null && checkBox.Description.Length > 0)
                        {
                            if (checkBox.DescriptionFont == null)
                                checkBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(checkBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(checkBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(checkBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(checkBox.DescriptionFont)].Append(checkBox.Description);
                        }
                    }
                    // Line elements contribute only their description text.
                    if (item is StiLineElement line)
                    {
                        if (line.Description != null && line.Description.Length > 0)
                        {
                            if (line.DescriptionFont == null)
                                line.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(line.DescriptionFont))
                            {
                                fontsWithFORM.Add(line.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(line.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(line.DescriptionFont)].Append(line.Description);
                        }
                    }
                    // Signature: label and description texts are stored. ElementFont is registered
                    // through GetFontNumber, but no characters are stored for it here.
                    if (item is StiSignatureElement signature)
                    {
                        if (signature.Label != null && signature.Label.Length > 0)
                        {
                            if (signature.LabelFont == null)
                                signature.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(signature.LabelFont))
                            {
                                fontsWithFORM.Add(signature.LabelFont);
                                StringBuilder strBuild = new StringBuilder(signature.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(signature.LabelFont)].Append(signature.Label);
                        }
                        if (signature.ElementFont == null)
                            signature.ElementFont = defaultFont;
                        pdfFont.GetFontNumber(signature.ElementFont);
                        if (signature.Description != null && signature.Description.Length > 0)
                        {
                            if (signature.DescriptionFont == null)
                                signature.DescriptionFont = defaultFont;
                            if (!fontsWithFORM.Contains(signature.DescriptionFont))
                            {
                                fontsWithFORM.Add(signature.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(signature.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(signature.DescriptionFont)].Append(signature.Description);
                        }
                    }
                    // PDF signature: handled the same way as the signature element.
                    if (item is StiPDFSignatureElement pdfsignature)
                    {
                        if (pdfsignature.Label != null && pdfsignature.Label.Length > 0)
                        {
                            if (pdfsignature.LabelFont == null)
                                pdfsignature.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(pdfsignature.LabelFont))
                            {
                                fontsWithFORM.Add(pdfsignature.LabelFont);
                                StringBuilder strBuild = new StringBuilder(pdfsignature.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(pdfsignature.LabelFont)].Append(pdfsignature.Label);
                        }
                        if (pdfsignature.ElementFont == null)
                            pdfsignature.ElementFont = defaultFont;
                        pdfFont.GetFontNumber(pdfsignature.ElementFont);
                        if (pdfsignature.Description != null && pdfsignature.Description.Length > 0)
                        {
                            if (pdfsignature.DescriptionFont == null)
                                pdfsignature.DescriptionFont = defaultFont;
                            if (!fontsWithFORM.Contains(pdfsignature.DescriptionFont))
                            {
                                fontsWithFORM.Add(pdfsignature.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(pdfsignature.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(pdfsignature.DescriptionFont)].Append(pdfsignature.Description);
                        }
                    }
                    // Date/time box: the current value is not read. A fixed set of characters is
                    // stored for ElementFont instead.
                    if (item is StiDateTimeBoxElement dateTimeBox)
                    {
                        if (dateTimeBox.Label != null && dateTimeBox.Label.Length > 0)
                        {
                            if (dateTimeBox.LabelFont == null)
                                dateTimeBox.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(dateTimeBox.LabelFont))
                            {
                                fontsWithFORM.Add(dateTimeBox.LabelFont);
                                StringBuilder strBuild = new StringBuilder(dateTimeBox.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(dateTimeBox.LabelFont)].Append(dateTimeBox.Label);
                        }
                        if (dateTimeBox.ElementFont == null)
                            dateTimeBox.ElementFont = defaultFont;
                        // Digits, the letters of AM/PM in both cases, and the English month and
                        // weekday names. Only letters and digits that appear in this string are
                        // added here; separators such as '/' or ':' are not in it.
                        var dateName = "0123456789AaPpMmJanuaryFebruaryMarchAprilMayJuneJulyAugustSeptemberOctoberNovemberDecemberSundayMondayTuesdayWednesdayThursdayFridaySaturday";
                        if (!fontsWithFORM.Contains(dateTimeBox.ElementFont))
                        {
                            fontsWithFORM.Add(dateTimeBox.ElementFont);
                            StringBuilder strBuild = new StringBuilder(dateName);
                            textForFontList.Add(strBuild);
                        }
                        else
                            textForFontList[fontsWithFORM.IndexOf(dateTimeBox.ElementFont)].Append(dateName);

                        if (dateTimeBox.Description != null && dateTimeBox.Description.Length > 0)
                        {
                            if (dateTimeBox.DescriptionFont == null)
                                dateTimeBox.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(dateTimeBox.DescriptionFont))
                            {
                                fontsWithFORM.Add(dateTimeBox.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(dateTimeBox.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(dateTimeBox.DescriptionFont)].Append(dateTimeBox.Description);
                        }
                    }
                    // Table: ElementFont covers row labels, totals headers and values, the totals
                    // row header and combo box column options. Each column's own Font covers that
                    // column's label. Text, number and label columns send ElementFont to
                    // fontsWithRECT.
                    if (item is StiTableElement table)
                    {
                        if (table.Label != null && table.Label.Length > 0)
                        {
                            if (table.LabelFont == null)
                                table.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(table.LabelFont))
                            {
                                fontsWithFORM.Add(table.LabelFont);
                                StringBuilder strBuild = new StringBuilder(table.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(table.LabelFont)].Append(table.Label);
                        }
                        if (table.ElementFont == null)
                            table.ElementFont = defaultFont;
                        if (table.RowsCollection.Labels.Count > 0)
                        {
                            foreach (var label in table.RowsCollection.Labels)
                            {
                                if (!fontsWithFORM.Contains(table.ElementFont))
                                {
                                    fontsWithFORM.Add(table.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(label);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(table.ElementFont)].Append(label);
                            }
                        }
                        if (table.TotalsRow.Fields.Count > 0)
                        {
                            foreach (var field in table.TotalsRow.Fields)
                            {
                                if (!fontsWithFORM.Contains(table.ElementFont))
                                {
                                    fontsWithFORM.Add(table.ElementFont);
                                    StringBuilder strBuild = new StringBuilder(field.Header);
                                    // Header and then Value are appended for each field, in the
                                    // order of TotalsRow.Fields.
                                    strBuild.Append(field.Value);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                {
                                    textForFontList[fontsWithFORM.IndexOf(table.ElementFont)].Append(field.Header);
                                    textForFontList[fontsWithFORM.IndexOf(table.ElementFont)].Append(field.Value);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(table.TotalsRow.Header))
                        {
                            if (!fontsWithFORM.Contains(table.ElementFont))
                            {
                                fontsWithFORM.Add(table.ElementFont);
                                StringBuilder strBuild = new StringBuilder(table.TotalsRow.Header);
                                textForFontList.Add(strBuild);

                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(table.ElementFont)].Append(table.TotalsRow.Header);
                        }
                        if (table.Columns.Count > 0)
                        {
                            foreach (var column in table.Columns)
                            {
                                // Column labels are keyed on column.Font, not on the table font,
                                // so each distinct column font gets its own builder.
                                if (!fontsWithFORM.Contains(column.Font))
                                {
                                    fontsWithFORM.Add(column.Font);
                                    StringBuilder strBuild = new StringBuilder(column.Label);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(column.Font)].Append(column.Label);
                                if (column is StiComboBoxColumnItem comboBoxColumn)
                                {
                                    // Each combo box column option is stored under the table's
                                    // ElementFont, not under the column's Font.
                                    if (comboBoxColumn != null && comboBoxColumn.ComboBoxOptions != null && comboBoxColumn.ComboBoxOptions.Count > 0)
                                    {
                                        foreach (var tableComboBoxOption in comboBoxColumn.ComboBoxOptions)
                                        {
                                            if (!fontsWithFORM.Contains(table.ElementFont))
                                            {
                                                fontsWithFORM.Add(table.ElementFont);
                                                StringBuilder strBuild = new StringBuilder(tableComboBoxOption);
                                                textForFontList.Add(strBuild);
                                            }
                                            else
                                                textForFontList[fontsWithFORM.IndexOf(table.ElementFont)].Append(tableComboBoxOption);
                                        }
                                    }
                                }
                                // Each such column adds another copy of ElementFont. The copies
                                // are removed when uniqueFonts is built.
                                if (column is StiTextBoxColumnItem textboxColumn)
                                {
                                    fontsWithRECT.Add(table.ElementFont);
                                }
                                if (column is StiNumberBoxColumnItem numberColumn)
                                {
                                    fontsWithRECT.Add(table.ElementFont);
                                }
                                if (column is StiLabelColumnItem lableColumn)
                                {
                                    fontsWithRECT.Add(table.ElementFont);
                                }
                            }

                            // This description block sits inside the Columns.Count > 0 check, so a
                            // table with no columns contributes no description text.
                            if (table.Description != null && table.Description.Length > 0)
                            {
                                if (table.DescriptionFont == null)
                                    table.DescriptionFont = defaultFont;

                                if (!fontsWithFORM.Contains(table.DescriptionFont))
                                {
                                    fontsWithFORM.Add(table.DescriptionFont);
                                    StringBuilder strBuild = new StringBuilder(table.Description);
                                    textForFontList.Add(strBuild);
                                }
                                else
                                    textForFontList[fontsWithFORM.IndexOf(table.DescriptionFont)].Append(table.Description);
                            }
                        }
                    }
                    // Panel: the label and description are stored here. The child elements are
                    // collected by a recursive call with fresh local lists, so their texts stay
                    // out of this container's range checks and builders.
                    if (item is StiPanelElement panel)
                    {
                        if (panel.Label != null && panel.Label.Length > 0)
                        {
                            if (panel.LabelFont == null)
                                panel.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(panel.LabelFont))
                            {
                                fontsWithFORM.Add(panel.LabelFont);
                                StringBuilder strBuild = new StringBuilder(panel.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(panel.LabelFont)].Append(panel.Label);
                        }

                        // The recursive call shares pdfFont and also runs its own license section.
                        FontColector(panel.Elements, pdfFont, form);

                        if (panel.Description != null && panel.Description.Length > 0)
                        {
                            if (panel.DescriptionFont == null)
                                panel.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(panel.DescriptionFont))
                            {
                                fontsWithFORM.Add(panel.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(panel.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(panel.DescriptionFont)].Append(panel.Description);
                        }
                    }
                    // Image elements contribute only label and description text.
                    if (item is StiImageElement image)
                    {
                        if (image.Label != null && image.Label.Length > 0)
                        {
                            if (image.LabelFont == null)
                                image.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(image.LabelFont))
                            {
                                fontsWithFORM.Add(image.LabelFont);
                                StringBuilder strBuild = new StringBuilder(image.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(image.LabelFont)].Append(image.Label);
                        }
                        if (image.Description != null && image.Description.Length > 0)
                        {
                            if (image.DescriptionFont == null)
                                image.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(image.DescriptionFont))
                            {
                                fontsWithFORM.Add(image.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(image.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(image.DescriptionFont)].Append(image.Description);
                        }
                    }
                    // Button: Text is stored for ElementFont when it is non-empty, and the font is
                    // registered with GetFontNumber in either case.
                    if (item is StiButtonElement button)
                    {
                        if (button.Text != null && button.Text.Length > 0)
                        {

                            if (button.ElementFont == null)
                                button.ElementFont = defaultFont;
                            if (!fontsWithFORM.Contains(button.ElementFont))
                            {
                                fontsWithFORM.Add(button.ElementFont);
                                StringBuilder strBuild = new StringBuilder(button.Text);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(button.ElementFont)].Append(button.Text);
                        }
                        pdfFont.GetFontNumber(button.ElementFont);
                    }
                    // Bar code elements contribute only label and description text.
                    if (item is StiBarCodeElement barcode)
                    {
                        if (barcode.Label != null && barcode.Label.Length > 0)
                        {
                            if (barcode.LabelFont == null)
                                barcode.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(barcode.LabelFont))
                            {
                                fontsWithFORM.Add(barcode.LabelFont);
                                StringBuilder strBuild = new StringBuilder(barcode.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(barcode.LabelFont)].Append(barcode.Label);
                        }
                        if (barcode.Description != null && barcode.Description.Length > 0)
                        {
                            if (barcode.DescriptionFont == null)
                                barcode.DescriptionFont = defaultFont;

                            if (!fontsWithFORM.Contains(barcode.DescriptionFont))
                            {
                                fontsWithFORM.Add(barcode.DescriptionFont);
                                StringBuilder strBuild = new StringBuilder(barcode.Description);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(barcode.DescriptionFont)].Append(barcode.Description);
                        }
                    }
                    // Rich text: font families and sizes are read from the RTF in Text; if no
                    // family is found there, they are read from the HTML string instead. Each
                    // family and size pair is registered in eight style combinations and given the
                    // element's plain text or the parsed HTML text. When no family is found at
                    // all, the text falls back to the default font.
                    if (item is StiTextElement text)
                    {
                        var fontFamilies = RichTextParser.FindFontFamiliesInRTF(text.Text);
                        var fontSizes = RichTextParser.FindFontSizesInRTF(text.Text);
                        var textHtml = new List<string>();
                        var fontsFRHTML = new List<Font>();
                        var fontsWeb = new List<Font>();

                        if (fontFamilies.Count == 0)
                        {
                            // Entities are unescaped and span font-family styles are rewritten as
                            // font face attributes. HtmlWebParser then fills fontFamilies,
                            // fontSizes and textHtml from the result.
                            var htmlTextString = text.HtmlTextString.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&")
                                .Replace("&quot;", "\"").Replace("&nbsp;", " ")
                                .Replace("<span style=\"font-family: ", "<font face=");
                            StiPdfUtils.HtmlWebParser(fontFamilies, fontSizes, htmlTextString, textHtml);
                            // 12 is added to the sizes whenever the RTF held no family, so
                            // families found in the HTML have at least one size to pair with.
                            fontSizes.Add(12);
                        }

                        // Still no family: non-empty text is stored under the default font, and
                        // empty text sends ElementFont to fontsWithRECT. If Text is null, the last
                        // branch runs over an empty family list and registers nothing.
                        if (fontFamilies.Count < 1 && text.Text != null && text.Text.Length > 0)
                        {
                            if (!fontsWithFORM.Contains(defaultFont))
                            {
                                fontsWithFORM.Add(defaultFont);
                                StringBuilder strBuild = new StringBuilder(text.Text);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(defaultFont)].Append(text.Text);
                        }
                        else if (fontFamilies.Count < 1 && text.Text == "")
                        {
                            if (text.ElementFont == null)
                                text.ElementFont = defaultFont;
                            fontsWithRECT.Add(text.ElementFont);
                        }
                        else
                        {
                            // Cross product of families and sizes. Worked example: two families
                            // and two sizes give four regular fonts in fontsFRHTML, and with the
                            // seven style variants below, 32 fonts in fontsWeb.
                            foreach (var fontFamily in fontFamilies)
                            {
                                foreach (var size in fontSizes)
                                {
                                    // FontFamily(string) throws ArgumentException for a family
                                    // name that is not installed, and that exception propagates
                                    // out of this method.
                                    Font fontrtf = new Font(new FontFamily(fontFamily), (float)size, GraphicsUnit.Point);
                                    fontsFRHTML.Add(fontrtf);
                                    fontsWeb.Add(fontrtf);
                                }
                            }

                            // Seven loops add Bold, Bold|Italic, Bold|Underline,
                            // Bold|Italic|Underline, Italic, Italic|Underline and Underline
                            // variants of each base font. The name regularStyle is reused in all
                            // of them.
                            foreach (var item1 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item1.FontFamily, item1.Size, FontStyle.Bold, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item2 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item2.FontFamily, item2.Size, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item3 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item3.FontFamily, item3.Size, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item4 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item4.FontFamily, item4.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item5 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item5.FontFamily, item5.Size, FontStyle.Italic, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item6 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item6.FontFamily, item6.Size, FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            foreach (var item7 in fontsFRHTML)
                            {
                                Font regularStyle = new Font(item7.FontFamily, item7.Size, FontStyle.Underline, GraphicsUnit.Point);
                                fontsWeb.Add(regularStyle);
                            }

                            var preCacheLabelHtml = string.Empty;
                            // When TextString is empty, the parsed HTML fragments are concatenated
                            // and used as the text for every font.
                            if (string.IsNullOrEmpty(text.TextString))
                            {
                                foreach (string str in textHtml)
                                {
                                    preCacheLabelHtml += str;
                                }
                            }

                            // Every font in fontsWeb gets the same text, so whichever style the
                            // text uses, its characters are stored for that variant.
                            foreach (var font in fontsWeb)
                            {
                                pdfFont.GetFontNumber(font);

                                if (!string.IsNullOrEmpty(text.TextString))
                                {
                                    StringBuilder strBuild = new StringBuilder(text.TextString);
                                    pdfFont.StoreUnicodeSymbolsInMap(strBuild);
                                }
                                else
                                {
                                    StringBuilder strBuild = new StringBuilder(preCacheLabelHtml);
                                    pdfFont.StoreUnicodeSymbolsInMap(strBuild);
                                }
                            }
                            preCacheLabelHtml = string.Empty;
                        }
                    }
                    // A label element sends ElementFont to fontsWithRECT only when it has text.
                    // The text itself is not stored.
                    if (item is StiLabelElement lable)
                    {
                        if (lable.Text != null && lable.Text.Length > 0)
                        {
                            if (lable.ElementFont == null)
                                lable.ElementFont = defaultFont;
                            fontsWithRECT.Add(lable.ElementFont);
                        }
                    }
                    // Address: the label text is stored, while ElementFont and DescriptionFont
                    // both go to fontsWithRECT. DescriptionFont is defaulted even when there is no
                    // description.
                    if (item is StiAddressElement address)
                    {
                        if (address.Label != null && address.Label.Length > 0)
                        {
                            if (address.LabelFont == null)
                                address.LabelFont = defaultFont;
                            if (!fontsWithFORM.Contains(address.LabelFont))
                            {
                                fontsWithFORM.Add(address.LabelFont);
                                StringBuilder strBuild = new StringBuilder(address.Label);
                                textForFontList.Add(strBuild);
                            }
                            else
                                textForFontList[fontsWithFORM.IndexOf(address.LabelFont)].Append(address.Label);
                        }
                        if (address.ElementFont == null)
                            address.ElementFont = defaultFont;
                        fontsWithRECT.Add(address.ElementFont);
                        if (address.DescriptionFont == null)
                            address.DescriptionFont = defaultFont;
                        fontsWithRECT.Add(address.DescriptionFont);
                    }
                }
                // Duplicates are removed by Font equality, so a font used by many elements
                // receives the large precache only once.
                foreach (var rectFont in fontsWithRECT)
                {
                    if (!uniqueFonts.Contains(rectFont))
                        uniqueFonts.Add(rectFont);
                }
                // The scan of the whole BMP happens only if some font needs the broad character
                // set.
                if (uniqueFonts.Count > 0)
                {
                    bool chinesePresentUnicodePrecache = false; //0x3400-0x4DBF
                    bool asianPresentUnicodePrecache = false;  //0x4E00-0x9FFF
                    bool jpnkrnPresentUnicodePrecache = false; //0xAC00-0xD7AF
                    bool bulgarianPresentUnicodePrecache = false; //0xE000-0xFAFF
                    bool arabicPresentUnicodePrecache = false; //0xFB50-0xFDFF

                    //char precache check
                    foreach (var str in textForFontList)
                    {
                        // Only the collected known texts are scanned here. Worked example: a label
                        // containing U+4E2D sets asianPresentUnicodePrecache, so the whole
                        // 0x4E00-0x9FFF block is kept for every font in fontsWithRECT.
                        string s = str.ToString();
                        for (int i = 0; i < s.Length; i++)
                        {
                            var character = s[i];
                            if (character >= 0x3400 && character <= 0x4DBF) chinesePresentUnicodePrecache = true;
                            if (character >= 0x4E00 && character <= 0x9FFF) asianPresentUnicodePrecache = true;
                            if (character >= 0xAC00 && character <= 0xD7AF) jpnkrnPresentUnicodePrecache = true;
                            if (character >= 0xE000 && character <= 0xFAFF) bulgarianPresentUnicodePrecache = true;
                            if (character >= 0xFB50 && character <= 0xFDFF) arabicPresentUnicodePrecache = true;
                        }
                    }

                    // Walks every code point from 0x0000 to 0xFFFF. Any block whose flag stayed
                    // false is skipped; every other code point is encoded on its own.
                    for (int i = 0; i <= 0x0ffff; ++i)
                    {
                        if ((!chinesePresentUnicodePrecache && (i >= 0x3400 && i <= 0x4DBF)) || (!asianPresentUnicodePrecache && (i >= 0x4E00 && i <= 0x9FFF)) ||
                                    (!jpnkrnPresentUnicodePrecache && (i >= 0xAC00 && i <= 0xD7AF)) || (!bulgarianPresentUnicodePrecache && (i >= 0xE000 && i <= 0xFAFF)) || (!arabicPresentUnicodePrecache && (i >= 0xFB50 && i <= 0xFDFF)))
                            continue;

                        charscyr[0] = (char)i;
                        // A lone surrogate (0xD800-0xDFFF) cannot be encoded by itself in UTF-16,
                        // so the empty fallback returns 0 bytes and the surrogate is left out.
                        // Every other code point gives 2 bytes and is appended.
                        var bytescount = encodingemtystrings.GetBytes(charscyr, 0, 1, buffertestah, 0);
                        if (bytescount != 0)
                            unicodePrecache.Append(charscyr[0].ToString());
                    }

                    // Each unique font gets the same precache builder. GetFontNumber for a font is
                    // followed immediately by StoreUnicodeSymbolsInMap with that font's text, the
                    // same pairing used everywhere in this class.
                    foreach (Font font in uniqueFonts)
                    {
                        pdfFont.GetFontNumber(font);
                        pdfFont.StoreUnicodeSymbolsInMap(unicodePrecache);
                    }
                }

                // Relies on the parallel-list rule: textForFontList[i] holds all the text
                // collected for fontsWithFORM[i].
                for (int i = 0; i < fontsWithFORM.Count; i++)
                {
                    pdfFont.GetFontNumber(fontsWithFORM[i]);
                    pdfFont.StoreUnicodeSymbolsInMap(textForFontList[i]);
                }
            }
            #endregion
            #region license
            // Evaluated even for an empty container, and again in every recursive panel call.
            trialmode = StiLicenseHelper.LicenseCheck();
            if (trialmode)
            {
                if (tTF == null)
                    tTF = defaultFont;
                // Registers the two trial fonts with the characters of their decoded texts,
                // matching what ExportContainer draws: tTF with tTS and tF with tVS.
                pdfFont.GetFontNumber(tTF);
                StringBuilder str = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tTS)));
                pdfFont.StoreUnicodeSymbolsInMap(str);
                pdfFont.GetFontNumber(tF);
                StringBuilder str0 = new StringBuilder(Encoding.UTF8.GetString(Convert.FromBase64String(tVS)));
                pdfFont.StoreUnicodeSymbolsInMap(str0);
            }
            #endregion
        }

        /// <summary>
        /// Exports the elements of one container onto pdfPage. Element geometry is measured from
        /// drawingArea, while containerFullDrawingArea is the whole area the container covers, and
        /// every geometry value is multiplied by scaleCoefficient. First, each label with
        /// ExceededMargins gets background panels stretched out toward the container edges. Then
        /// every element is exported in order, and last the trial overlay is drawn once while
        /// isFirst is true.
        /// </summary>
        internal static void ExportContainer(StiPdfPage pdfPage, IEnumerable<StiFormElement> container,
            StiRectangleD containerFullDrawingArea, StiRectangleD drawingArea,
            decimal scaleCoefficient, StiForm form)
        {
            bool trialmode;
            foreach (var item in container)
            {
                if (item is StiLabelElement lable)
                {
                    // The flags map crosswise: StiBorderSides.Left sets formHasRightWing and Right
                    // sets formHasLeftWing. The panel built for formHasRightWing starts at
                    // containerFullDrawingArea.X, the left edge, and the one for formHasLeftWing
                    // starts at the label's right edge.
                    bool formHasRightWing = lable.ExceededMargins.HasFlag(StiBorderSides.Left);
                    bool formHasLeftWing = lable.ExceededMargins.HasFlag(StiBorderSides.Right);
                    bool formHasTopWing = lable.ExceededMargins.HasFlag(StiBorderSides.Top);
                    bool formHasBottomWing = lable.ExceededMargins.HasFlag(StiBorderSides.Bottom);
                    // HasFlag(All) is true only when every bit of All is set on ExceededMargins.
                    bool isFormHasWings = lable.ExceededMargins.HasFlag(StiBorderSides.All);
                    // The names are used as they stand: drawingXCoordinate holds the vertical
                    // offset of drawingArea inside the full area, and drawingYCoordinate holds the
                    // horizontal one. Worked example: a full area at Y 0 and drawingArea.Y 30 give
                    // drawingXCoordinate 30.
                    var drawingXCoordinate = drawingArea.Y - containerFullDrawingArea.Y;
                    var drawingYCoordinate = drawingArea.X - containerFullDrawingArea.X;

                    if (isFormHasWings)
                    {
                        formHasRightWing = true;
                        formHasLeftWing = true;
                        formHasTopWing = true;
                        formHasBottomWing = true;
                    }

                    if (formHasRightWing)
                    {
                        // A borderless panel filled with the label's background color. It is built
                        // here and exported like any other element, but it is never added to the
                        // form.
                        var wingPanel = new StiPanelElement()
                        {
                            Label = string.Empty,
                            ElementBackgroundColor = lable.LabelBackgroundColor,
                            ElementPadding = new StiPadding(0),
                        };
                        // Multiplying by 4/3 undoes the 0.75 scale. A scaled offset of 30 becomes
                        // 40 in element units, and the label's X and left padding are added to
                        // that.
                        wingPanel.Width = ((containerFullDrawingArea.X + drawingYCoordinate) * new decimal(4) / new decimal(3) + lable.Geometry.X + item.ElementPadding.Left);
                        wingPanel.Height = (containerFullDrawingArea.Height * new decimal(4) / new decimal(3));
                        wingPanel.Border.PenWidth = 0;

                        // By default the panel spans from the container's left edge to the label's
                        // padded left edge, over the label's padded height. The top, bottom and
                        // both-sides blocks below replace it to stretch the panel upward, downward
                        // or over the full height; when top and bottom are both set, the last
                        // block wins.
                        var rightWingRect = new StiRectangleD(containerFullDrawingArea.X, drawingArea.Y +
                                (lable.Geometry.Y + item.ElementPadding.Top) * scaleCoefficient,
                                containerFullDrawingArea.X + drawingArea.X + (lable.Geometry.X + item.ElementPadding.Left) * scaleCoefficient,
                                (lable.Geometry.Height - item.ElementPadding.Top - item.ElementPadding.Bottom) * scaleCoefficient);

                        if (formHasTopWing)
                        {
                            wingPanel.Height = (drawingXCoordinate * new decimal(4) / new decimal(3) + lable.Geometry.Y + lable.Geometry.Height - lable.ElementPadding.Bottom);
                            rightWingRect = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y,
                                 containerFullDrawingArea.X + drawingYCoordinate + (lable.Geometry.X + lable.ElementPadding.Left) * scaleCoefficient,
                                 (drawingXCoordinate + (lable.Geometry.Y + lable.Geometry.Height + lable.ElementPadding.Top) * scaleCoefficient));
                        }
                        if (formHasBottomWing)
                        {
                            wingPanel.Height = ((containerFullDrawingArea.Height - drawingXCoordinate) * new decimal(4) / new decimal(3) - lable.Geometry.Y
                                - item.ElementPadding.Top);
                            rightWingRect = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y + drawingXCoordinate +
                      (lable.Geometry.Y + item.ElementPadding.Top) * scaleCoefficient,
                      containerFullDrawingArea.X + drawingYCoordinate + (lable.Geometry.X + lable.ElementPadding.Left) * scaleCoefficient,
                      containerFullDrawingArea.Height * new decimal(4) / new decimal(3) - lable.Geometry.Y);
                        }
                        if (formHasTopWing && formHasBottomWing)
                        {
                            wingPanel.Height = (containerFullDrawingArea.Height * new decimal(4) / new decimal(3));
                            rightWingRect = new StiRectangleD(containerFullDrawingArea.X, containerFullDrawingArea.Y,
                        containerFullDrawingArea.X + drawingYCoordinate + (lable.Geometry.X + lable.ElementPadding.Left) *
                        scaleCoefficient,
                        containerFullDrawingArea.Y + containerFullDrawingArea.Height +
                        (lable.Geometry.Y + lable.Geometry.Height + lable.ElementPadding.Top) * scaleCoefficient);
                        }

                        // Wing panels are passed an empty StiRectangleD as their element
                        // rectangle.
                        StiPdfElementConverter.ExportElement(pdfPage, wingPanel, rightWingRect,
                            new StiRectangleD(), form);
                    }
                    if (formHasLeftWing)
                    {
                        var wingPanel = new StiPanelElement()
                        {
                            Label = string.Empty,
                            ElementBackgroundColor = lable.LabelBackgroundColor,
                        };
                        // Unlike the panel on the left edge, this one also sets PenColor to the
                        // background color. PenWidth is still set to 0 below.
                        wingPanel.Border.PenColor = lable.LabelBackgroundColor;
                        var padding = new StiPadding(0);
                        wingPanel.Width = ((containerFullDrawingArea.Width - drawingYCoordinate) * new decimal(4) / new decimal(3)
                            - lable.Geometry.X - item.Geometry.Width + wingPanel.ElementPadding.Right);
                        wingPanel.Height = containerFullDrawingArea.Height;
                        wingPanel.Border.PenWidth = 0;

                        // Starts at the label's padded right edge, which is X plus the item's
                        // Width minus right padding, scaled, and runs to the container's right
                        // edge.
                        var leftWingRect = new StiRectangleD(containerFullDrawingArea.X + drawingYCoordinate + (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                drawingArea.Y + (lable.Geometry.Y + item.ElementPadding.Top) * scaleCoefficient,
                                containerFullDrawingArea.Width - drawingYCoordinate -
                                (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                (lable.Geometry.Height - item.ElementPadding.Top - item.ElementPadding.Bottom) * scaleCoefficient);

                        if (formHasTopWing)
                        {
                            wingPanel.Height = (drawingXCoordinate * new decimal(4) / new decimal(3) + lable.Geometry.Y +
                                lable.Geometry.Height - lable.ElementPadding.Bottom);
                            leftWingRect = new StiRectangleD(containerFullDrawingArea.X + drawingYCoordinate +
                                (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                           containerFullDrawingArea.Y,
                           containerFullDrawingArea.Width - drawingYCoordinate -
                           (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                           (drawingXCoordinate + (lable.Geometry.Y + lable.Geometry.Height + lable.ElementPadding.Top) * scaleCoefficient));
                        }
                        if (formHasBottomWing)
                        {
                            wingPanel.Height = ((containerFullDrawingArea.Height - drawingXCoordinate) * new decimal(4) / new decimal(3) - lable.Geometry.Y - item.ElementPadding.Top);
                            leftWingRect = new StiRectangleD(containerFullDrawingArea.X + drawingYCoordinate + (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                containerFullDrawingArea.Y + drawingXCoordinate + (lable.Geometry.Y + item.ElementPadding.Top) * scaleCoefficient,
                                containerFullDrawingArea.Width - drawingYCoordinate - (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                (containerFullDrawingArea.Height * new decimal(4) / new decimal(3) - lable.Geometry.Y));
                        }

                        if (formHasTopWing && formHasBottomWing)
                        {
                            wingPanel.Height = (containerFullDrawingArea.Height * new decimal(4) / new decimal(3));
                            leftWingRect = new StiRectangleD(containerFullDrawingArea.X + drawingYCoordinate +
                                (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                containerFullDrawingArea.Y,
                                containerFullDrawingArea.Width - drawingYCoordinate -
                                (lable.Geometry.X + item.Geometry.Width - item.ElementPadding.Right) * scaleCoefficient,
                                (containerFullDrawingArea.Y + containerFullDrawingArea.Height + (lable.Geometry.Y + lable.Geometry.Height +
                                lable.ElementPadding.Top) * scaleCoefficient));
                        }
                        StiPdfElementConverter.ExportElement(pdfPage, wingPanel, leftWingRect,
                            new StiRectangleD(), form);
                    }
                    // Top wing: as wide as the label's padded width, from the container's top edge
                    // down to the label's top padding.
                    if (formHasTopWing)
                    {
                        var wingPanel = new StiPanelElement()
                        {
                            Label = string.Empty,
                            ElementBackgroundColor = lable.LabelBackgroundColor
                        };
                        wingPanel.Border.PenColor = lable.LabelBackgroundColor;
                        wingPanel.ElementPadding = new StiPadding(0);
                        wingPanel.Width = lable.Geometry.Width;
                        wingPanel.Height = (drawingXCoordinate * new decimal(4) / new decimal(3) +
                            lable.Geometry.Y + item.ElementPadding.Top);
                        wingPanel.Border.PenWidth = 0;

                        // Worked example: with scale 0.75, drawingXCoordinate 30, label Y 20 and
                        // top padding 4, the height is 30 + (4 + 20 + 4) * 0.75 = 51, because
                        // lable and item are the same element and its top padding is counted
                        // twice.
                        var topWingRect = new StiRectangleD(drawingArea.X + (lable.Geometry.X + item.ElementPadding.Left) *
                            scaleCoefficient, containerFullDrawingArea.Y,
                            (lable.Geometry.Width - item.ElementPadding.Left - item.ElementPadding.Right) * scaleCoefficient,
                            (drawingXCoordinate + (lable.ElementPadding.Top + lable.Geometry.Y + item.ElementPadding.Top) * scaleCoefficient));

                        StiPdfElementConverter.ExportElement(pdfPage, wingPanel, topWingRect,
                            new StiRectangleD(), form);
                    }

                    // Bottom wing: from just above the label's bottom padding down to the bottom
                    // of the full area.
                    if (formHasBottomWing)
                    {
                        var wingPanel = new StiPanelElement()
                        {
                            Label = string.Empty,
                            ElementBackgroundColor = lable.LabelBackgroundColor,
                        };
                        wingPanel.Border.PenColor = lable.LabelBackgroundColor;
                        wingPanel.ElementPadding = new StiPadding(0);
                        wingPanel.Width = lable.Geometry.Width;
                        // This height divides by scaleCoefficient instead of multiplying by 4/3.
                        // With 0.75, both give the same factor up to decimal rounding.
                        wingPanel.Height = (containerFullDrawingArea.Height - drawingArea.Y) / scaleCoefficient -
                            lable.Geometry.Height - lable.Geometry.Y;
                        wingPanel.Border.PenWidth = 0;

                        // Worked example: full height 600, drawingArea.Y 30, label Y 20, label
                        // height 40 and scale 0.75 give a rectangle height of 600 - 30 - 60 * 0.75
                        // = 525.
                        var bottomWingRect = new StiRectangleD(drawingArea.X + (lable.Geometry.X + item.ElementPadding.Left) * scaleCoefficient,
                            drawingArea.Y + (lable.Geometry.Height + lable.Geometry.Y - item.ElementPadding.Bottom) * scaleCoefficient,
                            (lable.Geometry.Width - item.ElementPadding.Left - item.ElementPadding.Right) * scaleCoefficient,
                            containerFullDrawingArea.Height - drawingArea.Y - (lable.Geometry.Height + lable.Geometry.Y) * scaleCoefficient);

                        StiPdfElementConverter.ExportElement(pdfPage, wingPanel, bottomWingRect,
                            new StiRectangleD(), form);
                    }
                }
            }

            // Runs after the wing loop, so all wing panels are exported before any element of the
            // container.
            foreach (var item in container)
            {
                StiRectangleGeometry geometry = item.Geometry;
                // Worked example with scale 0.75: drawingArea.X 36, geometry X 100 and Width 200,
                // and padding 4 on each side give drawingArea1 X = 36 + 75 + 3 = 114 and width
                // (200 - 8) * 0.75 = 144, while elementRect has X 111 and width 150. The first
                // rectangle excludes padding; the second covers the element's full geometry.
                var drawingArea1 = new StiRectangleD(drawingArea.X + geometry.X * scaleCoefficient + item.ElementPadding.Left * scaleCoefficient,
                                     drawingArea.Y + geometry.Y * scaleCoefficient + item.ElementPadding.Top * scaleCoefficient,
                                     (geometry.Width - item.ElementPadding.Left - item.ElementPadding.Right) * scaleCoefficient,
                                     (geometry.Height - item.ElementPadding.Top - item.ElementPadding.Bottom) * scaleCoefficient);
                var elementRect = new StiRectangleD(drawingArea.X + geometry.X * scaleCoefficient, drawingArea.Y + geometry.Y * scaleCoefficient,
                    (geometry.Width) * scaleCoefficient, (geometry.Height) * scaleCoefficient);
                // Each element is handed both rectangles; how it uses them is up to
                // StiPdfElementConverter.ExportElement.
                StiPdfElementConverter.ExportElement(pdfPage, item, drawingArea1, elementRect, form);
            }
            #region license

            // Evaluated on every call, but the overlay is drawn only while the shared isFirst flag
            // is still true. The flag is cleared at the end, so later calls draw nothing until it
            // is reset.
            trialmode = StiLicenseHelper.LicenseCheck();
            if (trialmode && isFirst)
            {
                var pdfText = new StiPdfText(pdfPage);
                var pdfText1 = new StiPdfText(pdfPage);
                // Falls back to the static 9-point default if either trial font is null.
                if (tTF == null)
                    tTF = defaultFont;
                if (tF == null)
                    tF = defaultFont;
                pdfText1.Font = tF;
                // Opaque red. The text is centered horizontally at the top: x = (page width - text
                // width) / 2, so a 600-wide page and 100-wide text give 250.
                pdfText1.TextColor = Color.FromArgb(255, 255, 0, 0);
                pdfText1.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tVS));
                pdfText1.Margin = new StiPadding(0, 0, 0, 0);

                var rectangleLayout = new StiGridLayout(1, 1);
                rectangleLayout.Add(pdfText1, 0, 0);
                var eSize0 = StiPdfUtils.MeasureSize(pdfText1.TextLetters, pdfText1.Font);
                StiRectangleD eRect0 = new StiRectangleD((pdfPage.Width - (decimal)eSize0.Width) / 2, 0, (decimal)eSize0.Width, (decimal)eSize0.Height);
                rectangleLayout.Arrange(eRect0);
                pdfText.Font = tTF;
                // Black with alpha 50 of 255, so this line is drawn faint.
                pdfText.TextColor = Color.FromArgb(50, 0, 0, 0);
                pdfText.TextLetters = Encoding.UTF8.GetString(Convert.FromBase64String(tTS));
                pdfText.Margin = new StiPadding(0, 0, 0, 0);

                var rectangleLayout1 = new StiGridLayout(1, 1);
                rectangleLayout1.Add(pdfText, 0, 0);

                var eSize = StiPdfUtils.MeasureSize(pdfText.TextLetters, pdfText.Font);

                // Placed 11 units from the left and 8 above the bottom edge. The hyperlink below
                // gets exactly the same rectangle, so it covers this text.
                StiRectangleD eRect = new StiRectangleD(11, pdfPage.Height - (decimal)eSize.Height - 8, (decimal)eSize.Width, (decimal)eSize.Height);
                rectangleLayout1.Arrange(eRect);

                var hyper = new StiPdfHyperLink(pdfPage);
                hyper.X = 11;
                hyper.Y = pdfPage.Height - (decimal)eSize.Height - 8;
                hyper.Width = (decimal)eSize.Width;
                hyper.Height = (decimal)eSize.Height;

                var linklayout = new StiGridLayout(1, 1);
                linklayout.Add(hyper, 0, 0);
                StiRectangleD rectlink = new StiRectangleD(hyper.X, hyper.Y,
                    hyper.Width, hyper.Height);
                linklayout.Arrange(rectlink);

                // A 200 by 52 image whose bytes come from SL.IB. It is set visible and read-only.
                var stiPDFWatermark = new StiPdfImage(pdfPage);
                stiPDFWatermark.Width = 200;
                stiPDFWatermark.Height = 52;
                stiPDFWatermark.IsVisible = true;
                stiPDFWatermark.IsReadOnly = true;
                stiPDFWatermark.IsObligatory = false;
                stiPDFWatermark.ImageByte = SL.IB;
                stiPDFWatermark.Margin = new StiPadding(0, 0, 0, 0);

                var layout0 = new StiGridLayout(1, 1);
                layout0.Add(stiPDFWatermark, 0, 0);
                // X = page width - 200 + 40 and Y = page height - 52 + 10. On a 600 by 800 page
                // the image spans x 440 to 640 and y 758 to 810, reaching 40 past the right edge
                // and 10 past the bottom.
                StiRectangleD rect0 = new StiRectangleD(pdfPage.Width - (decimal)stiPDFWatermark.Width + 40, pdfPage.Height -
                    (decimal)stiPDFWatermark.Height + 10, (decimal)stiPDFWatermark.Width, (decimal)stiPDFWatermark.Height);
                layout0.Arrange(rect0);
                // Cleared so that no further ExportContainer call draws a second overlay until
                // ExportToPdf sets the flag again for the next page.
                isFirst = false;
            }

            #endregion
        }
    }
}
