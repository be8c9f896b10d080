/*
 * Serializes one page's PDF page dictionary into a byte list as a numbered indirect object. Save
 * walks the page's ObjectDrawings in several passes. One pass decides whether to add an open-page
 * action that points at the page's auto-run JavaScript. Another collects annotation references
 * into Annot, and later passes add a watermark XObject and decide on /Rotate. The rest of the
 * dictionary refers to objects of the page (contents, link) and of its document (pages tree, color
 * space, graphics state, fonts, pattern, optional content group) by their IDs as read during Save.
 */
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;
using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.ListBox;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.RadioButton;
using Stimulsoft.Form.Pdf.Export.DigitalSignature;
using Stimulsoft.Form.Pdf.Export.Watermark;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.Link;
using Stimulsoft.Form.Pdf.Export.Button;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// Holds the page whose settings and drawn objects Save turns into the page dictionary.
    /// </summary>
    internal class StiPdfMedia : StiPdfObject
    {
        #region Fields
        internal StiPdfPage Page { get; set; }
        /// <summary>
        /// Gathers "ID 0 R " references, each followed by a space, to the annotation objects of the
        /// page's form fields, images, buttons and links. Save only appends to this builder and
        /// never clears it.
        /// </summary>
        internal StringBuilder Annot = new StringBuilder();
        #endregion

        #region Methods
        /// <summary>
        /// Emits fixed keys and conditional blocks in a set order and closes the dictionary and
        /// object. It then stores the object's byte length in StartByte and returns the bytes.
        /// </summary>
        internal List<byte> Save()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Numbers interpolated into the dictionary must use a dot as decimal separator. Under
            // a culture with a decimal comma, a width of 595.2756 would print as 595,2756 and
            // split the box arrays into extra numbers.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var result = new List<byte>();

            // Makes sure /Rotate is written at most once, even when several drawings qualify.
            bool rotateIsAdd = false;
            // Makes sure at most one /AA block is written, since a dictionary may hold the key
            // only once.
            bool isAutoRunAdd = true;

            StiPdfUtils.AddStartObject(ID, result);
            StiPdfUtils.AddStart(result);
            StiPdfUtils.AddTextLine("/Type /Page", result);

            #region Java Script
            // The first date box marked IsCurrentDate, or text or number box marked IsJS, triggers
            // an /O (page open) action that runs the page's JSAutoRun object. Later matches are
            // skipped.
            foreach (StiPdfDraw draw in Page.ObjectDrawings)
            {
                var objDate = draw as StiPdfDateTimeBox;
                if (objDate != null)
                {
                    if (isAutoRunAdd && objDate.IsCurrentDate)
                    {
                        StiPdfUtils.AddTextLine("/AA<<", result);
                        StiPdfUtils.AddTextLine($"/O {Page.JSAutoRun.ID} 0 R", result);
                        StiPdfUtils.AddTextLine(">>", result);

                        isAutoRunAdd = false;
                    }
                }
                var objText = draw as StiPdfTextBox;
                if (objText != null)
                {
                    if (isAutoRunAdd && objText.IsJS)
                    {
                        StiPdfUtils.AddTextLine("/AA<<", result);
                        StiPdfUtils.AddTextLine($"/O {Page.JSAutoRun.ID} 0 R", result);
                        StiPdfUtils.AddTextLine(">>", result);

                        isAutoRunAdd = false;
                    }
                }
                var objNumberBox = draw as StiPdfNumberBox;
                if (objNumberBox != null)
                {
                    if (isAutoRunAdd && objNumberBox.IsJS)
                    {
                        StiPdfUtils.AddTextLine("/AA<<", result);
                        StiPdfUtils.AddTextLine($"/O {Page.JSAutoRun.ID} 0 R", result);
                        StiPdfUtils.AddTextLine(">>", result);

                        isAutoRunAdd = false;
                    }
                }
            }
            #endregion

            #region Annot's
            // /Annots points at Page.Link rather than listing annotations inline, and it is
            // written only when the page has at least one drawing.
            if (Page.ObjectDrawings.Count > 0)
            {
                StiPdfUtils.AddTextLine($"/Annots {Page.Link.ID} 0 R", result);
            }
            // Each drawing type contributes the ID of its own annotation object. A drawing
            // matching none of the listed types adds nothing.
            foreach (StiPdfDraw draw in Page.ObjectDrawings)
            {
                var objRadioButton = draw as StiPdfRadioButton;
                if (objRadioButton != null)
                {
                    Annot.Append($"{objRadioButton.RadioButtonOneGroupAnnot.ID} 0 R ");
                }
                var objCheckBox = draw as StiPdfCheckBox;
                if (objCheckBox != null)
                {
                    Annot.Append($"{objCheckBox.CheckBoxOneGroupAnnot.ID} 0 R ");
                }
                var objText = draw as StiPdfTextBox;
                if (objText != null)
                {
                    Annot.Append($"{objText.TextBoxAnnot.ID} 0 R ");
                }
                var objNumberBox = draw as StiPdfNumberBox;
                if (objNumberBox != null)
                {
                    Annot.Append($"{objNumberBox.NumberBoxAnnot.ID} 0 R ");
                }
                var objDate = draw as StiPdfDateTimeBox;
                if (objDate != null)
                {
                    Annot.Append($"{objDate.DateTimeBoxAnnot.ID} 0 R ");
                }
                var objLisBox = draw as StiPdfListBox;
                if (objLisBox != null)
                {
                    Annot.Append($"{objLisBox.ListBoxAnnot.ID} 0 R ");
                }
                var objDropDownBox = draw as StiPdfDropDownBox;
                if (objDropDownBox != null)
                {
                    Annot.Append($"{objDropDownBox.DropDownBoxAnnot.ID} 0 R ");
                }
                var objDigitalSignature = draw as StiPdfDigitalSignature;
                if (objDigitalSignature != null)
                {
                    Annot.Append($"{objDigitalSignature.DigitalSignatureAnnot.ID} 0 R ");
                }
                var objImage = draw as StiPdfImage;
                if (objImage != null)
                {
                    Annot.Append($"{objImage.ImageAnnot.ID} 0 R ");
                }
                var objButton = draw as StiPdfButton;
                if (objButton != null)
                {
                    Annot.Append($"{objButton.ButtonAnnot.ID} 0 R ");
                }
                var objLink = draw as StiPdfHyperLink;
                if (objLink != null)
                {
                    Annot.Append($"{objLink.HyperLinkAnnot.ID} 0 R ");
                }
            }
            #endregion

            StiPdfUtils.AddTextLine($"/Contents {Page.Contents.ID} 0 R", result);
            // Both boxes use the page size rounded to four decimals. For example, a width of
            // 595.275591 is written as 595.2756.
            StiPdfUtils.AddTextLine($"/CropBox [ 0 0 {Math.Round(Page.Width, 4)} {Math.Round(Page.Height, 4)} ]", result);
            // The transparency group is left out for PDF/A-1 output. PDF/A-2 and PDF/A-3 keep it.
            if (!Page.Document.PdfA1)
            {
                StiPdfUtils.AddTextLine("/Group <<", result);
                StiPdfUtils.AddTextLine("/Type /Group", result);
                StiPdfUtils.AddTextLine("/CS /DeviceRGB", result);
                StiPdfUtils.AddTextLine("/S /Transparency", result);
                StiPdfUtils.AddTextLine(">>", result);
            }
            StiPdfUtils.AddTextLine($"/MediaBox [ 0 0 {Math.Round(Page.Width, 4)} {Math.Round(Page.Height, 4)} ]", result);
            StiPdfUtils.AddTextLine($"/Parent {Page.Document.PagesTree.ID} 0 R", result);
            StiPdfUtils.AddTextLine("/Resources <<", result);
            StiPdfUtils.AddTextLine($"/ColorSpace {Page.Document.ColorSpace.ID} 0 R", result);
            // The ExtGState reference follows the same PDF/A-1 rule as the transparency group
            // above.
            if (!Page.Document.PdfA1)
            {
                StiPdfUtils.AddTextLine($"/ExtGState {Page.Document.Gs.ID} 0 R", result);
            }

            #region Fonts
            StiPdfUtils.AddTextLine("/Font <<", result);
            // Font resources are named /F0, /F1 and so on by position. The name /F{index} maps to
            // FontTypesIds[index] for each index of PdfFontsInfo.fonts.
            if (Page.Document.FontTypesIds.Count > 0)
            {
                for (int index = 0; index < Page.Document.PdfFontsInfo.fonts.Length; index++)
                {
                    StiPdfUtils.AddTextLine($"/F{index} {Page.Document.FontTypesIds[index]} 0 R", result);
                }
            }
            StiPdfUtils.AddTextLine(">>", result);
            #endregion

            #region Patterns
            StiPdfUtils.AddTextLine("/Pattern <<", result);
            // Every page refers to the same document-wide pattern under the name /P1.
            StiPdfUtils.AddTextLine($"/P1 {Page.Document.Pattern.ID} 0 R", result);
            StiPdfUtils.AddTextLine(">>", result);
            #endregion

            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text /ImageC ]", result);
            // The optional content group /oc1 is referenced only when none of the three PDF/A
            // flags is set.
            if ((!Page.Document.PdfA1) && (!Page.Document.PdfA2) && (!Page.Document.PdfA3))
            {
                StiPdfUtils.AddTextLine("/Properties <<", result);
                StiPdfUtils.AddTextLine($"/oc1 {Page.Document.Ocg.ID} 0 R", result);
                StiPdfUtils.AddTextLine(">>", result);
            }

            #region Xobject
            // Each watermark drawing writes its own /XObject entry, naming its content /Image0.
            foreach (StiPdfDraw draw in Page.ObjectDrawings)
            {
                var objWatermark = draw as StiPdfWatermark;
                if (objWatermark != null)
                {
                    StiPdfUtils.AddTextLine("/XObject <<", result);
                    StiPdfUtils.AddTextLine($"/Image0 {objWatermark.WatermarkContent.ID} 0 R", result);
                    StiPdfUtils.AddTextLine(">>", result);
                }
            }
            #endregion

            // Closes the /Resources dictionary opened above.
            StiPdfUtils.AddTextLine(">>", result);

            #region Rotate
            // /Rotate 0 is added once if any drawing is a check box, digital signature, list box
            // or image.
            foreach (StiPdfDraw draw in Page.ObjectDrawings)
            {
                if ((draw is StiPdfCheckBox) || (draw is StiPdfDigitalSignature) || (draw is StiPdfListBox) || (draw is StiPdfImage))
                {
                    if (!rotateIsAdd)
                    {
                        StiPdfUtils.AddTextLine("/Rotate 0", result);
                        rotateIsAdd = true;
                    }
                }
            }
            #endregion
            // Closes the page dictionary.
            StiPdfUtils.AddTextLine(">>", result);
            StiPdfUtils.AddEndObject(result);

            // Puts back the culture captured at the start of Save.
            Thread.CurrentThread.CurrentCulture = culture;
            StartByte = result.Count;
            return result;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Only stores the page. Save reads the page's IDs and document settings when it runs.
        /// </summary>
        internal StiPdfMedia(StiPdfPage page)
        {
            Page = page;
        }
        #endregion
    }
}
