/*
 * Writes a submit-form action. It holds an optional URL file specification, submit flags derived
 * from the send type and the date option, an optional chained script and /S /SubmitForm.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButtonSendForm : StiPdfObject
    {
        internal List<byte> Save(StiPdfButton button)
        {
            List<byte> pageData = new List<byte>();

            int bits = 0;

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);

            // With an empty URL, no /F target is written.
            if (!string.IsNullOrEmpty(button.ButtonFormSendURL))
            {
                StiPdfUtils.AddTextLine("/F <<", pageData);
                StiPdfUtils.AddTextLine("/F (" + button.ButtonFormSendURL + ")", pageData);
                StiPdfUtils.AddTextLine("/FS /URL", pageData);
                StiPdfUtils.AddTextLine(">>", pageData);
            }

            // 256 submits the whole PDF, 4 exports HTML form data and 32 exports XFDF. FDF adds no
            // bit, since a submit with no export bit uses FDF.
            switch(button.Buttontype)
            {
                case StiSendButtonType.AllPdf:
                    bits = bits + 256;
                    break;

                case StiSendButtonType.Html:
                    bits = bits + 4;
                    break;

                case StiSendButtonType.XFDF:
                    bits = bits + 32;
                    break;
            }

            // 512 asks for dates in a standard format; for example, Html with this option gives 4
            // + 512 = 516.
            if (button.IsDateStandardFormat)
                bits = bits + 512;
            // /Flags and /Next are written only when IsSendForm is set and some bit is on, so FDF
            // without the date option writes neither.
            if(button.IsSendForm & bits>0) {
                StiPdfUtils.AddTextLine($"/Flags {bits}", pageData);    // Set bit correspondig to specification

                //Submit the JS code if exist
                if(!string.IsNullOrEmpty(button.JSCodeString))
                    StiPdfUtils.AddTextLine($"/Next {button.ButtonJSCode.ID} 0 R", pageData);
            }

            //Submit form action
            StiPdfUtils.AddTextLine($"/S /SubmitForm", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddEndObject(pageData);

            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
