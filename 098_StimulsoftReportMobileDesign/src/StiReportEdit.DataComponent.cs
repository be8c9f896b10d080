/*
 * Turns designer requests, each a Hashtable of string-keyed parameters, into edits of a StiReport
 * and writes what the client needs back into a callbackResult Hashtable.
 * CreateDataComponentFromDictionary builds either a data band (with optional header and footer
 * bands, one cell per dragged column) or a table bound to the same data source, and can apply a
 * theme to it. The other methods read or set report properties, move a page left or right, snap
 * components to the grid, and run arrange or align commands on a selection. Most handlers first
 * set report.IsModified and then return the page name and rebuilt properties so the client can
 * redraw.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.MobileDesign;
using System;
using System.Collections;
using System.Drawing;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {
        #region Methods
        /// <summary>
        /// Expects param to hold "pageName", "zoom", "point" (x and y as strings), "dataSource",
        /// "settings" (booleans "data", "header", "footer"), "columns" (a list of Hashtables with
        /// "fullName" and optionally "imageColumnFullName") and optionally "theme". The casts throw
        /// if a key is missing or has another type.
        /// </summary>
        public static void CreateDataComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // Marked modified before any work, so the flag stays set even if a later cast or
            // lookup throws.
            report.IsModified = true;

            var pageName = (string)param["pageName"];
            // Parsed but not read anywhere in this method.
            var pageZoom = StrToDouble((string)param["zoom"]);
            var pointHashTable = (Hashtable)param["point"];
            var dataSourceHashTable = (Hashtable)param["dataSource"];
            var settingsHashTable = (Hashtable)param["settings"];
            var columnsArray = (ArrayList)param["columns"];

            var page = report.Pages[pageName];
            var point = new PointD(StrToDouble((string)pointHashTable["x"]), StrToDouble((string)pointHashTable["y"]));

            // A data band is built when the "data" setting is on or no columns were sent;
            // otherwise the columns go into a table. So an empty column list always takes the band
            // path, never the table path.
            if ((bool)settingsHashTable["data"] || columnsArray.Count == 0)
            {
                var dataBand = new StiDataBand();
                var dataSourceName = (string)dataSourceHashTable["name"];
                // The name is first corrected to a valid identifier and then made unique within
                // the report by CreateName, so dropping the same source twice gives two distinct
                // band names.
                dataBand.Name = StiNameValidator.CorrectName("Data" + dataSourceName, false);
                dataBand.Name = StiNameCreation.CreateName(report, dataBand.Name, false, false, true);
                AddComponentToPage(dataBand, page);

                // Default band size is in hundredths of an inch and is converted into the report's
                // unit before the band is placed at the drop point.
                var width = report.Unit.ConvertFromHInches(dataBand.DefaultClientRectangle.Size.Width);
                var height = report.Unit.ConvertFromHInches(dataBand.DefaultClientRectangle.Size.Height);
                var rect = new RectangleD(point, new SizeD(width, height));
                SetComponentRect(dataBand, rect, true);

                // "typeItem" decides the binding: a "DataSource" binds by its short name, anything
                // else is treated as a business object and bound by its full path.
                if ((string)dataSourceHashTable["typeItem"] == "DataSource")
                    SetDataSourceProperty(dataBand, dataSourceName);
                else
                    SetBusinessObjectProperty(dataBand, (string)dataSourceHashTable["fullName"]);

                // Width to spread the columns over: a band placed directly on a page gets the page
                // column width; inside another container it gets the parent's width.
                var columnsWidth = (dataBand.Parent is StiPage) ? dataBand.Page.GetColumnWidth() : dataBand.Parent.Width;
                StiHeaderBand headerBand = null;

                if ((bool)settingsHashTable["header"])
                {
                    // Header and footer bands are created through the designer's configured
                    // component types rather than with new, and are named with the localized band
                    // name or the "Header"/"Footer" prefix depending on GenerateLocalizedName.
                    headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
                    var headerBandName = dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + dataSourceName : "Header" + dataSourceName;
                    headerBand.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(headerBandName, false), false, false, true);
                    // Height of 30 is aligned to the page grid before use; the header cells below
                    // take this same height.
                    headerBand.Height = AlignToMaxGrid(dataBand.Page, 30, true);
                    // Inserting at the data band's own index pushes the band down one slot, so the
                    // header sits directly before it in the parent's list.
                    var dataBandIndex = dataBand.Parent.Components.IndexOf(dataBand);
                    dataBand.Parent.Components.Insert(dataBandIndex, headerBand);
                }

                StiFooterBand footerBand = null;

                if ((bool)settingsHashTable["footer"])
                {
                    footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
                    var footerBandName = dataBand.Report.Info.GenerateLocalizedName ? footerBand.LocalizedName + dataSourceName : "Footer" + dataSourceName;
                    footerBand.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(footerBandName, false), false, false, true);
                    footerBand.Height = AlignToMaxGrid(dataBand.Page, 30, true);
                    var dataBandIndex = dataBand.Parent.Components.IndexOf(dataBand);
                    // The index is read again after any header insert, and +1 places the footer
                    // directly after the data band.
                    dataBand.Parent.Components.Insert(dataBandIndex + 1, footerBand);
                }

                // Each column first gets an equal, grid-aligned share, e.g. a width of 19 over 3
                // columns gives about 6.33, rounded to the grid.
                var cellWidth = AlignToGrid(dataBand.Page, columnsWidth / columnsArray.Count, false);

                if (!(dataBand.Parent is StiPage))
                    cellWidth = AlignToGrid(dataBand.Page, columnsWidth / columnsArray.Count, false);

                // left is the running x offset within the band; cellIndex counts from 1 so the
                // last column can be detected as cellIndex == Count.
                double left = 0;
                int cellIndex = 1;

                foreach (Hashtable fieldHashTable in columnsArray)
                {
                    var fullName = (string)fieldHashTable["fullName"];
                    // The last column takes whatever width remains rather than the equal share, so
                    // rounding to the grid does not leave a gap or overflow at the right edge;
                    // e.g. width 19 with two earlier cells of 6 leaves 7.
                    if (cellIndex == columnsArray.Count)
                    {
                        cellWidth = AlignToGrid(dataBand.Page, columnsWidth - left, false);
                        // If the earlier cells already used up the whole width, the last cell
                        // still gets one grid step so it stays visible.
                        if (cellWidth <= 0) cellWidth = dataBand.Page.GridSize;
                    }

                    // When the header is on, each column also gets a bold header text at the same
                    // left and width as its data cell, keeping header and data aligned.
                    if ((bool)settingsHashTable["header"])
                    {
                        var text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        text.VertAlignment = StiVertAlignment.Center;
                        text.Font = new Font("Arial", 10, FontStyle.Bold);
                        var headerTextName = dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + fullName : "Header" + fullName;
                        text.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(headerTextName, false), false, false, true);
                        text.Top = 0;
                        text.Left = left;
                        text.Width = cellWidth;
                        text.Height = headerBand.Height;
                        text.WordWrap = true;

                        // Header caption: the dictionary column's alias if the path resolves, else
                        // the whole name when it has no dot, else the part after the last dot,
                        // e.g. "Orders.Customer.Name" gives "Name".
                        var dotIndex = fullName.LastIndexOf('.');
                        var column = StiDataBuilder.GetColumnFromPath(fullName, dataBand.Report.Dictionary);
                        if (column != null)
                            text.Text = column.Alias;

                        else if (dotIndex == -1)
                            text.Text = fullName;

                        else
                            text.Text = fullName.Substring(dotIndex + 1);

                        headerBand.Components.Add(text);
                    }

                    // The column is looked up again for the data cell; an unresolved path (null)
                    // falls through to a plain text cell.
                    var dataColumn = StiDataBuilder.GetColumnFromPath(fullName, dataBand.Report.Dictionary);
                    // Image and byte-array columns become image components; bool columns become
                    // check boxes; every other type becomes a text expression.
                    if (dataColumn != null && (dataColumn.Type == typeof(Image) || dataColumn.Type == typeof(byte[])))
                    {
                        var image = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                        var dataImageName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + fullName : "Data" + fullName;
                        image.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(dataImageName, false), false, false, true);
                        image.Top = 0;
                        image.Left = left;
                        image.Width = cellWidth;
                        image.Height = dataBand.Height;
                        // "imageColumnFullName" overrides the bound column when present; otherwise
                        // the image binds to the dropped column itself.
                        image.DataColumn = fieldHashTable["imageColumnFullName"] != null ? (string)fieldHashTable["imageColumnFullName"] : fullName;
                        image.CanGrow = true;
                        dataBand.Components.Add(image);
                    }
                    else
                        if (dataColumn != null && dataColumn.Type == typeof(bool))
                    {
                        // The check box state is the expression "{fullName}", so the column value
                        // is read when the report renders.
                        var chekBox = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as StiCheckBox;
                        var dataCheckBoxName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + fullName : "Data" + fullName;
                        chekBox.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(dataCheckBoxName, false), false, false, true);
                        chekBox.Top = 0;
                        chekBox.Left = left;
                        chekBox.Width = cellWidth;
                        chekBox.Height = dataBand.Height;
                        chekBox.Checked.Value = "{" + fullName + "}";

                        dataBand.Components.Add(chekBox);
                    }
                    else
                    {
                        // Plain columns become a growing, word-wrapped text holding "{fullName}",
                        // vertically centered in the band.
                        var text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        var dataTextName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + fullName : "Data" + fullName;
                        text.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(dataTextName, false), false, false, true);
                        text.VertAlignment = StiVertAlignment.Center;
                        text.Top = 0;
                        text.Left = left;
                        text.Width = cellWidth;
                        text.Height = dataBand.Height;
                        text.Text = "{" + fullName + "}";
                        text.CanGrow = true;
                        text.WordWrap = true;

                        dataBand.Components.Add(text);
                    }

                    // Footer cells get the same position and width but are centered horizontally
                    // and carry no text.
                    if ((bool)settingsHashTable["footer"])
                    {
                        var text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        text.VertAlignment = StiVertAlignment.Center;
                        text.HorAlignment = StiTextHorAlignment.Center;
                        text.Font = new Font("Arial", 10, FontStyle.Bold);
                        var footerTextName = dataBand.Report.Info.GenerateLocalizedName ? footerBand.LocalizedName + fullName : "Footer" + fullName;
                        text.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(footerTextName, false), false, false, true);
                        text.Top = 0;
                        text.Left = left;
                        text.Width = cellWidth;
                        text.Height = footerBand.Height;
                        text.WordWrap = true;

                        footerBand.Components.Add(text);
                    }

                    // Advancing left by the cell just placed keeps every column adjacent to the
                    // previous one.
                    left += cellWidth;
                    cellIndex++;
                }

                // Theme handling runs only in the band branch and only when the client sent a
                // "theme" entry.
                if (param["theme"] != null)
                {
                    var theme = (Hashtable)param["theme"];
                    var styles = new StiStylesCollection();
                    var themeType = (string)theme["type"];
                    // A "Default" theme builds a new style set from a base color; a "User" theme
                    // reuses report styles whose CollectionName matches the theme name. Any other
                    // type leaves the collection empty.
                    if (themeType == "Default")
                    {
                        // The name is split on '_' into a color word and a tone; int.Parse throws
                        // if the second part is missing or not an integer.
                        var name = ((string)theme["name"]).Split('_');
                        var color = Color.Empty;
                        var localColorName = string.Empty;
                        var localTone = name[0];
                        var tone = int.Parse(name[1]);

                        // Only Red, Green, Blue and Gray set a color; any other word leaves
                        // Color.Empty and an empty localized name.
                        switch (themeType = name[0])
                        {
                            case "Red":
                                color = Color.FromArgb(144, 60, 57);
                                localColorName = StiLocalization.Get("PropertyColor", "Red");
                                break;

                            case "Green":
                                color = Color.FromArgb(117, 140, 72);
                                localColorName = StiLocalization.Get("PropertyColor", "Green");
                                break;

                            case "Blue":
                                color = Color.FromArgb(69, 98, 135);
                                localColorName = StiLocalization.Get("PropertyColor", "Blue");
                                break;

                            case "Gray":
                                color = Color.FromArgb(75, 75, 75);
                                localColorName = StiLocalization.Get("PropertyColor", "Gray");
                                break;
                        }

                        // The created styles are labelled with the localized color and the tone,
                        // for example "Blue 75%".
                        var creator = new StiStylesCreator(report);
                        var localColorTone = localColorName + " " + name[1] + "%";
                        // The tone sets how much the base color is lightened, using integer
                        // division: tone 100 gives 0, 75 gives |−25/25|·45 = 45, 50 gives 90, 25
                        // gives 135.
                        var color2 = StiColorUtils.Light(color, (byte)(Math.Abs((tone - 100) / 25) * 45));
                        var collection = creator.CreateStyles(localColorTone, color2);

                        foreach (StiBaseStyle style in collection)
                        {
                            styles.Add(style);
                        }
                    }
                    else
                    {

                        if (themeType == "User")
                        {
                            foreach (StiBaseStyle style in report.Styles)
                            {
                                if (style.CollectionName == (string)theme["name"])
                                {
                                    styles.Add(style);
                                }
                            }
                        }
                    }

                    // Styles not yet in the report are added first, so the components can refer to
                    // them once the collection is applied.
                    if (dataBand != null && styles != null)
                    {
                        foreach (StiBaseStyle style in styles)
                        {
                            if (!dataBand.Report.Styles.Contains(style))
                                dataBand.Report.Styles.Add(style);
                        }

                        // The collection is applied to the band and to each component in it; the
                        // header and footer bands get the same treatment below when they exist.
                        ApplyStyleCollection(dataBand, styles);
                        foreach (StiComponent component in dataBand.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }

                    if (headerBand != null)
                    {
                        ApplyStyleCollection(headerBand, styles);
                        foreach (StiComponent component in headerBand.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }

                    if (footerBand != null)
                    {
                        ApplyStyleCollection(footerBand, styles);
                        foreach (StiComponent component in footerBand.GetComponents())
                        {
                            ApplyStyleCollection(component, styles);
                        }
                    }
                }
            }

            else
            {
                // Table path: one column per dropped field and one row for data, plus one row each
                // for header and footer when they are enabled.
                var dataSourceName = (string)dataSourceHashTable["name"];

                var table = new StiTable();
                AddComponentToPage(table, page);

                if ((string)dataSourceHashTable["typeItem"] == "DataSource")
                    SetDataSourceProperty(table, dataSourceName);
                else
                    SetBusinessObjectProperty(table, (string)dataSourceHashTable["fullName"]);

                // The name is set after the binding, using the localized table name or the "Table"
                // prefix, and made unique within the report.
                var tableName = table.Report.Info.GenerateLocalizedName ? table.LocalizedName + dataSourceName : "Table" + dataSourceName;
                table.Name = StiNameCreation.CreateName(table.Report, StiNameValidator.CorrectName(tableName, false), false, false, true);

                // The table width fills the page column, or the parent's width when placed inside
                // another container.
                var rightWidth = (table.Parent is StiPage) ? table.Page.GetColumnWidth() : table.Parent.Width;
                var rowCount = 1;
                if ((bool)settingsHashTable["header"]) rowCount++;
                if ((bool)settingsHashTable["footer"]) rowCount++;

                // Setting RowCount and ColumnCount fills table.Components with cells in row order,
                // which the indexing below relies on.
                table.RowCount = rowCount;
                table.ColumnCount = columnsArray.Count;
                // The first row is marked as a header and the last as a footer, matching the extra
                // rows counted above.
                table.HeaderRowsCount = (bool)settingsHashTable["header"] ? 1 : 0;
                table.FooterRowsCount = (bool)settingsHashTable["footer"] ? 1 : 0;

                // Each row is four grid steps tall, e.g. three rows on a grid of 0.2 gives a
                // height of 2.4.
                table.Height = table.Page.GridSize * 4 * rowCount;
                table.Width = rightWidth;

                var columnIndex = 0;
                // Cells are stored row by row, so with a header the data row starts at index Count
                // (the first cell of row two); without one it starts at 0. Footer cells are left
                // unchanged.
                var dataColumnIndex = (bool)settingsHashTable["header"] ? columnsArray.Count : 0;

                foreach (Hashtable fieldHashTable in columnsArray)
                {
                    var fullName = (string)fieldHashTable["fullName"];
                    if ((bool)settingsHashTable["header"])
                    {
                        // columnIndex walks the first row, putting one caption per field; it only
                        // advances when a header exists.
                        var tableCell = (StiTableCell)table.Components[columnIndex];

                        // Same caption rule as in the band branch: alias, else the whole name,
                        // else the part after the last dot.
                        var dotIndex = fullName.LastIndexOf('.');
                        var column = StiDataBuilder.GetColumnFromPath(fullName, table.Report.Dictionary);
                        if (column != null)
                            tableCell.Text = column.Alias;

                        else if (dotIndex == -1)
                            tableCell.Text = fullName;

                        else
                            tableCell.Text = fullName.Substring(dotIndex + 1);

                        columnIndex++;
                    }

                    var dataColumn = StiDataBuilder.GetColumnFromPath(fullName, table.Report.Dictionary);
                    // The cell type is switched before the second cast, so the component at that
                    // index is expected to have the image or check box cell type when it is read
                    // back; the three cases match those of the band branch.
                    if (dataColumn != null && (dataColumn.Type == typeof(Image) || dataColumn.Type == typeof(byte[])))
                    {
                        ((IStiTableCell)table.Components[dataColumnIndex]).CellType = StiTablceCellType.Image;
                        ((StiTableCellImage)table.Components[dataColumnIndex]).DataColumn = fieldHashTable["imageColumnFullName"] != null ? (string)fieldHashTable["imageColumnFullName"] : fullName;
                        // dataColumnIndex advances once per field in every case, keeping each
                        // field in the data cell of its own column.
                        dataColumnIndex++;
                    }

                    else if (dataColumn != null && dataColumn.Type == typeof(bool))
                    {
                        ((IStiTableCell)table.Components[dataColumnIndex]).CellType = StiTablceCellType.CheckBox;
                        ((StiTableCellCheckBox)table.Components[dataColumnIndex]).Checked.Value = "{" + fullName + "}";
                        dataColumnIndex++;
                    }

                    else
                    {
                        ((StiTableCell)table.Components[dataColumnIndex]).Text = "{" + fullName + "}";
                        dataColumnIndex++;
                    }
                }
            }

            // After either branch, the page is serialized to JSON for the client, together with
            // its name and the rebuilt properties.
            var editPage = new StiDesignReportHelper(report);

            callbackResult["pageComponents"] = JSON.Encode(editPage.GetPage(report.Pages.IndexOf(page)));
            callbackResult["pageName"] = pageName;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }

        /// <summary>
        /// Applies each entry of param["properties"]; keys arrive with a lowercase first letter and
        /// are mapped to report property names by upper-casing that letter.
        /// </summary>
        public static void SetReportProperties(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            foreach (DictionaryEntry de in (Hashtable)param["properties"])
            {
                var name = de.Key as string;
                var value = de.Value;

                // "reportUnit" is the one key routed to ChangeUnit instead of being set as a
                // property.
                if (name == "reportUnit")
                    ChangeUnit(report, (string)value);

                else
                    SetPropertyValue(report, UpperFirstChar(name), report, value);
            }

            // The full property set is read back after the changes, so the client receives the
            // values as the report now holds them.
            callbackResult["properties"] = GetReportProperties(report);
        }

        /// <summary>
        /// Collects the unit's short name, file name, events and a fixed list of report properties
        /// into a Hashtable keyed by names with a lowercase first letter.
        /// </summary>
        public static Hashtable GetReportProperties(StiReport report)
        {
            var properties = new Hashtable();
            properties["reportUnit"] = report.Unit.ShortName;
            properties["reportFile"] = GetReportFileName(report);
            properties["events"] = GetEventsProperty(report);

            foreach (var propName in new[] {  "ReportName", "ReportAlias", "ReportAuthor", "ReportDescription", "AutoLocalizeReportOnRun",
                    "CacheAllData", "CacheTotals", "CalculationMode", "ConvertNulls", "Collate", "Culture", "EngineVersion", "NumberOfPass",  "PreviewMode",
                    "ReportCacheMode", "ParametersOrientation", "RequestParameters", "ScriptLanguage",
                    "StopBeforePage", "StoreImagesInResources", "RetrieveOnlyUsedData"})
            {
                var value = GetPropertyValue(propName, report);
                // Properties whose value comes back null are left out rather than sent as null.
                if (value != null) properties[LowerFirstChar(propName)] = value;
            }

            return properties;
        }

        /// <summary>
        /// Moves the page at "pageIndex" one place to the left or right, and returns the new page
        /// indexes.
        /// </summary>
        public static void PageMove(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            var pageIndex = StrToInt((string)param["pageIndex"]);
            var direction = (string)param["direction"];

            // Left swaps the page with its left neighbour by taking that neighbour out and
            // reinserting it one place later, e.g. index 2 moves the page at 1 to 2, so the page
            // from 2 ends at 1.
            if (direction == "Left" && pageIndex > 0)
            {
                var page = (StiPage)report.Pages[pageIndex - 1];
                report.Pages.RemoveAt(pageIndex - 1);
                report.Pages.Insert(pageIndex, page);
            }
            else
                if (direction == "Right" && pageIndex < report.Pages.Count - 1)
            {
                // Right takes the page out and reinserts it one place later. Requests at either
                // end, or with another direction, leave the order unchanged.
                var page = (StiPage)report.Pages[pageIndex];
                report.Pages.RemoveAt(pageIndex);
                report.Pages.Insert(pageIndex + 1, page);
            }

            callbackResult["pageIndexes"] = GetPageIndexes(report);
        }

        /// <summary>
        /// Snaps each named component to the grid of its own page; the page named in param is used
        /// only for the result.
        /// </summary>
        public static void AlignToGridComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            var page = report.Pages[(string)param["pageName"]];
            var componentsArray = (ArrayList)param["components"];

            for (int index = 0; index < componentsArray.Count; index++)
            {
                var comp = report.GetComponentByName((string)componentsArray[index]);
                // The rectangle is read and aligned to the component's page grid, then written
                // back through SetComponentRect.
                var clientRect = comp.GetPaintRectangle(false, false);
                clientRect = clientRect.AlignToGrid(comp.Page.GridSize, true);
                SetComponentRect(comp, clientRect, true);
            }

            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }

        /// <summary>
        /// Replaces the page's selection with the named components and then runs one arrange or
        /// align command on the page.
        /// </summary>
        public static void ChangeArrangeComponents(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            var page = report.Pages[(string)param["pageName"]];
            var componentsArray = (ArrayList)param["components"];
            // Everything on the page is deselected first, so the command sees only the components
            // named in this request; names that do not resolve are skipped.
            foreach (StiComponent comp in page.GetComponents())
            {
                comp.IsSelected = false;
            }

            foreach (string netName in componentsArray)
            {
                var comp = report.GetComponentByName(netName);
                if (comp != null)
                    comp.Select();
            }

            // An unknown command matches no case, so nothing is rearranged, though the page is
            // still corrected and the result returned.
            switch ((string)param["arrangeCommand"])
            {
                case "BringToFront":
                    page.BringToFront();
                    break;

                case "SendToBack":
                    page.SendToBack();
                    break;

                case "MoveForward":
                    page.MoveForward();
                    break;

                case "MoveBackward":
                    page.MoveBackward();
                    break;

                case "AlignLeft":
                    page.AlignTo(StiAligning.Left);
                    break;

                case "AlignCenter":
                    page.AlignTo(StiAligning.Center);
                    break;

                case "AlignRight":
                    page.AlignTo(StiAligning.Right);
                    break;

                case "AlignTop":
                    page.AlignTo(StiAligning.Top);
                    break;

                case "AlignMiddle":
                    page.AlignTo(StiAligning.Middle);
                    break;

                case "AlignBottom":
                    page.AlignTo(StiAligning.Bottom);
                    break;

                case "MakeHorizontalSpacingEqual":
                    page.MakeHorizontalSpacingEqual();
                    break;

                case "MakeVerticalSpacingEqual":
                    page.MakeVerticalSpacingEqual();
                    break;

                case "CenterHorizontally":
                    page.SetCenterHorizontally();
                    break;

                case "CenterVertically":
                    page.SetCenterVertically();
                    break;
            }

            // Correct runs after every command, before the page name and rebuilt properties are
            // sent back.
            page.Correct();

            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
        }
        #endregion
    }
}
