/*
 * Writes the widget annotation dictionary that turns the button into an interactive push-button
 * field. It reads the button's geometry, colours, caption and flags. It links by object ID to the
 * page and the appearance XObject, and outside PDF/A to one action object chosen from clear, send
 * or script. The thread culture is switched to en-US while numbers are formatted and is restored
 * before returning.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Button
{    
    internal class StiPdfButtonAnnot : StiPdfObject
    {
        /// <summary>
        /// Builds the whole object as bytes, from AddStartObject to AddEndObject, and returns them
        /// to the caller.
        /// </summary>
        internal List<byte> Save(StiPdfPage page, StiPdfButton button)
        {
            //flag for creating special button field

            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            // en-US formats decimals with a dot, as PDF number syntax needs; under a comma culture
            // 12.5 would be written as 12,5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            // 65536 is 1 << 16, the field flag at bit position 17 counted from 1.
            int flag = 65536;        // Set default bit 17 (PushButton)

            List<byte> pageData = new List<byte>();

            int numFont = page.Document.PdfFontsInfo.GetFontNumber(button.Font);
            // Normalises every line break to LF, so "A\r\nB\rC" becomes "A\nB\nC" for the /CA
            // caption.
            string strForCA = button.Text.Replace("\r\n", "\r").Replace("\r", "\n");

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            //Set type to annot
            StiPdfUtils.AddTextLine("/Type /Annot", pageData);

            //Add action
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                // /A holds one action, so clear takes precedence over send, and any other button
                // falls back to the script action object.
                if (button.IsClearForm)
                    StiPdfUtils.AddTextLine($"/A {button.ButtonClearForm.ID} 0 R", pageData);
                else if (button.IsSendForm)
                    StiPdfUtils.AddTextLine($"/A {button.ButtonSendForm.ID} 0 R", pageData);
                else
                    StiPdfUtils.AddTextLine($"/A {button.ButtonJSCode.ID} 0 R", pageData);
            }

            //write a reference to XObject 
            StiPdfUtils.AddTextLine("/AP <<", pageData);
            // For PDF/A the normal appearance is a state dictionary with a single /OFF entry, and
            // the /AS line below selects that state. Otherwise /N points straight at the
            // appearance stream.
            if (page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/N <<", pageData);
                StiPdfUtils.AddTextLine($"/OFF {button.ButtonXObject.ID} 0 R", pageData);
                StiPdfUtils.AddTextLine(">>", pageData);
            }
            else
            {
                StiPdfUtils.AddTextLine($"/N {button.ButtonXObject.ID} 0 R", pageData);
            }
            StiPdfUtils.AddTextLine(">>", pageData);

            if (page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3)
                StiPdfUtils.AddTextLine("/AS /OFF", pageData);

            //write a default appearance variable
            StiPdfUtils.AddTextLine($"/DA (/F{numFont} {Math.Round(button.Font.Size, 4)} Tf " +
                $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.R)} " +
                $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.G)} " +
                $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.B)} rg)", pageData);

            // Annotation flag 4 is Print; 6 adds Hidden (2) to Print, so an invisible button stays
            // out of view.
            if (button.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", pageData);
            else
                StiPdfUtils.AddTextLine("/F 6", pageData);

            //Button fields have additional flags
            //Push_button(bit position 17)
            //Radio(bit position 16)
            //No_toggle_to_off(bit position 15)
            StiPdfUtils.AddTextLine("/FT /Btn", pageData);

            // Bit position 1 (value 1) is ReadOnly, giving 65537; a read-only document makes every
            // button read-only.
            if (button.IsReadOnly || page.Document.DocumentIsReadOnly)
                flag = flag + 1;    //bit position 1 stands for read only

            if (flag > 0)
                StiPdfUtils.AddTextLine("/Ff " + flag, pageData);

            StiPdfUtils.AddTextLine("/MK <<", pageData);

            //Test background color
            if (button.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                // Together with the check above, any colour with alpha 0 writes no /BG entry.
                if (button.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine("/BG [ " +
                        StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.R) + " " +
                        StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.G) + " " +
                        StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.B) + " ]", pageData);
                }
            }

            StiPdfUtils.StringToByteEncoder("/CA ", strForCA, true, pageData);

            StiPdfUtils.AddEndLine(pageData);

            StiPdfUtils.AddTextLine(">>", pageData);

            //Add reference to the page
            StiPdfUtils.AddTextLine($"/P {page.Media.ID} 0 R", pageData);

            //Set the field rectangle on page
            StiPdfUtils.AddTextLine("/Rect [ " + Math.Round(button.X, 4) + " " + Math.Round(button.Y, 4) + " " +
                Math.Round((button.X + button.SizeX), 4) + " " + Math.Round((button.Y + button.SizeY), 4) + " ]", pageData);

            //Set Subtype to widget
            StiPdfUtils.AddTextLine("/Subtype /Widget", pageData);

            //write the button name
            if (!string.IsNullOrEmpty(button.Name))
            {
                // Name is a GUID by default, so /T is skipped only when a caller clears it.
                StiPdfUtils.StringToByteEncoder("/T (", button.Name, pageData);
                StiPdfUtils.AddEndLine(pageData);
            }

            if (button.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", button.ToolTipText, pageData);
                StiPdfUtils.AddEndLine(pageData);
            }

            StiPdfUtils.AddTextLine(">>", pageData);

            StiPdfUtils.AddEndObject(pageData);

            Thread.CurrentThread.CurrentCulture = oldCI;

            // StartByte is set to the byte length of this object.
            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
