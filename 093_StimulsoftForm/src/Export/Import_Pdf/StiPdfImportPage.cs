/*
 * The size, padding, background components and elements of one imported page.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using System.Collections.Generic;

namespace Stimulsoft.Form.Export.Import_Pdf
{
    internal class StiPdfImportPage
    {
        internal decimal Width { get; set; }

        internal decimal Height { get; set; }

        internal decimal Padding { get; set; } = 0;

        internal List<double> ARGBBackground = new List<double>();

        internal List<StiPdfImportElement> Elements
        {
            get;
            set;
        } = new List<StiPdfImportElement>();

        /// <summary>
        /// Object IDs of the page's elements, which ParentPageIndex compares with an element's ID
        /// to find its page.
        /// </summary>
        internal List<int> ElementsIndexCollection
        {
            get;
            set;
        } = new List<int>();
    }
}
