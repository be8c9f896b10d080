/*
 * Turns a form into a single HTML page that draws each element with React. Each Add override gets
 * an element with its geometry and a parent offset. It appends an absolutely positioned
 * placeholder div to renderComponent, and appends a React class plus the ReactDOM.render call that
 * mounts it to renderController. AddPage wraps whatever is added during the base page call in two
 * nested page divs. Save then writes the head, the placeholder markup, one text/babel script
 * holding every controller chunk, and the footer that loads React, ReactDOM and Babel, into the
 * file at the given path. Labels, options and initial values go through Encode before they enter
 * the markup.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Export.Services.HTML;
using Stimulsoft.Form.Properties;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System;




namespace Stimulsoft.Form.Export.Services.HTML.ReactJS
{
    /// <summary>
    /// State lives in the four fields below. Within this class, str is filled only through Save and
    /// its helpers, and the three lists only by the Add overrides.
    /// </summary>
    public class ExportToReactJS : ExportToBase
    {
        /// <summary>
        /// Receives the finished page text during Save. It is never cleared, so a second Save on
        /// the same instance writes the whole page again after the first copy.
        /// </summary>
        StringBuilder str;

        /// <summary>
        /// Body markup in output order: page divs and element placeholders. Its Count when an
        /// element is handled becomes the number in that element's id and is also the index its
        /// placeholder takes. For example, after one page opening (two entries), the first combo
        /// box gets sti-combo-box-2 at index 2.
        /// </summary>
        List<string> renderComponent = new List<string>();
        /// <summary>
        /// Ids whose React class and render call have already been emitted. Each Add override
        /// checks it before emitting and records the id afterwards.
        /// </summary>
        List<string> addedCompoment = new List<string>();
        /// <summary>
        /// Script chunks written, in order, into the single text/babel block. Chunks carry their
        /// own line breaks because Save joins them with Append, not AppendLine.
        /// </summary>
        List<string> renderController = new List<string>();
        
        public ExportToReactJS(StiFormElement form) : base(form)
        {
            // Starts empty; nothing is written to it until Save runs.
            str = new StringBuilder();
        }

        /// <summary>
        /// Converts the value with Convert.ToString and replaces each of &amp; &lt; &gt; " ' { }
        /// with a decimal character reference, leaving every other character as it is. Null or
        /// empty text gives an empty string. Braces are included because inside JSX they would open
        /// an expression. Example: a&lt;{b} becomes a&amp;#60;&amp;#123;b&amp;#125;.
        /// </summary>
        private static string Encode(object value)
        {
            var text = Convert.ToString(value);
            if (string.IsNullOrEmpty(text)) return "";
            var sb = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                switch (c)
                {
                    case '&': case '<': case '>': case '"': case '\'': case '{': case '}':
                        // The cast gives the UTF-16 code unit, so '&' becomes &#38; and a double
                        // quote becomes &#34;.
                        sb.Append("&#").Append((int)c).Append(';');
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the document and the body. Save calls it first so the placeholders land inside the
        /// body.
        /// </summary>
        public void Head()
        {
            str.AppendLine("<!DOCTYPE html>" + "\r\n" +
                           "<html ng-app='app'>" + "\r\n" +
                           "<head>" + "\r\n" +
                           "<meta charset=\"utf-8\" />" + "\r\n" +
                           "<title>Export To ReactJS</title>" + "\r\n" +
                           "</head>" + "\r\n" +
                           "<body style=\"background-color: lightgray;\">" + "\r\n");
        }

        /// <summary>
        /// Loads React 17, ReactDOM 17 and Babel standalone from unpkg, then closes body and html.
        /// Save calls it after EndScript, so these tags follow the text/babel block in the file.
        /// </summary>
        public void Footer()
        {
            str.AppendLine("<script crossorigin src=\"https://unpkg.com/react@17/umd/react.production.min.js\"></script>" + "\r\n" +
                           "<script crossorigin src =\"https://unpkg.com/react-dom@17/umd/react-dom.production.min.js\"></script>" + "\r\n" +
                           "<script src =\"https://unpkg.com/@babel/standalone/babel.min.js\"></script>" + "\r\n" +
                           "</body>" + "\r\n" +
                           "</html>");
        }

        public void StartScript()
        {
            // The text/babel type keeps the browser from running the JSX itself; Babel standalone,
            // loaded by Footer, compiles it.
            str.AppendLine("<script type=\"text/babel\">" + "\r\n");
        }

        public void EndScript()
        {
            str.AppendLine("</script>" + "\r\n");
        }

        /// <summary>
        /// Writes two nested divs for a page. The outer one is a white box of the page's full size
        /// with a 50px margin. The inner one is shifted by the left and top padding and shrunk by
        /// the padding on each side. Example: width 800 with left and right padding of 20 gives an
        /// inner width of 760.
        /// </summary>
        protected override void AddPage(StiPageElement page, StiRectangleGeometry geometry, Point offset)
        {
            renderComponent.Add("<div style=\"background-color: white;" + "\r\n" +
                "margin: 50px;" + "\r\n" +
                       string.Format("width:{0}px;" + "\r\n", geometry.Width) +
                       string.Format("height:{0}px;" + "\r\n", geometry.Height) +
                       "border: solid black 1px;\">" + "\r\n");

            renderComponent.Add(string.Format("<div style=\"margin-left: {0}px;" + "\r\n", page.Padding.Left) +
                       string.Format("margin-top: {0}px;" + "\r\n", page.Padding.Top) +
                       string.Format("width:{0}px;" + "\r\n", geometry.Width - page.Padding.Left - page.Padding.Right) +
                       string.Format("height:{0}px;" + "\r\n", geometry.Height - page.Padding.Top - page.Padding.Bottom) +
                       "border: solid black 1px;\">" + "\r\n");

            

            // Anything added to renderComponent during the base call falls between the opening and
            // closing divs, so the call must stay between them. The two closing divs end the inner
            // box, then the outer one.
            base.AddPage(page, geometry, offset);
            renderComponent.Add("</div>" + "\r\n");
            renderComponent.Add("</div>" + "\r\n");
            
        }

        protected override void AddCombobox(StiComboBoxElement comboBox, StiRectangleGeometry geometry, Point offset)
        {
            // Position is the parent offset plus the element's own geometry. If the geometry
            // values are fractional, Convert.ToInt32 rounds half to even, so 10.5 gives 10 and
            // 11.5 gives 12.
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // One option per line of Options. An empty string yields a single empty option, and a
            // null Options throws before anything is added.
            string[] options = comboBox.Options.Split('\n');
            // Each element emits its own class, from its own content, and the ReactDOM.render call
            // that mounts it into its own placeholder. Both sit in a script block of their own, so
            // the class name may repeat, and the id is numbered by the placeholder's place.
            var id = "sti-combo-box-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                // The chunks from here to the render call must be added together and in this
                // order: opening brace, class header, body, closing of render and class, then the
                // render call with the final brace. Save joins them with no separators.
                renderController.Add("{" + "\r\n" + "class StiComboBox extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                renderController.Add("<div>" + Encode(comboBox.Label) + "</div>" + "\r\n");

                // The encoded label serves as both the select's name and its id.
                renderController.Add("<select name='" + Encode(comboBox.Label) + "' id='" + Encode(comboBox.Label) + "'>" + "\r\n");
                foreach (var option in options)
                {
                    // The encoded option text is both the submitted value and the visible text.
                    renderController.Add("<option value='" + Encode(option) + "'>" + Encode(option) + "</option>" + "\r\n");
                }
                renderController.Add("</select>" + "\r\n");

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                // Mounts the class into the div whose id is added to renderComponent at the end of
                // this method. Save writes the script after the body markup, so that div exists
                // when the call runs.
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiComboBox />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            // The placeholder is absolutely positioned at the computed left and top with the
            // element's rounded size. Its index in renderComponent equals the number in its id.
            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Follows the combo box flow. It renders a date input, preceded by the label in its own
        /// div, and uses the encoded label as the input's id.
        /// </summary>
        protected override void AddDatepicker(StiDateTimeBoxElement datePicker, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // Emitted for each date picker. See the combo box for the rule.
            var id = "sti-date-picker-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiDatePicker extends React.Component {" + "\r\n" +
                    "render() {" + "\r\n" +
                    "return (" + "\r\n" +
                    "<div>" + "\r\n");

                // The initial state is encoded and written into the input's defaultValue as it stands.
                renderController.Add("<div><div>" + Encode(datePicker.Label) + "</div>" + "\r\n" +
                    string.Format("<input type='date' id='{0}' defaultValue='{1}'></input></div>" + "\r\n", Encode(datePicker.Label), Encode(datePicker.InitialState)));

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiDatePicker />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Renders the encoded label as a heading and the encoded description text as a paragraph
        /// below it.
        /// </summary>
        protected override void AddDescription(StiLineElement description, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);
            // Emitted for each description element, as for the combo box.
            var id = "sti-description-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiDescription extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                renderController.Add("<h2>" + Encode(description.Label) + "</h2>" + "\r\n" +
                    "<p>" + Encode(description.Description) + "</p>" + "\r\n");

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiDescription />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Renders the label and a textarea filled with the options. LabelAlignment picks where the
        /// label text goes: Left writes it inline both before and after the textarea, Top writes it
        /// inline before, and any other value puts it in its own div above.
        /// </summary>
        protected override void AddListbox(StiListBoxElement listBox, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // Options are split on '\n' as for the combo box.
            string[] options = listBox.Options.Split('\n');
            // Emitted for each list box, as for the combo box.
            var id = "sti-list-box-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiListBox extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                if (listBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add(Encode(listBox.Label));
                    renderController.Add("<textarea>");
                    foreach (var option in options)
                    {
                        renderController.Add(Encode(option));
                    }
                    renderController.Add("</textarea>" + "\r\n");
                    renderController.Add(Encode(listBox.Label));
                }

                else if (listBox.LabelAlignment == StiLabelAlignment.Top)
                {
                    renderController.Add(Encode(listBox.Label));
                    renderController.Add("<textarea>");
                    foreach (var option in options)
                    {
                        renderController.Add(Encode(option));
                    }
                    renderController.Add("</textarea>" + "\r\n");
                }

                else
                {
                    // A div is a block element, so here the label sits on its own line above the
                    // textarea.
                    renderController.Add("<div>" + Encode(listBox.Label) + "</div>");
                    renderController.Add("<textarea>");
                    foreach (var option in options)
                    {
                        renderController.Add(Encode(option));
                    }
                    renderController.Add("</textarea>" + "\r\n");
                }

                // This chunk ends without a line break, so the render call follows the class's
                // closing braces on the same line.
                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiListBox />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Renders the label in a div and one checkbox per option, each in its own div with a
        /// label. The encoded option text is both the checkbox id and the label's for target.
        /// </summary>
        protected override void AddMultipleselection(StiMultipleSelectionElement multipleSelection, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // Emitted for each multiple selection element, as for the combo box.
            var id = "sti-multiple-selection-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiMultipleSelection extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                renderController.Add("<div>" + Encode(multipleSelection.Label) + "</div>");


                // Options is iterated directly here, unlike the combo box and list box, which
                // split a string on newlines.
                foreach (var option in multipleSelection.Options)
                {
                    renderController.Add("<div>" + "\r\n" +
                        "<input type = 'checkbox' id = '" + Encode(option) + "'></input>" + "\r\n" +
                        "<label for= '" + Encode(option) + "'>" + Encode(option) + "</label>" + "\r\n" +
                        "</div>" + "\r\n");
                }

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiMultipleSelection />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Renders a number input whose id and name come from the label with spaces turned into
        /// underscores, so 'Unit price' gives Unit_price. The plain encoded label is shown as text.
        /// A null Label throws at the Replace call.
        /// </summary>
        protected override void AddNumberbox(StiNumberBoxElement numberBox, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // Only literal spaces are replaced, and this happens before Encode, so other
            // characters are still encoded afterwards.
            string label = Encode(numberBox.Label.Replace(" ", "_"));
            // Emitted for each number box, as for the combo box.
            var id = "sti-number-box-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiNumberBox extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                // Left writes the label text after the input, Top writes it inline before the
                // input, and any other alignment puts it in a div above.
                if (numberBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    // With defaultValue, React leaves the input uncontrolled and starts it at the
                    // encoded initial value.
                    renderController.Add(string.Format("<input type='number' id='{0}' name='{1}' defaultValue='{2}'></input>{3}" + "\r\n", label, label, Encode(numberBox.InitialValue), Encode(numberBox.Label)));
                }

                else if (numberBox.LabelAlignment == StiLabelAlignment.Top)
                {
                    renderController.Add(string.Format("{0}<input type='number' id='{1}' name='{2}' defaultValue='{3}'></input>" + "\r\n", Encode(numberBox.Label),label, label, Encode(numberBox.InitialValue)));
                }

                else
                {
                    renderController.Add("<div>" + Encode(numberBox.Label) + "</div>" + "\r\n" +
                        string.Format("<input type='number' id='{0}' name='{1}' defaultValue='{2}'></input>" + "\r\n", label, label, Encode(numberBox.InitialValue)));
                }

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiNumberBox />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Renders a fieldset with the panel's encoded label as its legend; the fieldset holds no
        /// other markup.
        /// </summary>
        protected override void AddPanel(StiPanelElement panel, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);
            // Emitted for each panel, as for the combo box. The fieldset is sized from the panel's
            // width and height.
            var id = "sti-panel-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiPanel extends React.Component {" + "\r\n" +
                 "render() {" + "\r\n" +
                 "return (" + "\r\n" +
                 "<div>" + "\r\n");

                // These width and height values are the same rounded numbers used for the
                // placeholder, so the fieldset matches its size.
                renderController.Add(string.Format("<fieldset style=\"Width: {0}px;" + "\r\n", width) +
                    string.Format("Height:{0}px;\">" + "\r\n", height) +
                    "<legend>" + Encode(panel.Label) + "</legend>" + "\r\n" +
                    "</fieldset>" + "\r\n");

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiPanel />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        protected override void AddSignature(StiSignatureElement signature, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);
        }

        /// <summary>
        /// Renders the label and one radio button per option. Every radio shares the encoded label
        /// as its name, which puts them in one group where the browser keeps at most one checked.
        /// </summary>
        protected override void AddSingleselection(StiSingleSelectionElement singleSelection, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);

            // Emitted for each single selection element, as for the combo box.
            var id = "sti-single-selection-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiSingleSelection extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                renderController.Add("<div>" + Encode(singleSelection.Label) + "</div>" + "\r\n");

                foreach (var option in singleSelection.Options)
                {
                    renderController.Add("<div>" + "\r\n" +
                        "<input type = 'radio' name = '" + Encode(singleSelection.Label) + "'></input>" + "\r\n" +
                        "<label for= '" + Encode(singleSelection.Label) + "'>" + Encode(option) + "</label>" + "\r\n" +
                        "</div>" + "\r\n");
                }

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiSingleSelection />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Same layout and id rules as the number box, but with a text input.
        /// </summary>
        protected override void AddTextbox(StiTextBoxElement textBox, StiRectangleGeometry geometry, Point offset)
        {
            var left = offset.X + Convert.ToInt32(geometry.X);
            var top = offset.Y + Convert.ToInt32(geometry.Y);
            var width = Convert.ToInt32(geometry.Width);
            var height = Convert.ToInt32(geometry.Height);
            string label = Encode(textBox.Label.Replace(" ", "_"));
            // Emitted for each text box, as for the combo box.
            var id = "sti-text-box-" + renderComponent.Count;
            if (!addedCompoment.Contains(id))
            {
                renderController.Add("{" + "\r\n" + "class StiTextBox extends React.Component {" + "\r\n" +
                "render() {" + "\r\n" +
                "return (" + "\r\n" +
                "<div>" + "\r\n");

                if (textBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add("<input type='text' id='" + label + "' name='" + label + "' defaultValue='" + Encode(textBox.InitialValue) + "'></input>" + Encode(textBox.Label) + "\r\n");
                }
                else if (textBox.LabelAlignment == StiLabelAlignment.Top)
                {
                    // This branch quotes attributes with double quotes. Encode turns any double
                    // quote in the values into &#34;, so the values cannot end the attribute
                    // early.
                    renderController.Add(Encode(textBox.Label) + "\r\n" +
                    "<input type=\"text\" id=\"" + label + "\" name=\"" + label + "\" defaultValue=\"" + Encode(textBox.InitialValue) + "\"></input>" + "\r\n");
                }
                else
                {
                    renderController.Add("<div>" + Encode(textBox.Label) + "</div>" + "\r\n" +
                    "<input type='text' id='" + label + "' name='" + label + "' defaultValue='" + Encode(textBox.InitialValue) + "'></input>" + "\r\n");
                }

                renderController.Add("</div>" + "\r\n);" + "\r\n } \r\n }" + "\r\n");
                renderController.Add("ReactDOM.render(" + "\r\n" +
                    "<StiTextBox />," + "\r\n" +
                    "document.getElementById(\"" + id + "\")" + "\r\n" +
                " ) " + "\r\n" + "}" + "\r\n");
                addedCompoment.Add(id);
            }

            renderComponent.Add(string.Format("<div id=\"" + id + "\" style=\"position: absolute;" + "left:{0}px;top:{1}px;width:{2}px;height:{3}px;\"></div>", left, top, width, height));
        }

        /// <summary>
        /// Assembles the page in a fixed order: head, each placeholder on its own line, the script
        /// with every controller chunk joined as is, the script end and the footer. The body markup
        /// must come before the script so the render calls find their target divs. The StreamWriter
        /// creates or overwrites the file at path using its default UTF-8 encoding.
        /// </summary>
        public override void Save(string path)
        {
            Head();
            foreach (var component in renderComponent)
            {
                str.AppendLine(component);
            }

            StartScript();
            foreach (var controller in renderController)
            {
                // Append, not AppendLine, because the chunks already hold their own line breaks
                // and a class split over several chunks must stay contiguous.
                str.Append(controller);
            }
            EndScript();
            Footer();

            var text = str.ToString();
            using (var sw = new StreamWriter(path))
            {
                // WriteLine adds one more line break after the text. The using block disposes the
                // writer even if writing throws.
                sw.WriteLine(text);
                sw.Close();
            }
        }
    }
}
