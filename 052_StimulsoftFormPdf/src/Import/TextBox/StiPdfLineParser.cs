/*
 * Builds a line element from an annotation, taking geometry, tooltip, name and visibility from
 * shared helpers and its colour from the C and CA entries.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Import.TextBox
{
    internal class StiPdfLineParser
    {
        #region Methods
        internal static StiPdfImportLineElement LineParser(StiPdfImportObject element)
        {
            StiPdfImportLineElement line = new StiPdfImportLineElement();

            StiPdfImportUtils.GeometryFinder(element, line);
            StiPdfImportUtils.TooltipFinder(element, line);
            StiPdfImportUtils.NameFinder(element, line);
            StiPdfImportUtils.VisibilityFinder(element, line);

            if (!string.IsNullOrEmpty(element.Properties["C"] as string))
            {
                // A missing CA counts as fully opaque. The stored alpha is CA * 255 + 0.5, so 1
                // gives 255.5 and 0.5 gives 128, while the colour components after it are kept as
                // parsed, without scaling.
                string optacity = element.Properties["CA"] as string ?? "1";
                string[] rgb = (element.Properties["C"] as string).Remove((element.Properties["C"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
                // A parse failure is swallowed, so ARGBBackground may end up holding only the
                // values added before it.
                try
                {
                    line.ARGBBackground.Add(double.Parse(optacity, CultureInfo.InvariantCulture) * 255 + 0.5);
                    for (int i = 0; i < rgb.Length; i++)
                    {
                        line.ARGBBackground.Add(double.Parse(rgb[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }



            return line;
        }
        #endregion
    }
}
