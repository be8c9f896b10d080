/*
 * Builds a hidden popup dialog for the mobile viewer as a tree of server controls: six offset
 * shadow panels, a content panel and a hidden disabled overlay, followed by a script that
 * registers the form with the viewer's client object. The content table stacks three rows: a
 * header with the caption and a close button, a padded empty body cell exposed through
 * InnerContainer, and a row with OK and Cancel buttons. Subclasses supply FormName and
 * FormCaption. FormName feeds the element IDs, the client-side forms lookup and the button names.
 * The constructor stores options before building, because every builder reads options.ViewerID.
 */
namespace Stimulsoft.Report.MvcMobile
{
    using Stimulsoft.Base.Localization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    internal class StiForm : Panel
    {
        #region Properties
        /// <summary>
        /// Empty by default. The base constructor reads it through CreateChildControls before a
        /// derived constructor body runs, so an override must not rely on fields set in that body.
        /// </summary>
        public virtual string FormName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Shown as the header's centered text; the base value leaves the header blank.
        /// </summary>
        public virtual string FormCaption
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The header ID builds on this.ID, which CreateChildControls sets before InnerContent
        /// runs. With ViewerID "v1" and FormName "Print" it is "v1PrintHeader".
        /// </summary>
        private Table HeaderForm()
        {
            var table = new Table();
            table.ID = this.ID + "Header";
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.BorderWidth = 0;
            table.Style.Add("width", "100%");
            table.Height = Unit.Pixel(26);

            var tableRow = new TableRow();
            table.Rows.Add(tableRow);

            var headerCollection = new TableCell[3];
            for (int index = 0; index < 3; index++)
            {
                headerCollection[index] = new TableCell();
                tableRow.Cells.Add(headerCollection[index]);
            }

            // The empty 24px left cell mirrors the 24px close-button cell on the right, so the
            // caption stays centered across the full width.
            headerCollection[0].Width = Unit.Pixel(24);
            headerCollection[0].Height = Unit.Pixel(26);

            headerCollection[1].Font.Name = "Arial";
            headerCollection[1].Font.Size = new FontUnit(12, UnitType.Pixel);
            headerCollection[1].Text = FormCaption;
            headerCollection[1].Style.Add("text-align", "center");

            headerCollection[2].Width = Unit.Pixel(24);

            var closeButton = CloseButton();
            closeButton.Style.Add("margin", "0 0 2px 0");
            headerCollection[2].Controls.Add(closeButton);
            return table;
        }

        private Table InnerContent()
        {
            var table = new Table();
            table.Style.Add("width", "100%");
            table.CellPadding = 0;
            table.CellSpacing = 0;
            for (int index = 0; index < 3; index++)
            {
                var tableRow = new TableRow();
                table.Rows.Add(tableRow);

                var tableCell = new TableCell();
                tableRow.Cells.Add(tableCell);
            }

            // Row 0 holds the header, row 1 the form body and row 2 the buttons; derived forms
            // fill row 1 through InnerContainer.
            table.Rows[0].Cells[0].Controls.Add(HeaderForm());
            table.Rows[1].Cells[0].Style.Add("padding", "7px");
            // Assigned only while the children are built. The constructor does that, so the field
            // is set once construction returns.
            this.InnerContainer = table.Rows[1].Cells[0];
            table.Rows[2].Cells[0].Controls.Add(MainButtons());
            return table;
        }

        private Panel CloseButton()
        {
            var panel = new Panel();
            panel.ID = this.ID + "CloseButton";
            panel.CssClass = "stiCloseButton";
            panel.Attributes.Add("onMouseOver", "this.className='stiCloseButtonOver'");
            panel.Attributes.Add("onMouseOut", "this.className='stiCloseButton'");
            // With ViewerID "v1" and FormName "Print", a click runs
            // "jsv1.options.forms['Print'].hide();jsv1.options.forms['Print'].resetControls();".
            panel.Attributes.Add("onClick", "js" + this.options.ViewerID + ".options.forms['" + this.FormName + "'].hide();js" + this.options.ViewerID + ".options.forms['" + this.FormName + "'].resetControls();");
            return panel;
        }

        private Table MainButtons()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            // The right-aligned table places OK first, then a 10px spacer cell, then Cancel.
            table.Attributes.Add("align", "right");
            table.Style.Add("margin", "10px");

            var row = new TableRow();
            table.Rows.Add(row);

            var cell1 = new TableCell();

            var cell2 = new TableCell();
            cell2.Style.Add("width", "10px");

            var cell3 = new TableCell();

            row.Cells.Add(cell1);
            row.Cells.Add(cell2);
            row.Cells.Add(cell3);

            // The button names are FormName plus "Ok" or "Cancel", and their captions come from
            // the "Gui" localization entries.
            cell1.Controls.Add(new StiButton(this.options, this.FormName + "Ok", "", StiLocalization.Get("Gui", "barname_ok"), "", ""));
            cell3.Controls.Add(new StiButton(this.options, this.FormName + "Cancel", "", StiLocalization.Get("Gui", "barname_cancel"), "", ""));
            return table;
        }

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CssClass = "stiForm";
            // Set before InnerContent is called, so the header and close-button IDs take this
            // prefix.
            this.ID = this.options.ViewerID + this.FormName;
            this.Attributes.Add("formName", this.FormName);
            // The form starts hidden; the client side shows it later.
            this.Style.Add("display", "none");

            // Each layer is inset index px at top and left and overhangs by the same amount at
            // right and bottom. Layer 0 matches the form exactly, while layer 5 is the same size
            // shifted 5px down and right.
            for (int index = 0; index < 6; index++)
            {
                var panelShadow = new Panel();
                panelShadow.CssClass = "stiMenuShadow";
                panelShadow.Style.Add("position", "absolute");
                this.Controls.Add(panelShadow);
                panelShadow.Style.Add("right", "-" + index.ToString() + "px");
                panelShadow.Style.Add("bottom", "-" + index.ToString() + "px");
                panelShadow.Style.Add("left", index.ToString() + "px");
                panelShadow.Style.Add("top", index.ToString() + "px");
            }

            var panelDisabled = new Panel();
            panelDisabled.ID = this.options.ViewerID + this.FormName + "DisabledPanel";
            panelDisabled.CssClass = "stiFormDisabledPanel";
            panelDisabled.Style.Add("display", "none");

            var panel = new Panel();
            panel.Controls.Add(this.InnerContent());

            this.Controls.Add(panel);
            // The overlay is added after the content panel, so it follows it in the markup; it
            // also starts hidden.
            this.Controls.Add(panelDisabled);

            var javascript = new StiJavascript();
            // The script is added last and registers this control's ID with the client viewer
            // under the type 'Form'.
            javascript.Text = "js" + this.options.ViewerID + ".AddControl('" + this.ID + "', 'Form')";
            this.Controls.Add(javascript);
        }
        #endregion

        #region Variables
        protected StiMvcMobileViewerOptions options;
        public TableCell InnerContainer;
        #endregion

        public StiForm(StiMvcMobileViewerOptions options)
        {
            this.options = options;
            // Options must be assigned first, because building the children reads
            // options.ViewerID.
            this.CreateChildControls();
        }
    }
}
