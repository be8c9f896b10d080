/*
 * Produces one JSON object of default export settings. A default instance of each export format is
 * created, and its public properties are read by reflection into a table keyed by property name.
 * Each table is stored under the settings type's name. Page ranges, encodings and image formats
 * are turned into strings, two properties are left out, and an empty SaveDocument entry is added
 * before serializing with enums written as names.
 */
using System.Collections;
using System.Drawing.Imaging;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.Text;

namespace Stimulsoft.Client.Web
{
    internal class StiDefaultExportSettings
    {
        #region Methods
        public static string GetDefaultExportSettingsJson()
        {
            // Every value is a freshly constructed settings object, so the output reflects each
            // class's constructor defaults.
            var hashtable = new Hashtable
            {
                ["StiPdfExportSettings"] = new StiPdfExportSettings(),
                ["StiPpt2007ExportSettings"] = new StiPpt2007ExportSettings(),
                ["StiXpsExportSettings"] = new StiXpsExportSettings(),
                ["StiHtmlExportSettings"] = new StiHtmlExportSettings(),
                ["StiHtml5ExportSettings"] = new StiHtml5ExportSettings(),
                ["StiTxtExportSettings"] = new StiTxtExportSettings(),
                ["StiRtfExportSettings"] = new StiRtfExportSettings(),
                ["StiWord2007ExportSettings"] = new StiWord2007ExportSettings(),
                ["StiMhtExportSettings"] = new StiMhtExportSettings(),
                ["StiOdtExportSettings"] = new StiOdtExportSettings(),
                ["StiExcelExportSettings"] = new StiExcelExportSettings(),
                ["StiExcelXmlExportSettings"] = new StiExcelXmlExportSettings(),
                ["StiExcel2007ExportSettings"] = new StiExcel2007ExportSettings(),
                ["StiOdsExportSettings"] = new StiOdsExportSettings(),
                ["StiBmpExportSettings"] = new StiBmpExportSettings(),
                ["StiGifExportSettings"] = new StiGifExportSettings(),
                ["StiJpegExportSettings"] = new StiJpegExportSettings(),
                ["StiPcxExportSettings"] = new StiPcxExportSettings(),
                ["StiPngExportSettings"] = new StiPngExportSettings(),
                ["StiTiffExportSettings"] = new StiTiffExportSettings(),
                ["StiSvgExportSettings"] = new StiSvgExportSettings(),
                ["StiSvgzExportSettings"] = new StiSvgzExportSettings(),
                ["StiEmfExportSettings"] = new StiEmfExportSettings(),
                ["StiCsvExportSettings"] = new StiCsvExportSettings(),
                ["StiDbfExportSettings"] = new StiDbfExportSettings(),
                ["StiDifExportSettings"] = new StiDifExportSettings(),
                ["StiSylkExportSettings"] = new StiSylkExportSettings(),
                ["StiXmlExportSettings"] = new StiXmlExportSettings(),
                ["StiDifExportSettings"] = new StiDifExportSettings()
            };
            var resultSettings = new Hashtable();
            // Hashtable enumeration order is unspecified, so the order of formats in the JSON is
            // not fixed.
            foreach (DictionaryEntry settings in hashtable)
            {
                var currentSettings = (StiExportSettings)settings.Value;
                var settingsHashtable = new Hashtable();
                var type = currentSettings.GetType();
                // GetProperties with no arguments returns all public instance and static
                // properties, inherited ones included.
                foreach (PropertyInfo property in type.GetProperties())
                {
                    // Only these two names are skipped; every other public property is copied,
                    // even when its value is null.
                    if (property.Name != "CompanyString" && property.Name != "LastModifiedString")
                    {
                        object value = property.GetValue(currentSettings, null);
                        if (value is StiPagesRange)
                        {
                            // A range becomes one string: CurrentPage gives the page number, e.g.
                            // "3"; Pages gives the range text itself; any other range type gives
                            // its enum name.
                            value = ((StiPagesRange)value).RangeType == StiRangeType.CurrentPage
                                ? ((StiPagesRange)value).CurrentPage.ToString()
                                : ((StiPagesRange)value).RangeType == StiRangeType.Pages ? ((StiPagesRange)value).PageRanges :((StiPagesRange)value).RangeType.ToString();
                        }
                        // Encodings are reduced to their code page, so UTF-8 is written as
                        // "65001".
                        if (value is Encoding)
                            value = ((Encoding)value).CodePage.ToString();
                        // ImageFormat.ToString yields the format's name for the built-in formats.
                        if (value is ImageFormat)
                            value = ((ImageFormat)value).ToString();
                        settingsHashtable[property.Name] = value;
                    }
                }
                // The runtime type name is the key, which matches the type names used as keys
                // above.
                resultSettings[type.Name] = settingsHashtable;
            }

            var files = new Hashtable();
            // SaveDocument appears in the output as an empty JSON object next to the format
            // entries.
            resultSettings["SaveDocument"] = files;

            // StringEnumConverter writes enum values as names instead of numbers, and
            // Formatting.None keeps the output on one line.
            return JsonConvert.SerializeObject(resultSettings, Formatting.None, new StringEnumConverter());
        }
        #endregion
    }
}
