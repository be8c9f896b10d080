/*
 * Builds the server-side markup for the viewer's pop-up menus. StiMenu is a hidden panel holding a
 * table with two header rows, a scrollable item table, a scroll bar and a header triangle, and it
 * ends with a script line registering the menu by ID. Subclasses supply MenuName and Items.
 * StiSaveMenu fills Items with one button per export format enabled in the viewer options, grouped
 * by kind, with StiMenuSeparator panels between non-empty groups. The StiMenu constructor stores
 * the options and builds the children at once, so the virtual members run during construction.
 */
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The name "SaveMenu" gives this menu the ID ViewerID + "SaveMenu" and the 350px height cap
    /// applied in StiMenu.
    /// </summary>
    internal class StiSaveMenu : StiMenu
    {
        #region Properties
        public override string MenuName
        {
            get { return "SaveMenu"; }
        }

        public override ArrayList Items
        {
            get
            {
                // A new list is built on every read, and StiMenu's loop reads Items for Count and
                // for each index, so the list is rebuilt from the current options each time.
                ArrayList items = new ArrayList();
                // isFirstItem turns false once anything precedes the next group, so a separator
                // only goes between groups, never at the top. With only Pdf and Csv enabled the
                // list is Pdf, separator, Csv; with only the document item it is that one button.
                bool isFirstItem = true;

                if (this.options.ShowExportToDocument)
                {
                    items.Add(new StiButton(this.options, "SaveDocument", "SaveDocument", StiLocalization.Get("FormViewer", "DocumentFile"), "", this.MenuName));
                    isFirstItem = false;
                }

                // Each group first checks whether any of its formats is enabled, so an empty group
                // adds neither buttons nor a separator.
                if (this.options.ShowExportToPdf || this.options.ShowExportToXps || this.options.ShowExportToPowerPoint)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToPdf)
                    items.Add(new StiButton(this.options, "SavePdf", "SavePdf", StiLocalization.Get("Export", "ExportTypePdfFile"), "", this.MenuName));

                if (this.options.ShowExportToXps)
                    items.Add(new StiButton(this.options, "SaveXps", "SaveXps", StiLocalization.Get("Export", "ExportTypeXpsFile"), "", this.MenuName));

                if (this.options.ShowExportToPowerPoint)
                    items.Add(new StiButton(this.options, "SavePpt2007", "SavePowerPoint", StiLocalization.Get("Export", "ExportTypePpt2007File"), "", this.MenuName));

                if (this.options.ShowExportToHtml || this.options.ShowExportToMht)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToHtml)
                    items.Add(new StiButton(this.options, "SaveHtml", "SaveHtml", StiLocalization.Get("Export", "ExportTypeHtmlFile"), "", this.MenuName));

                if (this.options.ShowExportToMht)
                    items.Add(new StiButton(this.options, "SaveMht", "SaveMht", StiLocalization.Get("Export", "ExportTypeMhtFile"), "", this.MenuName));

                if (this.options.ShowExportToText || this.options.ShowExportToRtf || this.options.ShowExportToWord2007 || this.options.ShowExportToOdt)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToText)
                    items.Add(new StiButton(this.options, "SaveText", "SaveText", StiLocalization.Get("Export", "ExportTypeTxtFile"), "", this.MenuName));

                if (this.options.ShowExportToRtf)
                    items.Add(new StiButton(this.options, "SaveRtf", "SaveRtf", StiLocalization.Get("Export", "ExportTypeRtfFile"), "", this.MenuName));

                if (this.options.ShowExportToWord2007)
                    items.Add(new StiButton(this.options, "SaveWord2007", "SaveWord2007", StiLocalization.Get("Export", "ExportTypeWord2007File"), "", this.MenuName));

                if (this.options.ShowExportToOdt)
                    items.Add(new StiButton(this.options, "SaveOdt", "SaveOdt", StiLocalization.Get("Export", "ExportTypeWriterFile"), "", this.MenuName));

                if (this.options.ShowExportToExcel || this.options.ShowExportToExcelXml || this.options.ShowExportToExcel2007 || this.options.ShowExportToOds)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToExcel)
                    items.Add(new StiButton(this.options, "SaveExcel", "SaveExcel", StiLocalization.Get("Export", "ExportTypeExcelFile"), "", this.MenuName));

                if (this.options.ShowExportToExcelXml)
                    items.Add(new StiButton(this.options, "SaveExcelXml", "SaveExcelXml", StiLocalization.Get("Export", "ExportTypeExcelXmlFile"), "", this.MenuName));

                // Passes the same second argument as the Excel item, as Svgz later does with Svg;
                // the first argument and the label differ.
                if (this.options.ShowExportToExcel2007)
                    items.Add(new StiButton(this.options, "SaveExcel2007", "SaveExcel", StiLocalization.Get("Export", "ExportTypeExcel2007File"), "", this.MenuName));

                if (this.options.ShowExportToOds)
                    items.Add(new StiButton(this.options, "SaveOds", "SaveOds", StiLocalization.Get("Export", "ExportTypeCalcFile"), "", this.MenuName));

                // Six raster image formats form this group; metafile, SVG and SVGZ follow as a
                // separate group.
                if (this.options.ShowExportToImageBmp || this.options.ShowExportToImageGif || this.options.ShowExportToImageJpeg || this.options.ShowExportToImagePcx || this.options.ShowExportToImagePng || this.options.ShowExportToImageTiff)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToImageBmp)
                    items.Add(new StiButton(this.options, "SaveImageBmp", "SaveBmp", StiLocalization.Get("Export", "ExportTypeBmpFile"), "", this.MenuName));

                if (this.options.ShowExportToImageGif)
                    items.Add(new StiButton(this.options, "SaveImageGif", "SaveGif", StiLocalization.Get("Export", "ExportTypeGifFile"), "", this.MenuName));

                if (this.options.ShowExportToImageJpeg)
                    items.Add(new StiButton(this.options, "SaveImageJpeg", "SaveJpeg", StiLocalization.Get("Export", "ExportTypeJpegFile"), "", this.MenuName));

                if (this.options.ShowExportToImagePcx)
                    items.Add(new StiButton(this.options, "SaveImagePcx", "SavePcx", StiLocalization.Get("Export", "ExportTypePcxFile"), "", this.MenuName));

                if (this.options.ShowExportToImagePng)
                    items.Add(new StiButton(this.options, "SaveImagePng", "SavePng", StiLocalization.Get("Export", "ExportTypePngFile"), "", this.MenuName));

                if (this.options.ShowExportToImageTiff)
                    items.Add(new StiButton(this.options, "SaveImageTiff", "SaveTiff", StiLocalization.Get("Export", "ExportTypeTiffFile"), "", this.MenuName));

                if (this.options.ShowExportToImageMetafile || this.options.ShowExportToImageSvg || this.options.ShowExportToImageSvgz)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToImageMetafile)
                    items.Add(new StiButton(this.options, "SaveImageEmf", "SaveMetafile", StiLocalization.Get("Export", "ExportTypeMetafile"), "", this.MenuName));

                if (this.options.ShowExportToImageSvg)
                    items.Add(new StiButton(this.options, "SaveImageSvg", "SaveSvg", StiLocalization.Get("Export", "ExportTypeSvgFile"), "", this.MenuName));

                if (this.options.ShowExportToImageSvgz)
                    items.Add(new StiButton(this.options, "SaveImageSvgz", "SaveSvg", StiLocalization.Get("Export", "ExportTypeSvgzFile"), "", this.MenuName));

                if (this.options.ShowExportToCsv || this.options.ShowExportToDbf || this.options.ShowExportToXml || this.options.ShowExportToDif || this.options.ShowExportToSylk)
                {
                    if (!isFirstItem) items.Add(new StiMenuSeparator());
                    isFirstItem = false;
                }

                if (this.options.ShowExportToCsv)
                    items.Add(new StiButton(this.options, "SaveCsv", "SaveCsv", StiLocalization.Get("Export", "ExportTypeCsvFile"), "", this.MenuName));

                if (this.options.ShowExportToDbf)
                    items.Add(new StiButton(this.options, "SaveDbf", "SaveDbf", StiLocalization.Get("Export", "ExportTypeDbfFile"), "", this.MenuName));

                if (this.options.ShowExportToXml)
                    items.Add(new StiButton(this.options, "SaveXml", "SaveXml", StiLocalization.Get("Export", "ExportTypeXmlFile"), "", this.MenuName));

                if (this.options.ShowExportToDif)
                    items.Add(new StiButton(this.options, "SaveDif", "SaveDif", StiLocalization.Get("Export", "ExportTypeDifFile"), "", this.MenuName));

                if (this.options.ShowExportToSylk)
                    items.Add(new StiButton(this.options, "SaveSylk", "SaveSylk", StiLocalization.Get("Export", "ExportTypeSylkFile"), "", this.MenuName));

                // The groups run in this order: document; Pdf/Xps/PowerPoint; Html/Mht;
                // Text/Rtf/Word2007/Odt; the four spreadsheet formats; raster images;
                // Metafile/Svg/Svgz; Csv/Dbf/Xml/Dif/Sylk. With nothing enabled the list is empty
                // and the menu renders an empty item table.
                return items;
            }
        }
        #endregion

        #region Methods
        public StiSaveMenu(StiMvcMobileViewerOptions options) : base(options)
        {
        }                
        #endregion
    }

    /// <summary>
    /// An empty panel whose appearance comes entirely from the "stiMenuHorSeparator" CSS class.
    /// </summary>
    internal sealed class StiMenuSeparator : Panel
    {
        #region Methods
        public StiMenuSeparator()
        {
            this.CssClass = "stiMenuHorSeparator";
        }
        #endregion
    }

    /// <summary>
    /// MenuName is empty and Items is null by default; a subclass must return a non-null list from
    /// Items, because CreateChildControls reads Items.Count.
    /// </summary>
    internal class StiMenu : Panel
    {
        #region Properties
        public virtual string MenuName
        {
            get {
                return string.Empty;
            }
        }
        public virtual ArrayList Items
        {
            get {
                return null;
            }
        }
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CssClass = "stiMenuParent";
            this.Style.Add("display", "none");
            // For example, ViewerID "Viewer1" gives "Viewer1SaveMenu". The item panel, item table,
            // scroll bar, scroll button and triangle IDs append suffixes to it, such as
            // "Viewer1SaveMenuItemsPanel", so this ID must be set before they are built.
            this.ID = this.options.ViewerID + this.MenuName;
            this.Attributes.Add("menuName", this.MenuName);
             
            //MainTable
            Table mainTable = new Table();
            mainTable.CellPadding = 0;
            mainTable.CellSpacing = 0;
            mainTable.CssClass = "stiMenu";
            mainTable.Style.Add("border-collapse", "separate");
            this.Controls.Add(mainTable);

            // Header
            TableRow headerRow1 = new TableRow();
            mainTable.Rows.Add(headerRow1);
            TableCell headerCell1 = new TableCell();
            headerRow1.Cells.Add(headerCell1);
            headerCell1.CssClass = "stiMenuHeader";

            TableRow headerRow2 = new TableRow();
            mainTable.Rows.Add(headerRow2);
            TableCell headerCell2 = new TableCell();
            headerRow2.Cells.Add(headerCell2);
            headerCell2.CssClass = "stiSeparatorMenuHeader";

            // Main
            TableRow mainRow = new TableRow();
            mainTable.Rows.Add(mainRow);
            TableCell mainCell = new TableCell();
            mainRow.Cells.Add(mainCell);
            mainCell.Style.Add("border", "0px");
            mainCell.Style.Add("padding", "0px");
            mainCell.Style.Add("vertical-align", "top");

            // Main Items (Buttons With Scrolling)
            Panel mainItemsShowControl = new Panel();
            mainItemsShowControl.ID = this.ID + "ItemsPanel";
            Table mainItemsTable = new Table();
            mainItemsShowControl.Controls.Add(mainItemsTable);
            // Items scroll vertically inside this panel, and horizontal overflow is cut off.
            mainItemsShowControl.Style.Add("overflow-y", "auto");
            mainItemsShowControl.Style.Add("overflow-x", "hidden");
            mainItemsShowControl.Style.Add("width", "auto");

            // Only the menu named SaveMenu is capped at 350px, so its items scroll past that
            // height; other menus grow to fit.
            if (this.MenuName == "SaveMenu") mainItemsShowControl.Style.Add("max-height", "350px");

            mainCell.Controls.Add(mainItemsShowControl);
            mainCell.Style.Add("position", "relative");

            mainItemsTable.CellPadding = 0;
            mainItemsTable.ID = this.ID + "ItemsTable";
            mainItemsTable.CellSpacing = 0;
            mainItemsTable.Style.Add("border", "0px");
                        
            // One row and cell per item, in list order.
            for (int index = 0; index < this.Items.Count; index++)
            {
                TableRow itemRow = new TableRow();
                mainItemsTable.Rows.Add(itemRow);
                TableCell itemCell = new TableCell();
                itemRow.Cells.Add(itemCell);
                itemCell.Style.Add("border", "0px");
                itemCell.Style.Add("padding", "1px");

                // Items are expected to be StiButton or StiMenuSeparator; anything that is not a
                // StiButton goes through the StiMenuSeparator cast.
                if (this.Items[index] is StiButton)
                    itemCell.Controls.Add(this.Items[index] as StiButton);

                else itemCell.Controls.Add(this.Items[index] as StiMenuSeparator);
            }
            
            //Main Items Scrollbar
            Panel mainItemsScrollBar = new Panel();
            mainCell.Controls.Add(mainItemsScrollBar);
            mainItemsScrollBar.CssClass = "stiScrollBar";
            mainItemsScrollBar.ID = this.ID + "ScrollBar";

            Panel mainItemsScrollBarButton = new Panel();
            mainItemsScrollBar.Controls.Add(mainItemsScrollBarButton);
            mainItemsScrollBarButton.CssClass = "stiScrollButton";
            mainItemsScrollBarButton.ID = this.ID + "ScrollBarButton";

            //Triangle Left
            Panel triangle = new Panel();
            // The triangle is added to the menu panel itself, outside the table.
            triangle.ID = this.ID + "HeaderTriangle";
            triangle.CssClass = "stiMenuHeaderTriangle";
            this.Controls.Add(triangle);

            StiJavascript jsObject = new StiJavascript();
            // Added last, after the ID is final, this script line registers the ID as a 'Menu'
            // control, with the call prefixed by the options' jsObject text.
            jsObject.Text = this.options.jsObject + "AddControl('" + this.ID + "', 'Menu')";
            this.Controls.Add(jsObject);
        }

        /// <summary>
        /// Options are stored before CreateChildControls because the ID, MenuName overrides and
        /// Items overrides read them. Those overrides run here, before any derived constructor
        /// body, so they may rely only on options.
        /// </summary>
        public StiMenu(StiMvcMobileViewerOptions options)
        {
            this.options = options;
            this.CreateChildControls();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Set by the base constructor and read by subclasses in their Items overrides.
        /// </summary>
        protected StiMvcMobileViewerOptions options;
        #endregion
    }
}
