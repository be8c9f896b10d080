/*
 * Builds the server-side ASP.NET WebForms control trees for the report viewer's pop-up forms and
 * export option widgets. Every class takes the viewer options and builds its children straight
 * from its constructor by calling CreateChildControls. Element IDs get the viewer ID as a prefix,
 * and default states are written as HTML attributes. Most widgets then append a StiJavascript
 * whose text calls AddControl with the new ID. StiForm wraps a header, a content cell and
 * OK/Cancel buttons inside a StiBasePanel frame. Subclasses override FormName and FormCaption,
 * then fill InnerContainer once the base constructor has returned.
 */
using System.Web.UI;
using System.Web.Mvc;
using System.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Mvc.Controls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// Hidden dialog panel made of drop-shadow layers, a framed body and a disabled overlay, plus a
    /// script line that registers it under its form name. The whole tree exists as soon as the
    /// constructor returns, so derived constructors can add content to InnerContainer straight
    /// away.
    /// </summary>
    internal class StiForm : Panel
    {
        #region Properties
        /// <summary>
        /// Read throughout CreateChildControls, which runs from the constructor, so the constructor
        /// must assign it before anything else.
        /// </summary>
        protected StiMvcViewerOptions options;
        /// <summary>
        /// Goes into the element ID, the formName attribute, the close handler's lookup key and the
        /// OK/Cancel button IDs. The base value is empty, so a plain StiForm would take the bare
        /// viewer ID as its own ID.
        /// </summary>
        public virtual string FormName
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Text placed in the centre cell of the header bar; empty unless a subclass overrides it.
        /// </summary>
        public virtual string FormCaption
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Padded middle cell of the form body. InnerContent assigns it during construction, and
        /// derived classes put their own fields into it.
        /// </summary>
        public TableCell InnerContainer;
        #endregion

        #region Methods
        /// <summary>
        /// Builds a one-row header of three cells: a 24px left spacer, the centred caption and a
        /// 24px cell that holds the close button. Its ID uses this.ID, which CreateChildControls
        /// has already set by the time this runs.
        /// </summary>
        private Table HeaderForm()
        {
            Table table = new Table()
            {
                ID = this.ID + "Header",
                CellPadding = 0,
                CellSpacing = 0,
                BorderWidth = 0,
            };
            table.Style.Add("width", "100%");
            // string.Format has no placeholders here, so the concatenated name passes through
            // unchanged. For example, theme Office2010 gives the resource
            // "Themes.Office2010.PanelBackground11.gif".
            table.Style.Add("background-image", StiMvcHelper.GetWebResourceUrl(string.Format("Themes." + this.options.Theme + ".PanelBackground11.gif")));
            table.Height = Unit.Pixel(26);

            TableRow rowHeader = new TableRow();
            table.Rows.Add(rowHeader);

            TableCell[] cellHeader = new TableCell[3];
            for (int index = 0; index < 3; index++)
            {
                cellHeader[index] = new TableCell();
                rowHeader.Cells.Add(cellHeader[index]);
            }
            cellHeader[0].Width = Unit.Pixel(24);
            cellHeader[0].Height = Unit.Pixel(26);

            cellHeader[1].Font.Name = this.options.ToolbarFontFamily;
            cellHeader[1].Font.Size = new FontUnit(12, UnitType.Pixel);
            cellHeader[1].Text = this.FormCaption;
            cellHeader[1].Style.Add("text-align", "center");

            cellHeader[2].Width = Unit.Pixel(24);

            Panel closeButton = this.CloseButton();
            closeButton.Style.Add("margin", "0 0 2px 0");

            cellHeader[2].Controls.Add(closeButton);

            return table;
        }

        /// <summary>
        /// Stacks three single-cell rows: the header, the content cell that becomes InnerContainer,
        /// and the button bar.
        /// </summary>
        private Table InnerContent()
        {
            Table mainTable = new Table();
            mainTable.Style.Add("width", "100%");
            mainTable.CellPadding = 0;
            mainTable.CellSpacing = 0;

            for (int index = 0; index < 3; index++)
            {
                TableRow rowMain = new TableRow();
                mainTable.Rows.Add(rowMain);

                TableCell cellMain = new TableCell();
                rowMain.Cells.Add(cellMain);
            }

            mainTable.Rows[0].Cells[0].Controls.Add(this.HeaderForm());

            mainTable.Rows[1].Cells[0].Style.Add("padding", "7px");
            // Exposes the padded cell so that subclasses can fill it after the base constructor
            // has returned.
            this.InnerContainer = mainTable.Rows[1].Cells[0];

            mainTable.Rows[2].Cells[0].Controls.Add(this.MainButtons());

            return mainTable;
        }

        /// <summary>
        /// Close box whose CSS class changes on hover. On click it runs a script that looks the
        /// form up by FormName.
        /// </summary>
        private Panel CloseButton()
        {
            Panel closeButton = new Panel()
            {
                ID = this.ID + "CloseButton",
                CssClass = "stiCloseButton",
            };
            closeButton.Attributes.Add("onMouseOver", "this.className='stiCloseButtonOver'");
            closeButton.Attributes.Add("onMouseOut", "this.className='stiCloseButton'");
            // With ViewerID "Viewer1" and FormName "SendEmailForm" the handler text is
            // jsViewer1.options.forms['SendEmailForm'].close(); so the client object's name is
            // "js" followed by the viewer ID.
            closeButton.Attributes.Add("onClick", "js" + this.options.ViewerID + ".options.forms['" + this.FormName + "'].close();");
            return closeButton;
        }

        /// <summary>
        /// Right-aligned row holding the OK button, a 10px spacer cell and the Cancel button.
        /// </summary>
        private Table MainButtons()
        {
            Table mainButtons = new Table();
            mainButtons.CellPadding = 0;
            mainButtons.CellSpacing = 0;
            mainButtons.Attributes.Add("align", "right");
            mainButtons.Style.Add("margin", "10px");

            TableRow row = new TableRow();
            mainButtons.Rows.Add(row);

            TableCell cell0 = new TableCell();
            TableCell cell1 = new TableCell() { };
            cell1.Style.Add("width", "10px");
            TableCell cell2 = new TableCell();

            row.Cells.Add(cell0);
            row.Cells.Add(cell1);
            row.Cells.Add(cell2);

            // The button IDs are FormName plus "Ok" or "Cancel", for example "SendEmailFormOk".
            // Both buttons are 70 pixels wide and have localized captions.
            cell0.Controls.Add(new StiToolButton(this.options, this.FormName + "Ok", StiLocalization.Get("Gui", "barname_ok"), 70, ""));
            cell2.Controls.Add(new StiToolButton(this.options, this.FormName + "Cancel", StiLocalization.Get("Gui", "barname_cancel"), 70, ""));

            return mainButtons;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Sets the form's identity and starts it hidden. Next it adds six shadow layers, the
        /// framed body and a hidden disabled overlay, then the registration script, in that child
        /// order.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CssClass = "stiForm";
            // The ID must be set before InnerContent runs, because the header and close button IDs
            // are built from this.ID.
            this.ID = this.options.ViewerID + this.FormName;
            this.Attributes.Add("formName", this.FormName);
            this.Style.Add("display", "none");

            // Each of the six shadow panels is shifted by its index, giving a stacked soft edge
            // toward the lower right.
            for (int index = 0; index < 6; index++)
            {
                Panel shadow = new Panel()
                {
                    CssClass = "stiMenuShadow"
                };
                shadow.Style.Add("position", "absolute");
                this.Controls.Add(shadow);

                // For index 3 the panel gets right -3px, bottom -3px, left 3px and top 3px. That
                // keeps the form's size but moves it 3px right and 3px down.
                shadow.Style.Add("right", "-" + index.ToString() + "px");
                shadow.Style.Add("bottom", "-" + index.ToString() + "px");
                shadow.Style.Add("left", index.ToString() + "px");
                shadow.Style.Add("top", index.ToString() + "px");

            }

            // Overlay with a predictable ID of viewer ID, form name and "DisabledPanel". It starts
            // hidden.
            Panel disabledPanel = new Panel()
            {
                ID = this.options.ViewerID + this.FormName + "DisabledPanel",
                CssClass = "stiFormDisabledPanel",
            };
            disabledPanel.Style.Add("display", "none");

            // The framed panel supplies the border cells, and this form's header, content and
            // buttons go into its centre cell.
            StiBasePanel basePanel = new StiBasePanel(this.options);
            basePanel.InnerContainer.Controls.Add(this.InnerContent());

            // Added after the shadows, so the relatively positioned frame is painted above the
            // absolutely positioned shadow layers. The overlay comes after the frame.
            this.Controls.Add(basePanel);
            this.Controls.Add(disabledPanel);

            // Registers the form with the client-side viewer object under its ID and form name.
            StiJavascript js = new StiJavascript()
            {
                Text = "js" + this.options.ViewerID +
                    ".AddControl('" + this.ID + "', '" + this.FormName + "')"
            };
            this.Controls.Add(js);
        }
        #endregion

        /// <summary>
        /// Assigns options first because CreateChildControls reads it. FormName and FormCaption are
        /// virtual, so a subclass's overrides already apply during this call.
        /// </summary>
        public StiForm(StiMvcViewerOptions options)
        {
            this.options = options;
            this.CreateChildControls();
        }
    }

    #region SendEmailForm
    /// <summary>
    /// E-mail options dialog: address, subject, a multi-line message and a row reserved for the
    /// attachment.
    /// </summary>
    internal class StiSendEmailForm : StiForm
    {
        #region StiForm override
        public override string FormName
        {
            get
            {
                return "SendEmailForm";
            }
        }
        public override string FormCaption
        {
            get
            {
                // Localized caption taken from the A_WebViewer resource group.
                return StiLocalization.Get("A_WebViewer", "EmailOptions");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The three text boxes pass this form's name, so their parentFormName attribute reads
        /// "SendEmailForm" and not the "ExportForm" default.
        /// </summary>
        private Panel EmailOptionsGroup()
        {
            Panel panel = new Panel();

            panel.Controls.Add(new StiExportTextBox(this.options, "Email", StiLocalization.Get("A_WebViewer", "Email"),
                280, "", true, "", this.FormName));
            panel.Controls.Add(new StiExportTextBox(this.options, "Subject", StiLocalization.Get("A_WebViewer", "Subject"),
                280, "", true, "", this.FormName));
            // The overload that takes a height gives 280 by 70, and a height other than zero makes
            // StiExportTextBox render a textarea here.
            panel.Controls.Add(new StiExportTextBox(this.options, "Message", StiLocalization.Get("A_WebViewer", "Message"),
                280, 70, "", true, "", this.FormName));

            Table tableAttach = new Table();
            tableAttach.Font.Name = this.options.ToolbarFontFamily;
            tableAttach.Font.Size = new FontUnit(12, UnitType.Pixel);

            TableRow rowAttach = new TableRow();
            tableAttach.Controls.Add(rowAttach);
            panel.Controls.Add(tableAttach);

            // Two cells: index 0 holds the localized "Attachment" label at a fixed 100px, and
            // index 1 is left empty apart from its ID.
            for (int index = 0; index < 2; index++)
            {
                TableCell cellAttach = new TableCell();
                rowAttach.Controls.Add(cellAttach);
                cellAttach.Style.Add("padding", "6px 6px 2px 6px");

                if (index == 0)
                {
                    cellAttach.Text = StiLocalization.Get("A_WebViewer", "Attachment");
                    cellAttach.Style.Add("width", "100px");
                }
                else
                {
                    // The empty cell gets the ID viewer ID plus "SendEmailFormAttachmentCell";
                    // nothing is put into it here.
                    cellAttach.ID = this.options.ViewerID + "SendEmailFormAttachmentCell";
                }
            }

            return panel;
        }
        #endregion

        /// <summary>
        /// Runs after the base constructor, so InnerContainer already exists.
        /// </summary>
        public StiSendEmailForm(StiMvcViewerOptions options) : base(options)
        {
            this.Style.Add("width", "420px");

            // Puts the e-mail fields into the padded content cell between the header and the
            // OK/Cancel bar.
            this.InnerContainer.Controls.Add(this.EmailOptionsGroup());
        }
    }
    #endregion

    #region Controls
    /// <summary>
    /// Full-width bordered box whose first row is a caption and whose second row is a separator
    /// line. Each AddCell call appends one more single-cell row beneath them.
    /// </summary>
    internal class StiExportGroupBox : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        private string caption = string.Empty;
        private string groupBoxName = string.Empty;
        private string title = null;
        #endregion

        #region Methods
        /// <summary>
        /// Adds an empty row; the caller fills the returned cell.
        /// </summary>
        public TableCell AddCell()
        {
            return this.AddCell(null);
        }

        /// <summary>
        /// Each call creates a new row holding exactly one cell, so content always stacks
        /// vertically. A null control leaves that cell empty.
        /// </summary>
        public TableCell AddCell(WebControl control)
        {
            TableRow row = new TableRow();
            this.Rows.Add(row);
            TableCell cell = new TableCell();
            row.Cells.Add(cell);

            if (control != null)
            {
                cell.Controls.Add(control);
            }

            return cell;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Styles the box from the theme and adds the caption row, then the separator row. The
        /// registration script sits inside the separator cell.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // ID is the viewer ID plus the group box name, which is also written as the
            // groupBoxName attribute.
            this.ID = this.options.ViewerID + this.groupBoxName;
            this.Style.Add("margin", "0 0 7px 0");
            this.Attributes.Add("groupBoxName", this.groupBoxName);
            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.BorderWidth = 1;
            this.BorderColor = Color.LightGray;
            this.Style.Add("background-image", StiMvcHelper.GetWebResourceUrl(string.Format("Themes." + this.options.Theme + ".VertMenuTextBackground.gif")));
            this.Font.Name = this.options.ToolbarFontFamily;
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Style.Add("width", "100%");

            TableCell cell0 = this.AddCell();
            cell0.Text = this.caption;
            cell0.Style.Add("padding", "6px");
            cell0.Style.Add("text-align", "left");
            // The tooltip attribute is written only when a title was given.
            if (this.title != null) cell0.Attributes.Add("title", this.title);

            Panel separator = new Panel();
            // A 2px strip that repeats a theme image horizontally across the full width.
            separator.Style.Add("background-image", StiMvcHelper.GetWebResourceUrl(string.Format("Themes." + this.options.Theme + ".VertMenuSeparator.gif")));
            separator.Style.Add("background-repeat", "repeat-x");
            separator.Style.Add("height", "2px");
            separator.Style.Add("width", "100%");

            TableCell cell1 = this.AddCell();
            cell1.Style.Add("padding", "0 6px 0 6px");
            cell1.Controls.Add(separator);

            // The script text is options.jsObject joined directly to "AddControl(" with no
            // separator. It registers this box as type 'ExportGroupBox'.
            StiJavascript js = new StiJavascript() { Text = this.options.jsObject + "AddControl('" + this.ID + "', 'ExportGroupBox')" };
            cell1.Controls.Add(js);
        }
        #endregion

        public StiExportGroupBox(StiMvcViewerOptions options, string groupBoxName, string caption, string title)
        {
            this.options = options;
            this.caption = caption;
            this.title = title;
            this.groupBoxName = groupBoxName;
            this.CreateChildControls();
        }
    }

    /// <summary>
    /// Labelled drop-down list: the caption on the left and a fixed-width list aligned right, with
    /// its default state written as attributes.
    /// </summary>
    internal class StiExportDropDownList : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        private string caption = string.Empty;
        private string dropDownListName = string.Empty;
        /// <summary>
        /// Text and value pairs by row: [i,0] is the shown text and [i,1] is the value.
        /// </summary>
        private string[,] items = new string[0, 0];
        /// <summary>
        /// When set, this list is used instead of items. Each element must be a string array
        /// holding the text at 0 and the value at 1.
        /// </summary>
        private System.Collections.ArrayList items_;
        private int width;
        private string title;
        private bool defaultEnabled;
        private int defaultIndexItem;
        #endregion

        #region Override Methods
        /// <summary>
        /// The list control's ID is the viewer ID plus the list name, and the wrapping table adds
        /// "ParentTable" to that.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.ID = this.options.ViewerID + this.dropDownListName + "ParentTable";
            this.Font.Name = this.options.ToolbarFontFamily;
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Style.Add("width", "100%");
            this.Attributes.Add("dropDownListName", this.dropDownListName);
            // defaultEnabled and defaultIndexItem are only emitted as attributes, for example
            // defaultIndexItem="2". No item is selected and nothing is disabled on the server.
            this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());
            this.Attributes.Add("defaultIndexItem", this.defaultIndexItem.ToString());
            if (title != null) this.Attributes.Add("title", this.title);

            TableRow row0 = new TableRow();
            this.Rows.Add(row0);

            TableCell cell0 = new TableCell();
            cell0.Style.Add("padding", "3px 6px 3px 6px");
            cell0.Text = this.caption;
            row0.Cells.Add(cell0);

            TableCell cell1 = new TableCell();
            cell1.Style.Add("padding", "3px 6px 3px 6px");
            cell1.Style.Add("text-align", "right");
            row0.Cells.Add(cell1);

            DropDownList dlist = new DropDownList();
            dlist.ID = this.options.ViewerID + this.dropDownListName;
            dlist.Style.Add("margin", "0");
            dlist.Style.Add("padding", "0");
            dlist.CssClass = "stiExportDropDownLists";
            dlist.Width = Unit.Pixel(this.width);
            dlist.Style[HtmlTextWriterStyle.FontFamily] = this.options.ToolbarFontFamily;

            ListItem item = null;
            // The ArrayList wins whenever it is non-null, even if the 2D array also holds data.
            if (this.items_ != null)
            {
                foreach (string[] s in this.items_)
                {
                    item = new ListItem(s[0], s[1]);
                    dlist.Items.Add(item);
                }
            }
            else
            {
                // Uses row count only. With items of 0 rows the list is empty, and a null array
                // here with no ArrayList would throw.
                for (int index = 0; index < this.items.GetLength(0); index++)
                {
                    item = new ListItem(this.items[index, 0], this.items[index, 1]);
                    dlist.Items.Add(item);
                }
            }

            cell1.Controls.Add(dlist);

            StiJavascript js = new StiJavascript() { Text = this.options.jsObject + "AddControl('" + dlist.ID + "', 'ExportDropDownList')" };
            cell1.Controls.Add(js);
        }
        #endregion

        /// <summary>
        /// Array-based overload; it leaves items_ null, so CreateChildControls reads the 2D array.
        /// </summary>
        public StiExportDropDownList(StiMvcViewerOptions options, string dropDownListName, string caption, int width, string[,] items,
            int defaultIndexItem, bool defaultEnabled, string title)
        {
            this.options = options;
            this.caption = caption;
            this.title = title;
            this.dropDownListName = dropDownListName;
            this.width = width;
            this.items = items;
            this.defaultEnabled = defaultEnabled;
            this.defaultIndexItem = defaultIndexItem;
            this.CreateChildControls();
        }

        /// <summary>
        /// ArrayList-based overload; items keeps its empty 0-by-0 default.
        /// </summary>
        public StiExportDropDownList(StiMvcViewerOptions options, string dropDownListName, string caption, int width,
            System.Collections.ArrayList items, int defaultIndexItem, bool defaultEnabled, string title)
        {
            this.options = options;
            this.caption = caption;
            this.dropDownListName = dropDownListName;
            this.title = title;
            this.width = width;
            this.items_ = items;
            this.defaultEnabled = defaultEnabled;
            this.defaultIndexItem = defaultIndexItem;
            this.CreateChildControls();
        }
    }

    /// <summary>
    /// Labelled text input. A height of 0 gives a single-line TextBox, and any other height gives a
    /// fixed-size, non-resizable textarea.
    /// </summary>
    internal class StiExportTextBox : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        private string caption = string.Empty;
        private string textBoxName = string.Empty;
        private int width;
        private int height;
        private string defaultValue = string.Empty;
        private string title = string.Empty;
        private bool defaultEnabled;
        /// <summary>
        /// Written as the parentFormName attribute. It stays "ExportForm" unless a constructor that
        /// takes formName is used.
        /// </summary>
        private string formName = "ExportForm";
        #endregion

        #region Override Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.ID = this.options.ViewerID + this.textBoxName + "ParentTable";
            this.Font.Name = this.options.ToolbarFontFamily;
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Style.Add("width", "100%");
            this.Attributes.Add("textBoxName", this.textBoxName);
            this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());
            // defaultValue only goes into an attribute; the input itself is rendered without text.
            this.Attributes.Add("defaultValue", this.defaultValue);
            this.Attributes.Add("parentFormName", this.formName);
            // title defaults to the empty string, so the attribute is emitted unless a caller
            // passes null explicitly.
            if (title != null) this.Attributes.Add("title", this.title);

            TableRow row0 = new TableRow();
            this.Rows.Add(row0);

            TableCell cell0 = new TableCell();
            cell0.Style.Add("padding", "2px 6px 2px 6px");
            cell0.Text = this.caption;
            row0.Cells.Add(cell0);

            TableCell cell1 = new TableCell();
            cell1.Style.Add("padding", "2px 6px 2px 6px");
            cell1.Style.Add("text-align", "right");
            row0.Cells.Add(cell1);

            TextBox tbox = null;
            HtmlTextArea tarea = null;
            // The single-line versus multi-line choice depends only on height, which SetFields
            // resets to 0.
            if (this.height == 0)
            {
                tbox = new TextBox();
                // Only these three exact names get a masked password input; any other name renders
                // as plain text.
                if (this.textBoxName == "PasswordSaveReport" || this.textBoxName == "OwnerPassword" || this.textBoxName == "UserPassword")
                {
                    tbox.TextMode = TextBoxMode.Password;
                }
                tbox.ID = this.options.ViewerID + this.textBoxName;
                tbox.Width = Unit.Pixel(this.width);
                tbox.Style.Add("margin", "0");
                tbox.Style.Add("padding", "0");
                tbox.CssClass = "stiExportTextBoxes";
                tbox.Style[HtmlTextWriterStyle.FontFamily] = this.options.ToolbarFontFamily;

                cell1.Controls.Add(tbox);
            }
            else
            {
                tarea = new HtmlTextArea();
                tarea.ID = this.options.ViewerID + this.textBoxName;
                // Pixel sizes are set as inline CSS. For example, width 280 and height 70 give
                // "280px" and "70px".
                tarea.Style.Add("width", this.width + "px");
                tarea.Style.Add("height", this.height + "px");
                tarea.Style.Add("margin", "0");
                tarea.Style.Add("padding", "0");
                tarea.Style.Add("resize", "none");
                tarea.Attributes.Add("class", "stiExportTextBoxes");
                tarea.Style[HtmlTextWriterStyle.FontFamily] = this.options.ToolbarFontFamily;

                cell1.Controls.Add(tarea);
            }

            // The registered ID is built the same way as the inner input's ID, so the client finds
            // the text box or textarea itself, not the wrapping table.
            StiJavascript js = new StiJavascript()
            {
                Text = this.options.jsObject + "AddControl('" + this.options.ViewerID + this.textBoxName + "', 'ExportTextBox')"
            };
            cell1.Controls.Add(js);
        }
        #endregion

        /// <summary>
        /// Single-line box that keeps the default "ExportForm" as its parent form name.
        /// </summary>
        public StiExportTextBox(StiMvcViewerOptions options, string textBoxName, string caption, int width, string defaultValue,
            bool defaultEnabled, string title)
        {
            this.SetFields(options, textBoxName, caption, width, defaultValue, defaultEnabled, title);
            this.CreateChildControls();
        }

        public StiExportTextBox(StiMvcViewerOptions options, string textBoxName, string caption, int width, string defaultValue,
            bool defaultEnabled, string title, string formName)
        {
            this.SetFields(options, textBoxName, caption, width, defaultValue, defaultEnabled, title);
            this.formName = formName;
            this.CreateChildControls();
        }

        /// <summary>
        /// SetFields sets height back to 0, so height has to be assigned after it, or every box
        /// would render single-line.
        /// </summary>
        public StiExportTextBox(StiMvcViewerOptions options, string textBoxName, string caption, int width, int height, string defaultValue,
            bool defaultEnabled, string title, string formName)
        {
            this.SetFields(options, textBoxName, caption, width, defaultValue, defaultEnabled, title);
            this.height = height;
            this.formName = formName;
            this.CreateChildControls();
        }

        /// <summary>
        /// Shared field assignment for all three constructors. It always sets height to 0, and
        /// callers override height and formName afterwards.
        /// </summary>
        private void SetFields(StiMvcViewerOptions options, string textBoxName, string caption, int width, string defaultValue,
            bool defaultEnabled, string title)
        {
            this.options = options;
            this.caption = caption;
            this.title = title;
            this.textBoxName = textBoxName;
            this.width = width;
            this.height = 0;
            this.defaultEnabled = defaultEnabled;
            this.defaultValue = defaultValue;
        }
    }

    /// <summary>
    /// Radio button with its caption in a second cell. The "PagesRangePages" button also gets an
    /// inline text box for the page range.
    /// </summary>
    internal class StiExportRadioButton : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        private string caption = string.Empty;
        private string radioButtonName = string.Empty;
        private string groupName = string.Empty;
        private string title;
        private bool defaultChecked;
        private bool defaultEnabled;
        #endregion

        #region Override Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.ID = this.options.ViewerID + this.radioButtonName + "ParentTable";
            this.Font.Name = this.options.ToolbarFontFamily;
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Attributes.Add("radioButtonName", this.radioButtonName);
            // groupName goes out only as an attribute and is not set on the RadioButton itself.
            this.Attributes.Add("groupName", this.groupName);
            this.Attributes.Add("defaultChecked", this.defaultChecked.ToString());
            this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());
            if (title != null) this.Attributes.Add("title", this.title);

            TableRow row0 = new TableRow();
            this.Rows.Add(row0);

            RadioButton radio = new RadioButton();
            radio.ID = this.options.ViewerID + this.radioButtonName;

            TableCell cell0 = new TableCell();
            cell0.Style.Add("padding", "2px");
            cell0.Controls.Add(radio);
            row0.Cells.Add(cell0);

            TableCell cell1 = new TableCell();
            // The caption is a Literal, so it is written as given and is not a label tied to the
            // input.
            Literal literal = new Literal();
            literal.Text = this.caption;
            row0.Cells.Add(cell1);

            StiJavascript js = new StiJavascript() { Text = this.options.jsObject + "AddControl('" + radio.ID + "', 'ExportRadioButton')" };

            // The script comes before the caption text in the cell, registering the radio's own ID
            // as 'ExportRadioButton'.
            cell1.Controls.Add(js);
            cell1.Controls.Add(literal);

            // Exact name match: only this button adds a 150px text box named
            // "PagesRangePagesTextBox", which starts disabled and carries a localized help
            // tooltip.
            if (this.radioButtonName == "PagesRangePages")
            {
                TableCell cell2 = new TableCell();
                cell2.Style.Add("padding", "0 0 0 3px");
                cell2.Controls.Add(new StiExportTextBox(this.options, "PagesRangePagesTextBox", "", 150, "", false, StiLocalization.Get("HelpViewer", "RangePages")));
                row0.Cells.Add(cell2);
            }
        }
        #endregion

        public StiExportRadioButton(StiMvcViewerOptions options, string radioButtonName, string groupName, string caption,
            bool defaultChecked, bool defaultEnabled, string title)
        {
            this.options = options;
            this.caption = caption;
            this.title = title;
            this.radioButtonName = radioButtonName;
            this.groupName = groupName;
            this.defaultChecked = defaultChecked;
            this.defaultEnabled = defaultEnabled;
            this.CreateChildControls();
        }
    }

    /// <summary>
    /// Check box with its caption in a second cell, and its default checked and enabled states
    /// emitted as attributes.
    /// </summary>
    internal class StiExportCheckBox : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        private string caption = string.Empty;
        private string checkBoxName = string.Empty;
        private string title;
        private bool defaultChecked;
        private bool defaultEnabled;
        #endregion

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.ID = this.options.ViewerID + this.checkBoxName + "ParentTable";
            this.Font.Name = this.options.ToolbarFontFamily;
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Attributes.Add("checkBoxName", this.checkBoxName);
            this.Attributes.Add("defaultChecked", this.defaultChecked.ToString());
            this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());
            if (title != null) this.Attributes.Add("title", this.title);

            TableRow row0 = new TableRow();
            this.Rows.Add(row0);

            CheckBox check = new CheckBox();
            check.ID = this.options.ViewerID + this.checkBoxName;

            TableCell cell0 = new TableCell();
            cell0.Style.Add("padding", "2px");
            cell0.Controls.Add(check);
            row0.Cells.Add(cell0);

            TableCell cell1 = new TableCell();
            Literal literal = new Literal();
            literal.Text = this.caption;
            row0.Cells.Add(cell1);

            // The check box's own ID is registered as 'ExportCheckBox', with the script written
            // ahead of the caption text.
            StiJavascript js = new StiJavascript() { Text = this.options.jsObject + "AddControl('" + check.ID + "', 'ExportCheckBox')" };

            cell1.Controls.Add(js);
            cell1.Controls.Add(literal);
        }

        public StiExportCheckBox(StiMvcViewerOptions options, string checkBoxName, string caption,
            bool defaultChecked, bool defaultEnabled, string title)
        {
            this.options = options;
            this.caption = caption;
            this.title = title;
            this.checkBoxName = checkBoxName;
            this.defaultChecked = defaultChecked;
            this.defaultEnabled = defaultEnabled;
            this.CreateChildControls();
        }
    }

    /// <summary>
    /// Full-width 3 by 3 frame table. Its centre cell is the content area and the eight cells
    /// around it draw the themed border from images.
    /// </summary>
    internal class StiBasePanel : Table
    {
        #region Properties
        protected StiMvcViewerOptions options;
        /// <summary>
        /// Centre cell [1,1]; it is assigned for every theme, including Default.
        /// </summary>
        public TableCell InnerContainer;
        #endregion

        #region Methods
        /// <summary>
        /// Gives the two gradient colours for each listed theme; any theme not listed, including
        /// Default, gets two empty strings.
        /// </summary>
        private void GetBackGroundGradientColor(StiTheme theme, out string startColor, out string  endColor)
        {
            startColor = string.Empty;
            endColor = string.Empty;

            // For example, Office2010 yields start "#d8e4f2" and end "#eff6fd".
            switch (theme)
            {                        
                case StiTheme.Office2003:
                    startColor = "#f0f0f0";
                    endColor = "#f0f0f0";
                    break;
                case StiTheme.Office2007Black:
                    startColor = "#e2e9ea";
                    endColor = "#b5bcc6";
                    break;
                case StiTheme.Office2007Blue:
                    startColor = "#e2f4fd";
                    endColor = "#c9d9ed";
                    break;
                case StiTheme.Office2007Silver:
                    startColor = "#f0f9fa";
                    endColor = "#d5dbe7";
                    break;
                case StiTheme.Office2010:
                    startColor = "#d8e4f2";
                    endColor = "#eff6fd";
                    break;
                case StiTheme.Windows7:
                    startColor = "#dee9f7";
                    endColor = "#f9fcff";
                    break;
                case StiTheme.WindowsXP:
                    startColor = "#efeee6";
                    endColor = "#f1f2f0";
                    break;
                case StiTheme.Office2013:
                    startColor = "#ffffff";
                    endColor = "#ffffff";
                    break;                
            }
        }
        #endregion

        /// <summary>
        /// Builds the grid row by row. Default theme uses a plain grey border and background, and
        /// other themes use one image per cell and a gradient in the centre.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.Style.Add("width", "100%");
            this.Style.Add("position", "relative");
            TableCell[,] cells = new TableCell[3, 3];

            // With the Default theme no per-cell images or gradient are added later, so this
            // border and background colour are the only frame.
            if (this.options.Theme == StiTheme.Default)
            {
                this.BorderWidth = 1;
                this.BorderColor = Color.Gray;
                this.BackColor = Color.LightGray;
            }

            string startColor, endColor;
            this.GetBackGroundGradientColor(options.Theme, out startColor, out endColor);
            for (int rowCount = 0; rowCount < 3; rowCount++)
            {
                TableRow row = new TableRow();
                this.Rows.Add(row);
                for (int cellCount = 0; cellCount < 3; cellCount++)
                {
                    cells[rowCount, cellCount] = new TableCell();
                    row.Cells.Add(cells[rowCount, cellCount]);

                    if (rowCount == 1 && cellCount == 1) this.InnerContainer = cells[rowCount, cellCount];

                    if (this.options.Theme != StiTheme.Default)
                    {
                        // Image names carry the row and column digits. For example, row 0, column
                        // 2 loads "Themes.<theme>.PanelBackground02.gif".
                        cells[rowCount, cellCount].Style.Add("background-image", StiMvcHelper.GetWebResourceUrl(
                            string.Format("Themes." + this.options.Theme + ".PanelBackground" + rowCount.ToString() + cellCount.ToString() + ".gif")));

                        // The centre cell fills the frame height. It gets a fallback colour and a
                        // stretched image, then gradient declarations built from the theme
                        // colours.
                        if (cellCount == 1 && rowCount == 1)
                        {
                            cells[rowCount, cellCount].Style.Add("height", "100%");
                            cells[rowCount, cellCount].Style.Add("background-color", "#dae6f3");
                            cells[rowCount, cellCount].Style.Add("background-position", "top left");
                            cells[rowCount, cellCount].Style.Add("background-repeat", "no-repeat");
                            cells[rowCount, cellCount].Style.Add("background-size", "100% 100%");

                            // Placeholder {1}, the end colour, is the top stop and {0} is the
                            // bottom. Office2010 therefore runs from #eff6fd at the top to #d8e4f2
                            // at the bottom.
                            cells[rowCount, cellCount].Style.Add("background",
                                string.Format("-moz-linear-gradient(top, {1}, {0})", startColor, endColor));

                            cells[rowCount, cellCount].Style.Add("background",
                                string.Format("-webkit-gradient(linear, left top, left bottom,color-stop(0%,{1}), color-stop(100%,{0}));", startColor, endColor));

                            cells[rowCount, cellCount].Style.Add("filter",
                                string.Format("progid:DXImageTransform.Microsoft.Gradient(startColorStr='{1}', endColorStr='{0}', gradientType='0');", startColor, endColor));
                        }
                        else
                        {
                            // Right column: 2px wide. The middle-row side piece tiles vertically,
                            // and the corners are drawn once.
                            if (cellCount == 2)
                            {
                                cells[rowCount, cellCount].Width = 2;
                                if (rowCount == 1) cells[rowCount, cellCount].Style.Add("background-repeat", "repeat-y");
                                else cells[rowCount, cellCount].Style.Add("background-repeat", "no-repeat");
                            }

                            // Left column follows the same 2px rule as the right column.
                            if (cellCount == 0)
                            {
                                cells[rowCount, cellCount].Width = 2;
                                if (rowCount == 1) cells[rowCount, cellCount].Style.Add("background-repeat", "repeat-y");
                                else cells[rowCount, cellCount].Style.Add("background-repeat", "no-repeat");
                            }

                            // Only the top and bottom cells of the middle column reach this point;
                            // each is 2px tall and tiles horizontally.
                            if (cellCount > 0 && cellCount < 2)
                            {
                                cells[rowCount, cellCount].Height = 2;
                                cells[rowCount, cellCount].Style.Add("background-repeat", "repeat-x");
                            }
                        }
                    }
                }
            }        
        }

        /// <summary>
        /// Builds the frame at once, so InnerContainer is ready as soon as the constructor returns.
        /// </summary>
        public StiBasePanel(StiMvcViewerOptions options)
        {
            this.options = options;
            this.CreateChildControls();
        }
    }
    #endregion
}
