using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.ListBox
{
    internal class StiPdfListBoxParser
    {
        #region Methods
        internal static StiPdfImportListBoxElement ListBoxParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            StiPdfImportListBoxElement listbox = new StiPdfImportListBoxElement();

            StiPdfImportUtils.FontFinder(document, element, listbox);
            StiPdfImportUtils.GeometryFinder(element, listbox);
            StiPdfImportUtils.BorderWeightFinder(element, listbox);
            StiPdfImportUtils.BorderColorFinder(element, listbox);
            StiPdfImportUtils.BackgroundFinder(element, listbox);
            StiPdfImportUtils.ForegroundFinder(element, listbox);
            StiPdfImportUtils.TooltipFinder(element, listbox);
            StiPdfImportUtils.NameFinder(element, listbox);
            StiPdfImportUtils.VisibilityFinder(element, listbox);
            StiPdfImportUtils.OptionsCollector(document, element, listbox);

            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                // Bit 0x200000 marks multiple selection and is removed before the low two bits are
                // read. For Ff 2097155 the list becomes multi-select, and the remaining 3 makes it
                // both read-only and required.
                int Ff = int.Parse(element.Properties["Ff"] as string);

                if ((Ff & 0x200000) != 0)
                {
                    listbox.IsMultipleSelection = true;
                    Ff = Ff - 0x200000;
                }

                switch (Ff & 3)
                {
                    case 1://IsReadOnly
                        listbox.IsReadOnly = true;
                        break;
                    case 2://Required
                        listbox.Required = true;
                        break;
                    case 3://IsReadOnly + Required
                        listbox.IsReadOnly = true;
                        listbox.Required = true;
                        break;
                    default:
                        break;
                }

            }
            if (!string.IsNullOrEmpty(element.Properties["I"] as string))
            {
                // Two characters are cut from each end before splitting on spaces, so "[ 0 2 ]"
                // yields selected indexes 0 and 2. The array is therefore expected to have a space
                // just inside each bracket, and every remaining token must be an integer.
                string[] items = (element.Properties["I"] as string).Remove((element.Properties["I"] as string).Length - 2, 2).Remove(0, 2).Split(' ');
                foreach (string item in items)
                {
                    int v = int.Parse(item);
                    listbox.SelectedItems.Add(v);
                }
            }

            return listbox;
        }
        #endregion
    }
}
