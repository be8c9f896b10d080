/*
 * A toolbar drop-down for a DorlaRelViewer. It renders a three-part button showing an icon and the
 * Caption, then a script block that turns Items into a client-side menu and passes it to
 * BuildMenu. The control's ID picks the icon (Menu{ID}.gif) and names the script variables. It
 * also decides how a chosen item reaches the server: Print and Save menus post back, and every
 * other menu uses a client callback. The viewer given to the constructor supplies ids, image URLs,
 * the font and the option flags written into the script.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    internal class StiDropDownMenu : Table
    {
        #region Actions
        /// <summary>
        /// Action names grouped by print, save format, zoom level and view mode. Each value equals
        /// its field name.
        /// </summary>
        public class Actions
        {
            public const string PrintPdf = "PrintPdf";
            public const string PrintWithPreview = "PrintWithPreview";
            public const string PrintWithoutPreview = "PrintWithoutPreview";

            public const string SaveDocument = "SaveDocument";
            public const string SavePdf = "SavePdf";
            public const string SaveXps = "SaveXps";
            public const string SavePowerPoint = "SavePowerPoint";
            public const string SaveHtml = "SaveHtml";
            public const string SaveMht = "SaveMht";
            public const string SaveText = "SaveText";
            public const string SaveRtf = "SaveRtf";
            public const string SaveWord2007 = "SaveWord2007";
            public const string SaveOdt = "SaveOdt";
            public const string SaveExcel = "SaveExcel";
            public const string SaveExcelXml = "SaveExcelXml";
            public const string SaveExcel2007 = "SaveExcel2007";
            public const string SaveOds = "SaveOds";
            public const string SaveCsv = "SaveCsv";
            public const string SaveDbf = "SaveDbf";
            public const string SaveXml = "SaveXml";
            public const string SaveDif = "SaveDif";
            public const string SaveSylk = "SaveSylk";
            public const string SaveBmp = "SaveBmp";
            public const string SaveGif = "SaveGif";
            public const string SaveJpeg = "SaveJpeg";
            public const string SavePcx = "SavePcx";
            public const string SavePng = "SavePng";
            public const string SaveTiff = "SaveTiff";
            public const string SaveMetafile = "SaveMetafile";
            public const string SaveSvg = "SaveSvg";
            public const string SaveSvgz = "SaveSvgz";

            public const string Zoom25 = "Zoom25";
            public const string Zoom50 = "Zoom50";
            public const string Zoom75 = "Zoom75";
            public const string Zoom100 = "Zoom100";
            public const string Zoom150 = "Zoom150";
            public const string Zoom200 = "Zoom200";

            public const string ViewModeOnePage = "ViewModeOnePage";
            public const string ViewModeWholeReport = "ViewModeWholeReport";
        }
        #endregion

        #region Fields
        protected DorlaRelViewer viewer;
        #endregion

        #region Properties
        /// <summary>
        /// Each entry must be a DictionaryEntry, because Render casts every item to one. Render
        /// writes each Key and Value as a property name and string value of a script object, in
        /// list order.
        /// </summary>
        public System.Collections.ArrayList Items { get; set; } = new System.Collections.ArrayList();
        public bool IsImagesUsed { get; set; }
        public const string Separator = "SEPARATOR";
        #endregion

        public StiDropDownMenu(DorlaRelViewer viewer)
        {
            this.viewer = viewer;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            #region Menu
            writer.WriteLine("<div class=\"webMenu\">");

            #region Toolbar

            writer.Write("<div class=\"horzMenu\">");
            // The table id joins the viewer id and this menu's id with an underscore, for example
            // Viewer1_Save.
            writer.Write($"<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" id=\"{viewer.ID}_{ID}\">");
            writer.Write("<tr>");

            writer.Write("<td><div class=\"left_half_button\"/></td>");

            writer.Write("<td class=\"middle_half_button\"><nobr>");
            writer.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\"><tr><td style=\"padding: 0px 0px 0px 3px;\">");
            writer.Write($"<img style=\"height: 16px; width: 16px;\" src=\"{viewer.GetImageUrl($"Menu{ID}.gif", false)}\"/>");
            writer.Write($"</td><td id=\"{viewer.ID}_{ID}Label\" ");
            writer.Write($"style=\"padding: 0px 5px 0px 3px; font-family: {viewer.DropDownMenuFontFamily}; font-size: 12px;\">{Caption}");
            writer.Write("</nobr></td></tr></table></td>");

            writer.Write("<td><div class=\"right_half_button\"/></td>");
            writer.Write("</tr></table>");
            writer.WriteLine("</div>");

            #endregion

            writer.WriteLine("<script language=\"javascript\" type=\"text/javascript\">");

            #region Menu Items
            writer.Write($"var toolbar{ID}Submenu = {{");
            // first suppresses the comma before the first pair, so an empty Items list produces
            // {}.
            bool first = true;
            foreach (DictionaryEntry entry in Items)
            {
                if (!first) writer.Write(", ");
                first = false;
                writer.Write($"\"{entry.Key}\" : \"{entry.Value}\"");
            }
            writer.WriteLine("};");
            #endregion

            // Wraps the submenu in an object keyed by the parent's naming-container id and this
            // menu's id. The key matches the toolbar table id written above only when that
            // container is the viewer.
            writer.WriteLine($"var toolbar{ID}Menu = {{\"{Parent.NamingContainer.ID}_{ID}\" : toolbar{ID}Submenu}};");

            // In the designer no BuildMenu call is written, which leaves only the variable
            // declarations.
            if (!DesignMode)
            {
                // Print and Save get a postback script, while other menus get a client callback
                // whose result goes to CallbackFunction. In both cases the text callbackAction is
                // the event argument.
                string funcName =
                    ID == "Print" || ID == "Save" ?
                    viewer.Page.ClientScript.GetPostBackEventReference(viewer, "callbackAction") :
                    viewer.Page.ClientScript.GetCallbackEventReference(viewer, "'callbackAction'", "CallbackFunction", "null");

                // The images URL stays empty unless IsImagesUsed is set. A Zoom menu always gets
                // the URL of SelectedItem.gif instead.
                var imagesUrl = string.Empty;
                if (IsImagesUsed)
                    imagesUrl = viewer.GetImageUrl();

                if (ID == "Zoom")
                    imagesUrl = viewer.GetImageUrl("SelectedItem.gif",true);

                // The report-present and export-dialog flags are lowercased so that they arrive as
                // JavaScript true/false literals. ShowMenuAnimation arrives quoted, as the string
                // True or False.
                writer.WriteLine($"BuildMenu(toolbar{ID}Menu, '{imagesUrl}', \"{funcName}\", '{viewer.ClientID}', '{viewer.ShowMenuAnimation.ToString()}','{viewer.PrintDestination}', {(viewer.Report != null).ToString().ToLower()}, {viewer.ShowExportDialog.ToString().ToLower()});");
            }

            writer.WriteLine("</script>");

            writer.WriteLine("</div>");
            #endregion

        }
    }
}
