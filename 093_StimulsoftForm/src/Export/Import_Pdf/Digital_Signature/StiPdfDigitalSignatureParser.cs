/*
 * Builds a signature-field element from a PDF form object's property strings. It reads the font
 * and size from DA, the position and size from Rect, visibility from F, the read-only and required
 * settings from Ff, and then the tooltip and name. Every value is taken by fixed token position or
 * fixed character trim, so a property that does not match the expected layout throws.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Drawing;
using System.Globalization;


namespace Stimulsoft.Form.Export.Import_Pdf.Digital_Signature
{
    internal class StiPdfDigitalSignatureParser
    {
        internal static StiPdfImportDigitalSignatureElement DigitalSignatureParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            StiPdfImportDigitalSignatureElement itemDigitalSignature = new StiPdfImportDigitalSignatureElement();

            // The font name is the first DA token with its first two characters dropped. It is
            // matched against document.Fonts, the last matching font wins, and Segoe UI is kept
            // when nothing matches. DA must be present, because it is split without a null check.
            string name = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            var family = new FontFamily("Segoe UI");
            foreach (var item in document.Fonts)
            {
                if (item.Name == name)
                {
                    family = item.PdfFont.FontFamily;
                }
            }
            // The second DA token is parsed as the size in points using the invariant culture, so
            // it must use a dot as the decimal mark.
            itemDigitalSignature.Font = new Font(family, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), FontStyle.Regular, GraphicsUnit.Point);

            // Token 0 of Rect is skipped and tokens 1 to 4 are two corners. Tokens 10 20 110 50 in
            // those positions give X 10, Y 20, Width 100 and Height 30.
            string[] Rect = (element.Properties["Rect"] as string).Split(' ');
            itemDigitalSignature.X = decimal.Parse(Rect[1].ToString(), CultureInfo.InvariantCulture);
            itemDigitalSignature.Y = decimal.Parse(Rect[2].ToString(), CultureInfo.InvariantCulture);
            itemDigitalSignature.Width = decimal.Parse(Rect[3].ToString(), CultureInfo.InvariantCulture) - itemDigitalSignature.X;
            itemDigitalSignature.Height = decimal.Parse(Rect[4].ToString(), CultureInfo.InvariantCulture) - itemDigitalSignature.Y;

            // An F value other than 4 or 6 leaves IsVisible at its default of false.
            if (element.Properties["F"] as string == "4")
            {
                itemDigitalSignature.IsVisible = true;
            }
            else if (element.Properties["F"] as string == "6")
            {
                itemDigitalSignature.IsVisible = false;
            }
            // Only the exact Ff strings 1, 2 and 3 are recognised, and any other value sets
            // neither flag.
            if (element.Properties["Ff"] as string == "1")
            {
                itemDigitalSignature.IsReadOnly = true;
            }
            else if (element.Properties["Ff"] as string == "2")
            {
                itemDigitalSignature.Required = true;
            }
            else if (element.Properties["Ff"] as string == "3")
            {
                itemDigitalSignature.IsReadOnly = true;
                itemDigitalSignature.Required = true;
            }
            if (element.Properties["TU"] != null)
            {
                // The tooltip loses its last character, then every NUL character, then its first
                // three characters.
                itemDigitalSignature.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
            }
            if (element.Properties["T"] != null)
            {
                // The name loses its first and last characters, so (Sig1) gives Sig1.
                itemDigitalSignature.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
            }
            return itemDigitalSignature;
        }
    }
}
