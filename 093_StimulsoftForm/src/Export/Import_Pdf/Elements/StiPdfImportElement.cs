/*
 * Holds the data that every imported form element shares: position and size, colour components,
 * font, visibility, the read-only and required flags, tooltip, name and text alignment. The path
 * element adds nothing to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Export.Import_Pdf.Digital_Signature;

namespace Stimulsoft.Form.Export.Import_Pdf.Elements
{
    internal class StiPdfImportElement
    {
        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal Width { get; set; }

        internal decimal Height { get; set; }

        /// <summary>
        /// Colour components are kept in parsed order. The list stays empty when the source has no
        /// colour or its first token fails to parse.
        /// </summary>
        internal List<Double> ARGBBackground = new List<double>();

        internal List<Double> ARGBForeground = new List<double>();

        /// <summary>
        /// Segoe UI at 9 points is the font used until a parser reads one from the field.
        /// </summary>
        internal Font Font { get; set; } = new Font(new FontFamily("Segoe UI"), 9, FontStyle.Regular, GraphicsUnit.Point);
        
        internal bool IsVisible { get; set; }

        internal bool IsReadOnly { get; set; }

        internal string Tooltip { get; set; }

        /// <summary>
        /// Each element gets a new GUID string as its name unless a parser overwrites it from the
        /// field's T value.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal bool Required { get; set; }

        internal StiHorizontalAlignment TextHorizontalAlignment { get; set; }
    }

    internal class StiPdfImportPathElement : StiPdfImportElement
    {

    }
}
