/*
 * Turns a dialog form into nested ASP.NET Web Forms tables, and later copies the values posted
 * back from those controls into the dialog's report controls. RenderWebForm builds a centered
 * outer table with a title row and a client row. CreateTable lays the client area out as a grid
 * taken from DorlaRelMatrix coordinates, putting each converted control in a spanning cell and
 * recursing into panels. On the way back, ConvertWebControlsToDialogs matches web control IDs
 * against "##WebReport." plus each component name and hands each match to a copier for its type.
 * Data bindings are read through the dictionary of the report given to the constructor.
 */
namespace Stimulsoft.Report.Web
{
    #region Using
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Drawing.Design;
    using System.Drawing;
    using System.Collections;

    using Stimulsoft.Report;
    using Stimulsoft.Report.Dialogs;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Export;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Base.Drawing;
    #endregion

    /// <summary>
    /// Holds the report whose dictionary resolves every control binding, so one instance serves the
    /// dialogs of one report, both when rendering and when reading postbacks.
    /// </summary>
    internal class DorlaRelFormsProvider
    {
        #region Fields
        /// <summary>
        /// Set only by the constructor; every binding lookup goes through report.Dictionary, so a
        /// null report makes any bound control throw a NullReferenceException.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Title bar height; the implicit int-to-Unit conversion makes it 16 pixels.
        /// </summary>
        private const int FormHeight = 16;
        #endregion        

        #region Methods
        /// <summary>
        /// Width of a grid column is the gap between its two bounding coordinates, e.g. list {0,
        /// 40, 100} and columnIndex 1 give 60; the list must hold boxed doubles and have an entry
        /// at columnIndex + 1.
        /// </summary>
        private double GetWidth(IList listX, int columnIndex)
        {
            return (double)listX[columnIndex + 1] - (double)listX[columnIndex];
        }

        /// <summary>
        /// Same as GetWidth for rows, e.g. {0, 20, 45} and rowIndex 0 give 20.
        /// </summary>
        private double GetHeight(IList listY, int rowIndex)
        {
            return (double)listY[rowIndex + 1] - (double)listY[rowIndex];
        }

        /// <summary>
        /// Returns a full-width table whose single centered cell holds the form: a bordered table
        /// with a colored title row and a client row filled by CreateTable.
        /// </summary>
        internal Table RenderWebForm(StiForm form)
        {
            DorlaRelMatrix matrix = new DorlaRelMatrix(form);

            // The 100% wide outer table plus its centered cell keep the form-sized table in the
            // middle of the page.
            Table resultTable = new Table();
            resultTable.Width = Unit.Percentage(100);

            TableRow mainRow = new TableRow();
            TableCell mainCell = new TableCell();
            resultTable.Rows.Add(mainRow);
            mainRow.Cells.Add(mainCell);
            
            mainCell.HorizontalAlign = HorizontalAlign.Center;
            mainCell.VerticalAlign = VerticalAlign.Middle;

            Table formTable = new Table();
            // The casts truncate fractional form sizes, e.g. 300.7 becomes 300 pixels.
            formTable.Width = Unit.Pixel((int)form.Width);
            formTable.Height = Unit.Pixel((int)form.Height);
            mainCell.Controls.Add(formTable);

            TableRow titleRow = new TableRow();
            TableRow clientRow = new TableRow();
            TableCell titleCell = new TableCell();
            TableCell clientCell = new TableCell();
            formTable.Rows.Add(titleRow);
            formTable.Rows.Add(clientRow);
            titleRow.Cells.Add(titleCell);
            clientRow.Cells.Add(clientCell);

            titleCell.HorizontalAlign = HorizontalAlign.Center;
            titleCell.VerticalAlign = VerticalAlign.Middle;            
            clientCell.HorizontalAlign = HorizontalAlign.Center;
                        
            titleCell.Height = FormHeight;
            titleCell.BorderWidth = 1;
            titleCell.BorderColor = Color.DarkGray;
            titleCell.BackColor = Color.Blue;
            titleCell.ForeColor = Color.White;
            titleCell.Text = form.Text;
            // Only the title text takes the form's font; the client area controls set their own
            // fonts.
            CopyFontToWebControl(titleCell, form.Font);

            formTable.BorderWidth = 1;
            formTable.CellPadding = 1;
            formTable.CellSpacing = 0;
            formTable.BorderColor = Color.Gray;

            // The matrix built above supplies the layout grid for the form's components.
            CreateTable(matrix, clientCell);            
            
            return resultTable;
        }

        /// <summary>
        /// Fills mainCell with a borderless grid table, one TableCell per free grid position. A
        /// component takes one cell that spans several positions, and positions covered by a span
        /// get no cell of their own. Panels call back into this method, so nesting in the dialog
        /// becomes nested tables.
        /// </summary>
        private void CreateTable(DorlaRelMatrix matrix, TableCell mainCell)
        {
            Table t1 = new Table();
            mainCell.Controls.Add(t1);
            t1.BorderWidth = 0;
            t1.CellPadding = 0;
            t1.CellSpacing = 0;
            t1.BackColor = SystemColors.Control;
            
            // n coordinates bound n - 1 intervals, which is why both loops below stop at Count -
            // 1.
            IList columnList = matrix.CoordX.GetValueList();
            IList rowList = matrix.CoordY.GetValueList();
            // Marks grid positions already covered by an earlier span; note it is indexed [col,
            // row] while matrix.Cells is indexed [row, col].
            var mapCell = new bool[matrix.CoordX.Count, matrix.CoordY.Count];

            for (int row = 0; row < matrix.CoordY.Count - 1; row++)
            {
                TableRow tr = new TableRow();
                t1.Rows.Add(tr);

                for (int col = 0; col < matrix.CoordX.Count - 1; col++)
                {
                    // A covered position emits nothing, so the row has fewer TableCells and the
                    // browser fills the gap from the span above or to the left.
                    if (!mapCell[col, row])
                    {
                        TableCell cell = new TableCell();
                        tr.Cells.Add(cell);

                        double width = GetWidth(columnList, col);
                        double height = GetHeight(rowList, row);

                        // A null entry is an empty interval and becomes a spacer cell sized to
                        // that interval; a non-null entry carries a component and its span.
                        StiCell stiCell = matrix.Cells[row, col];
                        if (stiCell != null)
                        {
                            // StiCell.Width and Height count the extra positions beyond the first,
                            // so Width 2 gives width1 3 and the cell covers columns col to col +
                            // 2.
                            int width1 = stiCell.Width + 1;
                            int height1 = stiCell.Height + 1;
                            // Marks every covered position, the current one included, so later
                            // iterations of both loops skip them.
                            for (int indX = col; indX < col + width1; indX++)
                            {
                                for (int indY = row; indY < row + height1; indY++)
                                {
                                    mapCell[indX, indY] = true;
                                }
                            }
                            // The span is set only above 1, leaving single cells without explicit
                            // span attributes.
                            if (width1 > 1) cell.ColumnSpan = width1;
                            if (height1 > 1) cell.RowSpan = height1;

                            // The explicit cast throws InvalidCastException if the component is
                            // not a StiReportControl. Panels and labels return null because they
                            // write straight into the cell.
                            WebControl control = ConvertDialogsToWebControls((StiReportControl)stiCell.Component, cell);
                            // Only a returned control is added and left-aligned, overriding the
                            // client cell's centering for its content.
                            if (control != null)
                            {
                                cell.Controls.Add(control);
                                cell.HorizontalAlign = HorizontalAlign.Left;
                            }
                        }
                        else
                        {
                            // Only spacer cells get explicit sizes; component cells get their size
                            // from the control inside and from their spans.
                            cell.Width = Unit.Pixel((int)width);
                            cell.Height = Unit.Pixel((int)height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a converter by the runtime type of the report control. The first matching branch
        /// wins, so a subtype of a type tested earlier goes to that earlier branch. Panels and
        /// labels fill the given cell and return null. A null control or an unlisted type also
        /// returns null and leaves the cell empty.
        /// </summary>
        internal WebControl ConvertDialogsToWebControls(StiReportControl control, TableCell cell)
        {
            WebControl result = null;
            if (control is StiPanelControl)
            {
                ConvertReportControlToWebPanel(control, cell);
            }

            else if (control is StiTextBoxControl)
            {
                result = ConvertReportControlToTextBox(control as StiTextBoxControl);
            }

            else if (control is StiButtonControl)
            {
                result = ConvertReportControlToButton(control as StiButtonControl);
            }

            else if (control is StiCheckBoxControl)
            {
                result = ConvertReportControlToCheckBox(control as StiCheckBoxControl);
            }

            else if (control is StiRadioButtonControl)
            {
                result = ConvertReportControlToRadioButton(control as StiRadioButtonControl);
            }

            else if (control is StiLabelControl)
            {
                ConvertReportControlToLabel(control as StiLabelControl, cell);
            }
            else if (control is StiComboBoxControl)
            {
                result = ConvertReportControlToComboBox(control as StiComboBoxControl);
            }

            else if (control is StiListBoxControl)
            {
                result = ConvertReportControlToListBox(control as StiListBoxControl);
            }
            
            else if (control is StiDateTimePickerControl)
            {
                result = ConvertReportControlToDateTimePicker(control as StiDateTimePickerControl);
            }

            #region AdditionalControls
            else if (control is StiGroupBoxControl)
            {
                // Rendering stops with NotSupportedException for each of these control types, and
                // the exception reaches the caller of RenderWebForm.
                throw new NotSupportedException("Control 'StiGroupBoxControl' is not supported in web forms!");
            }
            else if (control is StiGridControl)
            {
                throw new NotSupportedException("Control 'StiGridControl' is not supported in web forms!");
            }
            else if (control is StiPictureBoxControl)
            {
                throw new NotSupportedException("Control 'StiPictureBoxControl' is not supported in web forms!");
            }
            else if (control is StiCheckedListBoxControl)
            {
                throw new NotSupportedException("Control 'StiCheckedListBoxControl' is not supported in web forms!");
            }
            else if (control is StiLookUpBoxControl)
            {
                throw new NotSupportedException("Control 'StiLookUpBoxControl' is not supported in web forms!");
            }
            else if (control is StiNumericUpDownControl)
            {
                throw new NotSupportedException("Control 'StiNumericUpDownControl' is not supported in web forms!");
            }
            else if (control is StiListViewControl)
            {
                throw new NotSupportedException("Control 'StiListViewControl' is not supported in web forms!");
            }
            else if (control is StiTreeViewControl)
            {
                throw new NotSupportedException("Control 'StiTreeViewControl' is not supported in web forms!");
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Copies name, style flags and size. The size is rounded to whole points with Math.Round's
        /// default to-even rule, so 8.25pt becomes 8pt, 10.5pt becomes 10pt and 11.5pt becomes
        /// 12pt.
        /// </summary>
        internal void CopyFontToWebControl(WebControl webControl, System.Drawing.Font font)
        {
            webControl.Font.Name = font.Name;
            webControl.Font.Size = FontUnit.Point((int)Math.Round(font.SizeInPoints));
            webControl.Font.Italic = font.Italic;
            webControl.Font.Bold = font.Bold;
            webControl.Font.Underline = font.Underline;
            webControl.Font.Strikeout = font.Strikeout;
        }

        /// <summary>
        /// Sets the properties every converted input control shares; the converters call it first,
        /// and some then override size or text.
        /// </summary>
        internal void ConvertReportControlToWebControl(WebControl webControl, StiReportControl reportControl)
        {
            CopyFontToWebControl(webControl, reportControl.Font);
            webControl.ForeColor = reportControl.ForeColor;
            webControl.Enabled = reportControl.Enabled;
            webControl.Visible = reportControl.Visible;
            webControl.ToolTip = reportControl.ToolTip.Value;
            // This prefixed ID is the key ConvertWebControlsToDialogs(StiForm, Table) looks up on
            // postback to find the report control again.
            webControl.ID = "##WebReport." + reportControl.Name;
            // Truncates fractional sizes; the text box converter later replaces these values.
            webControl.Width = Unit.Pixel((int)reportControl.Width);
            webControl.Height = Unit.Pixel((int)reportControl.Height);
        }

        /// <summary>
        /// A panel becomes a black-bordered cell holding a nested grid of the panel's own children,
        /// laid out from a matrix built for the container.
        /// </summary>
        internal void ConvertReportControlToWebPanel(StiReportControl container, TableCell cell)
        {
            DorlaRelMatrix matrix = new DorlaRelMatrix(container);
            cell.BorderColor = Color.Black;
            cell.BorderWidth = 1;

            CreateTable(matrix, cell);
        }

        /// <summary>
        /// The bound value is written into the report control's Text before it is copied, so the
        /// dialog model and the web control show the same text. A non-string binding result is
        /// ignored and the existing Text is kept.
        /// </summary>
        internal WebControl ConvertReportControlToTextBox(StiTextBoxControl textBoxControl)
        {            
            TextBox textBox = new TextBox();
            ConvertReportControlToWebControl(textBox, textBoxControl);

            if (textBoxControl.TextBinding.Length > 0)
            {
                string str = StiDataColumn.GetDataFromDataColumn(report.Dictionary, textBoxControl.TextBinding) as string;
                if (str != null)
                {
                    textBoxControl.Text = str;
                }
            }

            if (textBoxControl.Multiline)
            {
                textBox.TextMode = TextBoxMode.MultiLine;
            }
            else
            {
                textBox.TextMode = TextBoxMode.SingleLine;
            }
            // Text is copied only after the binding step so that a bound value takes precedence.
            textBox.Text = textBoxControl.Text;
            textBox.Wrap = textBoxControl.WordWrap;
            textBox.MaxLength = textBoxControl.MaxLength;

            // Shrinks the box by 6 pixels each way against the size set in
            // ConvertReportControlToWebControl, e.g. 100 x 24 becomes 94 x 18.
            textBox.Width = Unit.Pixel((int)textBoxControl.Width - 6);
            textBox.Height = Unit.Pixel((int)textBoxControl.Height - 6);

            return textBox;
        }

        internal WebControl ConvertReportControlToButton(StiButtonControl buttonControl)
        {
            Button button = new Button();
            ConvertReportControlToWebControl(button, buttonControl);

            button.Text = buttonControl.Text;
            // The command name uses the same prefixed key as the ID, so a command handler can tell
            // which dialog button was pressed.
            button.CommandName = "##WebReport." + buttonControl.Name;

            return button;
        }

        /// <summary>
        /// Each binding is applied only when it yields the right type: a bool for Checked and a
        /// string for Text; anything else keeps the report control's current value.
        /// </summary>
        internal WebControl ConvertReportControlToCheckBox(StiCheckBoxControl checkBoxControl)
        {
            CheckBox checkBox = new CheckBox();
            ConvertReportControlToWebControl(checkBox, checkBoxControl);

            if (checkBoxControl.CheckedBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkBoxControl.CheckedBinding);
                if (obj is bool)
                {
                    checkBoxControl.Checked = (bool)obj;
                }
            }

            if (checkBoxControl.TextBinding.Length > 0)
            {
                string str = StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkBoxControl.TextBinding) as string;
                if (str != null)
                {
                    checkBoxControl.Text = str;
                }
            }

            checkBox.Checked = checkBoxControl.Checked;
            checkBox.Text = checkBoxControl.Text;

            return checkBox;
        }

        /// <summary>
        /// Renders the label as the text and style of the hosting cell rather than as a child
        /// control. Its ID is the bare name, without the prefix the input controls get. A hidden
        /// label still styles the cell but leaves it without text.
        /// </summary>
        internal void ConvertReportControlToLabel(StiLabelControl labelControl, TableCell cell)
        {
            CopyFontToWebControl(cell, labelControl.Font);

            if (labelControl.TextBinding.Length > 0)
            {
                string str = StiDataColumn.GetDataFromDataColumn(report.Dictionary, labelControl.TextBinding) as string;
                if (str != null)
                {
                    labelControl.Text = str;
                }
            }        
                    
            cell.ForeColor = labelControl.ForeColor;
            cell.BackColor = labelControl.BackColor;
            cell.Enabled = labelControl.Enabled;
            cell.ToolTip = labelControl.ToolTip.Value;
            cell.ID = labelControl.Name;
            if (labelControl.Visible)
            {
                cell.Text = labelControl.Text;
            }

            // The three groups below split ContentAlignment into a vertical part; the
            // non-short-circuit | still gives the same result as ||.
            if (labelControl.TextAlign == ContentAlignment.BottomCenter | 
                labelControl.TextAlign == ContentAlignment.BottomLeft | 
                labelControl.TextAlign == ContentAlignment.BottomRight)
            {
                cell.Style.Add(HtmlTextWriterStyle.VerticalAlign, "bottom");
            }

            if (labelControl.TextAlign == ContentAlignment.MiddleCenter | 
                labelControl.TextAlign == ContentAlignment.MiddleLeft | 
                labelControl.TextAlign == ContentAlignment.MiddleRight)
            {
                cell.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");
            }

            if (labelControl.TextAlign == ContentAlignment.TopCenter | 
                labelControl.TextAlign == ContentAlignment.TopLeft | 
                labelControl.TextAlign == ContentAlignment.TopRight)
            {
                cell.Style.Add(HtmlTextWriterStyle.VerticalAlign, "top");
            }

            // The horizontal part. Left and Right swap when RightToLeft is Yes, e.g. MiddleLeft
            // with RightToLeft.Yes gives vertical-align middle and text-align right.
            if (labelControl.TextAlign == ContentAlignment.BottomCenter | 
                labelControl.TextAlign == ContentAlignment.MiddleCenter | 
                labelControl.TextAlign == ContentAlignment.TopCenter)
            {
                cell.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            }

            if (labelControl.TextAlign == ContentAlignment.BottomLeft | 
                labelControl.TextAlign == ContentAlignment.MiddleLeft | 
                labelControl.TextAlign == ContentAlignment.TopLeft)
            {
                if (labelControl.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    cell.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
                }
                else
                {
                    cell.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
                }
            }

            if (labelControl.TextAlign == ContentAlignment.BottomRight | 
                labelControl.TextAlign == ContentAlignment.MiddleRight | 
                labelControl.TextAlign == ContentAlignment.TopRight)
            {
                if (labelControl.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    cell.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
                }
                else
                {
                    cell.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
                }
            }
        }

        /// <summary>
        /// Binding rules match the check box. The group name comes from the parent container, so
        /// radio buttons in one container exclude each other in the browser as they do in the
        /// dialog.
        /// </summary>
        internal WebControl ConvertReportControlToRadioButton(StiRadioButtonControl radioButtonControl)
        {
            RadioButton radioButton = new RadioButton();
            ConvertReportControlToWebControl(radioButton, radioButtonControl);

            if (radioButtonControl.CheckedBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, radioButtonControl.CheckedBinding);
                if (obj is bool)
                {
                    radioButtonControl.Checked = (bool)obj;
                }
            }

            if (radioButtonControl.TextBinding.Length > 0)
            {
                string str = StiDataColumn.GetDataFromDataColumn(report.Dictionary, radioButtonControl.TextBinding) as string;
                if (str != null)
                {
                    radioButtonControl.Text = str;
                }
            }

            radioButton.Checked = radioButtonControl.Checked;
            radioButton.Text = radioButtonControl.Text;
            radioButton.GroupName = radioButtonControl.Parent.Name;

            return radioButton;
        }

        /// <summary>
        /// ItemsBinding replaces the report control's Items with the bound column values, sorted
        /// first if Sorted is set. Array.Sort needs mutually comparable values. Null items are
        /// skipped when filling the web list.
        /// </summary>
        internal WebControl ConvertReportControlToListBox(StiListBoxControl listBoxControl)
        {
            ListBox listBox = new ListBox();
            ConvertReportControlToWebControl(listBox, listBoxControl);

            if (listBoxControl.ItemsBinding.Length > 0)
            {
                object[] objs = StiDataColumn.GetDatasFromDataColumn(report.Dictionary, listBoxControl.ItemsBinding);
                if (listBoxControl.Sorted)
                {
                    Array.Sort(objs);
                }
                listBoxControl.Items.Clear();
                listBoxControl.Items.AddRange(objs);
            }

            // Items are added as strings, so each ListItem's Value equals its text, which is what
            // the selection matching below compares against.
            foreach (object obj in listBoxControl.Items)
            {
                if (obj != null)
                {
                    listBox.Items.Add(obj.ToString());
                }
            }

            // The matching loops do not stop at the first hit, so the last equal item is selected.
            // SelectedValueBinding runs after SelectedItemBinding and wins whenever both find a
            // match.
            if (listBoxControl.SelectedItemBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, listBoxControl.SelectedItemBinding);
                if (obj != null)
                {
                    int i = 0;
                    foreach (ListItem listItem in listBox.Items)
                    {
                        if (listItem.Value == obj.ToString())
                        {
                            listBox.SelectedIndex = i;
                        }
                        i++;
                    }
                }
            }

            if (listBoxControl.SelectedValueBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, listBoxControl.SelectedValueBinding);
                if (obj != null)
                {
                    int i = 0;
                    foreach (ListItem listItem in listBox.Items)
                    {
                        if (listItem.Value == obj.ToString())
                        {
                            listBox.SelectedIndex = i;
                        }
                        i++;
                    }
                }
            }

            // Only SelectionMode.One maps to Single; every other mode becomes Multiple.
            if (listBoxControl.SelectionMode == System.Windows.Forms.SelectionMode.One)
            {
                listBox.SelectionMode = ListSelectionMode.Single;
            }
            else
            {
                listBox.SelectionMode = ListSelectionMode.Multiple;
            }

            return listBox;
        }

        /// <summary>
        /// Fills a DropDownList the same way the list box is filled. TextBinding updates only the
        /// report control's Text, because a DropDownList has no free text to show it.
        /// </summary>
        internal WebControl ConvertReportControlToComboBox(StiComboBoxControl comboBoxControl)
        {
            DropDownList comboBox = new DropDownList();
            ConvertReportControlToWebControl(comboBox, comboBoxControl);

            if (comboBoxControl.ItemsBinding.Length > 0)
            {
                object[] objs = StiDataColumn.GetDatasFromDataColumn(report.Dictionary, comboBoxControl.ItemsBinding);
                if (comboBoxControl.Sorted)
                {
                    Array.Sort(objs);
                }

                comboBoxControl.Items.Clear();
                comboBoxControl.Items.AddRange(objs);
            }
            
            foreach (object obj in comboBoxControl.Items)
            {
                if (obj != null)
                {
                    comboBox.Items.Add(obj.ToString());
                }
            }

            if (comboBoxControl.TextBinding.Length > 0)
            {
                string str = StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.TextBinding) as string;
                if (str != null)
                {
                    comboBoxControl.Text = str;
                }
            }

            if (comboBoxControl.SelectedItemBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.SelectedItemBinding);
                if (obj != null)
                {
                    int i = 0;
                    foreach (ListItem listItem in comboBox.Items)
                    {
                        if (listItem.Value == obj.ToString())
                        {
                            comboBox.SelectedIndex = i;
                        }
                        i++;
                    }
                }
            }

            if (comboBoxControl.SelectedValueBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.SelectedValueBinding);
                if (obj != null)
                {
                    int i = 0;
                    foreach (ListItem listItem in comboBox.Items)
                    {
                        if (listItem.Value == obj.ToString())
                        {
                            comboBox.SelectedIndex = i;
                        }
                        i++;
                    }
                }
            }
            return comboBox;
        }

        /// <summary>
        /// Value, MaxDate and MinDate bindings are each applied only when they yield a DateTime.
        /// Only Value reaches the web picker; the limits stay on the report control.
        /// </summary>
        internal WebControl ConvertReportControlToDateTimePicker(StiDateTimePickerControl dateTimePickerControl)
        {
            StiDatePicker dateTimePicker = new StiDatePicker();
            ConvertReportControlToWebControl(dateTimePicker, dateTimePickerControl);

            if (dateTimePickerControl.TagValueBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.TagValueBinding);
                if (obj is DateTime)
                {
                    dateTimePickerControl.Value = (DateTime)obj;
                }
            }

            if (dateTimePickerControl.MaxDateBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.MaxDateBinding);
                if (obj is DateTime)
                {
                    dateTimePickerControl.MaxDate = (DateTime)obj;
                }
            }

            if (dateTimePickerControl.MinDateBinding.Length > 0)
            {
                object obj = StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.MinDateBinding);
                if (obj is DateTime)
                {
                    dateTimePickerControl.MinDate = (DateTime)obj;
                }
            }

            dateTimePicker.Date = dateTimePickerControl.Value;

            return dateTimePicker;
        }

        /// <summary>
        /// The reverse copiers below write posted state back into the report controls. Each takes
        /// only the user-editable part: text, checked state, selection or date.
        /// </summary>
        internal void ConvertWebTextBoxToTextBox(StiTextBoxControl textBox, TextBox webTextBox)
        {
            textBox.Text = webTextBox.Text;
        }

        internal void ConvertWebCheckBoxToCheckBox(StiCheckBoxControl checkBox, CheckBox webCheckBox)
        {
            checkBox.Checked = webCheckBox.Checked;
        }

        internal void ConvertWebRadioButtonToRadioButton(StiRadioButtonControl radioButton, RadioButton webRadioButton)
        {
            radioButton.Checked = webRadioButton.Checked;
        }

        internal void ConvertWebListBoxToListBox(StiListBoxControl listBox, ListBox webListBox)
        {
            listBox.SelectedIndex = webListBox.SelectedIndex;
        }

        /// <summary>
        /// SelectedItem and SelectedValue come back as strings, the posted item's value or null
        /// when nothing is selected, not as the original item objects.
        /// </summary>
        internal void ConvertWebComboBoxToComboBox(StiComboBoxControl comboBox, DropDownList webComboBox)
        {
            comboBox.SelectedIndex = webComboBox.SelectedIndex;
            comboBox.SelectedItem = (webComboBox.SelectedItem != null) ? webComboBox.SelectedItem.Value : null;
            comboBox.SelectedValue = webComboBox.SelectedValue;

            StiLookUpBoxControl lookUpBox = comboBox as StiLookUpBoxControl;
            // For a look-up box the key is the entry of its Items list at the posted index, which
            // assumes Items is an ArrayList.
            if (lookUpBox != null)
                lookUpBox.SelectedKey = ((ArrayList)lookUpBox.Items)[lookUpBox.SelectedIndex];
        }

        internal void ConvertWebDateTimePickerToDateTimePicker(StiDateTimePickerControl dateTimePicker, StiDatePicker webDateTimePicker)
        {
            dateTimePicker.Value = webDateTimePicker.Date;
        }

        /// <summary>
        /// Picks the copier by report control type and returns after the first match. The web
        /// control must be of the type the render path created for that report control, or the cast
        /// throws InvalidCastException. A null control and types without a copier, such as buttons,
        /// are ignored.
        /// </summary>
        internal void ConvertWebControlToReportControl(StiReportControl control, Control webControl)
        {
            StiTextBoxControl textBox = control as StiTextBoxControl;
            if (textBox != null)
            {
                ConvertWebTextBoxToTextBox(textBox, (TextBox)webControl);
                return;
            }

            StiCheckBoxControl checkBox = control as StiCheckBoxControl;
            if (checkBox != null)
            {
                ConvertWebCheckBoxToCheckBox(checkBox, (CheckBox)webControl);
                return;
            }

            StiRadioButtonControl radioButton = control as StiRadioButtonControl;
            if (radioButton != null)
            {
                ConvertWebRadioButtonToRadioButton(radioButton, (RadioButton)webControl);
                return;
            }

            StiListBoxControl listBox = control as StiListBoxControl;
            if (listBox != null)
            {
                ConvertWebListBoxToListBox(listBox, (ListBox)webControl);
                return;
            }

            StiComboBoxControl comboBox = control as StiComboBoxControl;
            if (comboBox != null)
            {
                ConvertWebComboBoxToComboBox(comboBox, (DropDownList)webControl);
                return;
            }
            
            StiDateTimePickerControl dateTimePicker = control as StiDateTimePickerControl;
            if (dateTimePicker != null)
            {
                ConvertWebDateTimePickerToDateTimePicker(dateTimePicker, (StiDatePicker)webControl);
                return;
            }
            
        }

        /// <summary>
        /// Maps each prefixed component name to its component, in the same form as the IDs set
        /// during rendering, then walks the rendered table. A repeated name keeps the last
        /// component.
        /// </summary>
        internal void ConvertWebControlsToDialogs(StiForm form, Table webControl)
        {
            Hashtable hash = new Hashtable();

            StiComponentsCollection comps = form.GetComponents();
            foreach (StiComponent comp in comps)
            {
                hash["##WebReport." + comp.Name] = comp;
            }

            ConvertWebControlsToDialogs(hash, webControl);
        }

        /// <summary>
        /// Visits the control tree depth-first and descends into matched controls too. Controls
        /// whose ID is null or blank are skipped. A match that is not a StiReportControl arrives as
        /// null and is ignored by ConvertWebControlToReportControl.
        /// </summary>
        internal void ConvertWebControlsToDialogs(Hashtable hash, Control webControl)
        {
            foreach (Control control in webControl.Controls)
            {
                string name = control.ID;
                if ((control.ID != null) && (control.ID.Trim().Length > 0) && (hash[name] != null))
                {
                    ConvertWebControlToReportControl(hash[name] as StiReportControl, control);
                }
                ConvertWebControlsToDialogs(hash, control);
            }
        }
        #endregion

        /// <summary>
        /// The report given here is kept for the binding lookups of every later render and postback
        /// call.
        /// </summary>
        public DorlaRelFormsProvider(StiReport report)
        {
            this.report = report;
        }
    }
}
