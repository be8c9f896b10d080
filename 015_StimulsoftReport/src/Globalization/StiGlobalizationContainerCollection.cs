using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The localized strings of a report, one container for each culture.
    /// </summary>
    public class StiGlobalizationContainerCollection : CollectionBase
    {
        #region Fields
        private StiReport report;
        #endregion

        #region Methods
        public void Add(StiGlobalizationContainer container)
        {
            List.Add(container);
        }

        public StiGlobalizationContainer this[int index]
        {
            get
            {
                return (StiGlobalizationContainer)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiGlobalizationContainer this[string cultureName]
        {
            get
            {
                foreach (StiGlobalizationContainer container in List)
                {
                    if (container.CultureName == cultureName) return container;
                }
                return null;
            }
        }

        public List<StiGlobalizationContainer> ToList()
        {
            return List.Cast<StiGlobalizationContainer>().ToList();
        }

        /// <summary>
        /// Moves the strings kept for a component under its old name to its new name, in each culture (the designer
        /// renames a component).
        /// </summary>
        public void RenameComponent(StiComponent component, string oldName, string newName)
        {
            var prefix = oldName + ".";
            foreach (StiGlobalizationContainer container in List)
            {
                foreach (StiGlobalizationItem item in container.Items)
                {
                    if (item.PropertyName.StartsWith(prefix, System.StringComparison.Ordinal))
                        item.PropertyName = newName + "." + item.PropertyName.Substring(prefix.Length);
                }
            }
        }

        /// <summary>
        /// Adds to each culture the strings of the report that it does not hold yet.
        /// </summary>
        public void FillItemsFromReport()
        {
            foreach (StiGlobalizationContainer container in List)
                container.FillItemsFromReport(report);
        }

        /// <summary>
        /// Removes from each culture the strings whose component or property the report no longer has.
        /// </summary>
        public void RemoveUnlocalizedItemsFromReport()
        {
            var names = new HashSet<string>();
            foreach (StiComponent component in report.GetComponents())
            {
                var provider = component as IStiGlobalizationProvider;
                if (provider == null) continue;

                foreach (var propertyName in provider.GetAllStrings())
                    names.Add($"{component.Name}.{propertyName}");
            }

            foreach (StiGlobalizationContainer container in List)
            {
                for (var index = container.Items.Count - 1; index >= 0; index--)
                {
                    if (!names.Contains(container.Items[index].PropertyName))
                        container.Items.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Sets the strings of the report to those of the culture; nothing changes when the report holds no such culture.
        /// </summary>
        public void LocalizeReport(string cultureName)
        {
            this[cultureName]?.LocalizeReport(report);
        }

        /// <summary>
        /// Reads the strings from an xlsx file as SaveToFile writes it: the first column the property names, each other
        /// column the texts of the culture its header names (added when the report has no such culture).
        /// </summary>
        public void LoadFromFile(string path)
        {
            System.Data.DataSet dataSet;
            using (var stream = System.IO.File.OpenRead(path))
                dataSet = Stimulsoft.Base.Excel.StiExcelHelper.GetDataSetFromXlsxWithoutTypes(stream, true);

            var table = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
            if (table == null || table.Columns.Count < 2)
                throw new System.Data.DataException("The file holds no column of property names and culture columns.");

            for (var column = 1; column < table.Columns.Count; column++)
            {
                var container = this[table.Columns[column].ColumnName];
                if (container == null) Add(container = new StiGlobalizationContainer(table.Columns[column].ColumnName));

                foreach (System.Data.DataRow row in table.Rows)
                {
                    var propertyName = row[0] as string;
                    if (string.IsNullOrEmpty(propertyName)) continue;

                    var text = row[column] as string ?? string.Empty;
                    var item = container.Items[propertyName];
                    if (item == null) container.Items.Add(new StiGlobalizationItem(propertyName, text));
                    else item.Text = text;
                }
            }
        }

        /// <summary>
        /// Writes the strings to an xlsx file: a header row (the property column, then each culture), then a row for
        /// each property name with its text in each culture.
        /// </summary>
        public void SaveToFile(string path)
        {
            var containers = ToList();
            var names = containers.SelectMany(c => c.Items.Select(i => i.PropertyName)).Distinct().ToList();

            var sheet = new System.Text.StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            sheet.Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            void AppendRow(IEnumerable<string> texts)
            {
                sheet.Append("<row>");
                foreach (var text in texts)
                    sheet.Append($"<c t=\"inlineStr\"><is><t xml:space=\"preserve\">{Export.StiOpenXmlPackage.Escape(text)}</t></is></c>");
                sheet.Append("</row>");
            }
            AppendRow(new[] { "PropertyName" }.Concat(containers.Select(c => c.CultureName)));
            foreach (var name in names)
                AppendRow(new[] { name }.Concat(containers.Select(c => c.Items[name]?.Text ?? string.Empty)));
            sheet.Append("</sheetData></worksheet>");

            var package = new Export.StiOpenXmlPackage();
            package.Add("xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
                "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                "<sheets><sheet name=\"GlobalizationStrings\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
            package.AddRelationships("xl/workbook.xml", new[] { System.Tuple.Create("rId1", "worksheet", "worksheets/sheet1.xml") });
            package.Add("xl/worksheets/sheet1.xml", sheet.ToString(), "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
            package.AddRelationships(string.Empty, new[] { System.Tuple.Create("rId1", "officeDocument", "xl/workbook.xml") });

            using (var stream = System.IO.File.Create(path))
                package.Save(stream, null);
        }
        #endregion

        public StiGlobalizationContainerCollection(StiReport report)
        {
            this.report = report;
        }
    }
}
