/*
 * Turns a form into one standalone HTML file that displays it with AngularJS. Each page and
 * element override appends body markup to renderComponent. For an element, that markup is a custom
 * tag carrying its pixel position and size. The first time an element kind appears, the override
 * also appends an Angular directive for that tag to renderController. Save then writes the page
 * head, all body markup, a script that creates the 'app' module followed by every directive
 * fragment, and the closing tags, and stores the result in a file. Element text is baked into
 * directive templates through Encode and wrapped in ng-non-bindable, so Angular never evaluates
 * it.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Export.Services.HTML.AngularJS;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace Stimulsoft.Form.Export.Services.HTML.AngularJS
{
    /// <summary>
    /// Output builds up in three lists and a StringBuilder; nothing reaches the disk until Save
    /// runs.
    /// </summary>
    public class ExportToAngularJS : ExportToBase
    {
        /// <summary>
        /// Holds the final document text. Save and the Head, StartScript, EndScript and Footer
        /// helpers append to it, and nothing clears it, so a second Save on the same instance
        /// writes the first document again followed by a new copy.
        /// </summary>
        private StringBuilder str;

        /// <summary>
        /// One body fragment per entry, kept in call order. Save writes each entry on its own line,
        /// so page wrappers and element tags nest exactly as they were added.
        /// </summary>
        List<string> renderComponent = new List<string>();
        /// <summary>
        /// JavaScript fragments that Save joins with no separator. One directive's template is
        /// spread over several entries that must join into a single JavaScript string literal on
        /// one line.
        /// </summary>
        List<string> renderController = new List<string>();

        /// <summary>
        /// Element kinds whose directive is already in renderController; each Add method checks and
        /// records its own key, so every directive name is defined once. The template text is fixed
        /// at that moment, so later elements of the same kind show the first element's label and
        /// options and differ only in position and size.
        /// </summary>
        List<string> addedCompoment = new List<string>();

        private static string Encode(string value)
        {
            // HtmlEncode turns <, >, &, double and single quotes into entities, so the text can
            // neither close a quoted attribute or the surrounding JavaScript string nor open a
            // tag; null is treated as empty.
            string html = WebUtility.HtmlEncode(value ?? "");
            // Backslashes are doubled first, so the backslashes added by the later replacements
            // are not doubled again. Line breaks, including U+2028 and U+2029, which older
            // JavaScript engines treat as line terminators, become escape sequences, because a raw
            // break would end the string literal. For example, a\b, a newline, then c is written
            // as a\\b\nc, which the browser reads back as the original text.
            return html.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        }

        /// <summary>
        /// Opens the document with ng-app='app', which must match the module name created in
        /// StartScript, and loads AngularJS from a CDN before any body markup or directive script.
        /// </summary>
        public void Head()
        {
            str.AppendLine(
@"<!DOCTYPE html>
<html ng-app='app'>
<head>
<meta charset=""utf-8"" />
<title>Export To AngularJS</title>
</head>
<body style=""background-color: lightgray;"">
");
            str.AppendLine("<script src=\"https://ajax.googleapis.com/ajax/libs/angularjs/1.8.2/angular.min.js\"></script>");
        }

        public void Footer()
        {
            str.AppendLine("</body>\r\n</html>");
        }

        public void StartScript()
        {
            // Creates the module with an empty dependency list; every directive fragment written
            // after this registers on the app variable defined here.
            str.AppendLine("<script>\r\n" +
                "var app = angular.module('app', []);\r\n");
        }

        public void EndScript()
        {
            str.AppendLine("</script>\r\n");
        }

        /// <summary>
        /// Wraps a page in two bordered divs. The outer div has the page's full size and a 50px
        /// margin; the inner div is shifted and shrunk by the page padding. An 800 by 600 page with
        /// padding left 20, right 30, top 10 and bottom 10 gives an inner div 750 by 580, moved
        /// 20px right and 10px down.
        /// </summary>
        protected override void AddPage(StiPageElement page, StiRectangleGeometry geometry, Point offset)
        {
            renderComponent.Add (
                "<div style=\"background-color: white;\r\n" +
                "margin: 50px;\r\n" +
                $"width:{geometry.Width}px;\r\n" +
                $"height:{geometry.Height}px;\r\n" +
                "border: solid black 1px;\">\r\n"
            );
            renderComponent.Add (
                $"<div style=\"margin-left: {page.Padding.Left}px;\r\n" +
                $"margin-top: {page.Padding.Top}px;\r\n" +
                $"width:{geometry.Width - page.Padding.Left - page.Padding.Right}px;\r\n" +
                $"height:{geometry.Height - page.Padding.Top - page.Padding.Bottom}px;\r\n" +
                "border: solid black 1px;\">\r\n"
                );
            // Whatever is added to renderComponent while the base handles the page lands between
            // the two opening divs and the two closing tags below, so it nests inside the inner
            // div; both closing tags must stay after this call.
            base.AddPage(page, geometry, offset);
            renderComponent.Add ("</div>\r\n");
            renderComponent.Add("</div>\r\n");
        }

        protected override void AddCheckbox (StiCheckBoxElement checkBox, StiRectangleGeometry geometry, Point offset)
        {
            // The position is the page offset plus the element's own coordinates. Convert.ToInt32
            // rounds a fractional floating-point value to the nearest integer with halves going to
            // even, so 10.5 gives 10 and 11.5 gives 12.
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("checkBox"))
            {
                // Opens the directive definition. The four '@' bindings read position strings from
                // the tag's attributes, restrict 'E' matches the directive as an element, and
                // replace swaps the tag for the template's root div, so the template needs exactly
                // one root. The fragment ends inside an open JavaScript string after template:,
                // and the following fragments continue it.
                renderController.Add(
                @"app.directive('stiCheckBox', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                // Right, and any alignment other than Left, put the box before its label; Left
                // puts the label first. The label text doubles as the input id, so the label's for
                // attribute targets the box and clicking the text toggles it. InitialState adds
                // the checked attribute.
                if (checkBox.LabelAlignment == StiLabelAlignment.Right)
                {
                    renderController.Add($"<input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{Encode(checkBox.Label)}' ng-non-bindable><label for='{Encode(checkBox.Label)}' ng-non-bindable>{Encode(checkBox.Label)}</label>");
                }
                else if (checkBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add($"<label for='{Encode(checkBox.Label)}' ng-non-bindable>{Encode(checkBox.Label)}</label><input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{Encode(checkBox.Label)}' ng-non-bindable>");
                }
                else
                {
                    renderController.Add($"<input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{Encode(checkBox.Label)}' ng-non-bindable><label for='{Encode(checkBox.Label)}' ng-non-bindable>{Encode(checkBox.Label)}</label>");
                }

                // Closes the template's root div and then the JavaScript string, adding the comma
                // that separates template from link in the object literal.
                renderController.Add(@"</div>"",
");

                // Copies the raw attribute values onto the isolated scope, so {{left}} and the
                // others in the template resolve to strings such as 120px.
                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("checkBox");
            }

            // Every checkbox gets its own tag with its own position. For offset (10,20), X 100 and
            // Y 40, this emits left="110px" top="60px".
            renderComponent.Add($"<sti-check-box left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-check-box>");
        }


        protected override void AddCombobox(StiComboBoxElement comboBox, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            // Options must not be null. "A\nB\nC" gives three options, and an empty string gives
            // one empty option. Text using \r\n keeps a trailing carriage return on each piece,
            // which Encode writes as \r.
            string[] options = comboBox.Options.Split('\n');

            if (!addedCompoment.Contains("comboBox"))
            {
                renderController.Add(
@"app.directive('stiComboBox', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );
                renderController.Add($"<div ng-non-bindable>{Encode(comboBox.Label)}</div>");
                // The label serves as both name and id of the select, encoded like the visible
                // text.
                renderController.Add($"<select name='{Encode(comboBox.Label)}' id='{Encode(comboBox.Label)}' ng-non-bindable>");

                foreach(string option in options)
                {
                    // Each option's value and visible text are the same encoded string.
                    renderController.Add($"<option value='{Encode(option)}'>{Encode(option)}</option>");
                }
                
                renderController.Add("</select>");

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("comboBox");
            }

            renderComponent.Add($"<sti-combo-box left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-combo-box>");
        }


        protected override void AddDatepicker(StiDateTimeBoxElement datePicker, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("datePicker"))
            {
                // Here the label and the date input are joined into the opening fragment inside an
                // ng-non-bindable div that the fragment also closes. The input's value is the
                // default string form of DateValue, encoded like the label.
                renderController.Add(
@"app.directive('stiDatePicker', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'><div ng-non-bindable>" +
$"<div>{Encode(datePicker.Label)}</div>" +
$"<input type='date' id='{Encode(datePicker.Label)}' value='{Encode($"{datePicker.DateValue}")}'></div>"
                );

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("datePicker");
            }

            renderComponent.Add($"<sti-date-picker left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-date-picker>");
        }


        protected override void AddDescription(StiLineElement description, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("Description"))
            {
                // Label becomes the heading and Description the paragraph below it; both are
                // encoded and kept non-bindable.
                renderController.Add(
@"app.directive('stiDescription', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>" +
$"<h2 ng-non-bindable>{Encode(description.Label)}</h2>" +
$"<p ng-non-bindable>{Encode(description.Description)}</p>"
                );

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("Description");
            }

            renderComponent.Add($"<sti-description left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-description>");
        }


        protected override void AddListbox(StiListBoxElement listBox, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            // Split the same way as combo box options: each '\n' starts a new entry, and Options
            // must not be null.
            string[] options = listBox.Options.Split('\n');

            if (!addedCompoment.Contains("listBox"))
            {
                renderController.Add(
@"app.directive('stiListBox', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                if (listBox.LabelAlignment == StiLabelAlignment.Right)
                {
                    renderController.Add($"<span ng-non-bindable>{Encode(listBox.Label)}</span>");
                    renderController.Add($"<textarea ng-non-bindable>");
                    foreach(var op in options)
                    {
                        renderController.Add(Encode(op));
                    }
                    renderController.Add($"</textarea>");
                    renderController.Add($"<span ng-non-bindable>{Encode(listBox.Label)}</span>");
                }
                else if (listBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add($"<span ng-non-bindable>{Encode(listBox.Label)}</span>");
                    renderController.Add($"<textarea ng-non-bindable>");
                    foreach (var op in options)
                    {
                        renderController.Add(Encode(op));
                    }
                    renderController.Add($"</textarea>");
                }
                else
                {
                    renderController.Add($"<div ng-non-bindable>{Encode(listBox.Label)}</div>");
                    renderController.Add($"<textarea ng-non-bindable>");
                    foreach (var op in options)
                    {
                        renderController.Add(Encode(op));
                    }
                    renderController.Add($"</textarea>");
                }

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("listBox");
            }

            renderComponent.Add($"<sti-list-box left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-list-box>");
        }


        protected override void AddMultipleselection(StiMultipleSelectionElement multipleSelection, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("multipleSelection"))
            {
                renderController.Add(
@"app.directive('stiMultipleSelection', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                renderController.Add($"<div ng-non-bindable>{Encode(multipleSelection.Label)}</div>");

                // Each option becomes its own checkbox whose id, label target and text all come
                // from the option's string form, so clicking an option's text toggles its box.
                foreach (var input in multipleSelection.Options)
                {
                    renderController.Add($"<div ng-non-bindable><input type = 'checkbox' id = '{Encode($"{input}")}'><label for= '{Encode($"{input}")}'>{Encode($"{input}")}</label></div>");
                }

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("multipleSelection");
            }

            renderComponent.Add($"<sti-multiple-selection left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-multiple-selection>");
        }


        protected override void AddNumberbox(StiNumberBoxElement numberBox, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            // Spaces become underscores so the label can serve as the input's id and name, which
            // must not contain spaces; "Total amount" gives Total_amount. The visible text keeps
            // the original label. Label must not be null, because Replace runs before Encode's
            // null handling.
            string newLabel = numberBox.Label.Replace(" ", "_");

            if (!addedCompoment.Contains("numberBox"))
            {
                renderController.Add(
@"app.directive('stiNumberBox', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                // Right places the number input before its label and Left places it after; any
                // other alignment puts the label in a div above the input.
                if (numberBox.LabelAlignment == StiLabelAlignment.Right)
                {
                    renderController.Add($"<input type='number' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{numberBox.InitialValue}")}' ng-non-bindable><span ng-non-bindable>{Encode(numberBox.Label)}</span>");
                }
                else if (numberBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add($"<span ng-non-bindable>{Encode(numberBox.Label)}</span><input type='number' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{numberBox.InitialValue}")}' ng-non-bindable>");
                }
                else
                {
                    renderController.Add($"<div ng-non-bindable>{Encode(numberBox.Label)}</div>" +
                        $"<input type='number' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{numberBox.InitialValue}")}' ng-non-bindable>");
                }

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("numberBox");
            }

            renderComponent.Add($"<sti-number-box left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-number-box>");
        }


        protected override void AddPanel(StiPanelElement panel, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("Panel"))
            {
                // The fieldset is left bindable so its style picks up the scope's width and
                // height. In this C# interpolated string, {{{{ and }}}} produce {{ and }}, so the
                // output reads {{width}}. Only the legend is marked non-bindable.
                renderController.Add(
@"app.directive('stiPanel', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>" +
$"<fieldset style='width: {{{{width}}}};height:{{{{height}}}};'><legend ng-non-bindable>{Encode(panel.Label)}</legend></fieldset>"
                );

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("Panel");
            }

            renderComponent.Add($"<sti-panel left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-panel>");
        }


        protected override void AddSignature(StiSignatureElement signature, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
        }


        protected override void AddSingleselection(StiSingleSelectionElement singleSelection, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);

            if (!addedCompoment.Contains("singleSelection"))
            {
                renderController.Add(
@"app.directive('stiSingleSelection', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                renderController.Add($"<div ng-non-bindable>{Encode(singleSelection.Label)}</div>");
                renderController.Add($"<div ng-non-bindable>");
                // All radios share the label as their name, which makes them a single group in
                // which choosing one clears the others.
                foreach (var input in singleSelection.Options)
                {
                    renderController.Add($"<div><input type = 'radio' name = '{Encode(singleSelection.Label)}'><label for= '{Encode(singleSelection.Label)}'>{Encode($"{input}")}</label></div>");
                }
                renderController.Add($"</div>");

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("singleSelection");
            }

            renderComponent.Add($"<sti-single-selection left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-single-selection>");
        }


        protected override void AddTextbox(StiTextBoxElement textBox, StiRectangleGeometry geometry, Point offset)
        {
            int x = offset.X + Convert.ToInt32(geometry.X);
            int y = offset.Y + Convert.ToInt32(geometry.Y);
            int width = Convert.ToInt32(geometry.Width);
            int height = Convert.ToInt32(geometry.Height);
            // As in AddNumberbox, spaces become underscores for the id and name only, and Label
            // must not be null.
            string newLabel = textBox.Label.Replace(" ", "_");

            if (!addedCompoment.Contains("textBox"))
            {
                renderController.Add(
@"app.directive('stiTextBox', function () {
return {
scope: {
left:'@',
top:'@',
width:'@',
height:'@'
},
restrict:'E',
replace:true,
transclude:true,
template: ""<div style ='position: absolute;left:{{left}};top:{{top}};width:{{width}};height:{{height}};'>"
                );

                // Same three layouts as the number box, with a text input whose value is the
                // string form of InitialValue.
                if (textBox.LabelAlignment == StiLabelAlignment.Right)
                {
                    renderController.Add($"<input type='text' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{textBox.InitialValue}")}' ng-non-bindable>" + $"<span ng-non-bindable>{Encode(textBox.Label)}</span>");
                }
                else if (textBox.LabelAlignment == StiLabelAlignment.Left)
                {
                    renderController.Add($"<span ng-non-bindable>{Encode(textBox.Label)}</span>" + $"<input type='text' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{textBox.InitialValue}")}' ng-non-bindable>");
                }
                else
                {
                    renderController.Add($"<div ng-non-bindable>{Encode(textBox.Label)}</div>" + $"<input type='text' id='{Encode(newLabel)}' name='{Encode(newLabel)}' value='{Encode($"{textBox.InitialValue}")}' ng-non-bindable>");
                }

                renderController.Add(@"</div>"",
");

                renderController.Add(@"link: function($scope, element, attrs) {
$scope.left = attrs.left;
$scope.top = attrs.top;
$scope.width = attrs.width;
$scope.height = attrs.height;
}
};
});
");
                addedCompoment.Add("textBox");
            }

            renderComponent.Add($"<sti-text-box left=\"{x}px\" top=\"{y}px\" width=\"{width}px\" height=\"{height}px\"></sti-text-box>");
        }


        /// <summary>
        /// Writes in a fixed order: the head and AngularJS script, every body fragment, the module
        /// and directive script, then the closing tags. The directives come after the markup in the
        /// file, but Angular compiles the page only once the document has loaded, so the custom
        /// tags are still matched.
        /// </summary>
        public override void Save(string path)
        {
            Head();

            foreach(var tag in renderComponent)
            {
                str.AppendLine(tag);
            }

            StartScript();

            foreach (var controller in renderController)
            {
                // Append rather than AppendLine, so the fragments of one template join into a
                // single JavaScript string literal.
                str.Append(controller);
            }

            EndScript();

            Footer();

            string result = str.ToString();
            // This StreamWriter constructor creates the file or overwrites an existing one and
            // writes UTF-8 without a byte-order mark, matching the charset declared in Head.
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine(result);
                sw.Close();
            }
        }

        /// <summary>
        /// Only the StringBuilder is created here; the lists are initialized at their declarations,
        /// and the form goes to the base class.
        /// </summary>
        public ExportToAngularJS(StiFormElement form) : base(form)
        {
            str = new StringBuilder();
        }
    }
}
