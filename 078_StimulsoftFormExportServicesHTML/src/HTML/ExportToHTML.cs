/*
 * Turns a form into one static HTML page. Each overridden Add method, invoked through the base
 * class, appends the HTML fragments for one element to renderComponent in call order. Save later
 * wraps those fragments between the document head and footer in the shared StringBuilder and
 * writes them to a file. Each element becomes an absolutely positioned div: GetPositionStyle and
 * GetVisibilityStyle build its inline CSS, and GetValidationStyle builds the HTML attributes for
 * its input control. The page override wraps the base call in two container divs, and the panel
 * override draws its frame and then calls the base method with the offset moved by the panel's
 * position. All form text goes through EncodeHtml before it enters the markup.
 */
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Properties;
using System.Drawing;
using System;
using System.Net;
using System.Text;

namespace Stimulsoft.Form.Export.Services.HTML.HTML
{
    public class ExportToHTML : ExportToBase
    {
        /// <summary>
        /// Holds the HTML fragments in the order the Add methods produce them. They are joined only
        /// in Save, so an opening tag added before a base call and the closing tag added after it
        /// end up around whatever the base call appends.
        /// </summary>
        private List<string> renderComponent = new List<string>();
        /// <summary>
        /// Collects the whole document in Save: the head, then each fragment on its own line, then
        /// the footer. It is created once in the constructor and never cleared.
        /// </summary>
        private StringBuilder str;
        public ExportToHTML(StiFormElement form) : base(form)
        {
            str = new StringBuilder();
        }
        public void Head()
        {   str.AppendLine(
            "<!DOCTYPE html>\r\n" +
            "<html>\r\n" +
            "<head>\r\n" +
            "<meta charset=\"utf-8\" />\r\n" +
            "<title>Export To HTML</title>\r\n" +
            "</head>\r\n" +
            "<body style=\"background-color: lightgray;\">\r\n");
        }
        public void Footer()
        {
            str.AppendLine(
            "</body>\r\n" +
            "</html>");
        }
        /// <summary>
        /// Emits a white outer div the size of the page and a bordered inner div inset by the page
        /// padding. Example: width 800 with padding left 20 and right 30 gives an inner div 750px
        /// wide with a 20px left margin.
        /// </summary>
        protected override void AddPage(StiPageElement page, StiRectangleGeometry geometry, Point offset)
        {
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            // The outer div and the inner div below stay open until the two closing tags after
            // base.AddPage.
            renderComponent.Add(
                "<div style=\"background-color: white;\r\n" +
                "margin: 50px;\r\n" +
                $"width:{width}px;\r\n" +
                $"height:{height}px;\r\n" +
                "border: solid black 1px;\">\r\n");
            renderComponent.Add(
                $"<div style=\"margin-left: {page.Padding.Left}px;\r\n" +
                $"margin-top: {page.Padding.Top}px;\r\n" +
                $"width:{width - page.Padding.Left - page.Padding.Right}px;\r\n" +
                $"height:{height - page.Padding.Top - page.Padding.Bottom}px;\r\n" +
                $"border: solid black 1px;\">\r\n");
            // Anything appended to renderComponent during this call lands inside the inner div,
            // because the closing tags are added only after it returns.
            base.AddPage(page, geometry, offset);
            renderComponent.Add(
                "</div>\r\n");
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Builds an HTML table with one header row and one body row per row label. Body cells are
        /// empty controls chosen by column type, so no cell data from the form reaches the output.
        /// Validation attributes go on the table tag itself.
        /// </summary>
        protected override void AddTable(StiTableElement table, StiRectangleGeometry geometry, Point offset)
        {
            StiImmutableList<string> rowLabels = table.RowLabels;
            StiImmutableList<Properties.Table.StiTableColumn> columnCollection = table.ColumnCollection;
            string validationStyle = GetValidationStyle(false, table.Required, false, 0, table.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(table.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;

            renderComponent.Add(
                "<div style=\"" + style + "\"><p>" + EncodeHtml(table.Label) + "</p>");
            renderComponent.Add(
                "<table " + validationStyle + ">");
            renderComponent.Add(
                "<tr>");
            // An empty corner cell keeps the header columns aligned with the body when the first
            // column holds row labels.
            if (table.ShowRowLabels)
            {
                renderComponent.Add(
                "<td>&nbsp</td>");
            }
            foreach (Properties.Table.StiTableColumn column in columnCollection)
            {
                renderComponent.Add(
                    "<td>" + EncodeHtml(column.Label) + "</td>");
            }
            renderComponent.Add(
                "</tr>");
            // The number of body rows comes only from rowLabels; an empty label list gives a table
            // with a header row and no body rows.
            foreach (string rowLabel in rowLabels)
            {
                renderComponent.Add(
                "<tr>");
                if (table.ShowRowLabels)
                {
                    renderComponent.Add(
                    "<td>" + EncodeHtml(rowLabel) + "</td>");
                }
                foreach (Properties.Table.StiTableColumn column in columnCollection)
                {
                    // Each column type is tested in turn, and a column matching none of the four
                    // types gets no cell, so that row ends up shorter than the header.
                    if (column is Properties.Table.StiCheckBoxColumn)
                    {
                        renderComponent.Add(
                            "<td><input type=\"checkbox\"></td>");
                    }
                    if (column is Properties.Table.StiComboBoxColumn)
                    {
                        renderComponent.Add(
                            "<td><select></select></td>");
                    }
                    if (column is Properties.Table.StiRadioButtonColumn)
                    {
                        renderComponent.Add(
                            "<td><input type=\"radio\"></td>");
                    }
                    if (column is Properties.Table.StiTextBoxColumn)
                    {
                        renderComponent.Add(
                            "<td><input type=\"text\"></td>");
                    }
                }
                renderComponent.Add(
                "</tr>");
            }
            renderComponent.Add(
                "</table>");
            renderComponent.Add(
                "</div>");
        }
        /// <summary>
        /// Embeds the image inline as a base64 data URI sized to the element geometry, with the
        /// label before it, after it, or above it in its own div depending on LabelAlignment.
        /// </summary>
        protected override void AddImage(StiImageElement image, StiRectangleGeometry geometry, Point offset){
            // Spaces in the label become underscores to form the id and name; Label must be
            // non-null because Replace is called before encoding.
            string name = EncodeHtml(image.Label.Replace(" ", "_"));
            string validationStyle = GetValidationStyle(false, image.Required, false, 0, image.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(image.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            // Convert.ToBase64String throws on a null array, so BackgroundImage must be set. The
            // data URI always declares image/jpg, whatever the actual format of the bytes.
            string base64 = System.Convert.ToBase64String(image.BackgroundImage);
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            // Left alignment puts the label text after the image, and Right puts it before it. Any
            // other value puts the label in a separate div above the image.
            if (image.LabelAlignment == StiLabelAlignment.Left)
            {
                renderComponent.Add(
                $"<img id=\"{name}\" name=\"{name}\" src=\"data:image/jpg;base64,{base64}\" width=\"{geometry.Width}\" height=\"{geometry.Height}\" {validationStyle}>{EncodeHtml(image.Label)}\r\n");
            } else if (image.LabelAlignment == StiLabelAlignment.Right){
                renderComponent.Add(
                $"{EncodeHtml(image.Label)}<img id=\"{name}\" name=\"{name}\" src=\"data:image/jpg;base64,{base64}\" width=\"{geometry.Width}\" height=\"{geometry.Height}\" {validationStyle}>\r\n");
            }
            else 
            {
                renderComponent.Add(
                $"<div>{EncodeHtml(image.Label)}</div>\r\n" +
                $"<img id=\"{name}\" name=\"{name}\" src=\"data:image/jpg;base64,{base64}\" width=\"{geometry.Width}\" height=\"{geometry.Height}\" {validationStyle}>\r\n");
            }
            // The description paragraph is added only when Description is non-null; an empty
            // string still produces an empty <p>.
            if(image.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(image.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Renders a text input whose id and name come from the label, whose value is InitialValue,
        /// and whose validation attributes come from GetValidationStyle. The label is placed
        /// according to LabelAlignment, as for images.
        /// </summary>
        protected override void AddTextbox(StiTextBoxElement textBox, StiRectangleGeometry geometry, Point offset)
        {
            // Example: label "First name" gives id and name "First_name". Two text boxes with the
            // same label therefore get duplicate ids.
            string name = EncodeHtml(textBox.Label.Replace(" ","_"));
            // When UseRange is set, Maximum becomes a maxlength attribute that limits the number
            // of characters, not the numeric value.
            string validationStyle = GetValidationStyle(textBox.ReadOnly, textBox.Required, textBox.UseRange, textBox.Maximum, textBox.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(textBox.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            // In the Left branch there is no space before validationStyle, so the attributes
            // follow the closing quote of value directly.
            if (textBox.LabelAlignment == StiLabelAlignment.Left)
            {
                renderComponent.Add(
                    "<input type=\"text\" id=\"" + name + "\" name=\"" + name + "\" value=\"" + EncodeHtml(textBox.InitialValue) + "\"" + validationStyle + ">" + EncodeHtml(textBox.Label) + "\r\n");
            }
            else if (textBox.LabelAlignment == StiLabelAlignment.Right)
            {
                renderComponent.Add(
                    EncodeHtml(textBox.Label) + "<input type=\"text\" id=\"" + name + "\" name=\"" + name + "\" value=\"" + EncodeHtml(textBox.InitialValue) + "\" " + validationStyle + ">\r\n");
            }
            else
            {
                renderComponent.Add(
                   "<div>" + EncodeHtml(textBox.Label) + "</div>\r\n" +
                   "<input type=\"text\" id=\"" + name + "\" name=\"" + name + "\" value=\"" + EncodeHtml(textBox.InitialValue) + "\" " + validationStyle + ">\r\n");
            }
            // Same optional description paragraph as the other controls, skipped only for a null
            // Description.
            if (textBox.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(textBox.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Renders an HTML number input laid out like the text box, with InitialValue passed
        /// through EncodeHtml into the value attribute.
        /// </summary>
        protected override void AddNumberbox(StiNumberBoxElement numberBox, StiRectangleGeometry geometry, Point offset)
        {
            string name = EncodeHtml(numberBox.Label.Replace(" ", "_"));
            // Maximum is converted with Convert.ToInt32 and emitted as maxlength rather than max,
            // so it does not bound the number entered. A fractional Maximum such as 12.5 rounds to
            // 12.
            string validationStyle = GetValidationStyle(numberBox.ReadOnly, numberBox.Required, numberBox.UseRange, Convert.ToInt32(numberBox.Maximum), numberBox.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(numberBox.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            if (numberBox.LabelAlignment == StiLabelAlignment.Left)
            {
                renderComponent.Add(
                    $"<input type=\"number\" id=\"{name}\" name=\"{name}\" value=\"{EncodeHtml(numberBox.InitialValue)}\" {validationStyle}>{EncodeHtml(numberBox.Label)}\r\n");
            }
            else if (numberBox.LabelAlignment == StiLabelAlignment.Right)
            {
                renderComponent.Add(
                    $"{EncodeHtml(numberBox.Label)}<input type=\"number\" id=\"{name}\" name=\"{name}\" value=\"{EncodeHtml(numberBox.InitialValue)}\" {validationStyle}>\r\n");
            }
            else
            {
                renderComponent.Add(
                   "<div>" + EncodeHtml(numberBox.Label) + "</div>\r\n" +
                   $"<input type=\"number\" id=\"{name}\" name=\"{name}\" value=\"{EncodeHtml(numberBox.InitialValue)}\" {validationStyle}>");
            }
            if (numberBox.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(numberBox.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Writes the label in a paragraph, then a checkbox followed or preceded by a label tag.
        /// InitialState adds the checked attribute. Text supplies the checkbox id, the for
        /// attribute and the visible caption.
        /// </summary>
        protected override void AddCheckbox(StiCheckBoxElement checkBox, StiRectangleGeometry geometry, Point offset)
        {
            string validationStyle = GetValidationStyle(false, checkBox.Required, false, 0, checkBox.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(checkBox.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            // Only Right changes the order, putting the caption before the box; Left and every
            // other alignment produce identical markup.
            if (checkBox.LabelAlignment == StiLabelAlignment.Left)
            {
                renderComponent.Add(
                    "<p>" + EncodeHtml(checkBox.Label) + "</p>");
                // The conditional emits "checked " with its own trailing space, so an unchecked
                // box leaves no gap before id.
                renderComponent.Add(
                    $"<input type=\"checkbox\" {(checkBox.InitialState ? "checked " : "")}id=\"{EncodeHtml(checkBox.Text)}\" {validationStyle}><label for=\"{EncodeHtml(checkBox.Text)}\">{EncodeHtml(checkBox.Text)}</label>\r\n");
            }
            else if (checkBox.LabelAlignment == StiLabelAlignment.Right)
            {
                renderComponent.Add(
                    "<p>" + EncodeHtml(checkBox.Label) + "</p>");
                renderComponent.Add(
                $"<label for=\"{EncodeHtml(checkBox.Text)}\">{EncodeHtml(checkBox.Text)}</label><input type=\"checkbox\" {(checkBox.InitialState ? "checked " : "")}id=\"{EncodeHtml(checkBox.Text)}\" {validationStyle}>\r\n");
            }
            else
            {
                renderComponent.Add(
                   "<p>" + EncodeHtml(checkBox.Label) + "</p>");
                renderComponent.Add(
                    $"<input type=\"checkbox\" {(checkBox.InitialState ? "checked " : "")}id=\"{EncodeHtml(checkBox.Text)}\" {validationStyle}><label for=\"{EncodeHtml(checkBox.Text)}\">{EncodeHtml(checkBox.Text)}</label>\r\n");
            }
            if (checkBox.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(checkBox.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }

        /// <summary>
        /// Renders a labelled select element with one option per line of Options. Each option's
        /// value and text are the same encoded line, and the label is reused as the select's name
        /// and id.
        /// </summary>
        protected override void AddCombobox(StiComboBoxElement comboBox, StiRectangleGeometry geometry, Point offset)
        {
            // Splitting on '\n' leaves any '\r' from Windows line endings on each option. An empty
            // Options string gives one empty option, and a null Options throws here.
            string[] options = comboBox.Options.Split('\n');
            string validationStyle = GetValidationStyle(false, comboBox.Required, false, 0, comboBox.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(comboBox.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                    "<div>" + EncodeHtml(comboBox.Label) + "</div>");
            // The label text is reused for both name and id without replacing spaces, unlike the
            // text and number boxes.
            renderComponent.Add(
                    "<select name=\"" + EncodeHtml(comboBox.Label) + "\" id=\"" + EncodeHtml(comboBox.Label) + "\" " + validationStyle + ">\r\n");
            foreach(string option in options)
            {
                renderComponent.Add(
                    $"<option value=\"" + EncodeHtml(option) + "\">" + EncodeHtml(option) + "</option>\r\n");
            } 
            renderComponent.Add(
                    "</select>\r\n");
            if (comboBox.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(comboBox.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Renders the list as a textarea that holds the option lines as its text, with the label
        /// placed according to LabelAlignment and validation attributes on the textarea.
        /// </summary>
        protected override void AddListbox(StiListBoxElement listBox, StiRectangleGeometry geometry, Point offset)
        {
            // The same '\n' split as the combo box, so an empty Options string yields a single
            // empty entry.
            string[] options = listBox.Options.Split('\n');
            string validationStyle = GetValidationStyle(false, listBox.Required, false, 0, listBox.Enabled);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(listBox.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            // In the Left branch the label text is written both before and after the textarea.
            if (listBox.LabelAlignment == StiLabelAlignment.Left)
            {
                renderComponent.Add(
                    $"{EncodeHtml(listBox.Label)}\r\n");
                renderComponent.Add(
                    "<textarea " + validationStyle + ">");
                foreach(string option in options)
                {
                    // Options are appended one after another with no separator, so once the
                    // fragments are joined in Save each one ends up on its own line inside the
                    // textarea.
                    renderComponent.Add(
                    EncodeHtml(option??""));
                }
                renderComponent.Add(
                    "</textarea>"); 
                renderComponent.Add(
                    $"{EncodeHtml(listBox.Label)}\r\n");
            }
            else if (listBox.LabelAlignment == StiLabelAlignment.Right)
            {
                renderComponent.Add(
                    EncodeHtml(listBox.Label??""));
                renderComponent.Add(
                    "<textarea " + validationStyle + ">");
                foreach (string option in options)
                {
                    renderComponent.Add(
                    EncodeHtml(option??""));
                }
                renderComponent.Add(
                    "</textarea>\r\n");
            }
            else
            {
                renderComponent.Add(
                   "<div>" + EncodeHtml(listBox.Label) + "</div>\r\n");
                renderComponent.Add(
                    "<textarea " + validationStyle + ">");
                foreach (string option in options)
                {
                    renderComponent.Add(
                    EncodeHtml(option??""));
                }
                renderComponent.Add(
                    "</textarea>\r\n");
            }
            if (listBox.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(listBox.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }

        /// <summary>
        /// Renders one radio button per option, each wrapped in its own div under a label div, with
        /// the group inside one extra div.
        /// </summary>
        protected override void AddSingleselection(StiSingleSelectionElement singleSelection, StiRectangleGeometry geometry, Point offset)
        {
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(singleSelection.Visible);
            string validationStyle = GetValidationStyle(false, singleSelection.Required, false, 0, singleSelection.Enabled);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                    "<div>" + EncodeHtml(singleSelection.Label) + "</div>\r\n");
            renderComponent.Add(
                    "<div>\r\n");
            // Options is enumerated directly here, unlike the combo and list boxes, which split a
            // string.
            foreach (string option in singleSelection.Options)
            {
                // Every radio shares the label as its name, so the browser lets only one of them
                // be checked. The label's for attribute points at the group label rather than at
                // an element id, so clicking the caption does not select the radio.
                renderComponent.Add(
                        "<div>\r\n" +
                        "<input type = \"radio\" name = \"" + EncodeHtml(singleSelection.Label) + "\" " + validationStyle + ">\r\n" +
                        "<label for= \"" + EncodeHtml(singleSelection.Label) + "\">" + EncodeHtml(option) + "</label>\r\n" +
                        "</div>\r\n");
            }
            renderComponent.Add(
                    "</div>");
            if (singleSelection.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(singleSelection.Description)}</p>");
            }
            renderComponent.Add(
                "</div>");
        }
        /// <summary>
        /// Renders one checkbox per option under a label div, with no inner group div, unlike the
        /// single-selection version.
        /// </summary>
        protected override void AddMultipleselection(StiMultipleSelectionElement multipleSelection, StiRectangleGeometry geometry, Point offset)
        {
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(multipleSelection.Visible);
            string validationStyle = GetValidationStyle(false, multipleSelection.Required, false, 0, multipleSelection.Enabled);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                    "<div>" + EncodeHtml(multipleSelection.Label) + "</div>\r\n");
            foreach (string option in multipleSelection.Options)
            {
                // Each option text is both the checkbox id and the label target, so clicking the
                // caption toggles its box; two equal options produce duplicate ids.
                renderComponent.Add(
                        "<div>\r\n" +
                        "<input type = \"checkbox\" id = \"" + EncodeHtml(option) + "\" " + validationStyle + ">\r\n" +
                        "<label for= \"" + EncodeHtml(option) + "\">" + EncodeHtml(option) + "</label>\r\n" +
                        "</div>\r\n");
            }
            if (multipleSelection.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(multipleSelection.Description)}</p>");
            }
            renderComponent.Add(
                "</div>");
        }
        /// <summary>
        /// Renders a heading and a paragraph inside a positioned div. Both go through EncodeHtml,
        /// so a null Description becomes an empty paragraph.
        /// </summary>
        protected override void AddDescription(StiLineElement description, StiRectangleGeometry geometry, Point offset)
        {
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(description.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                "<h2 style=\"\">" + EncodeHtml(description.Label) + "</h2>\r\n" +
                "<p>" + EncodeHtml(description.Description) + "</p>\r\n" +
                "</div>\r\n");
        }
        protected override void AddSignature(StiSignatureElement signature, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
        }
        /// <summary>
        /// Draws the panel as a fieldset with the label as its legend. The fieldset is closed at
        /// once, so anything the base call appends follows the panel markup as sibling elements
        /// rather than nested inside it.
        /// </summary>
        protected override void AddPanel(StiPanelElement panel, StiRectangleGeometry geometry, Point offset)
        {
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(panel.Visible);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                $"<fieldset style=\"Width:{width}px;\r\n" +
                $"Height:{height}px;\">\r\n" +
                "<legend>" + EncodeHtml(panel.Label) + "</legend>\r\n" +
                "</fieldset>\r\n" +
                "</div>\r\n");
            // The offset passed to base.AddPanel includes the panel's own position, so child
            // geometry is treated as relative to the panel. The (int) casts truncate, so X = 10.6
            // moves children by 10 while GetPositionStyle would round the panel itself to 11.
            offset.X += (int)geometry.X;
            offset.Y += (int)geometry.Y;
            base.AddPanel(panel, geometry, offset);
            offset.X -= (int)geometry.X;
            offset.Y -= (int)geometry.Y;
        }
        /// <summary>
        /// Renders an HTML date input whose id is the encoded label and whose value is DateValue
        /// turned into a string by EncodeHtml, with the label in a div above it.
        /// </summary>
        protected override void AddDatepicker(StiDateTimeBoxElement datePicker, StiRectangleGeometry geometry, Point offset)
        {
            string positionStyle = GetPositionStyle(geometry, offset);
            string visibilityStyle = GetVisibilityStyle(datePicker.Visible);
            string validationStyle = GetValidationStyle(false, datePicker.Required, false, 0, datePicker.Enabled);
            string style = "";
            style += positionStyle;
            style += visibilityStyle;
            renderComponent.Add(
                "<div style=\"" + style + "\">");
            renderComponent.Add(
                    "<div>\r\n"+
                    $"<div>{EncodeHtml(datePicker.Label)}</div>\r\n" +
                    $"<input type=\"date\" id=\"{EncodeHtml(datePicker.Label)}\" value=\"{EncodeHtml(datePicker.DateValue)}\" {validationStyle}>\r\n" +
                    "</div>\r\n");
            if (datePicker.Description != null)
            {
                renderComponent.Add(
                    $"<p>{EncodeHtml(datePicker.Description)}</p>");
            }
            renderComponent.Add(
                "</div>\r\n");
        }
        /// <summary>
        /// Builds the inline CSS for absolute placement. Example: offset (10, 20), geometry X 5, Y
        /// 8, width 100, height 30 gives "position: absolute; Left:15px; Top:28px; Width:100px;
        /// Height:30px; ".
        /// </summary>
        private string GetPositionStyle(StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            // The trailing space lets the caller append the visibility style directly.
            return (
                $"position: absolute; Left:{x}px; Top:{y}px; Width:{width}px; Height:{height}px; "
            );
        }
        /// <summary>
        /// Convert.ToString turns null into an empty string, so null text is written as nothing.
        /// WebUtility.HtmlEncode escapes characters such as &lt;, &gt;, &amp; and quotes, so the
        /// result can go into element text or a quoted attribute.
        /// </summary>
        private static string EncodeHtml(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }
        /// <summary>
        /// Hidden elements keep their place in the layout because this uses visibility rather than
        /// display.
        /// </summary>
        private string GetVisibilityStyle(bool visibility)
        {
            if (!visibility)
                return "visibility: hidden; ";
            else
                return "";
        }
        /// <summary>
        /// Despite its name, this returns HTML attributes rather than CSS, and they are written
        /// inside the input or select tag. Example: readOnly false, required true, useRange true,
        /// length 50, enabled false gives "required maxlength=\"50\" disabled ".
        /// </summary>
        private string GetValidationStyle(bool readOnly, bool required, bool useRange, int length, bool enabled)
        {
            string style = "";
            if(readOnly)
            {
                style += "readonly ";
            }
            if(required)
            {
                style += "required ";
            }
            if(useRange)
            {
                // length is used only when useRange is set; callers without a range pass false and
                // 0.
                style += $"maxlength=\"{length}\" ";
            }
            if(!enabled)
            {
                style += "disabled ";
            }
            return style;
        }
        /// <summary>
        /// Assembles the document and writes it to path. It must run after the Add methods have
        /// filled renderComponent, because only fragments added by then are written.
        /// </summary>
        public override void Save(string path)
        {
            // The head goes first and the footer last, so every fragment sits between them inside
            // body.
            Head();
            foreach (string component in renderComponent)
            {
                str.AppendLine(component);
            }
            Footer();
            string writerStr = str.ToString();
            // StreamWriter(path) creates the file or overwrites an existing one and writes UTF-8,
            // matching the charset declared in the head.
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine(writerStr);
                sw.Close();
            }
        }
    }
}
