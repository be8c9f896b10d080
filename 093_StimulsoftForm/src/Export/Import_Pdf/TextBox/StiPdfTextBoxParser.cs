/*
 * Converts one PDF text field, whose properties are raw strings, into a StiPdfImportTextBoxElement
 * in one pass. Each region cuts one key by fixed character counts. DA gives the font and text
 * color, Rect the position, V the text and F the visibility. Ff gives the read-only, required,
 * password and multi-line flags, MaxLen the length limit, T and TU the name and tooltip, Q the
 * alignment and BG the background. DA, Rect and V are used without a null test, so the field must
 * carry them.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Drawing;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.CommonElements;
using System.Globalization;

namespace Stimulsoft.Form.Export.Import_Pdf.TextBox
{
    internal class StiPdfTextBoxParser
    {
        /// <summary>
        /// Only the font list is read from document; every other value comes from element, and each
        /// call returns a new element.
        /// </summary>
        internal static StiPdfImportTextBoxElement TextBoxParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            var returnElement = new StiPdfImportTextBoxElement();



            #region Font
            // The size is token 1 of DA. The last font in document.Fonts whose name equals token 0
            // minus two characters replaces Segoe UI.
            string DAFontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            FontFamily drawingFont = new FontFamily("Segoe UI");
            foreach (StiPdfImportFont pdfFont in document.Fonts)
            {
                if(pdfFont.Name == DAFontName)
                {
                    drawingFont = pdfFont.PdfFont.FontFamily;
                }
            }
            returnElement.Font = new Font(drawingFont, 
                float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), 
                FontStyle.Regular, GraphicsUnit.Point);
            #endregion

            #region Location
            // Token 0 is skipped, and tokens 3 and 4 are edges: "[ 5 5 205 25 ]" gives X 5, Y 5,
            // Width 200 and Height 20.
            string[] rectVals = (element.Properties["Rect"] as string).Split(' ');
            returnElement.X = decimal.Parse(rectVals[1].ToString(), CultureInfo.InvariantCulture);
            returnElement.Y = decimal.Parse(rectVals[2].ToString(), CultureInfo.InvariantCulture);
            returnElement.Width = decimal.Parse(rectVals[3].ToString(), CultureInfo.InvariantCulture) - returnElement.X;
            returnElement.Height = decimal.Parse(rectVals[4].ToString(), CultureInfo.InvariantCulture) - returnElement.Y;
            #endregion

            #region Text\Name\Tooltip

            #region Text
            // V loses its last character, then its NUL characters, then three leading characters,
            // which is the same cut as TU below.
            returnElement.Text = (element.Properties["V"] as string)
                .Remove((element.Properties["V"] as string).Length - 1, 1)
                .Replace("\0", "").Remove(0, 3);
            #endregion


            #endregion

            #region IsVisible
            // Only "4" and "6" change IsVisible; other F values leave it unchanged.
            if ((element.Properties["F"] as string) == "4")
            {
                returnElement.IsVisible = true;
            }
            else if ((element.Properties["F"] as string) == "6")
            {
                returnElement.IsVisible = false;
            }
            #endregion

            #region IsReadOnly\Required\IsPassword\IsMultiLine
            int ffIndex;
            // Without Ff, none of the flags below is touched.
            if ((element.Properties["Ff"] as string) != null)
            {
                ffIndex = int.Parse(element.Properties["Ff"] as string);
                // Password and multi-line are read as single flag bits, and the tests below look
                // only at the read-only and required bits.
                if ((ffIndex & 8192) != 0)
                {
                    returnElement.IsPassword = true;
                }
                if ((ffIndex & 4096) != 0)
                {
                    returnElement.IsMultiLine = true;
                }
                // For Ff 12290 (8192 + 4096 + 2), the field becomes password, multi-line and
                // required.
                ffIndex &= 3;
                // 1 is read-only, 2 is required and 3 is both.
                if (ffIndex == 1)
                {
                    returnElement.IsReadOnly = true;
                }
                else if (ffIndex == 2)
                {
                    returnElement.Required = true;
                }
                else if (ffIndex == 3)
                {
                    returnElement.IsReadOnly = true;
                    returnElement.Required = true;
                }
            }
            #endregion            

            #region IsMaxLength\MaxLengthCount
            // A present MaxLen sets IsMaxLength and must be an integer string, or int.Parse
            // throws.
            if (element.Properties["MaxLen"] != null)
            {
                returnElement.IsMaxLength = true;
                returnElement.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }
            #endregion

            #region Name
            // T loses its first and last characters, so "(Email)" gives Email.
            if (element.Properties["T"] != null)
            {
                returnElement.Name = (element.Properties["T"] as string)
                    .Remove((element.Properties["T"] as string).Length - 1, 1)
                    .Remove(0, 1);
            }
            #endregion

            #region Tooltip
            if (element.Properties["TU"] != null)
            {
                returnElement.Tooltip = (element.Properties["TU"] as string)
                    .Remove((element.Properties["TU"] as string).Length - 1, 1)
                    .Replace("\0", "").Remove(0, 3);
            }
            #endregion

            #region TextHorizontalAlignment
            // An empty or missing Q means left, "1" means center and "2" means right; any other
            // value leaves TextHorizontalAlignment unchanged.
            if (string.IsNullOrEmpty(element.Properties["Q"] as string))
            {
                returnElement.TextHorizontalAlignment = StiHorizontalAlignment.Left;
            }
            else if ((element.Properties["Q"] as string) == "1")
            {
                returnElement.TextHorizontalAlignment = StiHorizontalAlignment.Center;
            }
            else if((element.Properties["Q"] as string) == "2")
            {
                returnElement.TextHorizontalAlignment = StiHorizontalAlignment.Right;
            }
            #endregion

            #region ARGBBackGround
            if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
            {
                // BG loses two leading and three trailing characters. A token that fails to parse
                // ends the loop in the empty catch, and the numbers already added are kept.
                var ARGBBGString = (element.Properties["BG"] as string)
                    .Remove((element.Properties["BG"] as string).Length - 3, 3)
                    .Remove(0, 2)
                    .Split(' ');
                try
                {
                    for (int i = 0; i < ARGBBGString.Length; i++)
                    {
                        returnElement.ARGBBackground.Add(double.Parse(ARGBBGString[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            #endregion

            #region ARGBForeground
            if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
            {
                var ARGBFGString = (element.Properties["DA"] as string)
                    .Remove((element.Properties["DA"] as string).Length - 3, 3)
                    .Remove(0, 2)
                    .Split(' ');
                try
                {
                    // Tokens 0 to 2 and the trailing empty token are skipped, so "(/Helv 10 Tf 1 0
                    // 0 rg)" adds 1, 0 and 0.
                    for (int i = 3; i < ARGBFGString.Length - 1; i++)
                    {
                        returnElement.ARGBForeground.Add(double.Parse(ARGBFGString[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            #endregion

            return returnElement;
        }
    }
}
