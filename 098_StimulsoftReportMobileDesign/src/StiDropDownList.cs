/*
 * Renders a touch-friendly drop-down list for the mobile designer as raw HTML, which client script
 * then drives through the element ids and attributes written here. A constructor either receives
 * the rows directly or names a list kind: "Fonts" builds rows from the installed font families,
 * and "Colors" uses the built-in named-color table. Render turns the rows into `;`-joined
 * attribute strings plus one small table per menu entry. Each row has three columns: the shown
 * text, the key, and an image name. The shown text of the row whose key equals the default key is
 * placed in the text box.
 */
namespace Stimulsoft.Report.MobileDesign
{
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.MobileDesign;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Runtime.CompilerServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    internal class StiDropDownList : Table
    {
        // Fields
        private string[,] colors = new string[,] { 
            { "Transparent", "transparent", "" }, { "Black", "0,0,0", "" }, { "DimGray", "105,105,105", "" }, { "Gray", "128,128,128", "" }, { "DarkGray", "169,169,169", "" }, { "Silver", "192,192,192", "" }, { "LightGray", "211,211,211", "" }, { "Gainsboro", "220,220,220", "" }, { "WhiteSmoke", "245,245,245", "" }, 
            { "White", "255,255,255", "" }, { "RosyBrown", "188,143,143", "" }, { "IndianRed", "205,92,92", "" }, { "Brown", "165,42,42", "" }, { "Firebrick", "178,34,34", "" }, { "LightCoral", "240,128,128", "" }, { "Maroon", "128,0,0", "" }, { "DarkRed", "139,0,0", "" }, { "Red", "255,0,0", "" }, 
            { "Snow", "255,250,250", "" }, { "MistyRose", "255,228,225", "" }, { "Salmon", "250,128,114", "" }, { "Tomato", "255,99,71", "" }, { "DarkSalmon", "233,150,122", "" }, { "Coral", "255,127,80", "" }, { "OrangeRed", "255,69,0", "" }, { "LightSalmon", "255,160,122", "" }, { "Sienna", "160,82,45", "" }, 
            { "SeaShell", "255,245,238", "" }, { "Chocolate", "210,105,30", "" }, { "SaddleBrown", "139,69,19", "" }, { "SandyBrown", "244,164,96", "" }, { "PeachPuff", "255,218,185", "" }, { "Peru", "205,133,63", "" }, { "Linen", "250,240,230", "" }, { "Bisque", "255,228,196", "" }, { "DarkOrange", "255,140,0", "" }, 
            { "BurlyWood", "222,184,135", "" }, { "Tan", "210,180,140", "" }, { "AntiqueWhite", "250,235,215", "" }, { "NavajoWhite", "255,222,173", "" }, { "BlanchedAlmond", "255,235,205", "" }, { "PapayaWhip", "255,239,213", "" }, { "Moccasin", "255,228,181", "" }, { "Orange", "255,165,0", "" }, { "Wheat", "245,222,179", "" }, 
            { "OldLace", "253,245,230", "" }, { "FloralWhite", "255,250,240", "" }, { "DarkGoldenrod", "184,134,11", "" }, { "Goldenrod", "218,165,32", "" }, { "Cornsilk", "255,248,220", "" }, { "Gold", "255,215,0", "" }, { "Khaki", "240,230,140", "" }, { "LemonChiffon", "255,250,205", "" }, { "PaleGoldenrod", "238,232,170", "" }, 
            { "DarkKhaki", "189,183,107", "" }, { "Beige", "245,245,220", "" }, { "LightGoldenrodYellow", "250,250,210", "" }, { "Olive", "128,128,0", "" }, { "Yellow", "255,255,0", "" }, { "LightYellow", "255,255,224", "" }, { "Ivory", "255,255,240", "" }, { "OliveDrab", "107,142,35", "" }, { "YellowGreen", "154,205,50", "" }, 
            { "DarkOliveGreen", "85,107,47", "" }, { "GreenYellow", "173,255,47", "" }, { "Chartreuse", "127,255,0", "" }, { "LawnGreen", "124,252,0", "" }, { "DarkSeaGreen", "143,188,139", "" }, { "ForestGreen", "34,139,34", "" }, { "LimeGreen", "50,205,50", "" }, { "LightGreen", "144,238,144", "" }, { "PaleGreen", "152,251,152", "" }, 
            { "DarkGreen", "0,100,0", "" }, { "Green", "0,128,0", "" }, { "Lime", "0,255,0", "" }, { "Honeydew", "240,255,240", "" }, { "SeaGreen", "46,139,87", "" }, { "MediumSeaGreen", "60,179,113", "" }, { "SpringGreen", "0,255,127", "" }, { "MintCream", "245,255,250", "" }, { "MediumSpringGreen", "0,250,154", "" }, 
            { "MediumAquamarine", "102,205,170", "" }, { "Aquamarine", "127,255,212", "" }, { "Turquoise", "64,224,208", "" }, { "LightSeaGreen", "32,178,170", "" }, { "MediumTurquoise", "72,209,204", "" }, { "DarkSlateGray", "47,79,79", "" }, { "PaleTurquoise", "175,238,238", "" }, { "Teal", "0,128,128", "" }, { "DarkCyan", "0,139,139", "" }, 
            { "Aqua", "0,255,255", "" }, { "Cyan", "0,255,255", "" }, { "LightCyan", "224,255,255", "" }, { "Azure", "240,255,255", "" }, { "DarkTurquoise", "0,206,209", "" }, { "CadetBlue", "95,158,160", "" }, { "PowderBlue", "176,224,230", "" }, { "LightBlue", "173,216,230", "" }, { "DeepSkyBlue", "0,191,255", "" }, 
            { "SkyBlue", "135,206,235", "" }, { "LightSkyBlue", "135,206,250", "" }, { "SteelBlue", "70,130,180", "" }, { "AliceBlue", "240,248,255", "" }, { "DodgerBlue", "30,144,255", "" }, { "SlateGray", "112,128,144", "" }, { "LightSlateGray", "119,136,153", "" }, { "LightSteelBlue", "176,196,222", "" }, { "CornflowerBlue", "100,149,237", "" }, 
            { "RoyalBlue", "65,105,225", "" }, { "MidnightBlue", "25,25,112", "" }, { "Lavender", "230,230,250", "" }, { "Navy", "0,0,128", "" }, { "DarkBlue", "0,0,139", "" }, { "MediumBlue", "0,0,205", "" }, { "Blue", "0,0,255", "" }, { "GhostWhite", "248,248,255", "" }, { "SlateBlue", "106,90,205", "" }, 
            { "DarkSlateBlue", "72,61,139", "" }, { "MediumSlateBlue", "123,104,238", "" }, { "MediumPurple", "147,112,219", "" }, { "BlueViolet", "138,43,226", "" }, { "Indigo", "75,0,130", "" }, { "DarkOrchid", "153,50,204", "" }, { "DarkViolet", "148,0,211", "" }, { "MediumOrchid", "186,85,211", "" }, { "Thistle", "216,191,216", "" }, 
            { "Plum", "221,160,221", "" }, { "Violet", "238,130,238", "" }, { "Purple", "128,0,128", "" }, { "DarkMagenta", "139,0,139", "" }, { "Magenta", "255,0,255", "" }, { "Fuchsia", "255,0,255", "" }, { "Orchid", "218,112,214", "" }, { "MediumVioletRed", "199,21,133", "" }, { "DeepPink", "255,20,147", "" }, 
            { "HotPink", "255,105,180", "" }, { "LavenderBlush", "255,240,245", "" }, { "PaleVioletRed", "219,112,147", "" }, { "Crimson", "220,20,60", "" }, { "Pink", "255,192,203", "" }, { "LightPink", "255,182,193", "" }
         };
        /// <summary>
        /// Rows of shown text, key and image name. The row count is always taken as Length / 3, so
        /// every row must have exactly three columns.
        /// </summary>
        private string[,] items;
        /// <summary>
        /// Total width in pixels; the text box width, the reserved div and the outer table are all
        /// derived from it.
        /// </summary>
        private int width;
        private bool readOnly;
        /// <summary>
        /// Number of entries the menu shows before it scrolls; it sets the height of the items
        /// container in Render.
        /// </summary>
        private int countVisibleItems;
        /// <summary>
        /// Set in the constructors to the designer's ClientID, an underscore and the given id.
        /// Because this happens only at construction, assigning Designer later does not change it.
        /// </summary>
        private string id;
        /// <summary>
        /// Written as the CSS z-index of the absolutely positioned outer table.
        /// </summary>
        private int zIndex;
        /// <summary>
        /// Render checks it only for "Fonts", "Colors" and "Empty". Any other value, including the
        /// empty string from the row-array constructors, makes Render use the given items as they
        /// are.
        /// </summary>
        private string typeDropDawnList;
        /// <summary>
        /// Compared with the key column to pick the initially shown row. For "Colors" it is also
        /// used directly as the "r,g,b" value of the preview swatch.
        /// </summary>
        private string defaultKey;
        private StiMobileDesigner designer;

        // Methods
        public StiDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, string[,] items, bool readOnly, int zIndex)
        {
            this.typeDropDawnList = string.Empty;
            this.id = string.Empty;
            this.defaultKey = string.Empty;
            // The designer must be set before id is built, because the id is prefixed with
            // designer.ClientID.
            this.designer = designer;
            this.id = designer.ClientID + "_" + id;
            this.width = width;
            this.countVisibleItems = countVisibleItems;
            this.defaultKey = defaultKey;
            this.items = items;
            this.readOnly = readOnly;
            this.zIndex = zIndex;
        }

        /// <summary>
        /// In this overload items is never assigned, so it is filled only at render time for
        /// "Fonts" or "Colors". Any other type besides "Empty" reaches Render with no items.
        /// </summary>
        /// <summary>
        /// The looks of the lists that the menus name (one look here: the list of the default layer).
        /// </summary>
        public enum DropDownListType
        {
            ZDropDownList,
            ZDropDownListGray
        }

        /// <summary>
        /// Uses a z-index of 0.
        /// </summary>
        public StiDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, string[,] items, bool readOnly)
            : this(designer, id, width, countVisibleItems, defaultKey, items, readOnly, 0)
        {
        }

        /// <summary>
        /// The listType argument is not passed on or stored, so this overload behaves like the one
        /// above with a z-index of 0.
        /// </summary>
        public StiDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, string[,] items, bool readOnly, DropDownListType listType)
            : this(designer, id, width, countVisibleItems, defaultKey, items, readOnly, 0)
        {
        }

        /// <summary>
        /// Sets typeDropDawnList instead of items, so the rows come from Render when the kind is
        /// "Fonts" or "Colors".
        /// </summary>
        public StiDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, string typeDropDawnList, bool readOnly, int zIndex)
        {
            this.typeDropDawnList = string.Empty;
            this.id = string.Empty;
            this.defaultKey = string.Empty;
            this.designer = designer;
            this.id = designer.ClientID + "_" + id;
            this.width = width;
            this.countVisibleItems = countVisibleItems;
            this.defaultKey = defaultKey;
            this.typeDropDawnList = typeDropDawnList;
            this.readOnly = readOnly;
            this.zIndex = zIndex;
        }

        /// <summary>
        /// Builds one row per installed font family, using the family name as both the shown text
        /// and the key, with no image.
        /// </summary>
        private string[,] GetFontsItems()
        {
            int count = FontFamily.Families.Length;
            string[,] result = new string[count, 3];
            for (int index = 0; index < count; index++)
            {
                // GetName(0) asks for the name in the neutral language.
                string name = FontFamily.Families[index].GetName(0);
                result[index, 0] = result[index, 1] = name;
                result[index, 2] = "";
            }
            return result;
        }

        /// <summary>
        /// Builds everything from the current fields on each call, so the row source is settled
        /// only here.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // If no row's key matches defaultKey, the text box shows the raw default key itself.
            string key = this.defaultKey;
            string value = string.Empty;
            string keys = string.Empty;
            string values = string.Empty;
            string imageNames = string.Empty;
            bool useImages = false;
            string separator = "";
            if (this.typeDropDawnList == "Fonts")
            {
                this.items = this.GetFontsItems();
            }
            if (this.typeDropDawnList == "Colors")
            {
                // Length of a 2-D array counts all cells, so Length / 3 is the row count.
                for (int i = 0; i < (this.colors.Length / 3); i++)
                {
                    this.colors[i, 0] = StiLocalization.Get("PropertyColor", this.colors[i, 0]);
                }
                this.items = this.colors;
            }
            // With "Empty", no rows are read; the box shows the default key and the menu has no
            // entries.
            if (this.typeDropDawnList != "Empty")
            {
                for (int i = 0; i < (this.items.Length / 3); i++)
                {
                    // The last matching row wins when several rows share the default key. Example:
                    // rows ("Red","255,0,0","") and defaultKey "255,0,0" give key "Red" and value
                    // "".
                    if (this.items[i, 1] == this.defaultKey)
                    {
                        key = this.items[i, 0];
                        value = this.items[i, 2];
                    }
                    // values and keys stay aligned by position. For rows A/a and B/b they become
                    // "A;B" and "a;b", because separator is empty only before the first row.
                    values = values + separator + this.items[i, 0];
                    keys = keys + separator + this.items[i, 1];
                    // Rows without an image add nothing here, so imageNames can hold fewer entries
                    // than keys.
                    if (this.items[i, 2] != "")
                    {
                        imageNames = imageNames + separator + this.items[i, 2];
                    }
                    separator = ";";
                }
            }
            // "Colors" always shows a swatch column even though its rows carry no image names.
            if ((imageNames != "") || (this.typeDropDawnList == "Colors"))
            {
                useImages = true;
            }
            // The outer table is absolutely positioned and takes no space in the flow, so this
            // empty div keeps the width reserved.
            writer.Write("<div style=\"width: " + this.width.ToString() + "px;\"></div>");
            // The attribute value carries the shown text, while key holds the default key.
            // imageNames is left out for "Colors" or when no row has an image.
            writer.Write(string.Format("<table value=\"{3}\" defaulKey=\"{4}\" key=\"{4}\" keys=\"{1}\" values=\"{2}\" {5} ImagePath=\"{6}\" TypeObject=\"DropDownList\" cellpadding=\"0\" cellspacing=\"0\" id=\"{0}\" style=\"width: {8}px; z-index: {7}; position: absolute;\">", new object[] { this.id, keys, values, key, this.defaultKey, (this.typeDropDawnList == "Colors") || (imageNames == "") ? "" : ("imageNames=\"" + imageNames + "\""), this.designer.GetImageUrl(""), this.zIndex, this.width }));
            writer.Write("<tr>");
            writer.Write("<td>");
            writer.Write("<table class=\"DropDownList\" cellpadding=\"0\" cellspacing=\"0\">");
            writer.Write("<tr>");
            if (useImages)
            {
                writer.Write("<td>");
                // The swatch shows the color rgb(defaultKey) for "Colors", for example
                // rgb(255,0,0). Otherwise it shows the image of the matched row's image name.
                writer.Write(string.Format("<div class=\"ParentImageContainer\"><div id=\"{0}ImageContainer\" class=\"ImageContainer\" style=\"background: {1}; width: 46px; height: 36px;\"></div></div>", this.id, (this.typeDropDawnList == "Colors") ? ("rgb(" + this.defaultKey + ")") : ("url(" + this.designer.GetImageUrl(value) + ")")));
                writer.Write("</td>");
            }
            writer.Write("<td>");
            // The text box width leaves room for the 40px button, plus the swatch when images are
            // shown. For width 200 this gives 110px with images and 160px without. The left-side
            // rounding applies only when no swatch sits to its left.
            writer.Write(string.Format("<input ontouchstart=\"StiTouchStartTextBoxOfDDList(this)\" onchange=\"StiOnChangeDropDownList(this)\" onmousedown=\"StiTouchStartTextBoxOfDDList(this)\" {2} value=\"{1}\" class=\"TextBoxesDropDownList\" style=\"{4}; margin: 1px 0px 1px 1px; width:{3}px;\" type=\"text\" id=\"{0}TextBox\">", new object[] { this.id, key, this.readOnly ? "readonly" : "", useImages ? (this.width - 90) : (this.width - 40), !useImages ? " -moz-border-radius: 3px 0px 0px 3px; -webkit-border-radius: 3px 0px 0px 3px" : "" }));
            writer.Write("</td>");
            writer.Write("<td>");
            // The button id is the list id plus "Button"; the other parts use the suffixes
            // TextBox, Menu, ItemsContainer and ImageContainer.
            writer.Write(string.Format("<div class=\"DDListButton\" style=\"background: url({0}); height: 40px; width: 40px; -moz-border-radius: 0px 3px 3px 0px; -webkit-border-radius: 0px 3px 3px 0px;\" id=\"" + this.id + "Button\" ontouchstart=\"StiTouchStartDropDownButton(this)\" onmousedown=\"StiMouseDownDropDownButton(this)\"></div>", this.designer.GetImageUrl("DropDownButton.png")));
            writer.Write("</td>");
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("</td>");
            writer.Write("</tr>");
            writer.Write("<tr>");
            writer.Write("<td>");
            // The menu starts hidden with display: none.
            writer.Write("<table class=\"StiDropDownMenu\" cellpadding=\"0\" cellspacing=\"0\" id=\"" + this.id + "Menu\"  style=\"background: #ffffff; display: none; width: 100%; -moz-border-radius: 3px; -webkit-border-radius: 3px;\" ><tr><td>");
            // 0x2e is 46, matching the 46px height of each entry's text cell. For 5 visible items
            // the container is 230px tall and scrolls beyond that.
            writer.Write(string.Concat(new object[] { "<div class=\"DDListItemsContainer\" id=\"", this.id, "ItemsContainer\" style=\"-moz-border-radius: 3px; -webkit-border-radius: 3px; overflow: auto; height: ", this.countVisibleItems * 0x2e, "px; width: 100%\" >" }));
            if (this.typeDropDawnList != "Empty")
            {
                for (int i = 0; i < (this.items.Length / 3); i++)
                {
                    // The format arguments are given key first, so value receives the shown text
                    // and key receives the row key. This matches the meaning of the attributes on
                    // the outer table.
                    writer.Write(string.Format("<table value=\"{1}\" key=\"{0}\" style=\" -moz-border-radius: 3px; -webkit-border-radius: 3px; width: 100%; color: #000000;\"  cellpadding=\"0\" cellspacing=\"0\" ontouchstart=\"StiTouchStartDropDownMenuItem(event, this)\"  ontouchmove=\"StiTouchMoveDropDownMenuItem(event, this)\"  ontouchend=\"StiTouchEndDropDownMenuItem(event, this)\"  onmouseup=\"StiMouseUpDropDownMenuItem(this)\" >", this.items[i, 1], this.items[i, 0]));
                    writer.Write("<tr>");
                    if (useImages)
                    {
                        // For "Colors" the swatch uses the row's own "r,g,b" key. For other lists
                        // it uses the row's image name, even when that name is empty.
                        writer.Write(string.Format("<td class=\"StiDropDownMenuItem\" style=\"padding: 0 0 0 2px\"><div class=\"StiDropDownMenuItem\" style=\"background: {0}; border:1px solid gray; height: 36px; width: 46px;\"></div></td>", (this.typeDropDawnList == "Colors") ? ("rgb(" + this.items[i, 1] + ")") : ("url(" + this.designer.GetImageUrl(this.items[i, 2]) + ")")));
                    }
                    writer.Write("<td class=\"StiDropDownMenuItem\" style=\"overflow: hidden; white-space: nowrap; text-align: left; height: 46px; width: 100%; padding: 0 2px 0 3px; font-family: Arial; font-size: 12pt;\">" + this.items[i, 0] + "</td>");
                    writer.Write("</tr>");
                    // A 1px spacer row separates consecutive entries.
                    writer.Write("<tr><td style=\"height: 1px;\"></td></tr>");
                    writer.Write("</table>");
                }
            }
            writer.Write("</div>");
            writer.Write("</td></tr></table>");
            writer.Write("</td>");
            writer.Write("</tr>");
            writer.Write("</table>");
        }

        // Properties
        public StiMobileDesigner Designer
        {
            get
            {
                return this.designer;
            }
            set
            {
                // Render reads the designer for image URLs, but the element id keeps the ClientID
                // from construction.
                this.designer = value;
            }
        }
    }
}
