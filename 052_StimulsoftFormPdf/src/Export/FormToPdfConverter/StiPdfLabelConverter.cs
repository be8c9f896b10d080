/*
 * Turns a form label element into a read-only PDF text box wrapped in a one-cell grid layout. When
 * the label is visible, its text, font, colors, alignment, name and hyperlink are copied onto the
 * text box, and the text origin is shifted according to alignment. If the label carries an
 * expression, JavaScript is attached that recomputes the field's value. An invisible label yields
 * the same 1x1 grid with nothing added to it.
 */
using System.Drawing;

using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Expressions;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfLabelConverter
    {
        /// <summary>
        /// Callers always get a grid back, even for a hidden label, so the result can be placed in
        /// a layout without a null check.
        /// </summary>
        internal static StiGridLayout ExportLabel(StiPdfPage pdfPage, StiLabelElement text)
        {
            var pdfText = new StiPdfTextBox(pdfPage);
            var layoutContainer = new StiGridLayout(1, 1);

            if (text.Visible)
            {
                pdfText.Font = text.Text.Font;
                pdfText.DrawingOrder = text.Text.EvaluationOrder;
                pdfText.IsReadOnly = true;
                pdfText.Foreground = text.Text.Color;
                // A transparent background and border leave only the text visible on the page.
                pdfText.Background = Color.Transparent;
                pdfText.BorderColor = Color.Transparent;
                pdfText.Text = text.Text.Value;
                pdfText.TextAlignment = text.Text.HorizontalAlignment;
                pdfText.VerticalAlignment = StiPdfUtils.VerticalAlignment(text.Text.VerticalAlignment);
                pdfText.IsUnderLine = text.Text.Font.Underline;
                pdfText.Name = text.GetFullName();
                pdfText.HyperLinkString = text.Hyperlink;
                pdfText.IsLabel = true;

                // Left alignment pins the text origin at x = -1 and right alignment moves it 3
                // units further right; any other alignment keeps the default offset.
                if (pdfText.HorizontalAlignment == StiLayoutHorizontalAlignment.Left)
                    pdfText.TextX = -1;
                else if (pdfText.HorizontalAlignment == StiLayoutHorizontalAlignment.Right)
                    pdfText.TextX += 3;

                // Top alignment moves the text origin 3 units down the y axis value and bottom
                // alignment moves it 3 units the other way; center keeps the default.
                if (pdfText.VerticalAlignment == StiLayoutVerticalAlignment.Top)
                    pdfText.TextY += 3;
                else if (pdfText.VerticalAlignment == StiLayoutVerticalAlignment.Bottom)
                    pdfText.TextY -= 3;
                                
                #region JS
                
                // The helper returns one expression and hands back a second through the out
                // parameter. The first becomes the field's displayed value and the second the
                // value stored for dependants, as built below.
                string expressionText = StiExpressionHelper.GetSingleExpressionStringFromLabelElement(text.Text.Expression, out string expressionText2);
                    
                // Script is attached only when both strings convert; if either fails, the label is
                // exported as static text.
                if (StiExpressionHelper.TryGetExpressionString(expressionText, out var expressionString)
                    && StiExpressionHelper.TryGetExpressionString(expressionText2, out var expressionString2))
                {
                    // For a label named Form1.Label1, the script first stores the second
                    // expression under
                    // stiGlobalData.labelElementValuesForDependants["Form1.Label1"], then assigns
                    // the first expression to this.getField("Form1.Label1").value, in that order.
                    var expressionFieldString2 = $"stiGlobalData.labelElementValuesForDependants[\"{pdfText.Name}\"] = {expressionString2};\r\n" +
                         $"this.getField(\"{pdfText.Name}\").value = {expressionString};";

                    pdfText.IsJS = true;
                    // The generator is given Today and Time so the script can use those local
                    // variables.
                    pdfText.JSCodeString = 
                        StiJsGenerator.AddLocalVariablesToJsCode(expressionFieldString2, 
                            StiJsLocalVariable.Today, StiJsLocalVariable.Time);
                }
                #endregion

                // Only a visible label puts the text box into the single cell.
                layoutContainer.Add(pdfText, 0, 0, 1, 1);
            }

            return layoutContainer;
        }
    }
}
