/*
 * Flattens an imported document into a Hashtable that maps each named element to its value. Pages
 * are walked in order, and each page's elements in order; elements with a null or empty name are
 * skipped. The value is chosen by testing the element against each field type in turn and reading
 * that type's value member. An element of none of these types is still stored, with null. Because
 * keys are written through the indexer, a name seen again later replaces the earlier value.
 */
using System;
using System.Collections;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Elements;

namespace Stimulsoft.Form.Pdf.Import.Helper
{
	/// <summary>
	/// A stateless entry point; its only member is static.
	/// </summary>
	public class StiPdfImportDocumentHelper
	{
		/// <summary>
		/// Reads the document without changing it and returns a new table. A document with no pages
		/// or no named elements gives an empty table.
		/// </summary>
		public static Hashtable ConvertData(StiPdfImportDocument document)
		{
			Hashtable data = new Hashtable();

            document.Pages.ForEach(page => {
                page.Elements.ForEach(element => {
                    if (!String.IsNullOrEmpty(element.Name))
                    {
                        // Stays null for other element types, such as lines, images, buttons or
                        // signatures, which none of the branches below match.
                        object value = null;
                        var checkBoxElement = element as StiPdfImportCheckBoxElement;
                        if (checkBoxElement != null)
                        {
                            // Stored as a boxed bool.
                            value = checkBoxElement.isChecked;
                        }
                        else
                        {
                            var dateTimeBoxElement = element as StiPdfImportDateTimeBoxElement;
                            if (dateTimeBoxElement != null)
                            {
                                value = dateTimeBoxElement.Date;
                            }
                            else
                            {
                                var dropDownBoxElement = element as StiPdfImportDropDownBoxElement;
                                if (dropDownBoxElement != null)
                                {
                                    value = dropDownBoxElement.SelectedItem;
                                }
                                else
                                {
                                    var listBoxElement = element as StiPdfImportListBoxElement;
                                    if (listBoxElement != null)
                                    {
                                        // The element's own list of selected indices is stored,
                                        // not a copy, so later changes to that list also show in
                                        // the table.
                                        value = listBoxElement.SelectedItems;
                                    }
                                    else
                                    {
                                        var multipleSelectionElement = element as StiPdfImportMultipleSelectionElement;
                                        if (multipleSelectionElement != null)
                                        {
                                            // The value is the list of check box elements
                                            // themselves, not their checked states.
                                            value = multipleSelectionElement.Options;
                                        }
                                        else
                                        {
                                            var numberBoxElement = element as StiPdfImportNumberBoxElement;
                                            if (numberBoxElement != null)
                                            {
                                                // Numbers is stored as the raw string; no numeric
                                                // conversion happens here.
                                                value = numberBoxElement.Numbers;
                                            }
                                            else
                                            {
                                                var radioButtonElement = element as StiPdfImportRadioButtonElement;
                                                if (radioButtonElement != null)
                                                {
                                                    value = radioButtonElement.IsChecked;
                                                }
                                                else
                                                {
                                                    var singleSelectionElement = element as StiPdfImportSingleSelectionElement;
                                                    if (singleSelectionElement != null)
                                                    {
                                                        // Only whether something is selected is stored;
                                                        // SelectedRadiobuttonIndex is not.
                                                        value = singleSelectionElement.IsSelected;
                                                    }
                                                    else
                                                    {
                                                        var textBoxElement = element as StiPdfImportTextBoxElement;
                                                        if (textBoxElement != null)
                                                        {
                                                            value = textBoxElement.Text;
                                                        }
                                                        else
                                                        {
                                                            var unidentifiedElement = element as StiPdfImportUnidentifiedElement;
                                                            if (unidentifiedElement != null)
                                                            {
                                                                value = unidentifiedElement.Value;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // For example, if elements named Total appear on pages 1 and 2, the value
                        // from page 2 is left under Total.
                        data[element.Name] = value;
                    }
                });
            });

            return data;
		}		
	}
}
