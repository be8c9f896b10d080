/*
 * Builds, on the server, the hidden HTML forms of a report viewer's export dialog: a main
 * export-settings form plus document-security and digital-signature sub-forms, all added to the
 * viewer's control collection. The constructor stores the viewer and calls CreateControls right
 * away. CreateControls must build the export-settings form first, because the checkbox, drop-down,
 * text-box and group-box builders all write start values into attributes of the formExportSettings
 * field. SetCollectionAttribute runs last and attaches, per export format, the list of setting
 * names that belong to it. Each form is an absolutely positioned hidden table holding shadow
 * panels, a framed 3x3 interior and a six-row main table for header, group boxes, options and
 * OK/Cancel buttons. Control IDs are the viewer's ClientID plus a fixed name, and onClick, onKeyUp
 * and onChange attributes name client script functions that receive that ClientID and name.
 */
using System;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;


namespace Stimulsoft.Report.Web
{
    #region class StiExportSettingsPanel
    /// <summary>
    /// A Panel subclass that renders nothing of its own; its constructor adds the dialog tables
    /// straight to the viewer's Controls collection. Its three static builders take the viewer as a
    /// parameter, and the instance builders read the viewer, formExportSettings and fontSize
    /// fields.
    /// </summary>
    internal sealed class StiExportSettingsPanel : Panel
    {
        #region Methods.Static
        /// <summary>
        /// Creates a form's outer container: a one-row, one-cell table whose ID is ClientID +
        /// nameForm, absolutely positioned and styled visibility hidden and display none, so the
        /// browser shows nothing until its style is changed on the client. The single cell first
        /// receives five shadow panels. Callers then add the framed interior into Rows[0].Cells[0],
        /// so the interior comes after the shadows in that cell. The same nameForm must be passed
        /// to CreateFormInterior, CreateHeaderForm and CreateCommandButtonsPanel, because every ID
        /// and script argument of one form is derived from it.
        /// </summary>
        public static Table CreateFormStructure(DorlaRelViewer viewer, string nameForm)
        {
            #region Interior
            Table formInterior = new Table();
            formInterior.CellPadding = 0;
            formInterior.CellSpacing = 0;
            formInterior.BorderWidth = 0;
            formInterior.Style.Add("position", "absolute");
            formInterior.Style.Add("visibility", "hidden");
            formInterior.Style.Add("display", "none");
            formInterior.Style.Add("cursor", "default");
            // The form ID is the key that the header, close and OK/Cancel script calls pass along
            // as nameForm, e.g. "formExportSettings" gives ClientID + "formExportSettings".
            formInterior.ID = viewer.ClientID + nameForm;


            TableRow interiorRow = new TableRow();
            formInterior.Rows.Add(interiorRow);


            TableCell interiorCell = new TableCell();
            interiorRow.Cells.Add(interiorCell);


            #region Shadow
            // Runs for y = 1 to 5, so exactly five absolutely positioned shadow layers are
            // stacked. Each one is shifted one pixel further down and to the right than the one
            // before.
            for (int y = 1; y < 6; y++)
            {
                Panel panelRows = new Panel();
                interiorCell.Controls.Add(panelRows);
                panelRows.CssClass = "shadowDropDownMenu";
                panelRows.Style.Add("position", "absolute");
                // The margin shorthand is top, right, bottom, left, so only the top and left
                // offsets grow; for y = 3 this gives "3px 0 0 3px".
                panelRows.Style.Add("margin", y.ToString() + "px 0 0 " + y.ToString() + "px");
                // Shadow IDs end in the form name and the layer number, e.g. ClientID +
                // "ShadowformExportSettings3", so each layer can be addressed separately.
                panelRows.ID = viewer.ClientID + "Shadow" + nameForm + y.ToString();
            }
            #endregion

            #endregion

            return formInterior;
        }

        /// <summary>
        /// Builds the framed body of a form as a 3x3 grid. Callers place their content only in the
        /// centre cell, Rows[1].Cells[1]. The other eight cells form a 2-pixel frame of background
        /// images in every theme except Office2003. That theme instead gets a plain 1px gray border
        /// and a light gray background, and its cells are left unstyled. The table ID is ClientID +
        /// nameForm + "Interior".
        /// </summary>
        public static Table CreateFormInterior(DorlaRelViewer viewer, string nameForm)
        {
            Table containerTable = new Table();
            containerTable.CellPadding = 0;
            containerTable.CellSpacing = 0;
            containerTable.BorderWidth = 0;
            containerTable.ID = viewer.ClientID + nameForm + "Interior";
            // Text selection is blocked on every path the code covers: the vendor-prefixed
            // user-select styles, the unselectable attribute and an onselectstart handler that
            // returns false. Dragging inside the form therefore does not highlight its labels.
            containerTable.Style.Add("-moz-user-select", "none");
            containerTable.Style.Add("-khtml-user-select", "none");
            containerTable.Style.Add("-webkit-user-select", "none");
            containerTable.Attributes.Add("unselectable", "on");
            containerTable.Attributes.Add("onselectstart", "return false");


            // Holds the nine cells by [row, col]; row and col values run 0 to 2 and are also used
            // to build the frame image file names below.
            TableCell[,] cells = new TableCell[3, 3];
            
            #region For classic style
            if (viewer.Theme == DorlaRelViewerTheme.Office2003)
            {
                containerTable.BorderWidth = 1;
                containerTable.BorderColor = System.Drawing.Color.Gray;
                containerTable.BackColor = System.Drawing.Color.LightGray;
            }
            #endregion

            string colorFrom;
            string colorTo;
            // Asks the shared helper for the theme's gradient colours once, before the loop, since
            // only the centre cell uses them; both out values are filled by that call.
            StiRequestFromUserPanel.GetBackGroundGradientColor(viewer.Theme, out colorFrom, out colorTo);
            
            for (int row = 0; row < 3; row++)
            {
                TableRow containerRow = new TableRow();
                containerTable.Rows.Add(containerRow);
                
                for (int col = 0; col < 3; col++)
                {
                    cells[row, col] = new TableCell();
                    containerRow.Cells.Add(cells[row, col]);

                    #region For modern style

                    #region Interior
                    // The whole frame and gradient styling is skipped for Office2003, which keeps
                    // the border and background colours set above.
                    if (viewer.Theme != DorlaRelViewerTheme.Office2003)
                    {
                        // True only for row 1, col 1, the centre cell; the other eight cells fall
                        // to the else branch and become frame edges or corners.
                        if (col > 0 && col < 2 && row > 0 && row < 2)
                        {
                            cells[row, col].Style.Add("height", "100%");
                            // With row fixed at 1 this always requests panel_background_11.gif,
                            // stretched over the full cell by the background-size rule that
                            // follows.
                            cells[row, col].Style.Add("background-image", viewer.GetImageUrl("panel_background_" + row.ToString() + "1.gif", true, true));
                            cells[row, col].Style.Add("background-position", "top left");
                            cells[row, col].Style.Add("background-repeat", "no-repeat");
                            cells[row, col].Style.Add("background-size", "100% 100%");

                            #region Background gradient
                            // The gradient runs top to bottom from colorTo to colorFrom, because
                            // the format strings put argument {1} (colorTo) first; the -moz,
                            // -webkit and legacy IE filter variants all use that same order.
                            cells[row, col].Style.Add("background", string.Format("-moz-linear-gradient(top, {1}, {0})", colorFrom, colorTo));
                            cells[row, col].Style.Add("background", string.Format("-webkit-gradient(linear, left top, left bottom,color-stop(0%,{1}), color-stop(100%,{0}));", colorFrom, colorTo));
                            // gradientType='0' in the IE filter selects a vertical gradient,
                            // matching the "top" and "left top, left bottom" directions of the two
                            // CSS forms above.
                            cells[row, col].Style.Add("filter", string.Format("progid:DXImageTransform.Microsoft.Gradient(startColorStr='{1}', endColorStr='{0}', gradientType='0');", colorFrom, colorTo));
                            #endregion
                        }

                        else
                        {
                            // Right-hand column: the image name uses "last" instead of the column
                            // number, e.g. row 0 gives panel_background_0last.gif. Only the middle
                            // row repeats vertically; the corner images at rows 0 and 2 are drawn
                            // once.
                            if (col == 2)
                            {
                                cells[row, col].Width = 2;
                                cells[row, col].Style.Add("background-image", viewer.GetImageUrl("panel_background_" + row.ToString() + "last.gif", true, true));
                                if (row == 1)
                                    cells[row, col].Style.Add("background-repeat", "repeat-y");
                                else
                                    cells[row, col].Style.Add("background-repeat", "no-repeat");
                            }
                            // Left-hand column: the image name joins row and column, e.g. row 1,
                            // col 0 gives panel_background_10.gif, tiled with repeat-y along the
                            // side.
                            if (col == 0)
                            {
                                cells[row, col].Width = 2;
                                cells[row, col].Style.Add("background-image", viewer.GetImageUrl("panel_background_" + row.ToString() + col.ToString() + ".gif", true, true));
                                if (row == 1)
                                    cells[row, col].Style.Add("background-repeat", "repeat-y");
                                else
                                    cells[row, col].Style.Add("background-repeat", "no-repeat");
                            }
                            // Reached here only for col 1 in rows 0 and 2, the top and bottom
                            // edges, because the centre cell took the other branch. They are 2px
                            // high and tiled horizontally, e.g. panel_background_01.gif at the
                            // top.
                            if (col > 0 && col < 2)
                            {
                                cells[row, col].Height = 2;
                                cells[row, col].Style.Add("background-image", viewer.GetImageUrl("panel_background_" + row.ToString() + "1.gif", true, true));
                                cells[row, col].Style.Add("background-repeat", "repeat-x");
                            }
                        }
                    }
                    #endregion

                    #endregion
                }
            }

            return containerTable;
        }

        /// <summary>
        /// Builds a form's 26px title bar as a full-width, one-row table with three cells: a 24px
        /// spacer, the centred caption and a 24px cell holding the close button. Pressing the mouse
        /// anywhere on the bar calls StiMouseDownForm with the ClientID and form name. Pressing it
        /// on the close button calls StiHideForm with the same pair, the same call the Cancel
        /// button makes on click.
        /// </summary>
        public static Table CreateHeaderForm(DorlaRelViewer viewer, string nameForm, string captionForm)
        {
            #region Create table structure
            Table containerTable = new Table();
            containerTable.CellPadding = 0;
            containerTable.CellSpacing = 0;
            containerTable.BorderWidth = 0;
            containerTable.Style.Add("width", "100%");
            containerTable.Style.Add("background-image", viewer.GetImageUrl("panel_background_11.gif", true, true));
            containerTable.Attributes.Add("onMouseDown", string.Format("StiMouseDownForm(event, '{0}', '{1}')", viewer.ClientID, nameForm));
            containerTable.Height = Unit.Pixel(26);


            TableRow containerRow = new TableRow();
            containerTable.Rows.Add(containerRow);


            TableCell[] cells = new TableCell[3];
            for (int col = 0; col < 3; col++)
            {
                cells[col] = new TableCell();
                containerRow.Cells.Add(cells[col]);
            }
            #endregion

            // The 24px left cell matches the 24px close-button cell on the right, so the centred
            // caption sits at the middle of the bar.
            cells[0].Width = Unit.Pixel(24);
            cells[0].Height = Unit.Pixel(26);


            #region Caption
            cells[1].Font.Name = viewer.DropDownMenuFontFamily;
            
            // Caption font is a fixed 12 pixels, the same size as the instance field fontSize used
            // by the other controls.
            cells[1].Font.Size = new FontUnit(12, UnitType.Pixel);
            cells[1].Text = captionForm;
            cells[1].Style.Add("text-align", "center");
            #endregion


            #region CloseButton
            cells[2].Width = Unit.Pixel(24);

            // The close button is a table produced by the shared image-button helper; its ID
            // becomes ClientID + nameForm + "ButtonClose".
            Table closeButton = StiRequestFromUserPanel.CreateImageButton("RemoveItemButton");
            
            closeButton.Attributes.Add("onMouseDown", string.Format("StiHideForm(this, '{0}', '{1}')", viewer.ClientID, nameForm));
            closeButton.ID = viewer.ClientID + nameForm + "ButtonClose";
            closeButton.Style.Add("margin", "0 0 2px 0");

            cells[2].Controls.Add(closeButton);
            #endregion

            return containerTable;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a full-width, full-height table with six rows of one cell each. The forms
        /// address these rows by fixed index. In the export-settings form, row 0 is the header,
        /// rows 1 to 3 are group boxes, row 4 is the open-after-export option and row 5 holds the
        /// buttons. The security and signature forms fill only some of these rows and leave the
        /// rest empty.
        /// </summary>
        private Table CreateMainTable()
        {
            #region Create table structure
            Table containerTable = new Table();
            containerTable.CellPadding = 0;
            containerTable.CellSpacing = 0;
            containerTable.BorderWidth = 0;
            containerTable.Style.Add("width", "100%");
            containerTable.Style.Add("height", "100%");


            for (int numberRows = 0; numberRows < 6; numberRows++)
            {
                TableRow containerRow = new TableRow();
                containerTable.Rows.Add(containerRow);


                TableCell containerCell = new TableCell();
                containerRow.Cells.Add(containerCell);
            }
            #endregion

            return containerTable;
        }


        #region The window of export settings
        /// <summary>
        /// Builds the main export-settings form, stores it in formExportSettings and adds it to the
        /// viewer's Controls. Every group box and the button panel depend on that field. All three
        /// group-box rows start hidden and get IDs, so each can be shown separately on the client.
        /// </summary>
        private void CreateExportSettingsForm()
        {
            // The field must be set before any helper below runs, because CreateCheckBox,
            // CreateDropDownList, CreateTextBox and the group-box builders add attributes to
            // formExportSettings; with the field still null they would throw.
            formExportSettings = CreateFormStructure(viewer, "formExportSettings");

            Table formInterior = CreateFormInterior(viewer, "formExportSettings");
            // The frame is fixed at 340 by 200 pixels, the same size used by the security and
            // signature forms.
            formInterior.Height = Unit.Pixel(200);
            formInterior.Width = Unit.Pixel(340);
            formExportSettings.Rows[0].Cells[0].Controls.Add(formInterior);


            #region The common table
            Table mainTable = CreateMainTable();
            // Content goes only into the centre cell of the 3x3 interior; the surrounding cells
            // are the frame.
            formInterior.Rows[1].Cells[1].Controls.Add(mainTable);
            #endregion

            #region The caption of settings form
            Table headerForm = CreateHeaderForm(viewer, "formExportSettings", viewer.GetLocalization("Export", "title"));

            // Row 0 gets the same 26px height as the header table it holds.
            mainTable.Rows[0].Cells[0].Height = 26;
            mainTable.Rows[0].Cells[0].Controls.Add(headerForm);
            #endregion


            #region PageRange group box table
            Table pagesRangeTable = CreatePageRangeTable();

            // The row ID ClientID + "PagesRangeTable" pairs with the name PagesRange in the
            // per-format lists of SetCollectionAttribute. It starts with display none like the
            // next two rows.
            mainTable.Rows[1].ID = viewer.ClientID + "PagesRangeTable";
            mainTable.Rows[1].Style.Add("display", "none");
            mainTable.Rows[1].Cells[0].Style.Add("padding", "7px 7px 0 7px");
            mainTable.Rows[1].Cells[0].Controls.Add(pagesRangeTable);
            #endregion

            #region Settings of export group box table
            Table settingsGroupBoxTable = CreateSettingsTable();

            // Pairs with the SettingsGroupBox name that most format lists in
            // SetCollectionAttribute include.
            mainTable.Rows[2].ID = viewer.ClientID + "SettingsGroupBoxTable";
            mainTable.Rows[2].Style.Add("display", "none");
            mainTable.Rows[2].Cells[0].Style.Add("padding", "7px");
            mainTable.Rows[2].Cells[0].Controls.Add(settingsGroupBoxTable);
            #endregion

            #region SaveReport group box table
            Table saveReportGroupBoxTable = CreateSaveReportTable();

            // Pairs with SaveReportGroupBox, which only the SaveDocument list names.
            mainTable.Rows[3].ID = viewer.ClientID + "SaveReportGroupBoxTable";
            mainTable.Rows[3].Style.Add("display", "none");
            mainTable.Rows[3].Cells[0].Style.Add("padding", "7px");
            mainTable.Rows[3].Cells[0].Controls.Add(saveReportGroupBoxTable);
            #endregion


            mainTable.Rows[4].Cells[0].Style.Add("padding", "0 0 0 6px");
            // The open-after-export option sits outside every group box, unchecked and enabled;
            // its name appears only in the SavePdf, SaveXps and SaveHtml lists.
            mainTable.Rows[4].Cells[0].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "OpenAfterExport"), "OpenAfterExport", false, true));

            #region CommandButton
            // OK and Cancel are bound to "formExportSettings", so their script calls address this
            // form.
            Table formExportSettingsButtonPanel = CreateCommandButtonsPanel("formExportSettings");

            mainTable.Rows[5].Cells[0].Style.Add("padding", "6px");
            mainTable.Rows[5].Cells[0].Controls.Add(formExportSettingsButtonPanel);
            #endregion           


            // Unlike the two sub-form builders, this method adds its own form to the viewer rather
            // than returning it.
            viewer.Controls.Add(formExportSettings);
        }
        #endregion


        #region The window of Document security
        /// <summary>
        /// Builds the document-security sub-form with the same skeleton as the export form and
        /// returns it for CreateControls to add. Its group box goes into main row 1 and its buttons
        /// into row 3; rows 2, 4 and 5 stay empty. Its checkboxes, text boxes and drop-down still
        /// record their start attributes on formExportSettings, so this method only works after
        /// CreateExportSettingsForm has set that field.
        /// </summary>
        private Table CreateDocumentSecurityForm()
        {
            Table documentSecurityForm = CreateFormStructure(viewer, "formDocumentSecurity");

            #region The common table
            Table formInterior = CreateFormInterior(viewer, "formDocumentSecurity");
            formInterior.Height = Unit.Pixel(200);
            formInterior.Width = Unit.Pixel(340);
            documentSecurityForm.Rows[0].Cells[0].Controls.Add(formInterior);


            Table mainTable = CreateMainTable();
            formInterior.Rows[1].Cells[1].Controls.Add(mainTable);
            #endregion

            #region The caption of settings form
            // The caption uses the same localization key as the export form's document-security
            // button, and the form ID is ClientID + "formDocumentSecurity", which that button's
            // StiShowForm call names.
            Table headerForm = CreateHeaderForm(viewer, "formDocumentSecurity", viewer.GetLocalization("Export", "DocumentSecurity"));
            
            mainTable.Rows[0].Cells[0].Height = 26;
            mainTable.Rows[0].Cells[0].Controls.Add(headerForm);
            #endregion


            #region DocumentSecurity group box table
            Table documentSecurityTable = CreateDocumentSecurityTable();

            mainTable.Rows[1].Cells[0].Style.Add("padding", "7px 7px 0 7px");
            mainTable.Rows[1].Cells[0].Controls.Add(documentSecurityTable);
            #endregion

            #region CommandButtons (Ok, Cancel)
            Table documentSecurityButtonPanel = CreateCommandButtonsPanel("formDocumentSecurity");

            mainTable.Rows[3].Cells[0].Style.Add("padding", "6px");
            mainTable.Rows[3].Cells[0].Controls.Add(documentSecurityButtonPanel);
            #endregion

            return documentSecurityForm;
        }
        #endregion


        #region The window of Digital signature
        /// <summary>
        /// Builds the digital-signature sub-form and returns it for CreateControls to add. It uses
        /// main row 2 for the group box and row 3 for the buttons, so rows 1, 4 and 5 stay empty.
        /// Like the security form, its controls write start attributes onto formExportSettings and
        /// need that field already set.
        /// </summary>
        private Table CreateDigitalSignatureForm()
        {
            Table digitalSignatureForm = CreateFormStructure(viewer, "formDigitalSignature");

            #region The common table
            Table formInterior = CreateFormInterior(viewer, "formDigitalSignature");
            formInterior.Height = Unit.Pixel(200);
            formInterior.Width = Unit.Pixel(340);
            digitalSignatureForm.Rows[0].Cells[0].Controls.Add(formInterior);


            Table mainTable = CreateMainTable();
            formInterior.Rows[1].Cells[1].Controls.Add(mainTable);
            #endregion

            #region The caption of settings form
            Table headerForm = CreateHeaderForm(viewer, "formDigitalSignature", viewer.GetLocalization("Export", "DigitalSignature"));
            
            mainTable.Rows[0].Cells[0].Height = 26;
            mainTable.Rows[0].Cells[0].Controls.Add(headerForm);
            #endregion


            #region DigitalSignature group box table
            // The group box row gets 7px padding on all sides, where the security form uses "7px
            // 7px 0 7px" on row 1.
            Table digitalSignatureTable = CreateDigitalSignatureTable();

            mainTable.Rows[2].Cells[0].Style.Add("padding", "7px");
            mainTable.Rows[2].Cells[0].Controls.Add(digitalSignatureTable);
            #endregion

            #region CommandButtons (Ok, Cancel)
            Table digitalSignatureButtonPanel = CreateCommandButtonsPanel("formDigitalSignature");

            mainTable.Rows[3].Cells[0].Style.Add("padding", "6px");
            mainTable.Rows[3].Cells[0].Controls.Add(digitalSignatureButtonPanel);
            #endregion

            return digitalSignatureForm;
        }
        #endregion


        #region CheckBox
        /// <summary>
        /// Returns a hidden one-row table with the checkbox and its label. The wrapper ID is
        /// ClientID + checkBoxName + "Table" and the checkbox ID is ClientID + checkBoxName. The
        /// CheckBox's Checked property is not set here; the start state and enabled flag reach the
        /// page only as two attributes on formExportSettings. For example, "OpenAfterExport" with
        /// false, true gives OpenAfterExportStartValue="false" and
        /// OpenAfterExportStartEnabledState="true". Clicks call StiClickCheckBoxExportSettings with
        /// the ClientID and the plain name.
        /// </summary>
        private Table CreateCheckBox(string text, string checkBoxName, bool stateCheck, bool enabledState)
        {
            Table checkBoxTable = new Table();
            checkBoxTable.CellPadding = 0;
            checkBoxTable.CellSpacing = 0;
            checkBoxTable.ID = viewer.ClientID + checkBoxName + "Table";
            checkBoxTable.Style.Add("display", "none");
            checkBoxTable.Font.Name = viewer.DropDownMenuFontFamily;

            // All generated controls share the one 12-pixel FontUnit held in the fontSize field.
            checkBoxTable.Font.Size = fontSize;

            // Convert.ToString on a bool gives "True" or "False"; ToLower turns it into the
            // "true"/"false" form used in every start attribute.
            formExportSettings.Attributes.Add(checkBoxName + "StartValue", Convert.ToString(stateCheck).ToLower());
            formExportSettings.Attributes.Add(checkBoxName + "StartEnabledState", Convert.ToString(enabledState).ToLower());


            TableRow rowCheckBox = new TableRow();
            checkBoxTable.Rows.Add(rowCheckBox);
            

            CheckBox checkBox = new CheckBox();
            checkBox.ID = viewer.ClientID + checkBoxName;
            checkBox.Attributes.Add("onClick", string.Format("StiClickCheckBoxExportSettings(this, '{0}', '{1}');", viewer.ClientID, checkBoxName));


            TableCell cellCheckBox = new TableCell();
            cellCheckBox.Style.Add("padding", "2px");
            cellCheckBox.Controls.Add(checkBox);
            rowCheckBox.Cells.Add(cellCheckBox);


            TableCell cellText = new TableCell();
            cellText.Text = text;
            rowCheckBox.Cells.Add(cellText);

            return checkBoxTable;
        }
        #endregion

        #region RadioButton
        /// <summary>
        /// Returns a one-row table with a radio button and its label, plus a text box when the name
        /// is "Pages". Unlike the checkbox, the table has no ID and is not hidden. Checked is set
        /// on the control itself, and the enabled flag becomes an "enabled" attribute holding
        /// "true" or "false". Radios sharing groupName are mutually exclusive in the browser. This
        /// method writes nothing to formExportSettings, so each caller records the group's starting
        /// choice itself, e.g. PagesRange = "All".
        /// </summary>
        private Table CreateRadioButton(string text, string radioButtonName, string groupName, bool stateCheck, bool enabledState)
        {
            Table radioButtonTable = new Table();
            radioButtonTable.CellPadding = 0;
            radioButtonTable.CellSpacing = 0;
            // Returning false from mousedown on the whole row stops the press from starting a text
            // selection over the label.
            radioButtonTable.Attributes.Add("OnMouseDown", "return false");
            radioButtonTable.Font.Name = viewer.DropDownMenuFontFamily;

            radioButtonTable.Font.Size = fontSize;


            TableRow rowRadioButton = new TableRow();
            radioButtonTable.Rows.Add(rowRadioButton);
            

            RadioButton radioButton = new RadioButton();
            radioButton.ID = viewer.ClientID + radioButtonName;
            radioButton.Checked = stateCheck;
            radioButton.Attributes.Add("enabled", Convert.ToString(enabledState).ToLower());
            radioButton.GroupName = groupName;
            // The click handler gets the group name as well, so one client function can serve
            // every radio group of the dialog.
            radioButton.Attributes.Add("onClick", string.Format("StiClickRadioButtonExportSettings(this, '{0}', '{1}', '{2}');", viewer.ClientID, radioButtonName, groupName));


            TableCell cellRadioButton = new TableCell();
            cellRadioButton.Style.Add("padding", "2px");
            cellRadioButton.Controls.Add(radioButton);
            rowRadioButton.Cells.Add(cellRadioButton);


            TableCell cellText = new TableCell();
            cellText.Text = text;
            rowRadioButton.Cells.Add(cellText);

            #region Add TextBox, when create radiobutton for Pages
            // Only the "Pages" radio gets the extra text box, with ID ClientID + "PagesTextBox".
            // Its key-up call passes groupName (here "PagesRange") rather than the radio name.
            if (radioButtonName == "Pages")
            {
                TableCell тextBoxCell = new TableCell();
                тextBoxCell.Style.Add("padding", "0 0 0 3px");

                TextBox textBox = new TextBox();
                textBox.ID = viewer.ClientID + radioButtonName + "TextBox";
                textBox.Attributes.Add("onKeyUp", string.Format("StiKeyUpTextBoxExportSettings(this, '{0}', '{1}');", viewer.ClientID, groupName));
                // The page-list box starts disabled, since the "All" radio is the one checked at
                // start.
                textBox.Enabled = false;
                textBox.CssClass = "ParametersTextBoxes";

                тextBoxCell.Controls.Add(textBox);
                rowRadioButton.Cells.Add(тextBoxCell);
            }
            #endregion

            return radioButtonTable;
        }
        #endregion

        #region ComboBox
        /// <summary>
        /// Returns a hidden one-row table with a label cell and a right-aligned drop-down list of
        /// the given pixel width. values are the texts shown, and keys the option values submitted;
        /// when keys is null each option's value equals its text. keys, when given, must have at
        /// least as many entries as values, or indexing throws. No option is marked selected here;
        /// startValue and the enabled flag go to formExportSettings as NameStartValue and
        /// NameStartEnabledState attributes.
        /// </summary>
        private Table CreateDropDownList(string text, string dropDownListName, bool enabledState, string[] values, string[] keys, int width, string startValue)
        {
            Table dropDownListTable = new Table();
            dropDownListTable.CellPadding = 0;
            dropDownListTable.CellSpacing = 0;
            dropDownListTable.ID = viewer.ClientID + dropDownListName + "Table";
            dropDownListTable.Style.Add("display", "none");
            dropDownListTable.Font.Name = viewer.DropDownMenuFontFamily;

            dropDownListTable.Font.Size = fontSize;

            dropDownListTable.Style.Add("width", "100%");

            formExportSettings.Attributes.Add(dropDownListName + "StartValue", startValue);
            formExportSettings.Attributes.Add(dropDownListName + "StartEnabledState", Convert.ToString(enabledState).ToLower());


            TableRow dropDownListRow = new TableRow();
            dropDownListTable.Rows.Add(dropDownListRow);


            TableCell textCell = new TableCell();
            textCell.Style.Add("padding", "3px 6px 3px 6px");
            textCell.Text = text;
            dropDownListRow.Cells.Add(textCell);


            TableCell dropDownListCell = new TableCell();
            dropDownListCell.Style.Add("padding", "3px 6px 3px 6px");
            dropDownListCell.Style.Add("text-align", "right");
            dropDownListRow.Cells.Add(dropDownListCell);


            DropDownList dropDownList = new DropDownList();
            dropDownList.ID = viewer.ClientID + dropDownListName;
            // Changes call StiChangeDropDownListExportSettings with the ClientID and the plain
            // name, matching the names used in the per-format lists.
            dropDownList.Attributes.Add("onChange", string.Format("StiChangeDropDownListExportSettings(this, '{0}', '{1}');", viewer.ClientID, dropDownListName));
            dropDownList.CssClass = "ParametersDropDownLists";
            dropDownList.Attributes.Add("enabled", Convert.ToString(enabledState).ToLower());
            dropDownList.Width = Unit.Pixel(width);

            for (int index = 0; index < values.Length; index++)
            {
                // One ListItem per entry, in the order given; e.g. for Zoom the first item shows
                // "25%" and carries the value "0.25".
                ListItem item = new ListItem(values[index], keys != null ? keys[index] : values[index]);
                dropDownList.Items.Add(item);
            }

            dropDownListCell.Controls.Add(dropDownList);

            return dropDownListTable;
        }
        #endregion

        #region TextBox
        /// <summary>
        /// Returns a hidden one-row table with a label cell and a right-aligned text box of the
        /// given pixel width, with IDs following the same ClientID + name (+ "Table") pattern as
        /// the other inputs. The Text property is never set; startValue and the enabled flag go
        /// only to the two attributes on formExportSettings. Key-up calls
        /// StiKeyUpTextBoxExportSettings with the ClientID and the box name.
        /// </summary>
        private Table CreateTextBox(string text, string textBoxName, bool enabledState, int width, string startValue)
        {
            Table textBoxTable = new Table();
            textBoxTable.CellPadding = 0;
            textBoxTable.CellSpacing = 0;
            textBoxTable.ID = viewer.ClientID + textBoxName + "Table";
            textBoxTable.Style.Add("display", "none");
            textBoxTable.Font.Name = viewer.DropDownMenuFontFamily;

            textBoxTable.Font.Size = fontSize;

            textBoxTable.Style.Add("width", "100%");

            formExportSettings.Attributes.Add(textBoxName + "StartValue", startValue);
            formExportSettings.Attributes.Add(textBoxName + "StartEnabledState", Convert.ToString(enabledState).ToLower());


            TableRow textBoxRow = new TableRow();
            textBoxTable.Rows.Add(textBoxRow);


            TableCell textCell = new TableCell();
            // The label cell blocks mousedown so clicking the caption does not select its text.
            textCell.Attributes.Add("OnMouseDown", "return false");
            textCell.Style.Add("padding", "2px 6px 2px 6px");
            textCell.Text = text;
            textBoxRow.Cells.Add(textCell);


            TableCell textBoxCell = new TableCell();
            textBoxCell.Style.Add("padding", "2px 6px 2px 6px");
            textBoxCell.Style.Add("text-align", "right");
            textBoxRow.Cells.Add(textBoxCell);


            TextBox textBox = new TextBox();
            
            // These three names are the only password fields in the dialog; their boxes render as
            // password inputs, and every other name gets a plain single-line box.
            if (textBoxName == "PasswordSaveReport" || textBoxName == "OwnerPassword" || textBoxName == "UserPassword")
                textBox.TextMode = TextBoxMode.Password;

            textBox.ID = viewer.ClientID + textBoxName;
            textBox.Attributes.Add("onKeyUp", string.Format("StiKeyUpTextBoxExportSettings(this, '{0}', '{1}');", viewer.ClientID, textBoxName));
            textBox.Attributes.Add("enabled", Convert.ToString(enabledState).ToLower());
            textBox.Width = Unit.Pixel(width);
            textBox.CssClass = "ParametersTextBoxes";

            textBoxCell.Controls.Add(textBox);

            return textBoxTable;
        }
        #endregion


        #region GroupBox
        /// <summary>
        /// Creates the common group-box frame: a full-width table with a 1px light gray border,
        /// whose first row holds the header text and whose second row holds a 2px tiled separator
        /// image. The frame has no content rows of its own; each caller appends its own rows after
        /// these two. Content rows therefore start at Rows[2].
        /// </summary>
        private Table CreateGroupBoxTable(string groupBoxHeaderName)
        {
            Table groupBoxTable = new Table();
            groupBoxTable.CellPadding = 0;
            groupBoxTable.CellSpacing = 0;
            groupBoxTable.BorderWidth = 1;
            groupBoxTable.BorderColor = System.Drawing.Color.LightGray;
            groupBoxTable.Style.Add("background-image", viewer.GetImageUrl("vert_menu_text_background.gif", true, true));
            groupBoxTable.Font.Name = viewer.DropDownMenuFontFamily;

            groupBoxTable.Font.Size = fontSize;

            groupBoxTable.Style.Add("width", "100%");


            TableCell[] groupBoxCell = new TableCell[2];
            for (int cells = 0; cells < 2; cells++)
            {
                TableRow rowGroupBox = new TableRow();
                groupBoxTable.Rows.Add(rowGroupBox);


                groupBoxCell[cells] = new TableCell();
                rowGroupBox.Cells.Add(groupBoxCell[cells]);
            }

            groupBoxCell[0].Text = groupBoxHeaderName;
            groupBoxCell[0].Style.Add("padding", "6px");
            groupBoxCell[0].Style.Add("text-align", "left");


            Panel separatorPanel = new Panel();
            separatorPanel.Style.Add("background-image", viewer.GetImageUrl("vert_menu_separator.gif", true, true));
            separatorPanel.Style.Add("background-repeat", "repeat-x");
            separatorPanel.Style.Add("height", "2px");
            separatorPanel.Style.Add("width", "100%");

            groupBoxCell[1].Style.Add("padding", "0 6px 0 6px");
            groupBoxCell[1].Controls.Add(separatorPanel);

            return groupBoxTable;
        }
        #endregion

        #region PageRange group box table
        /// <summary>
        /// Builds the page-range group with three radios in group "PagesRange", an information text
        /// row and a 4px spacer row, appended after the frame's two rows. "All" is the one checked
        /// radio. The attribute PagesRange = "All" records the same choice on formExportSettings,
        /// so the starting attribute and the checked radio agree.
        /// </summary>
        private Table CreatePageRangeTable()
        {
            #region Create table structure
            Table pageRangeTable = CreateGroupBoxTable(viewer.GetLocalization("Report", "RangePage"));


            TableCell[] pageRangeCell = new TableCell[5];
            for (int cells = 0; cells < 5; cells++)
            {
                TableRow rowPageRange = new TableRow();
                pageRangeTable.Rows.Add(rowPageRange);


                pageRangeCell[cells] = new TableCell();
                rowPageRange.Cells.Add(pageRangeCell[cells]);
            }
            #endregion


            pageRangeCell[0].Controls.Add(CreateRadioButton(viewer.GetLocalization("Report", "RangeAll"), "All", "PagesRange", true, true));

            pageRangeCell[1].Controls.Add(CreateRadioButton(viewer.GetLocalization("Report", "RangeCurrentPage"), "CurrentPage", "PagesRange", false, true));

            pageRangeCell[2].Controls.Add(CreateRadioButton(viewer.GetLocalization("Report", "RangePages"), "Pages", "PagesRange", false, true));

            // Row 3 holds the localized range-information text as plain cell text with 6px
            // padding.
            pageRangeCell[3].Style.Add("padding", "6px");
            pageRangeCell[3].Text = viewer.GetLocalization("Report", "RangeInfo");

            // The last row is only a 4px spacer below the content; the same spacer closes every
            // group box in this class.
            pageRangeCell[4].Height = 4;


            formExportSettings.Attributes.Add("PagesRange", "All");
            return pageRangeTable;
        }
        #endregion

        #region SaveReport group box table
        /// <summary>
        /// Builds the report-saving group: three radios in group "SaveReportGroupBox" for the .mdc,
        /// .mdz and .mdx document kinds, then a password box and a spacer. The first radio is
        /// checked, and the SaveReportGroupBox attribute is set to the matching name
        /// "SaveReportMdc". The password box starts disabled, 170px wide and with an empty start
        /// value.
        /// </summary>
        private Table CreateSaveReportTable()
        {
            #region Create table structure
            Table saveReportTable = CreateGroupBoxTable(viewer.GetLocalization("DesignerFx", "SavingReport"));


            TableCell[] saveReportCell = new TableCell[5];
            for (int cells = 0; cells < 5; cells++)
            {
                TableRow rowSaveReport = new TableRow();
                saveReportTable.Rows.Add(rowSaveReport);


                saveReportCell[cells] = new TableCell();
                rowSaveReport.Cells.Add(saveReportCell[cells]);
            }
            #endregion


            // Replace strips the "..." from the localized label before the extension suffix is
            // appended, e.g. a label ending "File..." becomes "File (.mdc)".
            saveReportCell[0].Controls.Add(CreateRadioButton(viewer.GetLocalization("FormViewer", "DocumentFile").Replace("...", "") + " (.mdc)", "SaveReportMdc", "SaveReportGroupBox", true, true));

            saveReportCell[1].Controls.Add(CreateRadioButton(viewer.GetLocalization("FormViewer", "CompressedDocumentFile") + " (.mdz)", "SaveReportMdz", "SaveReportGroupBox", false, true));

            saveReportCell[2].Controls.Add(CreateRadioButton(viewer.GetLocalization("FormViewer", "EncryptedDocumentFile") + " (.mdx)", "SaveReportMdx", "SaveReportGroupBox", false, true));

            saveReportCell[3].Controls.Add(CreateTextBox(viewer.GetLocalization("Report", "LabelPassword"), "PasswordSaveReport", false, 170, ""));

            saveReportCell[4].Height = 4;


            formExportSettings.Attributes.Add("SaveReportGroupBox", "SaveReportMdc");
            return saveReportTable;
        }
        #endregion

        #region Settings of export group box table
        /// <summary>
        /// Builds the settings group with 41 rows of one cell, one row per setting from index 0 to
        /// 37 and a 4px spacer at index 40. Every format shares this table, and each format's list
        /// in SetCollectionAttribute names the settings it uses. The names passed here must match
        /// those lists exactly. Several start values are read from viewer properties, so the
        /// rendered defaults follow the viewer's configuration.
        /// </summary>
        private Table CreateSettingsTable()
        {
            #region Create table structure
            Table SettingsTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "Settings"));


            TableCell[] settingsCell = new TableCell[41];
            for (int cells = 0; cells < 41; cells++)
            {
                TableRow rowSettings = new TableRow();
                SettingsTable.Rows.Add(rowSettings);


                settingsCell[cells] = new TableCell();
                rowSettings.Cells.Add(settingsCell[cells]);
            }
            #endregion


            #region DropDownLists
            // Zoom texts are percentages and the keys are the matching scale factors; the start
            // value "1" is the key of the "100%" item.
            settingsCell[0].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "Zoom"), "Zoom", true,
                new string[] { "25%", "50%", "75%", "100%", "125%", "150%", "200%" }, new string[] { "0.25", "0.5", "0.75", "1", "1.25", "1.5", "2" }, 142, "1"));

            // With null keys each option value equals its text, so viewer.ImageFormat.ToString()
            // matches an item only when it yields one of "Jpeg", "Gif", "Bmp" or "Png".
            settingsCell[1].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "ImageFormat"), "ImageFormat", true, new string[] { "Jpeg", "Gif", "Bmp", "Png" }, null, 142, viewer.ImageFormat.ToString()));

            settingsCell[2].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "ExportMode"), "ExportMode", true, new string[] { "Table", "Span", "Div" }, null, 142, viewer.HtmlExportMode.ToString()));

            settingsCell[3].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "AddPageBreaks"), "AddPageBreaks", false, true));

            settingsCell[4].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "ImageResolution"), "ImageResolution", true,
                new string[] { "10", "25", "50", "75", "100", "200", "300", "400", "500" }, null, 142, viewer.ImageResolution.ToString()));

            settingsCell[5].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "ImageCompressionMethod"), "ImageCompressionMethod", true,
                new string[] { "Jpeg", "Flate" }, null, 142, viewer.PdfImageCompressionMethod.ToString()));

            settingsCell[6].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "AllowEditable"), "AllowEditable", true, 
                new string[] { StiLocalization.Get("FormFormatEditor", "nameNo"), StiLocalization.Get("FormFormatEditor", "nameYes") }, new string[] { "No", "Yes" }, 142, "No"));

            // The start value is the viewer's ImageQuality scaled to a percent, e.g. 0.5 becomes
            // "50", one of the ten listed values; a factor off the 10-step grid yields a string
            // that matches no item.
            settingsCell[7].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "ImageQuality") + ":", "ImageQuality", true, 
                new string[] { "10", "20", "30", "40", "50", "60", "70", "80", "90", "100" }, null, 142, (viewer.ImageQuality * 100f).ToString()));
            #endregion

            #region Checkboxes
            // The name "StandartPDFFonts" is used as written here and in the SavePdf list, so the
            // two spellings must be kept identical.
            settingsCell[8].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "StandardPDFFonts"), "StandartPDFFonts", viewer.PdfStandardFonts, true));

            settingsCell[9].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "EmbeddedFonts"), "EmbeddedFonts", viewer.PdfEmbeddedFonts, true));

            settingsCell[10].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "UseUnicode"), "UseUnicode", viewer.PdfUseUnicode, true));

            // Compressed starts checked regardless of viewer settings, unlike the three font
            // options above it, which copy the viewer's Pdf properties.
            settingsCell[11].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "Compressed"), "Compressed", true, true));

            settingsCell[12].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ExportRtfTextAsImage"), "ExportRtfTextAsImage", false, true));

            settingsCell[13].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "PdfACompliance"), "PdfACompliance", false, true));

            settingsCell[14].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "TxtKillSpaceLines"), "KillSpaceLines", true, true));

            settingsCell[15].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "TxtPutFeedPageCode"), "PutFeedPageCode", true, true));

            settingsCell[16].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "TxtDrawBorder"), "DrawBorder", true, true));

            settingsCell[17].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "TxtCutLongLines"), "CutLongLines", true, true));
            #endregion
            
            #region Border and zoom panel of classic style
            // This cell holds the text-export border-type and zoom panels, which are themselves
            // hidden cells. Its ID ends in GroupBoxTable and matches BorderAndZoomGroupBox in the
            // SaveText list.
            settingsCell[18].Style.Add("display", "none");
            settingsCell[18].ID = viewer.ClientID + "BorderAndZoomGroupBoxTable";
            settingsCell[18].Controls.Add(CreateBorderAndZoomTable());
            #endregion

            // Each option shows an Encoding's EncodingName and submits its CodePage number as
            // text. The start value is the CodePage of viewer.CsvEncoding, so it selects nothing
            // if that code page is not one of the thirteen listed. The list serves both text and
            // CSV export, under the one name EncodingTextOrCsvFile.
            settingsCell[19].Controls.Add(
                CreateDropDownList(viewer.GetLocalization("Export", "Encoding"), "EncodingTextOrCsvFile", true,
                new string[] {
                    System.Text.Encoding.Default.EncodingName,
                    System.Text.Encoding.ASCII.EncodingName,
                    System.Text.Encoding.BigEndianUnicode.EncodingName,
                    System.Text.Encoding.Unicode.EncodingName,
                    System.Text.Encoding.UTF7.EncodingName,
                    System.Text.Encoding.UTF8.EncodingName,
                    System.Text.Encoding.GetEncoding(1250).EncodingName,
                    System.Text.Encoding.GetEncoding(1251).EncodingName,
                    System.Text.Encoding.GetEncoding(1252).EncodingName,
                    System.Text.Encoding.GetEncoding(1253).EncodingName,
                    System.Text.Encoding.GetEncoding(1254).EncodingName,
                    System.Text.Encoding.GetEncoding(1255).EncodingName,
                    System.Text.Encoding.GetEncoding(1256).EncodingName,
                },
                new string[] {
                    System.Text.Encoding.Default.CodePage.ToString(),
                    System.Text.Encoding.ASCII.CodePage.ToString(),
                    System.Text.Encoding.BigEndianUnicode.CodePage.ToString(),
                    System.Text.Encoding.Unicode.CodePage.ToString(),
                    System.Text.Encoding.UTF7.CodePage.ToString(),
                    System.Text.Encoding.UTF8.CodePage.ToString(),
                    "1250",
                    "1251",
                    "1252",
                    "1253",
                    "1254",
                    "1255",
                    "1256",
                }, 
                170,
                viewer.CsvEncoding.CodePage.ToString()));

            // The cut-edges option for image exports starts unchecked and enabled.
            settingsCell[20].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ImageCutEdges"), "CutEdges", false, true));

            // MultipleFiles starts unchecked and disabled, the only checkbox in this table created
            // with enabledState false besides ExportObjectFormatting.
            settingsCell[21].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "MultipleFiles"), "MultipleFiles", false, false));


            #region Modern style - ImageType rows

            // Hidden cell for the colour/grayscale/monochrome group; its ID pairs with
            // ImageTypeGroupBox in the six image-format lists.
            settingsCell[22].Style.Add("padding", "6px");
            settingsCell[22].ID = viewer.ClientID + "ImageTypeGroupBoxTable";
            settingsCell[22].Style.Add("display", "none");
            settingsCell[22].Controls.Add(CreateImageTypeTable());


            #endregion


            // Shared by the Excel, DIF and SYLK lists, with its start state taken from
            // viewer.ExportDataOnly.
            settingsCell[23].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ExportDataOnly"), "ExportDataOnly", viewer.ExportDataOnly, true));

            settingsCell[24].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "UseDefaultSystemEncoding"), "UseDefaultSystemEncoding", true, true));

            // DIF/SYLK encoding list of DOS code page numbers, with texts used as values. It
            // starts disabled with "437", while UseDefaultSystemEncoding above starts checked.
            settingsCell[25].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "Encoding"), "EncodingDifFile", false, new string[] { "437", "850", "852", "857", "860", "861", "862", "863", "865", "866", "869" }, null, 142, "437"));


            #region Modern style - ExportMode rows

            // Hidden cell for the RTF table/frame choice; its ID pairs with ExportModeGroupBox in
            // the SaveRtf list.
            settingsCell[26].Style.Add("padding", "6px");
            settingsCell[26].Style.Add("display", "none");
            settingsCell[26].ID = viewer.ClientID + "ExportModeGroupBoxTable";
            settingsCell[26].Controls.Add(CreateExportModeTable());

            #endregion


            settingsCell[27].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "UsePageHeadersAndFooters"), "UsePageHeadersFooters", false, true));

            settingsCell[28].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "RemoveEmptySpaceAtBottom"), "RemoveEmptySpace", true, true));

            // Separator is a 140px text box whose start value is viewer.CsvSeparator, listed only
            // for SaveCsv.
            settingsCell[29].Controls.Add(CreateTextBox(viewer.GetLocalization("Export", "Separator"), "Separator", true, 140, viewer.CsvSeparator));

            settingsCell[30].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "SkipColumnHeaders"), "SkipColumnHeaders", false, true));

            // ExportObjectFormatting starts checked but disabled.
            settingsCell[31].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ExportObjectFormatting"), "ExportObjectFormatting", true, false));

            settingsCell[32].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "UseOnePageHeaderAndFooter"), "UseOnePageHeaderFooter", viewer.ExcelUseOnePageHeaderAndFooter, true));

            settingsCell[33].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ExportEachPageToSheet"), "ExportEachPageToSheet", false, true));

            settingsCell[34].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "ExportPageBreaks"), "ExportPageBreaks", viewer.ExcelPageBreaks, true));


            // DBF encoding: the texts describe code pages and the keys are short identifiers such
            // as "USDOS". The start value viewer.DbfCodePages.ToString() selects an item only when
            // it matches one of those keys.
            settingsCell[35].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "Encoding"), "EncodingDbfFile", true, 
                new string[] { "Default", "437 U.S. MS-DOS", "620 Mazovia(Polish) MS-DOS", "737 Greek MS-DOS(437G)", "850 International MS-DOS",
                    "852 Eastern European MS-DOS", "857 Turkish MS-DOS", "861 Icelandic MS-DOS", "865 Nordic MS-DOS",
                    "866 Russian MS-DOS", "895 Kamenicky(Czech) MS-DOS", "1250 Eastern European Windows" },
                new string[] { "Default", "USDOS", "MazoviaDOS", "GreekDOS", "InternationalDOS",
                    "EasternEuropeanDOS", "TurkishDOS", "IcelandicDOS", "NordicDOS",
                    "RussianDOS", "KamenickyDOS", "EasternEuropeanWindows" }, 200, viewer.DbfCodePages.ToString()));

            // Hidden cell with a button whose click calls StiShowForm for "formDocumentSecurity",
            // the sub-form built by CreateDocumentSecurityForm. The cell ID pairs with
            // DocumentSecurityButton in the SavePdf list.
            settingsCell[36].ID = viewer.ClientID + "DocumentSecurityButtonTable";
            settingsCell[36].Style.Add("display", "none");
            settingsCell[36].Style.Add("padding", "6px");

            Table documentSecurityButton = StiRequestFromUserPanel.CreateCommandButton(viewer.GetLocalization("Export", "DocumentSecurity"));
            documentSecurityButton.ID = viewer.ClientID + "formExportSettingsDocumentSecurityButton";
            documentSecurityButton.Style.Add("width", "220px");
            // Passes `this` so the script call receives the button element along with the ClientID
            // and target form name.
            documentSecurityButton.Attributes.Add("onClick", string.Format("StiShowForm('{0}', '{1}', this)", viewer.ClientID, "formDocumentSecurity"));
            settingsCell[36].Controls.Add(documentSecurityButton);


            // Same pattern as the security button above, opening "formDigitalSignature"; only the
            // SavePdf list names DigitalSignatureButton.
            settingsCell[37].ID = viewer.ClientID + "DigitalSignatureButtonTable";
            settingsCell[37].Style.Add("display", "none");
            settingsCell[37].Style.Add("padding", "0 0 6px 6px");

            Table digitalSignatureButton = StiRequestFromUserPanel.CreateCommandButton(viewer.GetLocalization("Export", "DigitalSignature"));
            digitalSignatureButton.ID = viewer.ClientID + "formExportSettingsDigitalSignatureButton";
            digitalSignatureButton.Style.Add("width", "220px");
            digitalSignatureButton.Attributes.Add("onClick", string.Format("StiShowForm('{0}', '{1}', this)", viewer.ClientID, "formDigitalSignature"));
            settingsCell[37].Controls.Add(digitalSignatureButton);

            // Closing 4px spacer row.
            settingsCell[40].Height = 4;

            return SettingsTable;
        }
        #endregion

        #region BorderType group box table
        /// <summary>
        /// Builds the text-export border-type group with three radios in group
        /// "BorderTypeGroupBox", "Simple" checked, and records BorderTypeGroupBox = "Simple" on
        /// formExportSettings. Its fixed 105px height equals the zoom group's height, so the two
        /// boxes shown side by side in CreateBorderAndZoomTable line up.
        /// </summary>
        private Table CreateBorderTypeTable()
        {
            #region Create table structure
            Table borderTypeTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "TxtBorderType"));
            borderTypeTable.Height = Unit.Pixel(105);


            TableCell[] borderTypeCell = new TableCell[4];
            for (int cells = 0; cells < 4; cells++)
            {
                TableRow rowBorderType = new TableRow();
                borderTypeTable.Rows.Add(rowBorderType);


                borderTypeCell[cells] = new TableCell();
                rowBorderType.Cells.Add(borderTypeCell[cells]);
            }
            #endregion


            borderTypeCell[0].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "TxtBorderTypeSimple"), "Simple", "BorderTypeGroupBox", true, true));

            borderTypeCell[1].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "TxtBorderTypeSingle"), "UnicodeSingle", "BorderTypeGroupBox", false, true));

            borderTypeCell[2].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "TxtBorderTypeDouble"), "UnicodeDouble", "BorderTypeGroupBox", false, true));

            borderTypeCell[3].Height = 4;


            formExportSettings.Attributes.Add("BorderTypeGroupBox", "Simple");


            return borderTypeTable;
        }
        #endregion

        #region ExportMode group box table
        /// <summary>
        /// Builds the RTF export-mode group with radios "Table" and "Frame". The checked one is
        /// chosen by comparing viewer.RtfExportMode, e.g. StiRtfExportMode.Frame checks "Frame".
        /// The ExportModeGroupBox attribute stores RtfExportMode.ToString(), which matches the
        /// radio names for those two values; any other enum value would leave both radios
        /// unchecked.
        /// </summary>
        private Table CreateExportModeTable()
        {
            #region Create table structure
            Table exportModeTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "ExportMode"));


            TableCell[] exportModeCell = new TableCell[3];
            for (int cells = 0; cells < 3; cells++)
            {
                TableRow rowExportMode = new TableRow();
                exportModeTable.Rows.Add(rowExportMode);


                exportModeCell[cells] = new TableCell();
                rowExportMode.Cells.Add(exportModeCell[cells]);
            }
            #endregion


            exportModeCell[0].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "ExportModeTable"), "Table", "ExportModeGroupBox", viewer.RtfExportMode == StiRtfExportMode.Table, true));

            exportModeCell[1].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "ExportModeFrame"), "Frame", "ExportModeGroupBox", viewer.RtfExportMode == StiRtfExportMode.Frame, true));

            exportModeCell[2].Height = 4;


            formExportSettings.Attributes.Add("ExportModeGroupBox", viewer.RtfExportMode.ToString());


            return exportModeTable;
        }
        #endregion

        #region ImageType group box table
        /// <summary>
        /// Builds the image-type group with radios Color, Grayscale and Monochrome in group
        /// "ImageTypeGroupBox". Color starts checked, and the same value is stored in the
        /// ImageTypeGroupBox attribute. Monochrome is created with enabledState false, so its
        /// "enabled" attribute reads "false".
        /// </summary>
        private Table CreateImageTypeTable()
        {
            #region Create table structure
            Table imageTypeTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "ImageType"));


            TableCell[] imageTypeCell = new TableCell[4];
            for (int cells = 0; cells < 4; cells++)
            {
                TableRow rowImageType = new TableRow();
                imageTypeTable.Rows.Add(rowImageType);


                imageTypeCell[cells] = new TableCell();
                rowImageType.Cells.Add(imageTypeCell[cells]);
            }
            #endregion


            imageTypeCell[0].Controls.Add(CreateRadioButton(viewer.GetLocalization("PropertyMain", "Color"), "Color", "ImageTypeGroupBox", true, true));

            imageTypeCell[1].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "ImageGrayscale"), "Grayscale", "ImageTypeGroupBox", false, true));

            imageTypeCell[2].Controls.Add(CreateRadioButton(viewer.GetLocalization("Export", "ImageMonochrome"), "Monochrome", "ImageTypeGroupBox", false, false));

            imageTypeCell[3].Height = 4;

            formExportSettings.Attributes.Add("ImageTypeGroupBox", "Color");


            return imageTypeTable;
        }
        #endregion

        #region Zoom group box table
        /// <summary>
        /// Builds the text-export zoom group with separate X and Y drop-downs, 70px wide, both
        /// starting at scale "1". The options run 25% to 300% with keys as scale factors, e.g.
        /// "150%" submits "1.5". This list differs from the main Zoom list, which has 125% but
        /// stops at 200%. The last row takes height 100% so it fills the rest of the fixed 105px
        /// box.
        /// </summary>
        private Table CreateZoomTable()
        {
            #region Create table structure
            Table zoomTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "Zoom"));
            zoomTable.Height = Unit.Pixel(105);


            TableCell[] zoomCell = new TableCell[3];
            for (int cells = 0; cells < 3; cells++)
            {
                TableRow rowZoom = new TableRow();
                zoomTable.Rows.Add(rowZoom);


                zoomCell[cells] = new TableCell();
                rowZoom.Cells.Add(zoomCell[cells]);
            }
            #endregion


            zoomCell[0].Style.Add("padding", "3px");
            zoomCell[0].Controls.Add(CreateDropDownList("X:", "ZoomX", true, 
                new string[] { "25%", "50%", "75%", "100%", "150%", "200%", "300%" }, new string[] { "0.25", "0.5", "0.75", "1", "1.5", "2", "3" }, 70, "1"));

            zoomCell[1].Style.Add("padding", "3px");
            zoomCell[1].Controls.Add(CreateDropDownList("Y:", "ZoomY", true,
                new string[] { "25%", "50%", "75%", "100%", "150%", "200%", "300%" }, new string[] { "0.25", "0.5", "0.75", "1", "1.5", "2", "3" }, 70, "1"));

            zoomCell[2].Style.Add("height", "100%");


            return zoomTable;
        }
        #endregion

        #region Border and zoom panel of classic style
        /// <summary>
        /// Lays the border-type and zoom groups side by side in one row of two 50% cells. Each cell
        /// is hidden and has its own ID (BorderTypeGroupBoxTable, ZoomGroupBoxTable), matching the
        /// separate BorderTypeGroupBox and ZoomGroupBox names in the SaveText list. The whole table
        /// sits inside settings row 18, which is hidden as well.
        /// </summary>
        private Table CreateBorderAndZoomTable()
        {
            Table topTable = new Table();
            topTable.Style.Add("width", "100%");


            TableRow row = new TableRow();
            topTable.Rows.Add(row);

            #region Border type
            TableCell borderTypeCell = new TableCell();
            borderTypeCell.ID = viewer.ClientID + "BorderTypeGroupBoxTable";
            borderTypeCell.Style.Add("display", "none");
            borderTypeCell.Style.Add("width", "50%");
            // Padding is 3px on the side facing the other cell and 6px elsewhere, so the gap
            // between the two boxes equals the 6px outer margins.
            borderTypeCell.Style.Add("padding", "6px 3px 6px 6px");
            borderTypeCell.Controls.Add(CreateBorderTypeTable());
            #endregion

            #region Zoom
            TableCell zoomCell = new TableCell();
            zoomCell.Style.Add("width", "50%");
            zoomCell.Style.Add("padding", "6px 6px 6px 3px");
            zoomCell.ID = viewer.ClientID + "ZoomGroupBoxTable";
            zoomCell.Style.Add("display", "none");
            zoomCell.Controls.Add(CreateZoomTable());
            #endregion

            row.Cells.Add(borderTypeCell);
            row.Cells.Add(zoomCell);


            return topTable;
        }
        #endregion

        #region DocumentSecurity group box table
        /// <summary>
        /// Builds the security group: user and owner password boxes (password mode, 150px, empty
        /// start), four permission checkboxes that all start checked and enabled, a key-length
        /// drop-down starting at "Bit40", and a spacer. The permission names and key-length name
        /// all appear in the SavePdf list. Like every checkbox, these record their start attributes
        /// on formExportSettings even though they render in the separate security form.
        /// </summary>
        private Table CreateDocumentSecurityTable()
        {
            #region Create table structure
            Table documentSecurityTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "DocumentSecurity"));


            TableCell[] DocumentSecuritysCell = new TableCell[8];
            for (int cells = 0; cells < 8; cells++)
            {
                TableRow rowDocumentSecurity = new TableRow();
                documentSecurityTable.Rows.Add(rowDocumentSecurity);


                DocumentSecuritysCell[cells] = new TableCell();
                rowDocumentSecurity.Cells.Add(DocumentSecuritysCell[cells]);
            }
            #endregion

            DocumentSecuritysCell[0].Controls.Add(CreateTextBox(viewer.GetLocalization("Export", "labelUserPassword"), "UserPassword", true, 150, ""));

            DocumentSecuritysCell[1].Controls.Add(CreateTextBox(viewer.GetLocalization("Export", "labelOwnerPassword"), "OwnerPassword", true, 150, ""));

            DocumentSecuritysCell[2].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "AllowPrintDocument"), "AllowPrintDocument", true, true));

            DocumentSecuritysCell[3].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "AllowModifyContents"), "AllowModifyContents", true, true));

            DocumentSecuritysCell[4].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "AllowCopyTextAndGraphics"), "AllowCopyTextAndGraphics", true, true));

            DocumentSecuritysCell[5].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "AllowAddOrModifyTextAnnotations"), "AllowAddOrModifyTextAnnotations", true, true));

            // Texts "40 bit" and "128 bit" map to keys "Bit40" and "Bit128"; the start value names
            // the 40-bit key.
            DocumentSecuritysCell[6].Controls.Add(CreateDropDownList(viewer.GetLocalization("Export", "labelEncryptionKeyLength"), "EncryptionKeyLength", true, new string[] { "40 bit", "128 bit" }, new string[] { "Bit40", "Bit128" }, 70, "Bit40"));

            DocumentSecuritysCell[7].Height = 4;

            return documentSecurityTable;
        }
        #endregion

        #region DigitalSignature group box table
        /// <summary>
        /// Builds the signature group: UseDigitalSignature unchecked, GetCertificateFromCryptoUI
        /// checked, and a disabled, empty SubjectNameString box, followed by a spacer. All three
        /// names appear in the SavePdf list.
        /// </summary>
        private Table CreateDigitalSignatureTable()
        {
            #region Create table structure
            Table documentSecurityTable = CreateGroupBoxTable(viewer.GetLocalization("Export", "DigitalSignature"));


            TableCell[] DigitalSignaturesCell = new TableCell[4];
            for (int cells = 0; cells < 4; cells++)
            {
                TableRow rowDigitalSignature = new TableRow();
                documentSecurityTable.Rows.Add(rowDigitalSignature);


                DigitalSignaturesCell[cells] = new TableCell();
                rowDigitalSignature.Cells.Add(DigitalSignaturesCell[cells]);
            }
            #endregion

            DigitalSignaturesCell[0].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "UseDigitalSignature"), "UseDigitalSignature", false, true));

            DigitalSignaturesCell[1].Controls.Add(CreateCheckBox(viewer.GetLocalization("Export", "GetCertificateFromCryptoUI"), "GetCertificateFromCryptoUI", true, true));

            DigitalSignaturesCell[2].Controls.Add(CreateTextBox(viewer.GetLocalization("Export", "labelSubjectNameString"), "SubjectNameString", false, 150, ""));

            DigitalSignaturesCell[3].Height = 4;

            return documentSecurityTable;
        }
        #endregion


        #region Set the collection attributes
        /// <summary>
        /// Writes one attribute per export format onto formExportSettings. Each value is a
        /// comma-separated list of the setting names used above that belong to that format; e.g.
        /// SaveExcelXml, SaveMetafile, SaveSvg and SaveSvgz list only PagesRange, and SaveXml lists
        /// nothing. A name must match exactly the name passed to the builder, or the wrapper ID
        /// such as ClientID + name + "Table" for the rows and cells set above. Renaming a control
        /// therefore means editing every list that contains it. The method needs formExportSettings
        /// to exist, so it runs last.
        /// </summary>
        private void SetCollectionAttribute()
        {
            formExportSettings.Attributes.Add("SaveDocument", "SaveReportGroupBox,SaveReportMdc,SaveReportMdz,SaveReportMdx,PasswordSaveReport");

            // SavePdf is the longest list: it also names the security and signature settings
            // rendered in the two sub-forms, and the two buttons that open those forms.
            formExportSettings.Attributes.Add("SavePdf", "PagesRange,SettingsGroupBox,ImageResolution,ImageCompressionMethod,AllowEditable,ImageQuality,StandartPDFFonts,EmbeddedFonts,UseUnicode,Compressed,ExportRtfTextAsImage,PdfACompliance,OpenAfterExport,UserPassword,OwnerPassword,AllowPrintDocument,AllowModifyContents,AllowCopyTextAndGraphics,AllowAddOrModifyTextAnnotations,EncryptionKeyLength,UseDigitalSignature,GetCertificateFromCryptoUI,SubjectNameString,DocumentSecurityButton,DigitalSignatureButton");

            formExportSettings.Attributes.Add("SaveXps", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,OpenAfterExport");

            formExportSettings.Attributes.Add("SavePowerPoint", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality");

            formExportSettings.Attributes.Add("SaveHtml", "PagesRange,SettingsGroupBox,Zoom,ImageFormat,ExportMode,AddPageBreaks,OpenAfterExport");

            formExportSettings.Attributes.Add("SaveMht", "PagesRange,SettingsGroupBox,Zoom,ImageFormat,ExportMode,AddPageBreaks");

            // SaveText names both the outer BorderAndZoomGroupBox and its two inner groups, plus
            // the ZoomX and ZoomY drop-downs, since each has its own hidden wrapper.
            formExportSettings.Attributes.Add("SaveText", "PagesRange,SettingsGroupBox,KillSpaceLines,PutFeedPageCode,DrawBorder,CutLongLines,BorderAndZoomGroupBox,BorderTypeGroupBox,ZoomGroupBox,ZoomX,ZoomY,EncodingTextOrCsvFile");

            formExportSettings.Attributes.Add("SaveRtf", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,ExportModeGroupBox,UsePageHeadersFooters,RemoveEmptySpace");

            formExportSettings.Attributes.Add("SaveWord2007", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,UsePageHeadersFooters,RemoveEmptySpace");

            formExportSettings.Attributes.Add("SaveOdt", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,RemoveEmptySpace");

            formExportSettings.Attributes.Add("SaveExcel", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");

            formExportSettings.Attributes.Add("SaveExcelXml", "PagesRange");

            formExportSettings.Attributes.Add("SaveExcel2007", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");

            formExportSettings.Attributes.Add("SaveOds", "PagesRange,SettingsGroupBox,ImageResolution,ImageQuality");

            formExportSettings.Attributes.Add("SaveBmp", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SaveGif", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SaveJpeg", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SavePcx", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SavePng", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SaveTiff", "PagesRange,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox");

            formExportSettings.Attributes.Add("SaveMetafile", "PagesRange");

            formExportSettings.Attributes.Add("SaveSvg", "PagesRange");

            formExportSettings.Attributes.Add("SaveSvgz", "PagesRange");

            formExportSettings.Attributes.Add("SaveCsv", "PagesRange,SettingsGroupBox,EncodingTextOrCsvFile,Separator,SkipColumnHeaders");

            formExportSettings.Attributes.Add("SaveDbf", "PagesRange,SettingsGroupBox,EncodingDbfFile");

            formExportSettings.Attributes.Add("SaveXml", "");

            formExportSettings.Attributes.Add("SaveDif", "PagesRange,SettingsGroupBox,ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");

            formExportSettings.Attributes.Add("SaveSylk", "PagesRange,SettingsGroupBox,ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");
        }
        #endregion


        #region CreateOkCancelButtons
        /// <summary>
        /// Builds a right-aligned one-row table holding OK, a 10px spacer cell and Cancel. The
        /// button IDs are ClientID + nameForm + "ButtonOk" / "ButtonCancel". OK calls
        /// StiApplySettings and Cancel calls StiHideForm, each with the ClientID and the form name.
        /// </summary>
        private Table CreateCommandButtonsPanel(string nameForm)
        {
            #region Create table structure

            Table resultTable = new Table();
            resultTable.Style.Add("cursor", "default");
            resultTable.Attributes.Add("align", "right");


            TableRow rowOkCancelButtons = new TableRow();
            resultTable.Rows.Add(rowOkCancelButtons);


            TableCell cell1 = new TableCell();
            TableCell cell2 = new TableCell();
            cell2.Width = 10;
            TableCell cell3 = new TableCell();


            rowOkCancelButtons.Cells.Add(cell1);
            rowOkCancelButtons.Cells.Add(cell2);
            rowOkCancelButtons.Cells.Add(cell3);
            #endregion


            Table okButton = StiRequestFromUserPanel.CreateCommandButton(viewer.GetLocalization("Gui", "barname_ok"));
            
            okButton.ID = viewer.ClientID + nameForm + "ButtonOk";
            okButton.Attributes.Add("onClick", string.Format("StiApplySettings(this, '{0}', '{1}')", viewer.ClientID, nameForm));
            // Fixes the width of the second cell in the shared command button's first row to 50px,
            // so OK and Cancel get equal widths whatever their localized captions; this requires
            // the returned table to have at least two cells there.
            okButton.Rows[0].Cells[1].Style.Add("width", "50px");
            cell1.Controls.Add(okButton);


            Table cancelButton = StiRequestFromUserPanel.CreateCommandButton(viewer.GetLocalization("Gui", "barname_cancel"));
            
            cancelButton.ID = viewer.ClientID + nameForm + "ButtonCancel";
            cancelButton.Attributes.Add("onClick", string.Format("StiHideForm(this, '{0}', '{1}')", viewer.ClientID, nameForm));
            cancelButton.Rows[0].Cells[1].Style.Add("width", "50px");
            cell3.Controls.Add(cancelButton);


            return resultTable;
        }
        #endregion


        /// <summary>
        /// Builds everything in the order the shared field requires. The export-settings form first
        /// sets formExportSettings, which the sub-form builders then write attributes to. The two
        /// sub-forms are added to the viewer after it, and the per-format lists are attached at the
        /// end.
        /// </summary>
        private void CreateControls()
        {
            CreateExportSettingsForm();

            Table documentSecurityForm = CreateDocumentSecurityForm();
            viewer.Controls.Add(documentSecurityForm);

            Table digitalSignatureForm = CreateDigitalSignatureForm();
            viewer.Controls.Add(digitalSignatureForm);

            SetCollectionAttribute();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets instance of viewer.
        /// </summary>
        public DorlaRelViewer Viewer
        {
            // Setting Viewer later only replaces the field; the controls already built in the
            // constructor keep the IDs and images of the viewer they were made with.
            get
            {
                return this.viewer;
            }
            set
            {
                this.viewer = value;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Set once by CreateExportSettingsForm. It is the single store for all start values, group
        /// choices and per-format lists, including those of controls that render in the security
        /// and signature forms.
        /// </summary>
        private Table formExportSettings;
        private DorlaRelViewer viewer;
        /// <summary>
        /// One shared 12-pixel size, matching the size set by hand on the header caption.
        /// </summary>
        private FontUnit fontSize = new FontUnit(12, UnitType.Pixel);

        #endregion

        #region Constructor
        /// <summary>
        /// Builds and attaches all three forms during construction, so the viewer must already be
        /// usable. A null viewer throws a NullReferenceException as soon as CreateFormStructure
        /// reads viewer.ClientID.
        /// </summary>
        public StiExportSettingsPanel(DorlaRelViewer viewer)
        {
            this.viewer = viewer;
            CreateControls();
        }
        #endregion

    }
    #endregion
}
