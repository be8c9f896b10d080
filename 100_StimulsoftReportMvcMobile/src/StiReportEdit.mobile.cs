/*
 * Handles designer edit commands that arrive as Hashtables of client values and writes the outcome
 * into a second Hashtable that is returned to the client. One command builds a data band, or a
 * table, from a dictionary data source and a list of its columns. Others read and write
 * report-level properties, reorder pages, snap components to the grid and run arrange or align
 * commands on a page. Each command finds pages and components by the names or indexes sent in
 * `param`. Most of them set `report.IsModified` and finish by writing page data or rebuilt
 * properties into `callbackResult`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {

        /// <summary>
        /// Builds the components for a data source dropped onto a page at a given point. It builds
        /// either a data band with optional header and footer bands, or a single table, and binds
        /// one cell or component to each column. A data band is built when `settings["data"]` is
        /// true or no columns were sent; otherwise a table is built. When done, it writes the
        /// page's serialized components, its name and its rebuild properties into `callbackResult`.
        /// </summary>
        public static void CreateDataComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // The report is flagged as changed before anything is read, so the flag is set even if
            // a later cast or lookup throws.
            report.IsModified = true;

            var pageName = (string)param["pageName"];
            var zoom = StrToDouble((string)param["zoom"]);

            var point = (Hashtable)param["point"];
            var dataSource = (Hashtable)param["dataSource"];
            var settings = (Hashtable)param["settings"];
            var columns = (ArrayList)param["columns"];

            var page = report.Pages[pageName];
            // The drop point arrives as strings and is converted with `StrToDouble` to build the
            // band's or table's top-left corner.
            var startPoint = new PointD(StrToDouble((string)point["x"]), StrToDouble((string)point["y"]));

            // An empty column list always takes the band path. The table path needs at least one
            // column to size its grid.
            if ((bool)settings["data"] || columns.Count == 0)
            {
                #region Creation Data Band

                StiDataBand data = new StiDataBand();

                string dataSourceName = (string)dataSource["name"];

                // The name is made from "Data" plus the data source name. `CorrectName` runs
                // first, then `CreateName` is given the report to produce the name that is
                // actually assigned.
                data.Name = StiNameValidator.CorrectName("Data" + dataSourceName);
                data.Name = StiNameCreation.CreateName(report, data.Name);

                // The band must be on the page before its rectangle is set and before `Parent` and
                // `Page` are read further down.
                AddComponentToPage(data, page);
                
                // The default client size is in hundredths of an inch and is converted into the
                // report's current unit before it is combined with the drop point.
                double width = report.Unit.ConvertFromHInches(data.DefaultClientRectangle.Size.Width);
                double height = report.Unit.ConvertFromHInches(data.DefaultClientRectangle.Size.Height);

                var rectData = new RectangleD(startPoint, new SizeD(width, height));
                SetComponentRect(report, data, rectData);

                // A plain data source is bound by name. Any other item type is treated as a
                // business object and bound by its full path.
                if ((string)dataSource["typeItem"] == "DataSource")
                {
                    SetDataSourceProperty(data, dataSourceName);
                }
                else
                {
                    SetBusinessObjectProperty(data, (string)dataSource["fullName"]);
                }

                // The usable width is the page's column width when the band sits directly on the
                // page, otherwise the width of its parent container. All column widths below are
                // divided out of this value.
                double bandWidth = data.Parent is StiPage ? data.Page.GetColumnWidth() : data.Parent.Width;

                #region Header Band

                // `header` and `footer` stay null unless enabled. The per-column loop and the
                // theme code only touch them under the same settings flags.
                StiHeaderBand header = null;
                if ((bool)settings["header"])
                {
                    header = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
                    string nameForm = data.Report.Info.GenerateLocalizedName ? header.LocalizedName + dataSourceName : ("Header" + dataSourceName);
                    header.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                    // A nominal height of 30 is passed through `AlignToMaxGrid` for the page, so
                    // the band height fits the page grid.
                    header.Height = AlignToMaxGrid(data.Page, 30, true);

                    // Inserting at the data band's current index puts the header directly before
                    // the data band in the parent's component order.
                    var index = data.Parent.Components.IndexOf(data);
                    data.Parent.Components.Insert(index, header);
                }

                #endregion

                #region Footer Band

                StiFooterBand footer = null;
                if ((bool)settings["footer"])
                {
                    footer = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
                    string nameForm = data.Report.Info.GenerateLocalizedName ? footer.LocalizedName + dataSourceName : ("Footer" + dataSourceName);
                    footer.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                    footer.Height = AlignToMaxGrid(data.Page, 30, true);

                    // The index is looked up again after the header insert. Inserting at index + 1
                    // places the footer directly after the data band.
                    var index = data.Parent.Components.IndexOf(data);
                    data.Parent.Components.Insert(index + 1, footer);
                }

                #endregion

                // Each column gets an equal share of the band width, aligned to the grid. With no
                // columns this share is never used, because the loop below does not run.
                double currWidth = AlignToGrid(data.Page, bandWidth / columns.Count, false);

                if (!(data.Parent is StiPage))
                {
                    currWidth = AlignToGrid(data.Page, bandWidth / columns.Count, false);
                }

                double currX = 0;
                int colIndex = 1;

                // Header text, the data cell and footer text for a column all share the same
                // `currX` and `currWidth`, so the three stay lined up vertically.
                foreach (Hashtable column in columns)
                {
                    string colName = (string)column["fullName"];
                    // The last column takes whatever width is left, so rounding in the earlier
                    // grid-aligned shares does not leave a gap or overflow at the right edge. If
                    // that remainder aligns to zero or less, one grid step is used instead.
                    if (colIndex == columns.Count)
                    {
                        currWidth = AlignToGrid(data.Page, bandWidth - currX, false);
                        if (currWidth <= 0)
                            currWidth = data.Page.GridSize;

                    }
                    #region HeaderText

                    if ((bool)settings["header"])
                    {
                        StiText text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        text.VertAlignment = StiVertAlignment.Center;
                        text.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                        string nameForm = data.Report.Info.GenerateLocalizedName ? header.LocalizedName + colName : ("Header" + colName);
                        text.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                        text.Top = 0;
                        text.Left = currX;
                        text.Width = currWidth;
                        text.Height = header.Height;
                        text.WordWrap = true;

                        // The header caption prefers the dictionary alias of the column. Otherwise
                        // it uses the part after the last dot, so "Orders.Customer.Name" becomes
                        // "Name", or the whole string when there is no dot.
                        var findIndex = colName.LastIndexOf('.');
                        StiDataColumn findColumn = StiDataBuilder.GetColumnFromPath(colName, data.Report.Dictionary);

                        if (findColumn != null)
                        {
                            text.Text = findColumn.Alias;
                        }
                        else
                        {
                            if (findIndex == -1)
                                text.Text = colName;
                            else
                                text.Text = colName.Substring(findIndex + 1);
                        }

                        header.Components.Add(text);
                    }
                    #endregion

                    // The component type follows the dictionary column's type. Image or byte-array
                    // columns get an image bound through `DataColumn`, bool columns get a check
                    // box, and any other or unresolved column gets a text.
                    StiDataColumn column2 = StiDataBuilder.GetColumnFromPath(colName, data.Report.Dictionary);
                    if (column2 != null && (column2.Type == typeof(System.Drawing.Image) || column2.Type == typeof(byte[])))
                    {
                        StiImage image = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                        string nameForm = data.Report.Info.GenerateLocalizedName ? data.LocalizedName + colName : ("Data" + colName);
                        image.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                        image.Top = 0;
                        image.Left = currX;
                        image.Width = currWidth;
                        image.Height = data.Height;
                        image.DataColumn = colName;
                        image.CanGrow = true;

                        data.Components.Add(image);
                    }
                    else if (column2 != null && column2.Type == typeof(bool))
                    {
                        StiCheckBox checkBox = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as StiCheckBox;
                        string nameForm = data.Report.Info.GenerateLocalizedName ? data.LocalizedName + colName : ("Data" + colName);
                        checkBox.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                        checkBox.Top = 0;
                        checkBox.Left = currX;
                        checkBox.Width = currWidth;
                        checkBox.Height = data.Height;
                        // The check box's checked state is an expression wrapping the column path
                        // in braces, the same form used for the text value below.
                        checkBox.Checked.Value = "{" + colName + "}";

                        data.Components.Add(checkBox);
                    }
                    else
                    {
                        StiText text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        string nameForm = data.Report.Info.GenerateLocalizedName ? data.LocalizedName + colName : ("Data" + colName);
                        text.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));
                        text.VertAlignment = StiVertAlignment.Center;

                        text.Top = 0;
                        text.Left = currX;
                        text.Width = currWidth;
                        text.Height = data.Height;
                        // Braces turn the column path into an expression, so the text shows the
                        // column's value at run time rather than the literal path.
                        text.Text = "{" + colName + "}";
                        text.CanGrow = true;
                        text.WordWrap = true;

                        data.Components.Add(text);
                    }

                    #region Footer
                    // Footer cells are empty, right-aligned bold texts placed at the same `x` and
                    // width as their column.
                    if ((bool)settings["footer"])
                    {
                        StiText text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        text.VertAlignment = StiVertAlignment.Center;
                        text.HorAlignment = StiTextHorAlignment.Right;
                        text.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);

                        string nameForm = data.Report.Info.GenerateLocalizedName ? footer.LocalizedName + colName : ("Footer" + colName);
                        text.Name = StiNameCreation.CreateName(data.Report, StiNameValidator.CorrectName(nameForm));

                        text.Top = 0;
                        text.Left = currX;
                        text.Width = currWidth;
                        text.Height = footer.Height;
                        text.WordWrap = true;

                        footer.Components.Add(text);
                    }
                    #endregion

                    // `currX` advances by the width just used. The last column's remainder
                    // calculation depends on this running total.
                    currX += currWidth;
                    colIndex++;
                }

                // A theme is optional. When present, its `type` picks between building new styles
                // from a named colour and level, or reusing styles already in the report.
                if (param["theme"] != null)
                {
                    var styleRes = (Hashtable)param["theme"];
                    StiStylesCollection styles = new StiStylesCollection();

                    var typeRes = (string)styleRes["type"];
                    switch (typeRes)
                    {
                        case "Default":
                        {
                            // The name is expected as colour and level joined by an underscore,
                            // for example "Blue_75": `styleName[0]` is "Blue" and `styleName[1]`
                            // is "75".
                            var styleName = ((string)styleRes["name"]).Split(new[] {'_'});
                            var color = System.Drawing.Color.Empty;
                            var label = string.Empty;

                            // `int.Parse` throws if the part after the underscore is missing or
                            // not a number.
                            var level = int.Parse(styleName[1]);

                            typeRes = styleName[0];
                            switch (typeRes)
                            {
                                // A colour name outside the four cases leaves `color` empty and
                                // `label` blank, and style creation still runs with those values.
                                case "Red":
                                    color = System.Drawing.Color.FromArgb(144, 60, 57);
                                    label = StiLocalization.Get("PropertyColor", "Red");
                                    break;
                                case "Green":
                                    color = System.Drawing.Color.FromArgb(117, 140, 72);
                                    label = StiLocalization.Get("PropertyColor", "Green");
                                    break;
                                case "Blue":
                                    color = System.Drawing.Color.FromArgb(69, 98, 135);
                                    label = StiLocalization.Get("PropertyColor", "Blue");
                                    break;
                                case "Gray":
                                    color = System.Drawing.Color.FromArgb(75, 75, 75);
                                    label = StiLocalization.Get("PropertyColor", "Gray");
                                    break;
                            }

                            StiStylesCreator creator = new StiStylesCreator(report);

                            // The style name is the localized colour label followed by the level
                            // and a percent sign, for example the Blue label followed by " 75%".
                            var nameStyle = label + " " + styleName[1] + "%";
                            // Integer division sets the lightening amount. For level 75, (75 -
                            // 100) / 25 = -1, so the amount is 1 * 45 = 45. For level 50 it is 90.
                            // For level 100 it is 0, which leaves the colour as is.
                            var newColor = StiColorUtils.Light(color, (byte) (Math.Abs((level - 100)/25)*45));

                            foreach (StiBaseStyle style in creator.CreateStyles(nameStyle, newColor))
                            {
                                styles.Add(style);
                            }

                            break;
                        }
                        case "User":
                        {
                            // A user theme collects every report style whose `CollectionName`
                            // equals the sent name. No new style objects are created.
                            foreach (StiBaseStyle item in report.Styles)
                            {
                                if (item.CollectionName == (string)styleRes["name"])
                                {
                                    styles.Add(item);
                                }
                            }
                            break;
                        }
                    }                    

                    if (data != null && styles != null)
                    {
                        // Styles are added to the report only if it does not already contain them.
                        // This keeps reused user styles from being added twice.
                        foreach (StiBaseStyle style in styles)
                        {
                            if (!data.Report.Styles.Contains(style))
                            {
                                data.Report.Styles.Add(style);
                            }
                        }

                        // The collection is applied to the data band and then to each component
                        // `GetComponents` returns for it. The header and footer get the same
                        // treatment below when they exist.
                        ApplyStyleCollection(data, styles);

                        foreach (StiComponent component in data.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }

                    if (header != null)
                    {
                        ApplyStyleCollection(header, styles);

                        foreach (StiComponent component in header.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }

                    if (footer != null)
                    {
                        ApplyStyleCollection(footer, styles);

                        foreach (StiComponent component in footer.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }
                }

                #endregion
            }
            else
            {
                // The table path puts all columns into one table: an optional header row, one data
                // row and an optional footer row.
                var dataSourceName = (string)dataSource["name"];

                #region Create table

                var table = new StiTable();
                // As with the band, the table is added to the page first so its `Report`, `Page`
                // and `Parent` are available for the later steps.
                AddComponentToPage(table, page);

                var width = report.Unit.ConvertFromHInches(table.DefaultClientRectangle.Size.Width);
                var height = report.Unit.ConvertFromHInches(table.DefaultClientRectangle.Size.Height);

                var rect = new RectangleD(startPoint, new SizeD(width, height));
                SetComponentRect(report, table, rect);

                if ((string)dataSource["typeItem"] == "DataSource")
                {
                    SetDataSourceProperty(table, dataSourceName);
                }
                else
                {
                    SetBusinessObjectProperty(table, (string)dataSource["fullName"]);
                }

                // The table is named only after binding, using "Table" plus the data source name,
                // or the localized form.
                string nameForm = table.Report.Info.GenerateLocalizedName ? table.LocalizedName + dataSourceName : ("Table" + dataSourceName);
                table.Name = StiNameCreation.CreateName(table.Report, StiNameValidator.CorrectName(nameForm));

                double bandWidth = table.Parent is StiPage ? table.Page.GetColumnWidth() : table.Parent.Width;

                // The row count is 1 for the data row plus 1 each for header and footer, so it is
                // between 1 and 3.
                var rowCount = 1;
                if ((bool)settings["header"])
                    rowCount += 1;
                if ((bool)settings["footer"])
                    rowCount += 1;

                table.RowCount = rowCount;
                table.ColumnCount = columns.Count;
                table.HeaderRowsCount = (bool)settings["header"] ? 1 : 0;
                table.FooterRowsCount = (bool)settings["footer"] ? 1 : 0;

                // Each row gets four grid steps of height. With a grid size of 0.2 and three rows,
                // the table is 2.4 units high and spans the full usable width.
                table.Height = table.Page.GridSize * 4 * rowCount;
                table.Width = bandWidth;

                // Cells are indexed row after row. Header cell i is at index i, and data cell i is
                // at `columns.Count` + i when there is a header row, or at i when there is not.
                // Footer cells are left as created.
                int diffIndex = 0;
                int c = (bool)settings["header"] ? columns.Count : 0;
                foreach (Hashtable column in columns)
                {
                    string colName = (string)column["fullName"];

                    if ((bool)settings["header"])
                    {
                        // Header cells are captioned the same way as the band header: alias first,
                        // otherwise the text after the last dot.
                        StiTableCell cellHeader = (StiTableCell)table.Components[diffIndex];

                        var findIndex = colName.LastIndexOf('.');
                        StiDataColumn findColumn = StiDataBuilder.GetColumnFromPath(colName, table.Report.Dictionary);

                        if (findColumn != null)
                        {
                            cellHeader.Text = findColumn.Alias;
                        }
                        else
                        {
                            if (findIndex == -1)
                                cellHeader.Text = colName;
                            else
                                cellHeader.Text = colName.Substring(findIndex + 1);
                        }


                        diffIndex += 1;
                    }

                    StiDataColumn column2 = StiDataBuilder.GetColumnFromPath(colName, table.Report.Dictionary);
                    // After `CellType` is changed, the cell at the same index is read again as an
                    // image or check-box cell to set its binding.
                    if (column2 != null && (column2.Type == typeof(System.Drawing.Image) || column2.Type == typeof(byte[])))
                    {
                        ((IStiTableCell)table.Components[c]).CellType = StiTablceCellType.Image;
                        ((StiTableCellImage)table.Components[c]).DataColumn = colName;

                        c += 1;                        
                    }
                    else if (column2 != null && column2.Type == typeof(bool))
                    {
                        ((IStiTableCell)table.Components[c]).CellType = StiTablceCellType.CheckBox;
                        ((StiTableCellCheckBox)table.Components[c]).Checked.Value = "{" + colName + "}";

                        c += 1;
                    }
                    else
                    {                        
                        ((StiTableCell)table.Components[c]).Text = "{" + colName + "}";

                        c += 1;
                    }

                }

                #endregion

            }

            // The whole page is serialized again so the client can redraw every component,
            // including the new band or table and any header or footer.
            var wrapper = new StiDesignReportHelper(report);
            callbackResult["pageComponents"] = JSON.Encode(wrapper.GetPage(report.Pages.IndexOf(page)));
            callbackResult["pageName"] = pageName;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }


        /// <summary>
        /// Applies client-sent report properties one entry at a time, then returns the full
        /// property set so the client sees the values actually stored.
        /// </summary>
        public static void SetReportProperties(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var ht = (Hashtable)param["properties"];
            foreach (DictionaryEntry entry in ht)
            {
                var property = entry.Key as string;
                var value = entry.Value;

                // The unit is handled by `ChangeUnit` instead of a plain property set.
                if (property == "reportUnit")
                {
                    ChangeUnit(report, (string)value);
                }
                else
                {
                    // Client keys are passed through `UpperFirstChar` to form the property name
                    // that `SetPropertyValue` sets on the report. This mirrors
                    // `GetReportProperties`, which passes names through `LowerFirstChar`.
                    SetPropertyValue(report, UpperFirstChar(property), report, value);
                }
            }

            callbackResult["properties"] = GetReportProperties(report);
        }

        /// <summary>
        /// Collects the report properties the client edits into a Hashtable keyed by
        /// lower-first-char names.
        /// </summary>
        public static Hashtable GetReportProperties(StiReport report)
        {
            var ht = new Hashtable();

            // The unit's short name and the file name are always included, outside the list below.
            ht["reportUnit"] = report.Unit.ShortName;
            ht["reportFile"] = GetReportFileName(report);

            string[] props = new string[]
                {
                    "ReportName",
                    "ReportAlias",
                    "ReportAuthor",
                    "ReportDescription",

                    "AutoLocalizeReportOnRun",
                    "CacheAllData",
                    "CacheTotals",
                    "CalculationMode",
                    "ConvertNulls",
                    "Collate",
                    "Culture",
                    "EngineVersion",
                    "NumberOfPass",
                    "PreviewMode",
                    "ReportCacheMode",
                    "ParametersOrientation",
                    "RequestParameters",
                    "ScriptLanguage",
                    "StopBeforePage",
                    "StoreImagesInResources",
                    "RetrieveOnlyUsedData"
                };

            // A property whose value comes back null is left out of the table instead of being
            // stored as null.
            foreach (string property in props)
            {
                var value = GetPropertyValue(property, report);
                if (value != null)
                {
                    ht[LowerFirstChar(property)] = value;
                }
            }

            return ht;
        }
   
        /// <summary>
        /// Swaps the page at `pageIndex` with its left or right neighbour, then returns the new
        /// page indexes.
        /// </summary>
        public static void PageMove(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            int index = StrToInt((string)param["pageIndex"]);
            string direction = (string)param["direction"];

            // "Left" removes the previous page and reinserts it after this one. For pages A, B, C
            // and index 1, removing A gives B, C, and inserting A at 1 gives B, A, C. At index 0
            // nothing moves, but the report is still flagged as modified.
            if (direction == "Left" && index > 0)
            {
                var pg = report.Pages[index - 1];
                report.Pages.RemoveAt(index - 1);
                report.Pages.Insert(index, pg);
            }
            else if (direction == "Right" && index < report.Pages.Count - 1)
            {
                // "Right" removes this page and reinserts it one place later. For A, B, C and
                // index 1 this gives A, C, B. On the last page nothing moves.
                var pg = report.Pages[index];
                report.Pages.RemoveAt(index);
                report.Pages.Insert(index + 1, pg);
            }

            callbackResult["pageIndexes"] = GetPageIndexes(report);
        }

        /// <summary>
        /// Snaps each named component's rectangle to its own page's grid size. Only the page name
        /// and rebuild properties are returned, not the serialized components.
        /// </summary>
        public static void AlignToGridComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            var page = report.Pages[(string)param["pageName"]];
            var components = (ArrayList)param["components"];

            for (int index = 0; index < components.Count; index++)
            {
                var component = report.GetComponentByName((string)components[index]);

                // The paint rectangle is aligned and written back through `SetComponentRect`, the
                // same helper used when placing new components.
                var rect = component.GetPaintRectangle();
                rect = rect.AlignToGrid(component.Page.GridSize);

                SetComponentRect(report, component, rect);
            }

            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }

        /// <summary>
        /// Runs one arrange, align or spacing command on exactly the components named by the
        /// client.
        /// </summary>
        public static void ChangeArrangeComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            var page = report.Pages[(string)param["pageName"]];
            var components = (ArrayList)param["components"];

            // Every component on the page is deselected first, so the command acts only on the
            // components selected next.
            foreach (StiComponent cmp in page.GetComponents())
            {
                cmp.IsSelected = false;
            }

            // Names that do not resolve to a component are skipped.
            foreach (var cmp in components)
            {
                StiComponent component = report.GetComponentByName((string)cmp);
                if (component != null)
                    component.Select();
            }

            // An unrecognized command matches no case and changes no positions. `Correct` still
            // runs, and the result is still returned.
            switch ((string)param["arrangeCommand"])
            {
                case "BringToFront": page.BringToFront(); break;
                case "SendToBack": page.SendToBack(); break;
                case "MoveForward": page.MoveForward(); break;
                case "MoveBackward": page.MoveBackward(); break;
                case "AlignLeft": page.AlignTo(StiAligning.Left); break;
                case "AlignCenter": page.AlignTo(StiAligning.Center); break;
                case "AlignRight": page.AlignTo(StiAligning.Right); break;

                case "AlignTop": page.AlignTo(StiAligning.Top); break;
                case "AlignMiddle": page.AlignTo(StiAligning.Middle); break;
                case "AlignBottom": page.AlignTo(StiAligning.Bottom); break;

                case "MakeHorizontalSpacingEqual": page.MakeHorizontalSpacingEqual(); break;
                case "MakeVerticalSpacingEqual": page.MakeVerticalSpacingEqual(); break;

                case "CenterHorizontally": page.SetCenterHorizontally(); break;
                case "CenterVertically": page.SetCenterVertically(); break;
            }

            // `Correct` runs on the page after every command, before the rebuild properties are
            // read.
            page.Correct();

            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }

    }
}
