/*
 * Flattens an imported PDF form into a Hashtable that maps each field name to its current value.
 * Pages are walked in order and, within each page, elements in order. For every named element, the
 * first type test that matches picks which property supplies the value.
 */
using Stimulsoft.Form.Export.Import.Pdf;
using Stimulsoft.Form.Export.Import.Pdf.Elements;
using System.Collections;

namespace Stimulsoft.Form.Pdf.Import.Helper
{
    public class StiPdfImportDocumentHelper
    {
        /// <summary>
        /// Builds a new table on each call, so results from earlier calls are never merged in. The
        /// table is empty when the document has no named elements.
        /// </summary>
        public static Hashtable ConvertData(StiPdfImportDocument document)
        {
            var data = new Hashtable();

            document.Pages.ForEach(page =>
            {
                page.Elements.ForEach(element =>
                {
                    // Elements with a null or empty name are skipped entirely and produce no key.
                    if (!string.IsNullOrEmpty(element.Name))
                    {
                        object value = null;


                        // The first matching branch wins. A named element of any type not listed
                        // here is still stored, with a null value.
                        if (element is StiPdfImportCheckBoxElement checkBoxElement)
                        {
                            value = checkBoxElement.isChecked;
                        }
                        else if (element is StiPdfImportDateTimeBoxElement dateElement)
                        {
                            value = dateElement.Date;
                        }
                        else if (element is StiPdfImportDropDownBoxElement dropDownElement)
                        {
                            value = dropDownElement.SelectedItem;
                        }
                        else if (element is StiPdfImportListBoxElement listBoxElement)
                        {
                            // This branch, and the two after it, store the property's value as
                            // returned, without converting it to text.
                            value = listBoxElement.SelectedItems;
                        }
                        else if (element is StiPdfImportMultipleSelectionElement multipleSelectionElement)
                        {
                            value = multipleSelectionElement.Options;
                        }
                        else if (element is StiPdfImportNumberBoxElement numberElement)
                        {
                            value = numberElement.Numbers;
                        }
                        else if (element is StiPdfImportRadioButtonElement radioButtonElement)
                        {
                            value = radioButtonElement.IsChecked;
                        }
                        else if (element is StiPdfImportSingleSelectionElement singleSelectionElement)
                        {
                            value = singleSelectionElement.IsSelected;
                        }
                        else if (element is StiPdfImportTextBoxElement textElement)
                        {
                            value = textElement.Text;
                        }

                        // Assigning by indexer means a name repeated on a later page or element
                        // overwrites the earlier value instead of throwing.
                        data[element.Name] = value;
                    }
                });
            });


            return data;
        }
    }
}
