/*
 * Builds a fillable PDF form as one byte array from pages, their drawn fields and a set of
 * document-level objects. Save sorts each page's drawings and groups radio buttons and check
 * boxes, then runs three passes with the same branches and order: AddObjects lists the objects to
 * emit, CreatIds numbers them from GlobalID, and the byte pass writes them. Shared objects such as
 * the JS stream block, the check box font pair and the first signature XObject are emitted at most
 * once, guarded by per-pass flags. RenderFontTable numbers and renders the fonts, whose bytes go
 * last before the cross-reference table.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.SignatureFonts;
using Stimulsoft.Form.Pdf.Export.Button;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;
using Stimulsoft.Form.Pdf.Export.DigitalSignature;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.JS;
using Stimulsoft.Form.Pdf.Export.JsLib;
using Stimulsoft.Form.Pdf.Export.Link;
using Stimulsoft.Form.Pdf.Export.ListBox;
using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.RadioButton;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Watermark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Document
{
    /// <summary>
    /// Holds the whole state of one exported form. The constructor creates all document-level
    /// objects and the first page, callers add drawings to pages, and Save then changes this
    /// instance: it appends to PdfObjects, advances GlobalID and creates group parents.
    /// </summary>
    internal class StiPdfDocument
    {
        #region Properties
        /// <summary>
        /// Document information strings. The constructor sets all six, and both dates are formatted
        /// from the same Date value, so CreateDate and ModDate start out equal.
        /// </summary>
        internal string Producer { get; set; }
        internal string Creator { get; set; }
        internal string Subject { get; set; }
        internal string Title { get; set; }
        internal string CreateDate { get; set; }
        internal string ModDate { get; set; }

        /// <summary>
        /// The two encoding objects are always numbered and written, after every page's objects and
        /// just before the font table.
        /// </summary>
        internal StiPdfAllFontsEncoding AllFontsEncoding { get; set; }
        internal StiPdfEncoding Encoding { get; set; }
        /// <summary>
        /// Shared check box font pair. It is numbered and written only with the first check box met
        /// in page order, and not at all when the form has no check boxes.
        /// </summary>
        internal StiPdfCheckBoxBaseFont CheckBoxBaseFont { get; set; }
        internal StiPdfCheckBoxFontName CheckBoxFontName { get; set; }
        /// <summary>
        /// One appearance XObject shared by all signature fields. Only the first signature drawing
        /// causes it to be numbered and written; each signature then adds only its own annotation.
        /// </summary>
        internal StiPdfDigitalSignatureXObjectFirst DigitalSignatureXObjectFirst { get; set; }
        /// <summary>
        /// The nine JS objects from here to JSStreamThirdLink form one block that is always handled
        /// together in a fixed order: JSStreamFirst, Second, Third, JSNamesLink, JSNames,
        /// JSCondition, then the three link streams. The block is emitted at most once. It goes
        /// with the first page when FunctionCollection is not empty, or else at the first text box,
        /// number box or date box carrying script, or at the first attach-files button.
        /// </summary>
        internal StiPdfJSConditions JSCondition { get; set; }
        internal StiPdfJSNames JSNames { get; set; }
        internal StiPdfJSNamesLink JSNamesLink { get; set; }
        internal StiPdfJSStreamFirst JSStreamFirst { get; set; }
        internal StiPdfJSStreamFirstLink JSStreamFirstLink { get; set; }
        internal StiPdfJSStreamSecond JSStreamSecond { get; set; }
        internal StiPdfJSStreamSecondLink JSStreamSecondLink { get; set; }
        internal StiPdfJSStreamThird JSStreamThird { get; set; }
        internal StiPdfJSStreamThirdLink JSStreamThirdLink { get; set; }
        /// <summary>
        /// The header bytes open the file. The header gets no ID and is not added to PdfObjects.
        /// </summary>
        internal StiPdfHeader Header { get; set; }
        internal StiPdfCatalog Catalog { get; set; }
        internal StiPdfRequisites Requisites { get; set; }
        internal StiPdfColorSpace ColorSpace { get; set; }
        internal StiPdfPagesTree PagesTree { get; set; }
        internal StiPdfStuctTreeRoot StuctTreeRoot { get; set; }
        internal StiPdfOCG Ocg { get; set; }
        internal StiPdfProcSet ProcSet { get; set; }
        internal StiPdfPattern Pattern { get; set; }
        internal StiPdfGS Gs { get; set; }
        internal StiPdfMetadata Metadata { get; set; }
        internal StiPdfN3Stream N3Stream { get; set; }
        internal StiPdfOutputIntent ColorOutput { get; set; }
        /// <summary>
        /// Xref is written last, after the font table. It is never given an ID and never added to
        /// PdfObjects.
        /// </summary>
        internal StiPdfXref Xref { get; set; }
        /// <summary>
        /// Pages in output order. The constructor adds one page, and RenderFontTable builds all
        /// font objects against Pages[0], so the list must not be empty when Save runs.
        /// </summary>
        internal List<StiPdfPage> Pages { get; set; } = new List<StiPdfPage>();
        /// <summary>
        /// Document-level JavaScript functions. When any exist, each FunctionCode is numbered right
        /// after Ocg and its ID is stored in JsFunctionIds under the function name. Its bytes come
        /// from FunctionCode.Save(CodeString). A non-empty collection also puts the shared JS block
        /// on the first page.
        /// </summary>
        internal List<StiPdfJSFunction> FunctionCollection = new List<StiPdfJSFunction>();
        /// <summary>
        /// Objects in emission order. AddObjects fills it first, and RenderFontTable then appends
        /// the font objects. Header and Xref are not in it. The order here, the ID order from
        /// CreatIds and the byte order in Save must agree, so an object added to one pass needs the
        /// same branch in the other two.
        /// </summary>
        internal List<StiPdfObject> PdfObjects { get; set; } = new List<StiPdfObject>();
        /// <summary>
        /// One parent per distinct radio button GroupName, built by CalculateRadioButton. A parent
        /// is shared by all buttons of its group, so its IsAdd, IsAddID and IsSave flags make each
        /// pass emit it only once, at its first member.
        /// </summary>
        internal List<StiPdfRadioButtonOneGroupParent> RadioButtonOneGroupParent { get; set; } = new List<StiPdfRadioButtonOneGroupParent>();
        /// <summary>
        /// Check box parents grouped the same way by GroupName, built by CalculateCheckBox.
        /// </summary>
        internal List<StiPdfCheckBoxOneGroupParent> CheckBoxOneGroupParent { get; set; } = new List<StiPdfCheckBoxOneGroupParent>();
        /// <summary>
        /// Font data for the whole document. Its fonts array sets how many font entries
        /// RenderFontTable writes, fontList supplies each font's name, style and binary data, and
        /// UseUnicode picks which object set each font gets.
        /// </summary>
        internal StiPdfFonts PdfFontsInfo { get; set; }
        /// <summary>
        /// Next free PDF object number. It starts at 1 because object 0 is reserved in the
        /// cross-reference table. Each assignment takes the current value and then increments it,
        /// so IDs are consecutive in assignment order. Example: Catalog gets 1, Requisites 2,
        /// ColorSpace 3, PagesTree 4, StuctTreeRoot 5 and Ocg 6.
        /// </summary>
        internal int GlobalID { get; set; } = 1;

        /// <summary>
        /// Filled by RenderFontTable. The key is the number PdfFontsInfo.GetFontNumber returns for
        /// a font rebuilt from the family, size and style; the value is that font's FontType ID.
        /// When a font number repeats, the later index overwrites the entry.
        /// </summary>
        internal Dictionary<int, int> fontIds = new Dictionary<int, int>();
        /// <summary>
        /// One ID per font, in font index order: the FontType ID in Unicode mode, otherwise the
        /// BaseFontSecond ID.
        /// </summary>
        internal List<int> FontTypesIds = new List<int>();
        /// <summary>
        /// Maps each document-level function Name to its FunctionCode ID, filled in CreatIds.
        /// Hashtable.Add throws ArgumentException on a duplicate key, so two functions with the
        /// same Name fail there.
        /// </summary>
        internal Hashtable JsFunctionIds = new Hashtable();

        internal bool IsCompressed { get; set; } = true;
        /// <summary>
        /// Timestamp for the document dates. The constructor sets it again and formats CreateDate
        /// and ModDate from it.
        /// </summary>
        internal DateTime Date = DateTime.Now;
        /// <summary>
        /// When any of the three PDF/A flags is set, the passes skip image JS, text box JS,
        /// hyperlinks and masks, number box JS and range checks, and all date box script, format,
        /// keystroke and range objects. Number box format and keystroke objects, and every button
        /// action, are emitted whatever these flags say.
        /// </summary>
        internal bool PdfA1 { get; set; }
        internal bool PdfA2 { get; set; }
        internal bool PdfA3 { get; set; }
        internal bool DocumentIsReadOnly { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Produces the complete file bytes, and the order of its steps matters. Drawings are
        /// sorted first so every pass sees the same sequence. Groups are built before AddObjects
        /// needs their parents. IDs are assigned before any object is saved so that references can
        /// be written. The font table is rendered after CreatIds, so fonts take the highest IDs and
        /// are appended just before Xref.
        /// </summary>
        internal byte[] Save()
        {
            foreach (var page in this.Pages)
            {
                // OrderBy is stable, so drawings with equal DrawingOrder keep their insertion
                // order. Writing the sorted list back into ObjectDrawings makes AddObjects and
                // CreatIds, which read that property, walk the same order as the byte pass below.
                var pageObjects = page.ObjectDrawings.OrderBy(draw => draw.DrawingOrder);
                page.ObjectDrawings = pageObjects.ToList();
            }

            var bytes = new List<byte>();
            // Once-only flags local to this pass. readJs guards the shared check box font pair,
            // digitalSignatureXObjectFirstValue guards the shared signature XObject, and isFirstJS
            // guards the JS block. AddObjects and CreatIds keep their own copies with the same
            // logic, so each shared object is listed, numbered and written at most once, at the
            // same point.
            bool readJs = true;
            bool digitalSignatureXObjectFirstValue = true;
            bool isFirstJS = true;

            // Font bytes are produced before the page loop, because RenderFontTable also assigns
            // their IDs, but they are appended only at the end.
            var fontsStream = new List<byte>();
            // Collects script text from text boxes, number boxes and current-date boxes across the
            // whole document. It is never reset between pages.
            string jsText = "";
            // Creates the group parents and attaches a group annotation to each radio button and
            // check box. AddObjects and the later steps dereference those annotations, so these
            // calls must come first.
            CalculateRadioButton();
            CalculateCheckBox();

            // Fills PdfObjects in emission order, then CreatIds numbers the same objects in the
            // same order.
            AddObjects(this.PdfObjects);
            CreatIds();

            // The document-level objects open the body, in the same order CreatIds numbered them.
            bytes.AddRange(this.Header.Save());
            bytes.AddRange(this.Catalog.Save());
            bytes.AddRange(this.Requisites.Save());
            bytes.AddRange(this.ColorSpace.Save());
            bytes.AddRange(this.PagesTree.Save());
            bytes.AddRange(this.StuctTreeRoot.Save());
            bytes.AddRange(this.Ocg.Save());
            // Function code objects follow Ocg, in the same positions they took in the ID
            // sequence.
            if (this.FunctionCollection.Count > 0)
            {
                foreach (var function in FunctionCollection)
                {
                    bytes.AddRange(function.FunctionCode.Save(function.CodeString));
                }
            }
               
            // Only Pages[0] is passed, so the font objects are built against the first page
            // whichever page uses the font.
            fontsStream.AddRange(this.RenderFontTable(this.Pages[0], fontIds, FontTypesIds));
            foreach (var page in this.Pages)
            {
                // Each page writes its media and contents, then its link object only when the page
                // has drawings, the same condition AddObjects and CreatIds use.
                bytes.AddRange(page.Media.Save());
                bytes.AddRange(page.Contents.Save());
                if (page.ObjectDrawings.Count > 0) bytes.AddRange(page.Link.Save());
                // When there are document-level functions, the shared JS streams are written once,
                // with the first page, and isFirstJS is cleared. Clearing it keeps the field branches below
                // from writing those streams again.
                if (this.FunctionCollection.Count > 0 && isFirstJS)
                {
                    bytes.AddRange(this.JSStreamFirst.Save(page));
                    bytes.AddRange(this.JSStreamSecond.Save(page));
                    bytes.AddRange(this.JSStreamThird.Save(page));
                    bytes.AddRange(this.JSNamesLink.Save(page));
                    bytes.AddRange(this.JSNames.Save(page));
                    bytes.AddRange(this.JSCondition.Save());
                    bytes.AddRange(JSStreamFirstLink.Save(page));
                    bytes.AddRange(JSStreamSecondLink.Save(page));
                    bytes.AddRange(JSStreamThirdLink.Save(page));
                    isFirstJS = false;
                }
                foreach (var draw in page.ObjectDrawings)
                {
                    // Image: the annotation comes first, then the script unless PDF/A is set. Next
                    // comes either the placeholder XObject when ImageByte is null or, when it
                    // holds data, five objects: ICC profile, two XObjects, content and mask. A
                    // hyperlink object goes between these when HyperLinkString is non-empty.
                    if (draw is StiPdfImage image)
                    {
                        bytes.AddRange(image.ImageAnnot.Save(page, image));
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            bytes.AddRange(image.ImageJS.Save());
                        }
                        if (image.ImageByte == null) bytes.AddRange(image.ImageXObjectWithoutImage.Save(image));
                        if (!string.IsNullOrEmpty(image.HyperLinkString)) bytes.AddRange(image.HyperLink.Save(image));
                        if (image.ImageByte != null)
                        {
                            bytes.AddRange(image.ImageICCBased.Save(page));
                            bytes.AddRange(image.ImageXObject.Save(image));
                            bytes.AddRange(image.ImageXObjectSecond.Save(image));
                            bytes.AddRange(image.ImageContent.Save(page, image));
                            bytes.AddRange(image.ImageMask.Save(page, image));
                        }
                    }
                    // A watermark without image data emits nothing; one with data adds an XObject
                    // and a content stream.
                    if (draw is StiPdfWatermark watermark && watermark.ImageByte != null)
                    {
                        bytes.AddRange(watermark.WatermarkXobject.Save(page));
                        bytes.AddRange(watermark.WatermarkContent.Save());
                    }
                    // Each radio button has four appearance XObjects of its own plus its group
                    // annotation. The group parent is written before the annotation of its first
                    // member.
                    if (draw is StiPdfRadioButton radioButton)
                    {
                        bytes.AddRange(radioButton.RadioButtonXObjectFirst.Save(radioButton));
                        bytes.AddRange(radioButton.RadioButtonXObjectSecond.Save(radioButton));
                        bytes.AddRange(radioButton.RadioButtonXObjectThird.Save(radioButton));
                        bytes.AddRange(radioButton.RadioButtonXObjectFourth.Save(radioButton));
                        // IsSave marks the parent as written, so later buttons of the same group
                        // skip it. Example: buttons A and B in group G, on pages 1 and 2, write
                        // G's parent once, with A, and then each writes its own annotation.
                        if (!radioButton.RadioButtonOneGroupAnnot.GroupParent.IsSave)
                        {
                            bytes.AddRange(radioButton.RadioButtonOneGroupAnnot.GroupParent.Save(page));
                            radioButton.RadioButtonOneGroupAnnot.GroupParent.IsSave = true;
                        }
                        bytes.AddRange(radioButton.RadioButtonOneGroupAnnot.Save(page));
                    }
                    // Check boxes keep the XObject order First, Third, Second, Fourth in all three
                    // passes, which fixes which of them gets the lower IDs.
                    if (draw is StiPdfCheckBox checkBox)
                    {
                        // The shared base font and font name objects are written before the first
                        // check box's own objects.
                        if (readJs)
                        {
                            bytes.AddRange(CheckBoxBaseFont.Save());
                            bytes.AddRange(CheckBoxFontName.Save());
                            readJs = false;
                        }
                        bytes.AddRange(checkBox.CheckBoxXObjectFirst.Save());
                        bytes.AddRange(checkBox.CheckBoxXObjectThird.Save());
                        bytes.AddRange(checkBox.CheckBoxXObjectSecond.Save(checkBox));
                        bytes.AddRange(checkBox.CheckBoxXObjectFourth.Save(checkBox));
                        if (!checkBox.CheckBoxOneGroupAnnot.GroupParent.IsSave)
                        {
                            bytes.AddRange(checkBox.CheckBoxOneGroupAnnot.GroupParent.Save(page));
                            checkBox.CheckBoxOneGroupAnnot.GroupParent.IsSave = true;
                        }
                        bytes.AddRange(checkBox.CheckBoxOneGroupAnnot.Save(page));
                    }
                    // Text box: the XObject and annotation are always written. Without PDF/A, IsJS
                    // adds the script, and hyperlink and mask objects follow when their strings
                    // are non-empty.
                    if (draw is StiPdfTextBox textBox)
                    {
                        bytes.AddRange(textBox.TextBoxXObject.Save(textBox.Font));
                        bytes.AddRange(textBox.TextBoxAnnot.Save(page));
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (textBox.IsJS)
                            {
                                bytes.AddRange(textBox.TextBoxJS.Save(textBox));
                                // The field's script text is gathered for the page's auto-run
                                // object, which is written after the drawings loop.
                                jsText += textBox.JSCodeString;
                                // If no earlier page or field has emitted the shared JS block, it
                                // is written here, right after this field's script. CreatIds
                                // numbered it at the same point.
                                if (isFirstJS)
                                {
                                    bytes.AddRange(JSStreamFirst.Save(page));
                                    bytes.AddRange(JSStreamSecond.Save(page));
                                    bytes.AddRange(JSStreamThird.Save(page));
                                    bytes.AddRange(JSNamesLink.Save(page));
                                    bytes.AddRange(JSNames.Save(page));
                                    bytes.AddRange(JSCondition.Save());
                                    bytes.AddRange(JSStreamFirstLink.Save(page));
                                    bytes.AddRange(JSStreamSecondLink.Save(page));
                                    bytes.AddRange(JSStreamThirdLink.Save(page));
                                    isFirstJS = false;
                                }
                            }
                            if (!string.IsNullOrEmpty(textBox.HyperLinkString)) bytes.AddRange(textBox.HyperLink.Save(textBox));
                            if (!string.IsNullOrEmpty(textBox.MaskString)) bytes.AddRange(textBox.Mask.Save(textBox));
                        }
                    }
                    // Number box: without PDF/A, IsJS adds two script objects and the shared
                    // block. Otherwise IsMinMaxValues adds only the range check, so a box with
                    // both script and limits gets no range-check object.
                    if (draw is StiPdfNumberBox numberBox)
                    {
                        bytes.AddRange(numberBox.NumberBoxXObject.Save(numberBox.Font));
                        bytes.AddRange(numberBox.NumberBoxAnnot.Save(page, numberBox));
                        bytes.AddRange(numberBox.NumberBoxNumberFormat.Save());
                        bytes.AddRange(numberBox.NumberBoxNumberKeystroke.Save());

                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (numberBox.IsJS)
                            {
                                bytes.AddRange(numberBox.NumberBoxJS.Save(numberBox));
                                bytes.AddRange(numberBox.NumberBoxJSCode.Save(numberBox));
                                jsText += numberBox.JSCodeString;
                                if (isFirstJS)
                                {
                                    bytes.AddRange(JSStreamFirst.Save(page));
                                    bytes.AddRange(JSStreamSecond.Save(page));
                                    bytes.AddRange(JSStreamThird.Save(page));
                                    bytes.AddRange(JSNamesLink.Save(page));
                                    bytes.AddRange(JSNames.Save(page));
                                    bytes.AddRange(JSCondition.Save());
                                    bytes.AddRange(JSStreamFirstLink.Save(page));
                                    bytes.AddRange(JSStreamSecondLink.Save(page));
                                    bytes.AddRange(JSStreamThirdLink.Save(page));
                                    isFirstJS = false;
                                }
                            }
                            else if (numberBox.IsMinMaxValues)
                            {
                                bytes.AddRange(numberBox.NumberBoxRageValidate.Save(numberBox));
                            }
                        }
                    }
                    // Date box: the XObject and annotation always come first.
                    if (draw is StiPdfDateTimeBox dateTimeBox)
                    {
                        bytes.AddRange(dateTimeBox.DateTimeBoxXObject.Save(dateTimeBox.Font));
                        bytes.AddRange(dateTimeBox.DateTimeBoxAnnot.Save(page, dateTimeBox));

                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            // Without PDF/A there are three cases. IsJS without IsCurrentDate
                            // writes the script only: no format, keystroke or range check, and no
                            // text added to jsText. IsJS with IsCurrentDate writes the script,
                            // format, keystroke and an optional range check, and adds its text to
                            // jsText. Not IsJS writes format, keystroke and an optional range
                            // check.
                            if (dateTimeBox.IsJS && !dateTimeBox.IsCurrentDate)
                            {
                                bytes.AddRange(dateTimeBox.DateTimeBoxJS.Save(dateTimeBox));
                                if (isFirstJS)
                                {
                                    bytes.AddRange(JSStreamFirst.Save(page));
                                    bytes.AddRange(JSStreamSecond.Save(page));
                                    bytes.AddRange(JSStreamThird.Save(page));
                                    bytes.AddRange(JSNamesLink.Save(page));
                                    bytes.AddRange(JSNames.Save(page));
                                    bytes.AddRange(JSCondition.Save());
                                    bytes.AddRange(JSStreamFirstLink.Save(page));
                                    bytes.AddRange(JSStreamSecondLink.Save(page));
                                    bytes.AddRange(JSStreamThirdLink.Save(page));
                                    isFirstJS = false;
                                }
                            }
                            else if (dateTimeBox.IsJS && dateTimeBox.IsCurrentDate)
                            {
                                bytes.AddRange(dateTimeBox.DateTimeBoxJS.Save(dateTimeBox));
                                bytes.AddRange(dateTimeBox.DateTimeBoxDateFormat.Save());
                                bytes.AddRange(dateTimeBox.DateTimeBoxDateKeystroke.Save());
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    bytes.AddRange(dateTimeBox.DateTimeBoxRageValidate.Save(dateTimeBox));
                                }
                                jsText += dateTimeBox.JSCodeString;
                                if (isFirstJS)
                                {
                                    bytes.AddRange(JSStreamFirst.Save(page));
                                    bytes.AddRange(JSStreamSecond.Save(page));
                                    bytes.AddRange(JSStreamThird.Save(page));
                                    bytes.AddRange(JSNamesLink.Save(page));
                                    bytes.AddRange(JSNames.Save(page));
                                    bytes.AddRange(JSCondition.Save());
                                    bytes.AddRange(JSStreamFirstLink.Save(page));
                                    bytes.AddRange(JSStreamSecondLink.Save(page));
                                    bytes.AddRange(JSStreamThirdLink.Save(page));
                                    isFirstJS = false;
                                }
                            }
                            else
                            {
                                bytes.AddRange(dateTimeBox.DateTimeBoxDateFormat.Save());
                                bytes.AddRange(dateTimeBox.DateTimeBoxDateKeystroke.Save());
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    bytes.AddRange(dateTimeBox.DateTimeBoxRageValidate.Save(dateTimeBox));
                                }
                            }
                        }
                    }
                    // List boxes and drop-down boxes emit an XObject and an annotation, with no
                    // script and no PDF/A check.
                    if (draw is StiPdfListBox listBox)
                    {
                        bytes.AddRange(listBox.ListBoxXObject.Save());
                        bytes.AddRange(listBox.ListBoxAnnot.Save(page));
                    }
                    if (draw is StiPdfDropDownBox dropDownBox)
                    {
                        bytes.AddRange(dropDownBox.DropDownBoxXObject.Save(page, dropDownBox.Font));
                        bytes.AddRange(dropDownBox.DropDownBoxAnnot.Save(page));
                    }
                    // Only the first signature writes the shared XObject; every signature writes
                    // its own annotation.
                    if (draw is StiPdfDigitalSignature digitalSignature)
                    {
                        if (digitalSignatureXObjectFirstValue)
                        {
                            bytes.AddRange(DigitalSignatureXObjectFirst.Save(digitalSignature));
                            digitalSignatureXObjectFirstValue = false;
                        }
                        bytes.AddRange(digitalSignature.DigitalSignatureAnnot.Save(page));
                    }
                    // Button: the annotation and XObject are always written, then exactly one
                    // action branch, chosen in the priority IsClearForm, IsSendForm,
                    // IsAttachFiles, otherwise plain script. Example: a button with both
                    // IsSendForm and IsAttachFiles set gets only the send-form objects.
                    if (draw is StiPdfButton button)
                    {
                        bytes.AddRange(button.ButtonAnnot.Save(page, button));
                        bytes.AddRange(button.ButtonXObject.Save(page, button));
                        if (button.IsClearForm)
                        {
                            bytes.AddRange(button.ButtonClearForm.Save());
                        }
                        else if (button.IsSendForm)
                        {
                            bytes.AddRange(button.ButtonSendForm.Save(button));
                            // For send-form buttons the extra script object exists only when
                            // JSCodeString is non-empty.
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                bytes.AddRange(button.ButtonJSCode.Save(button));
                            }
                        }
                        else if (button.IsAttachFiles)
                        {
                            // Attach-files buttons also need the shared JS block, which is emitted
                            // here if nothing earlier did.
                            bytes.AddRange(button.ButtonAttachedFilesJSLink.Save(button));
                            bytes.AddRange(button.ButtonAttachedFilesJSCode.Save(button));
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                bytes.AddRange(button.ButtonJSCode.Save(button));
                            }
                            if (isFirstJS)
                            {
                                bytes.AddRange(JSStreamFirst.Save(page));
                                bytes.AddRange(JSStreamSecond.Save(page));
                                bytes.AddRange(JSStreamThird.Save(page));
                                bytes.AddRange(JSNamesLink.Save(page));
                                bytes.AddRange(JSNames.Save(page));
                                bytes.AddRange(JSCondition.Save());
                                bytes.AddRange(JSStreamFirstLink.Save(page));
                                bytes.AddRange(JSStreamSecondLink.Save(page));
                                bytes.AddRange(JSStreamThirdLink.Save(page));
                                isFirstJS = false;
                            }
                        }
                        else
                        {
                            // In the fallback branch the button's script object is written even
                            // when JSCodeString is empty.
                            bytes.AddRange(button.ButtonJSCode.Save(button));
                        }
                    }
                    // Hyperlink drawings emit an annotation and a URI object.
                    if (draw is StiPdfHyperLink hyperLink)
                    {
                        bytes.AddRange(hyperLink.HyperLinkAnnot.Save());
                        bytes.AddRange(hyperLink.HyperLinkUri.Save());
                    }
                }
                // Every page ends with its auto-run object, which receives the script text
                // gathered so far. Because jsText is not reset, page 2 receives page 1's field
                // scripts as well as its own.
                bytes.AddRange(page.JSAutoRun.Save(jsText));
            }

            // The tail objects follow all pages in the order CreatIds numbered them, ending with
            // Encoding.
            bytes.AddRange(this.ProcSet.Save());
            bytes.AddRange(this.Pattern.Save());
            bytes.AddRange(this.Gs.Save());
            bytes.AddRange(this.Metadata.Save());
            bytes.AddRange(this.N3Stream.Save());
            bytes.AddRange(this.ColorOutput.Save());
            bytes.AddRange(this.AllFontsEncoding.Save());
            bytes.AddRange(this.Encoding.Save());
            // Font objects carry the highest IDs, so appending them after Encoding keeps the byte
            // order the same as the ID order.
            bytes.AddRange(fontsStream);
            // Xref is saved after every object has been numbered and written, including the fonts
            // that RenderFontTable added to PdfObjects.
            bytes.AddRange(this.Xref.Save());

            return bytes.ToArray();
        }

        /// <summary>
        /// Appends to the list it is given; Save passes PdfObjects itself. Its branch structure is
        /// the same as in Save and CreatIds, and Header and Xref are left out.
        /// </summary>
        internal void AddObjects(List<StiPdfObject> PdfObjects)
        {
            PdfObjects.Add(this.Catalog);
            PdfObjects.Add(this.Requisites);
            PdfObjects.Add(this.ColorSpace);
            PdfObjects.Add(this.PagesTree);
            PdfObjects.Add(this.StuctTreeRoot);
            PdfObjects.Add(this.Ocg);
            if (this.FunctionCollection.Count > 0)
            {
                foreach (var function in FunctionCollection)
                {
                    PdfObjects.Add(function.FunctionCode);
                }
            }

            bool digitalSignatureXObjectFirstValue = true;
            bool readJs = true;
            bool isFirstJS = true;
            foreach (var page in Pages)
            {
                PdfObjects.Add(page.Media);
                PdfObjects.Add(page.Contents);
                // The link object is listed only for pages with drawings, as in the other two
                // passes.
                if (page.ObjectDrawings.Count > 0) PdfObjects.Add(page.Link);
                // The shared JS block is listed once, with the first page, when document functions
                // exist. The isFirstJS here is separate from the one in Save.
                if (this.FunctionCollection.Count > 0 && isFirstJS)
                {
                    PdfObjects.Add(this.JSStreamFirst);
                    PdfObjects.Add(this.JSStreamSecond);
                    PdfObjects.Add(this.JSStreamThird);
                    PdfObjects.Add(this.JSNamesLink);
                    PdfObjects.Add(this.JSNames);
                    PdfObjects.Add(this.JSCondition);
                    PdfObjects.Add(this.JSStreamFirstLink);
                    PdfObjects.Add(this.JSStreamSecondLink);
                    PdfObjects.Add(this.JSStreamThirdLink);
                    isFirstJS = false;
                }
                foreach (var draw in page.ObjectDrawings)
                {
                    if (draw is StiPdfImage pdfImage)
                    {
                        PdfObjects.Add(pdfImage.ImageAnnot);
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            PdfObjects.Add(pdfImage.ImageJS);
                        }
                        if (pdfImage.ImageByte == null) PdfObjects.Add(pdfImage.ImageXObjectWithoutImage);
                        if (!string.IsNullOrEmpty(pdfImage.HyperLinkString)) PdfObjects.Add(pdfImage.HyperLink);
                        if (pdfImage.ImageByte != null)
                        {
                            PdfObjects.Add(pdfImage.ImageICCBased);
                            PdfObjects.Add(pdfImage.ImageXObject);
                            PdfObjects.Add(pdfImage.ImageXObjectSecond);
                            PdfObjects.Add(pdfImage.ImageContent);
                            PdfObjects.Add(pdfImage.ImageMask);
                        }
                    }
                    if (draw is StiPdfWatermark pdfWatermark && pdfWatermark.ImageByte != null)
                    {
                        PdfObjects.Add(pdfWatermark.WatermarkXobject);
                        PdfObjects.Add(pdfWatermark.WatermarkContent);
                    }
                    if (draw is StiPdfRadioButton radioButton)
                    {
                        PdfObjects.Add(radioButton.RadioButtonXObjectFirst);
                        PdfObjects.Add(radioButton.RadioButtonXObjectSecond);
                        PdfObjects.Add(radioButton.RadioButtonXObjectThird);
                        PdfObjects.Add(radioButton.RadioButtonXObjectFourth);
                        // IsAdd lists a group parent once, at its first member. CreatIds uses
                        // IsAddID and Save uses IsSave for the same purpose, because each pass
                        // needs its own once-only marker.
                        if (!radioButton.RadioButtonOneGroupAnnot.GroupParent.IsAdd)
                        {
                            PdfObjects.Add(radioButton.RadioButtonOneGroupAnnot.GroupParent);
                            radioButton.RadioButtonOneGroupAnnot.GroupParent.IsAdd = true;
                        }
                        PdfObjects.Add(radioButton.RadioButtonOneGroupAnnot);
                    }
                    if (draw is StiPdfCheckBox checkBox)
                    {
                        // The shared check box font pair is listed with the first check box only.
                        if (readJs)
                        {
                            PdfObjects.Add(CheckBoxBaseFont);
                            PdfObjects.Add(CheckBoxFontName);
                            readJs = false;
                        }
                        PdfObjects.Add(checkBox.CheckBoxXObjectFirst);
                        PdfObjects.Add(checkBox.CheckBoxXObjectThird);
                        PdfObjects.Add(checkBox.CheckBoxXObjectSecond);
                        PdfObjects.Add(checkBox.CheckBoxXObjectFourth);

                        if (!checkBox.CheckBoxOneGroupAnnot.GroupParent.IsAdd)
                        {
                            PdfObjects.Add(checkBox.CheckBoxOneGroupAnnot.GroupParent);
                            checkBox.CheckBoxOneGroupAnnot.GroupParent.IsAdd = true;
                        }
                        PdfObjects.Add(checkBox.CheckBoxOneGroupAnnot);
                    }
                    if (draw is StiPdfTextBox textBox)
                    {
                        PdfObjects.Add(textBox.TextBoxXObject);
                        PdfObjects.Add(textBox.TextBoxAnnot);

                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (textBox.IsJS)
                            {
                                PdfObjects.Add(textBox.TextBoxJS);
                                if (isFirstJS)
                                {
                                    PdfObjects.Add(this.JSStreamFirst);
                                    PdfObjects.Add(this.JSStreamSecond);
                                    PdfObjects.Add(this.JSStreamThird);
                                    PdfObjects.Add(this.JSNamesLink);
                                    PdfObjects.Add(this.JSNames);
                                    PdfObjects.Add(this.JSCondition);
                                    PdfObjects.Add(JSStreamFirstLink);
                                    PdfObjects.Add(JSStreamSecondLink);
                                    PdfObjects.Add(JSStreamThirdLink);
                                    isFirstJS = false;
                                }
                            }
                            if (!string.IsNullOrEmpty(textBox.HyperLinkString)) PdfObjects.Add(textBox.HyperLink);
                            if (!string.IsNullOrEmpty(textBox.MaskString)) PdfObjects.Add(textBox.Mask);
                        }
                    }
                    if (draw is StiPdfNumberBox numberBox)
                    {
                        PdfObjects.Add(numberBox.NumberBoxXObject);
                        PdfObjects.Add(numberBox.NumberBoxAnnot);
                        PdfObjects.Add(numberBox.NumberBoxNumberFormat);
                        PdfObjects.Add(numberBox.NumberBoxNumberKeystroke);

                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (numberBox.IsJS)
                            {
                                PdfObjects.Add(numberBox.NumberBoxJS);
                                PdfObjects.Add(numberBox.NumberBoxJSCode);
                                if (isFirstJS)
                                {
                                    PdfObjects.Add(this.JSStreamFirst);
                                    PdfObjects.Add(this.JSStreamSecond);
                                    PdfObjects.Add(this.JSStreamThird);
                                    PdfObjects.Add(this.JSNamesLink);
                                    PdfObjects.Add(this.JSNames);
                                    PdfObjects.Add(this.JSCondition);
                                    PdfObjects.Add(JSStreamFirstLink);
                                    PdfObjects.Add(JSStreamSecondLink);
                                    PdfObjects.Add(JSStreamThirdLink);
                                    isFirstJS = false;
                                }
                            }
                            else if (numberBox.IsMinMaxValues)
                            {
                                PdfObjects.Add(numberBox.NumberBoxRageValidate);
                            }
                        }
                    }
                    if (draw is StiPdfDateTimeBox dateTimeBox)
                    {
                        PdfObjects.Add(dateTimeBox.DateTimeBoxXObject);
                        PdfObjects.Add(dateTimeBox.DateTimeBoxAnnot);
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (dateTimeBox.IsJS && !dateTimeBox.IsCurrentDate)
                            {
                                PdfObjects.Add(dateTimeBox.DateTimeBoxJS);
                                if (isFirstJS)
                                {
                                    PdfObjects.Add(this.JSStreamFirst);
                                    PdfObjects.Add(this.JSStreamSecond);
                                    PdfObjects.Add(this.JSStreamThird);
                                    PdfObjects.Add(this.JSNamesLink);
                                    PdfObjects.Add(this.JSNames);
                                    PdfObjects.Add(this.JSCondition);
                                    PdfObjects.Add(JSStreamFirstLink);
                                    PdfObjects.Add(JSStreamSecondLink);
                                    PdfObjects.Add(JSStreamThirdLink);
                                    isFirstJS = false;
                                }
                            }
                            else if (dateTimeBox.IsJS && dateTimeBox.IsCurrentDate)
                            {
                                PdfObjects.Add(dateTimeBox.DateTimeBoxJS);
                                PdfObjects.Add(dateTimeBox.DateTimeBoxDateFormat);
                                PdfObjects.Add(dateTimeBox.DateTimeBoxDateKeystroke);
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    PdfObjects.Add(dateTimeBox.DateTimeBoxRageValidate);
                                }
                                if (isFirstJS)
                                {
                                    PdfObjects.Add(this.JSStreamFirst);
                                    PdfObjects.Add(this.JSStreamSecond);
                                    PdfObjects.Add(this.JSStreamThird);
                                    PdfObjects.Add(this.JSNamesLink);
                                    PdfObjects.Add(this.JSNames);
                                    PdfObjects.Add(this.JSCondition);
                                    PdfObjects.Add(JSStreamFirstLink);
                                    PdfObjects.Add(JSStreamSecondLink);
                                    PdfObjects.Add(JSStreamThirdLink);
                                    isFirstJS = false;
                                }
                            }
                            else
                            {
                                PdfObjects.Add(dateTimeBox.DateTimeBoxDateFormat);
                                PdfObjects.Add(dateTimeBox.DateTimeBoxDateKeystroke);
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    PdfObjects.Add(dateTimeBox.DateTimeBoxRageValidate);
                                }
                            }
                        }
                    }
                    if (draw is StiPdfListBox listBox)
                    {
                        PdfObjects.Add(listBox.ListBoxXObject);
                        PdfObjects.Add(listBox.ListBoxAnnot);
                    }
                    if (draw is StiPdfDropDownBox dropDownBox)
                    {
                        PdfObjects.Add(dropDownBox.DropDownBoxXObject);
                        PdfObjects.Add(dropDownBox.DropDownBoxAnnot);
                    }
                    if (draw is StiPdfDigitalSignature digitalSignature)
                    {
                        if (digitalSignatureXObjectFirstValue)
                        {
                            PdfObjects.Add(DigitalSignatureXObjectFirst);
                            digitalSignatureXObjectFirstValue = false;
                        }
                        PdfObjects.Add(digitalSignature.DigitalSignatureAnnot);
                    }
                    if (draw is StiPdfButton button)
                    {
                        PdfObjects.Add(button.ButtonAnnot);
                        PdfObjects.Add(button.ButtonXObject);
                        if (button.IsClearForm)
                        {
                            PdfObjects.Add(button.ButtonClearForm);
                        }
                        else if (button.IsSendForm)
                        {
                            PdfObjects.Add(button.ButtonSendForm);
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                PdfObjects.Add(button.ButtonJSCode);
                            }
                        }
                        else if (button.IsAttachFiles)
                        {
                            PdfObjects.Add(button.ButtonAttachedFilesJSLink);
                            PdfObjects.Add(button.ButtonAttachedFilesJSCode);
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                PdfObjects.Add(button.ButtonJSCode);
                            }
                            if (isFirstJS)
                            {
                                PdfObjects.Add(this.JSStreamFirst);
                                PdfObjects.Add(this.JSStreamSecond);
                                PdfObjects.Add(this.JSStreamThird);
                                PdfObjects.Add(this.JSNamesLink);
                                PdfObjects.Add(this.JSNames);
                                PdfObjects.Add(this.JSCondition);
                                PdfObjects.Add(JSStreamFirstLink);
                                PdfObjects.Add(JSStreamSecondLink);
                                PdfObjects.Add(JSStreamThirdLink);
                                isFirstJS = false;
                            }
                        }
                        else
                        {
                            PdfObjects.Add(button.ButtonJSCode);
                        }
                    }
                    if (draw is StiPdfHyperLink hyperLink)
                    {
                        PdfObjects.Add(hyperLink.HyperLinkAnnot);
                        PdfObjects.Add(hyperLink.HyperLinkUri);
                    }
                }
                // Each page's auto-run object closes that page's run of objects.
                PdfObjects.Add(page.JSAutoRun);
            }
            // The document-level tail, in the same order as the last IDs given in CreatIds.
            PdfObjects.Add(this.ProcSet);
            PdfObjects.Add(this.Pattern);
            PdfObjects.Add(this.Gs);
            PdfObjects.Add(this.Metadata);
            PdfObjects.Add(this.N3Stream);
            PdfObjects.Add(this.ColorOutput);
            PdfObjects.Add(this.AllFontsEncoding);
            PdfObjects.Add(this.Encoding);
        }

        /// <summary>
        /// Numbers every object AddObjects listed, in the same order, by taking GlobalID and
        /// incrementing it. A new object type must get its ID here at the same position it has in
        /// AddObjects and Save.
        /// </summary>
        internal void CreatIds()
        {

            // Worked numbers with no functions: Catalog 1 through Ocg 6, then the first page's
            // Media 7, Contents 8, and Link 9 if that page has drawings.
            this.Catalog.ID = this.GlobalID++;
            this.Requisites.ID = this.GlobalID++;
            this.ColorSpace.ID = this.GlobalID++;
            this.PagesTree.ID = this.GlobalID++;
            this.StuctTreeRoot.ID = this.GlobalID++;
            this.Ocg.ID = this.GlobalID++;
            if (this.FunctionCollection.Count > 0)
            {
                foreach (var function in FunctionCollection)
                {
                    function.FunctionCode.ID = this.GlobalID++;
                    // Example: two functions numbered right after Ocg 6 get 7 and 8, and the first
                    // page's Media then gets 9.
                    JsFunctionIds.Add(function.Name, function.FunctionCode.ID);
                }
            }

            bool digitalSignatureXObjectFirstValue = true;
            bool readJs = true;
            bool isFirstJS = true;
            foreach (var page in Pages)
            {
                page.Media.ID = this.GlobalID++;
                page.Contents.ID = this.GlobalID++;
                if (page.ObjectDrawings.Count > 0) page.Link.ID = this.GlobalID++;
                if (this.FunctionCollection.Count > 0 && isFirstJS)
                {
                    // The shared JS objects are numbered once here, with the first page. This
                    // matches the single write in Save.
                    this.JSStreamFirst.ID = this.GlobalID++;
                    this.JSStreamSecond.ID = this.GlobalID++;
                    this.JSStreamThird.ID = this.GlobalID++;
                    this.JSNamesLink.ID = this.GlobalID++;
                    this.JSNames.ID = this.GlobalID++;
                    this.JSCondition.ID = this.GlobalID++;
                    JSStreamFirstLink.ID = this.GlobalID++;
                    JSStreamSecondLink.ID = this.GlobalID++;
                    JSStreamThirdLink.ID = this.GlobalID++;
                    isFirstJS = false;
                }
                foreach (var draw in page.ObjectDrawings)
                {
                    if (draw is StiPdfImage pdfImage)
                    {
                        pdfImage.ImageAnnot.ID = this.GlobalID++;
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            pdfImage.ImageJS.ID = this.GlobalID++;
                        }
                        if (pdfImage.ImageByte == null) pdfImage.ImageXObjectWithoutImage.ID = this.GlobalID++;
                        if (!string.IsNullOrEmpty(pdfImage.HyperLinkString)) pdfImage.HyperLink.ID = this.GlobalID++;
                        if (pdfImage.ImageByte != null)
                        {
                            pdfImage.ImageICCBased.ID = this.GlobalID++;
                            pdfImage.ImageXObject.ID = this.GlobalID++;
                            pdfImage.ImageXObjectSecond.ID = this.GlobalID++;
                            pdfImage.ImageContent.ID = this.GlobalID++;
                            pdfImage.ImageMask.ID = this.GlobalID++;
                        }
                    }
                    if (draw is StiPdfWatermark pdfWatermark && pdfWatermark.ImageByte != null)
                    {
                        pdfWatermark.WatermarkXobject.ID = this.GlobalID++;
                        pdfWatermark.WatermarkContent.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfRadioButton radioButton)
                    {
                        radioButton.RadioButtonXObjectFirst.ID = this.GlobalID++;
                        radioButton.RadioButtonXObjectSecond.ID = this.GlobalID++;
                        radioButton.RadioButtonXObjectThird.ID = this.GlobalID++;
                        radioButton.RadioButtonXObjectFourth.ID = this.GlobalID++;
                        // IsAddID gives a shared group parent one ID, taken just before its first
                        // member's annotation.
                        if (!radioButton.RadioButtonOneGroupAnnot.GroupParent.IsAddID)
                        {
                            radioButton.RadioButtonOneGroupAnnot.GroupParent.ID = this.GlobalID++;
                            radioButton.RadioButtonOneGroupAnnot.GroupParent.IsAddID = true;
                        }
                        radioButton.RadioButtonOneGroupAnnot.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfCheckBox checkBox)
                    {
                        // CheckBoxBaseFont and CheckBoxFontName take the two IDs just before the
                        // first check box's XObjects.
                        if (readJs)
                        {
                            CheckBoxBaseFont.ID = this.GlobalID++;
                            CheckBoxFontName.ID = this.GlobalID++;
                            readJs = false;
                        }
                        checkBox.CheckBoxXObjectFirst.ID = this.GlobalID++;
                        checkBox.CheckBoxXObjectThird.ID = this.GlobalID++;
                        checkBox.CheckBoxXObjectSecond.ID = this.GlobalID++;
                        checkBox.CheckBoxXObjectFourth.ID = this.GlobalID++;
                        if (!checkBox.CheckBoxOneGroupAnnot.GroupParent.IsAddID)
                        {
                            checkBox.CheckBoxOneGroupAnnot.GroupParent.ID = this.GlobalID++;
                            checkBox.CheckBoxOneGroupAnnot.GroupParent.IsAddID = true;
                        }
                        checkBox.CheckBoxOneGroupAnnot.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfTextBox textBox)
                    {
                        textBox.TextBoxXObject.ID = this.GlobalID++;
                        textBox.TextBoxAnnot.ID = this.GlobalID++;
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (textBox.IsJS)
                            {
                                textBox.TextBoxJS.ID = this.GlobalID++;
                                if (isFirstJS)
                                {
                                    this.JSStreamFirst.ID = this.GlobalID++;
                                    this.JSStreamSecond.ID = this.GlobalID++;
                                    this.JSStreamThird.ID = this.GlobalID++;
                                    this.JSNamesLink.ID = this.GlobalID++;
                                    this.JSNames.ID = this.GlobalID++;
                                    this.JSCondition.ID = this.GlobalID++;
                                    JSStreamFirstLink.ID = this.GlobalID++;
                                    JSStreamSecondLink.ID = this.GlobalID++;
                                    JSStreamThirdLink.ID = this.GlobalID++;
                                    isFirstJS = false;
                                }
                            }
                            if (!string.IsNullOrEmpty(textBox.HyperLinkString)) textBox.HyperLink.ID = this.GlobalID++;
                            if (!string.IsNullOrEmpty(textBox.MaskString)) textBox.Mask.ID = this.GlobalID++;
                        }

                    }
                    if (draw is StiPdfNumberBox numberBox)
                    {
                        numberBox.NumberBoxXObject.ID = this.GlobalID++;
                        numberBox.NumberBoxAnnot.ID = this.GlobalID++;
                        numberBox.NumberBoxNumberFormat.ID = this.GlobalID++;
                        numberBox.NumberBoxNumberKeystroke.ID = this.GlobalID++;

                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (numberBox.IsJS)
                            {
                                numberBox.NumberBoxJS.ID = this.GlobalID++;
                                numberBox.NumberBoxJSCode.ID = this.GlobalID++;
                                if (isFirstJS)
                                {
                                    this.JSStreamFirst.ID = this.GlobalID++;
                                    this.JSStreamSecond.ID = this.GlobalID++;
                                    this.JSStreamThird.ID = this.GlobalID++;
                                    this.JSNamesLink.ID = this.GlobalID++;
                                    this.JSNames.ID = this.GlobalID++;
                                    this.JSCondition.ID = this.GlobalID++;
                                    JSStreamFirstLink.ID = this.GlobalID++;
                                    JSStreamSecondLink.ID = this.GlobalID++;
                                    JSStreamThirdLink.ID = this.GlobalID++;
                                    isFirstJS = false;
                                }
                            }
                            else if (numberBox.IsMinMaxValues)
                            {
                                numberBox.NumberBoxRageValidate.ID = this.GlobalID++;
                            }
                        }
                    }
                    if (draw is StiPdfDateTimeBox dateTimeBox)
                    {
                        dateTimeBox.DateTimeBoxXObject.ID = this.GlobalID++;
                        dateTimeBox.DateTimeBoxAnnot.ID = this.GlobalID++;
                        if (!(this.PdfA1 || this.PdfA2 || this.PdfA3))
                        {
                            if (dateTimeBox.IsJS && !dateTimeBox.IsCurrentDate)
                            {
                                dateTimeBox.DateTimeBoxJS.ID = this.GlobalID++;
                                if (isFirstJS)
                                {
                                    this.JSStreamFirst.ID = this.GlobalID++;
                                    this.JSStreamSecond.ID = this.GlobalID++;
                                    this.JSStreamThird.ID = this.GlobalID++;
                                    this.JSNamesLink.ID = this.GlobalID++;
                                    this.JSNames.ID = this.GlobalID++;
                                    this.JSCondition.ID = this.GlobalID++;
                                    JSStreamFirstLink.ID = this.GlobalID++;
                                    JSStreamSecondLink.ID = this.GlobalID++;
                                    JSStreamThirdLink.ID = this.GlobalID++;
                                    isFirstJS = false;
                                }
                            }
                            else if (dateTimeBox.IsJS && dateTimeBox.IsCurrentDate)
                            {
                                dateTimeBox.DateTimeBoxJS.ID = this.GlobalID++;
                                dateTimeBox.DateTimeBoxDateFormat.ID = this.GlobalID++;
                                dateTimeBox.DateTimeBoxDateKeystroke.ID = this.GlobalID++;
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    dateTimeBox.DateTimeBoxRageValidate.ID = this.GlobalID++;
                                }
                                if (isFirstJS)
                                {
                                    this.JSStreamFirst.ID = this.GlobalID++;
                                    this.JSStreamSecond.ID = this.GlobalID++;
                                    this.JSStreamThird.ID = this.GlobalID++;
                                    this.JSNamesLink.ID = this.GlobalID++;
                                    this.JSNames.ID = this.GlobalID++;
                                    this.JSCondition.ID = this.GlobalID++;
                                    JSStreamFirstLink.ID = this.GlobalID++;
                                    JSStreamSecondLink.ID = this.GlobalID++;
                                    JSStreamThirdLink.ID = this.GlobalID++;
                                    isFirstJS = false;
                                }
                            }
                            else
                            {
                                dateTimeBox.DateTimeBoxDateFormat.ID = this.GlobalID++;
                                dateTimeBox.DateTimeBoxDateKeystroke.ID = this.GlobalID++;
                                if (dateTimeBox.IsMinMaxValues)
                                {
                                    dateTimeBox.DateTimeBoxRageValidate.ID = this.GlobalID++;
                                }
                            }
                        }
                    }
                    if (draw is StiPdfListBox listBox)
                    {
                        listBox.ListBoxXObject.ID = this.GlobalID++;
                        listBox.ListBoxAnnot.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfDropDownBox dropDownBox)
                    {
                        dropDownBox.DropDownBoxXObject.ID = this.GlobalID++;
                        dropDownBox.DropDownBoxAnnot.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfDigitalSignature digitalSignature)
                    {
                        if (digitalSignatureXObjectFirstValue)
                        {
                            DigitalSignatureXObjectFirst.ID = this.GlobalID++;
                            digitalSignatureXObjectFirstValue = false;
                        }
                        digitalSignature.DigitalSignatureAnnot.ID = this.GlobalID++;
                    }
                    if (draw is StiPdfButton button)
                    {
                        button.ButtonAnnot.ID = this.GlobalID++;
                        button.ButtonXObject.ID = this.GlobalID++;
                        if (button.IsClearForm)
                        {
                            button.ButtonClearForm.ID = this.GlobalID++;
                        }
                        else if (button.IsSendForm)
                        {
                            button.ButtonSendForm.ID = this.GlobalID++;
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                button.ButtonJSCode.ID = this.GlobalID++;
                            }
                        }
                        else if (button.IsAttachFiles)
                        {
                            button.ButtonAttachedFilesJSLink.ID = this.GlobalID++;
                            button.ButtonAttachedFilesJSCode.ID = this.GlobalID++;
                            if (!string.IsNullOrEmpty(button.JSCodeString))
                            {
                                button.ButtonJSCode.ID = this.GlobalID++;
                            }
                            if (isFirstJS)
                            {
                                this.JSStreamFirst.ID = this.GlobalID++;
                                this.JSStreamSecond.ID = this.GlobalID++;
                                this.JSStreamThird.ID = this.GlobalID++;
                                this.JSNamesLink.ID = this.GlobalID++;
                                this.JSNames.ID = this.GlobalID++;
                                this.JSCondition.ID = this.GlobalID++;
                                JSStreamFirstLink.ID = this.GlobalID++;
                                JSStreamSecondLink.ID = this.GlobalID++;
                                JSStreamThirdLink.ID = this.GlobalID++;
                                isFirstJS = false;
                            }
                        }
                        else
                        {
                            button.ButtonJSCode.ID = this.GlobalID++;
                        }
                    }
                    if (draw is StiPdfHyperLink hyperLink)
                    {
                        hyperLink.HyperLinkAnnot.ID = this.GlobalID++;
                        hyperLink.HyperLinkUri.ID = this.GlobalID++;
                    }
                }
                // The auto-run object takes the last ID of each page, after all its drawings.
                page.JSAutoRun.ID = this.GlobalID++;
            }
            // Tail IDs. Encoding gets the highest ID assigned here, and RenderFontTable continues
            // from the next value.
            this.ProcSet.ID = this.GlobalID++;
            this.Pattern.ID = this.GlobalID++;
            this.Gs.ID = this.GlobalID++;
            this.Metadata.ID = this.GlobalID++;
            this.N3Stream.ID = this.GlobalID++;
            this.ColorOutput.ID = this.GlobalID++;
            this.AllFontsEncoding.ID = this.GlobalID++;
            this.Encoding.ID = this.GlobalID++;

        }

        /// <summary>
        /// Groups radio buttons by GroupName across all pages, in drawing order. The first button
        /// of a group creates its parent. Every button gets a new group annotation, which is added
        /// to its parent and stored on the button, and its Name is added to the parent's
        /// NamesCollection.
        /// </summary>
        internal void CalculateRadioButton()
        {
            foreach (var page in Pages)
            {
                foreach (var obj in page.ObjectDrawings)
                {
                    if (obj is StiPdfRadioButton radioButton)
                    {
                        var oneGroupParent = RadioButtonOneGroupParent.Find(groupParent => groupParent.GroupName == radioButton.GroupName);
                        if (oneGroupParent == null)
                        {
                            // The button passed to the constructor is the group's first member in
                            // page order.
                            oneGroupParent = new StiPdfRadioButtonOneGroupParent(radioButton, this);
                            oneGroupParent.GroupName = radioButton.GroupName;
                            RadioButtonOneGroupParent.Add(oneGroupParent);
                        }
                        var oneGroupAnnot = new StiPdfRadioButtonOneGroupAnnot(radioButton, oneGroupParent);
                        oneGroupParent.RadioButtonOneGroupAnnots.Add(oneGroupAnnot);
                        oneGroupParent.NamesCollection.Add(radioButton.Name);
                        radioButton.RadioButtonOneGroupAnnot = oneGroupAnnot;
                    }
                }
            }
        }

        /// <summary>
        /// Groups check boxes the same way, but keeps no names list on the parent.
        /// </summary>
        internal void CalculateCheckBox()
        {
            foreach (var page in Pages)
            {
                foreach (var obj in page.ObjectDrawings)
                {
                    if (obj is StiPdfCheckBox checkBox)
                    {
                        var oneGroupParent = CheckBoxOneGroupParent.Find(groupParent => groupParent.GroupName == checkBox.GroupName);
                        if (oneGroupParent == null)
                        {
                            oneGroupParent = new StiPdfCheckBoxOneGroupParent(checkBox, this);
                            oneGroupParent.GroupName = checkBox.GroupName;
                            CheckBoxOneGroupParent.Add(oneGroupParent);
                        }
                        var oneGroupAnnot = new StiPdfCheckBoxOneGroupAnnot(checkBox, oneGroupParent);
                        oneGroupParent.CheckBoxOneGroupAnnots.Add(oneGroupAnnot);
                        checkBox.CheckBoxOneGroupAnnot = oneGroupAnnot;
                    }
                }
            }
        }

        /// <summary>
        /// Builds, numbers and serializes the object set for each font in PdfFontsInfo.fonts, using
        /// the given page. IDs continue from GlobalID after CreatIds. The objects are appended to
        /// this.PdfObjects, not to a parameter, and the two collections passed in are filled as a
        /// side effect. Returns the bytes for the caller to append later.
        /// </summary>
        internal List<byte> RenderFontTable(StiPdfPage page, Dictionary<int, int> fontIds, List<int> FontTypesIds)
        {
            var bytes = new List<byte>();
            // The loop length comes from fonts, but each font record is read from fontList at the
            // same index, so the two collections must line up.
            for (int index = 0; index < this.PdfFontsInfo.fonts.Length; index++)
            {
                // A fresh StiPdfText per font supplies that font's object set.
                var txt = new StiPdfText(page);
                StringBuilder builderBaseFont = new StringBuilder();
                // CurrentFont is set before any of this font's objects are saved with
                // PdfFontsInfo.
                this.PdfFontsInfo.CurrentFont = index;
                var fontInfo = (StiPdfontInfo)this.PdfFontsInfo.fontList[index];
                string fontName = fontInfo.Name;
                // embedFont is true and is not changed in this method, so the embedded-stream
                // branches below always run.
                bool embedFont = true;

                #region ID
                // IDs are assigned before any Save so the objects can refer to each other. Unicode
                // mode takes four consecutive IDs, for FontType, BaseFont and two text streams;
                // the other mode takes two, for FontEncoding and BaseFontSecond. Example in
                // Unicode mode with next free value 40: 40, 41, 42, 43, then FontDescriptor 44 and
                // the embedded stream 45.
                if (this.PdfFontsInfo.UseUnicode)
                {
                    txt.FontType.ID = this.GlobalID++;
                    FontTypesIds.Add(txt.FontType.ID);
                    txt.BaseFont.ID = this.GlobalID++;
                    txt.TextStreamFirst.ID = this.GlobalID++;
                    txt.TextStreamSecond.ID = this.GlobalID++;
                }
                else
                {
                    txt.FontEncoding.ID = this.GlobalID++;
                    txt.BaseFontSecond.ID = this.GlobalID++;
                    FontTypesIds.Add(txt.BaseFontSecond.ID);
                }
                txt.FontDescriptor.ID = this.GlobalID++;
                if (embedFont)
                {
                    txt.TextStreamEmbedded.ID = this.GlobalID++;
                }
                #endregion
                #region Save
                if (this.PdfFontsInfo.UseUnicode)
                {
                    // The base font name is the corrected font name, with a style suffix after a
                    // comma when the font is bold or italic. Example: bold italic gives
                    // Name,BoldItalic and bold only gives Name,Bold.
                    builderBaseFont = new StringBuilder(StiPdfUtils.CorrectNameEnconding(fontName));
                    if (fontInfo.Bold || fontInfo.Italic)
                    {
                        builderBaseFont.Append(",");
                        if (fontInfo.Bold)
                        {
                            builderBaseFont.Append("Bold");
                        }
                        if (fontInfo.Italic)
                        {
                            builderBaseFont.Append("Italic");
                        }
                    }
                    if (embedFont)
                    {
                        Random rnd = new Random();
                        // Embedded fonts get a six-letter subset tag and a plus sign in front of
                        // the name: SR plus four letters, each from rnd.Next(65, 90). That call
                        // returns 65 to 89, so the letters run from A to Y. Example:
                        // SRKQBD+Name,Bold.
                        builderBaseFont.Insert(0, string.Format("SR{0}{1}{2}{3}+", (char)rnd.Next(65, 90), (char)rnd.Next(65, 90), (char)rnd.Next(65, 90), (char)rnd.Next(65, 90)));
                    }
                    bytes.AddRange(txt.FontType.Save(index, builderBaseFont));
                    bytes.AddRange(txt.BaseFont.Save(page.Document, builderBaseFont, this.PdfFontsInfo));
                    bytes.AddRange(txt.TextStreamFirst.Save(page, this.PdfFontsInfo));
                    bytes.AddRange(txt.TextStreamSecond.Save(page, this.PdfFontsInfo));
                }
                else
                {
                    // The other mode builds the same style-suffixed name, without a subset tag.
                    builderBaseFont = new StringBuilder(StiPdfUtils.CorrectNameEnconding(fontName));
                    if (fontInfo.Bold || fontInfo.Italic)
                    {
                        builderBaseFont.Append(",");
                        if (fontInfo.Bold)
                        {
                            builderBaseFont.Append("Bold");
                        }
                        if (fontInfo.Italic)
                        {
                            builderBaseFont.Append("Italic");
                        }
                    }
                    // This mode writes an encoding object and a simple font object; the font
                    // object also receives the font record and its index.
                    bytes.AddRange(txt.FontEncoding.Save(this.PdfFontsInfo));
                    bytes.AddRange(txt.BaseFontSecond.Save(this.PdfFontsInfo, builderBaseFont, fontInfo, index));
                }
                // The binary font data is passed on only when embedding, read from the font record
                // as it is.
                byte[] dataBin = null;
                if (embedFont)
                {
                    dataBin = fontInfo.FontDataBin;
                }
                // The descriptor and the embedded stream are written in the same order their IDs
                // were assigned.
                bytes.AddRange(txt.FontDescriptor.Save(page, builderBaseFont, fontInfo, this.PdfFontsInfo));
                if (embedFont)
                {
                    bytes.AddRange(txt.TextStreamEmbedded.Save(page, dataBin, fontInfo, this.PdfFontsInfo));
                }
                #endregion
                #region Add
                // The font objects are appended to PdfObjects in ID order, after everything
                // AddObjects listed.
                if (this.PdfFontsInfo.UseUnicode)
                {
                    this.PdfObjects.Add(txt.FontType);
                    this.PdfObjects.Add(txt.BaseFont);
                    this.PdfObjects.Add(txt.TextStreamFirst);
                    this.PdfObjects.Add(txt.TextStreamSecond);
                }
                else
                {
                    this.PdfObjects.Add(txt.FontEncoding);
                    this.PdfObjects.Add(txt.BaseFontSecond);
                }
                this.PdfObjects.Add(txt.FontDescriptor);
                if (embedFont)
                {
                    this.PdfObjects.Add(txt.TextStreamEmbedded);
                }
                #endregion
                // A System.Drawing font is rebuilt to find the font number used as the key in
                // fontIds. Signature fonts come from their helper; other fonts come from the font
                // collection by name and style.
                FontFamily fontFamily = null;

                if (StiSignatureFontsHelper.IsSignatureFont(fontInfo.Font.Name))
                    fontFamily = StiSignatureFontsHelper.GetFont(fontInfo.Font.Name);
                else
                    fontFamily = StiFontCollection.GetFontFamily(fontInfo.Font.Name, fontInfo.Font.Style, false);

                // The size is cast to float for the Font constructor.
                Font fnt = new Font(fontFamily, (float)fontInfo.Font.Size, fontInfo.Font.Style);
                int fontNum = this.PdfFontsInfo.GetFontNumber(fnt);
                // This is an indexer assignment, so a repeated font number overwrites the earlier
                // entry and does not throw.
                fontIds[fontNum] = txt.FontType.ID;
            }
            return bytes;
        }

        /// <summary>
        /// Creates a page owned by this document, with its contents, media, link and auto-run
        /// objects. It appends the page to Pages and returns it so drawings can be added. Nothing
        /// is numbered here; IDs come only from CreatIds during Save.
        /// </summary>
        internal StiPdfPage AddNewPage()
        {
            var page = new StiPdfPage(this);
            page.Contents = new StiPdfContents(page);
            page.Media = new StiPdfMedia(page);
            page.Link = new StiPdfLink(page);
            page.JSAutoRun = new StiPdfJSAutoRun();
            this.Pages.Add(page);
            return page;
        }
        #endregion

        #region ctor
        /// <summary>
        /// Creates every document-level object before any page exists. AddNewPage at the end builds
        /// page objects with this document, and Save dereferences all of these objects.
        /// </summary>
        internal StiPdfDocument()
        {
            this.Header = new StiPdfHeader();
            this.Catalog = new StiPdfCatalog(this);
            this.Requisites = new StiPdfRequisites(this);
            this.ColorSpace = new StiPdfColorSpace(this);
            this.PagesTree = new StiPdfPagesTree(this);
            this.StuctTreeRoot = new StiPdfStuctTreeRoot(this);
            this.Ocg = new StiPdfOCG(this);
            this.ProcSet = new StiPdfProcSet(this);
            this.Pattern = new StiPdfPattern(this);
            this.Gs = new StiPdfGS(this);
            this.Metadata = new StiPdfMetadata(this);
            this.N3Stream = new StiPdfN3Stream(this);
            this.ColorOutput = new StiPdfOutputIntent(this);
            this.AllFontsEncoding = new StiPdfAllFontsEncoding(this);
            this.Encoding = new StiPdfEncoding(this);
            this.Xref = new StiPdfXref(this);
            // The shared check box, signature and JS objects are always created, though Save emits
            // them only when matching drawings or functions exist.
            this.CheckBoxBaseFont = new StiPdfCheckBoxBaseFont(this);
            this.CheckBoxFontName = new StiPdfCheckBoxFontName();
            this.DigitalSignatureXObjectFirst = new StiPdfDigitalSignatureXObjectFirst();
            this.JSCondition = new StiPdfJSConditions();
            this.JSNames = new StiPdfJSNames();
            this.JSNamesLink = new StiPdfJSNamesLink();
            this.JSStreamFirst = new StiPdfJSStreamFirst();
            this.JSStreamFirstLink = new StiPdfJSStreamFirstLink();
            this.JSStreamSecond = new StiPdfJSStreamSecond();
            this.JSStreamSecondLink = new StiPdfJSStreamSecondLink();
            this.JSStreamThird = new StiPdfJSStreamThird();
            this.JSStreamThirdLink = new StiPdfJSStreamThirdLink();
            // Default information strings; callers can overwrite them before Save.
            this.Producer = "Stimulsoft Forms";
            this.Creator = "Stimulsoft Forms";
            this.Subject = "Form";
            this.Title = "Form";
            // Date is set again here, overriding the field initializer, and both date strings are
            // formatted from this one value.
            this.Date = DateTime.Now;
            this.CreateDate = StiPdfUtils.GetDateForRequisites(this.Date);
            this.ModDate = StiPdfUtils.GetDateForRequisites(this.Date);
            // Every new document starts with one page, which RenderFontTable relies on through
            // Pages[0].
            this.AddNewPage();
        }
        #endregion
    }
}
