/*
 * Turns a form into one standalone HTML page whose controls are Vue 3 components loaded from a
 * CDN. The Add* overrides turn an element's geometry into pixel coordinates and queue a positioned
 * custom tag. The first time a control kind appears, they also register that kind's component and
 * template. Three lists hold that output: instance tags for the mounted root, template markup, and
 * app.component registrations, with addedCompoment recording which kinds are already registered.
 * Save runs after the elements have been added; it stitches the lists together in document order,
 * appends them to a shared builder and writes the page to a file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Net;
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Properties;
using System.Text;

namespace Stimulsoft.Form.Export.Services.HTML.VueJS
{
	public class ExportToVueJS : ExportToBase
	{
		/// <summary>
		/// Instance tags and page wrapper divs, in the order they were added; Save places them
		/// inside the div the Vue app mounts on.
		/// </summary>
		List<string> renderComponent = new List<string>();
		/// <summary>
		/// Kind keys such as "checkBox" or "Panel" that already have a registration and template;
		/// later elements of the same kind reuse them and add only a tag.
		/// </summary>
		List<string> addedCompoment = new List<string>();
    /// <summary>
    /// JavaScript app.component calls, one per registered kind; Save emits them between createApp
    /// and mount.
    /// </summary>
    List<string> renderController = new List<string>();
    /// <summary>
    /// Fragments of template markup; one template can span several entries, and Save writes each
    /// entry on its own line.
    /// </summary>
    List<string> renderTemplate = new List<string>();
    /// <summary>
    /// Holds the whole page as Save assembles it; it is never reset, so every Save call appends
    /// after whatever earlier calls built.
    /// </summary>
    StringBuilder str;

    public ExportToVueJS(StiFormElement form) : base(form)
    {
      str = new StringBuilder();
    }

    /// <summary>
    /// Converts the value to a string and HTML-encodes it, so quotes and angle brackets in labels
    /// cannot break the attribute or element they are placed in; Convert.ToString turns null into
    /// an empty string.
    /// </summary>
    private static string Encode(object value)
    {
      return WebUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// Opens the document and loads Vue from unpkg; Save calls it first, so the script tag precedes
    /// all markup that uses Vue.
    /// </summary>
    public void Head()
    {
      str.AppendLine(@"<!DOCTYPE html>
<html ng-app='app'>
<head>
<meta charset=""utf-8"" />
<script src=""https://unpkg.com/vue@next""></script>
<title>Export To VueJS</title>
</head>
<body style=""background-color: lightgray;"">
");
    }
    public void Footer()
    {
      str.AppendLine(@"</body>
</html>");
    }

    /// <summary>
    /// Creates the app object that every registration emitted after this call attaches to, so it
    /// must come before the renderController output.
    /// </summary>
    public void StartScript()
    {
      str.AppendLine(@"<script>
const app = Vue.createApp({});
");
    }

    /// <summary>
    /// Mounting last compiles the #app root once all components are registered; a tag whose
    /// component is registered after mount would not render.
    /// </summary>
    public void EndScript()
    {
      str.AppendLine(@"app.mount('#app');
</script>
");
    }

    /// <summary>
    /// Wraps the page's content in two nested divs: an outer one sized to the page, and an inner
    /// one shifted by the top and left padding and shrunk by the padding on all four sides.
    /// </summary>
    protected override void AddPage(StiPageElement page, StiRectangleGeometry geometry, Point offset)
    {
      #region page 
      renderComponent.Add(@"<div style=""background-color: white;
margin: 50px;
" + $"width:{geometry.Width}px;\r\n" + $"height:{geometry.Height}px;\r\n" + @"border: solid black 1px;"">
");
      // Inner size is the page size minus the padding: a width of 800 with left and right padding
      // of 20 gives 760px.
      renderComponent.Add($@"<div style=""margin-left: {page.Padding.Left}px;
" + $"margin-top: {page.Padding.Top}px;\r\n" + $"width:{geometry.Width - page.Padding.Left - page.Padding.Right}px;\r\n" + $"height:{geometry.Height - page.Padding.Top - page.Padding.Bottom}px;\r\n" + @"border: solid black 1px;"">
");
      // Anything the base call adds to renderComponent lands between the opening divs above and
      // the closing divs below.
      base.AddPage(page, geometry, offset);
      renderComponent.Add(@"</div>
");
      renderComponent.Add(@"</div>
");
      #endregion
    }

    /// <summary>
    /// Places a shared sti-check-box component; its label, alignment and checked state are fixed by
    /// the first check box seen, and later ones change only position and size.
    /// </summary>
    protected override void AddCheckbox(StiCheckBoxElement checkBox, StiRectangleGeometry geometry, Point offset)
    {
      // Converts to pixels by adding the offset to the geometry rounded with Convert.ToInt32,
      // which rounds halves to even: offset X 10 plus geometry X 30.5 gives 40, and 31.5 gives 42.
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      // Registers the component and writes its template only once per export, keyed by this
      // string.
      if (!addedCompoment.Contains("checkBox"))
      {
        // The props receive strings that already carry "px", so the template's style binding uses
        // them as CSS values unchanged.
        renderController.Add($@"app.component('sti-check-box',{{
template:'#sti-check-box',
props:['left','top','width','height']
}});
");
        renderTemplate.Add($@"<template id='sti-check-box'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        // The encoded label serves as the checkbox id, the label's for target and the visible text
        // alike.
        string checkBoxLabel = Encode(checkBox.Label);
        // Right puts the box before its label and Left puts the label first; any other alignment
        // uses the same order as Right.
        if (checkBox.LabelAlignment == StiLabelAlignment.Right)
        {
          renderTemplate.Add($"<input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{checkBoxLabel}'><label for='{checkBoxLabel}'>{checkBoxLabel}</label>");
        }
        else if (checkBox.LabelAlignment == StiLabelAlignment.Left)
        {
          renderTemplate.Add($"<label for='{checkBoxLabel}'>{checkBoxLabel}</label><input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{checkBoxLabel}'>");
        }
        else
        {
          renderTemplate.Add($"<input type='checkbox' {(checkBox.InitialState ? "checked " : "")}id='{checkBoxLabel}'><label for='{checkBoxLabel}'>{checkBoxLabel}</label>");
        }
        renderTemplate.Add(@"</div>
</template>
");

        addedCompoment.Add("checkBox");
      }

      // Emits the instance with its own coordinates, for example left="40px" top="25px", whether
      // or not the component was just registered.
      renderComponent.Add($@"<sti-check-box left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-check-box>");
    }

    protected override void AddCombobox(StiComboBoxElement comboBox, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);
      // Options are split on line feeds only: "Red\nGreen" gives two options, and an empty string
      // gives one empty option.
      string[] options = comboBox.Options.Split('\n');

      if (!addedCompoment.Contains("comboBox"))
      {
        renderController.Add($@"app.component('sti-combo-box',{{
template:'#sti-combo-box',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-combo-box'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        renderTemplate.Add("<div>" + Encode(comboBox.Label) + "</div>");
        // The encoded label is used as both the name and the id of the select.
        renderTemplate.Add("<select name='" + Encode(comboBox.Label) + "' id='" + Encode(comboBox.Label) + "'>");
        // Options are baked into the template, so every combo box on the form shows the first
        // combo box's options.
        foreach (string option in options)
        {
          renderTemplate.Add("<option value='" + Encode(option) + "'>" + Encode(option) + "</option>");
        }
        renderTemplate.Add("</select>");
        renderTemplate.Add("</div>\r\n</template>\r\n");

        addedCompoment.Add("comboBox");
      }

      renderComponent.Add($@"<sti-combo-box left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-combo-box>");
    }

    /// <summary>
    /// Renders a labelled date input whose id comes from the label; the template, including the
    /// initial value, comes from the first date picker.
    /// </summary>
    protected override void AddDatepicker(StiDateTimeBoxElement datePicker, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      if (!addedCompoment.Contains("datePicker"))
      {
        renderController.Add($@"app.component('sti-date-picker',{{
template:'#sti-date-picker',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-date-picker'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        // The input's value is InitialState passed through Convert.ToString and encoded, so it is
        // whatever string form that value has.
        renderTemplate.Add($@"<div><div>" + Encode(datePicker.Label) + @"</div>
" + $"<input type='date' id='{Encode(datePicker.Label)}' value='{Encode(datePicker.InitialState)}'></div>\r\n");

        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("datePicker");
      }

      renderComponent.Add($@"<sti-date-picker left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-date-picker>");
    }

    /// <summary>
    /// Renders a heading from Label and a paragraph from Description, both fixed by the first
    /// description element.
    /// </summary>
    protected override void AddDescription(StiLineElement description, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      if (!addedCompoment.Contains("Description"))
      {
        renderController.Add($@"app.component('sti-description',{{
template:'#sti-description',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-description'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        renderTemplate.Add("<h2>" + Encode(description.Label) + "</h2><p>" + Encode(description.Description) + "</p>");
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("Description");
      }

      renderComponent.Add($@"<sti-description left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-description>");
    }
    /// <summary>
    /// Shows the options as text inside a textarea rather than a select; the label position follows
    /// LabelAlignment.
    /// </summary>
    protected override void AddListbox(StiListBoxElement listBox, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);
      // Splits options on line feeds in the same way the combo box does.
      string[] options = listBox.Options.Split('\n');

      if (!addedCompoment.Contains("listBox"))
      {
        renderController.Add($@"app.component('sti-list-box',{{
template:'#sti-list-box',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-list-box'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        if (listBox.LabelAlignment == StiLabelAlignment.Right)
        {
          renderTemplate.Add(Encode(listBox.Label));
          renderTemplate.Add("<textarea>");
          // Each option becomes its own template entry, and Save writes each entry on its own
          // line, so the options appear one per line inside the textarea.
          foreach (string option in options)
          {
            renderTemplate.Add(Encode(option));
          }
          renderTemplate.Add("</textarea>");
          renderTemplate.Add(Encode(listBox.Label));
        }
        else if (listBox.LabelAlignment == StiLabelAlignment.Left)
        {
          renderTemplate.Add(Encode(listBox.Label));
          renderTemplate.Add("<textarea>");
          foreach (string option in options)
          {
            renderTemplate.Add(Encode(option));
          }
          renderTemplate.Add("</textarea>");
        }
        else
        {
          renderTemplate.Add("<div>" + Encode(listBox.Label) + "</div>");
          renderTemplate.Add("<textarea>");
          foreach (string option in options)
          {
            renderTemplate.Add(Encode(option));
          }
          renderTemplate.Add("</textarea>");
        }
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("listBox");
      }

      renderComponent.Add($@"<sti-list-box left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-list-box>");
    }
    /// <summary>
    /// Renders one labelled checkbox per option, with the encoded option text as both id and label
    /// target.
    /// </summary>
    protected override void AddMultipleselection(StiMultipleSelectionElement multipleSelection, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      if (!addedCompoment.Contains("multipleSelection"))
      {
        renderController.Add($@"app.component('sti-multiple-selection',{{
template:'#sti-multiple-selection',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-multiple-selection'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        renderTemplate.Add("<div>" + Encode(multipleSelection.Label) + "</div>");
        // Options here are enumerated directly as strings, not split from a single text value.
        foreach (string option in multipleSelection.Options)
        {
          renderTemplate.Add("<div><input type = 'checkbox' id = '" + Encode(option) + "'><label for= '" + Encode(option) + "'>" + Encode(option) + "</label></div>");
        }
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("multipleSelection");
      }

      renderComponent.Add($@"<sti-multiple-selection left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-multiple-selection>");
    }
    /// <summary>
    /// Renders a number input with the initial value; the label text comes before or after it
    /// depending on LabelAlignment, or sits in a div above it otherwise.
    /// </summary>
    protected override void AddNumberbox(StiNumberBoxElement numberBox, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);
      // Spaces become underscores for the id and name: "Total amount" becomes "Total_amount"; the
      // visible label keeps its spaces.
      string label = numberBox.Label.Replace(" ", "_");

      if (!addedCompoment.Contains("numberBox"))
      {
        renderController.Add($@"app.component('sti-number-box',{{
template:'#sti-number-box',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-number-box'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        if (numberBox.LabelAlignment == StiLabelAlignment.Right)
        {
          renderTemplate.Add($"<input type='number' id='{Encode(label)}' name='{Encode(label)}' value='{Encode(numberBox.InitialValue)}'>{Encode(numberBox.Label)}");
        }
        else if (numberBox.LabelAlignment == StiLabelAlignment.Left)
        {
          renderTemplate.Add($"{Encode(numberBox.Label)}<input type='number' id='{Encode(label)}' name='{Encode(label)}' value='{Encode(numberBox.InitialValue)}'>");
        }
        else
        {
          renderTemplate.Add("<div>" + Encode(numberBox.Label) + "</div>" +
          $"<input type='number' id='{Encode(label)}' name='{Encode(label)}' value='{Encode(numberBox.InitialValue)}'>");
        }
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("numberBox");
      }

      renderComponent.Add($@"<sti-number-box left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-number-box>");
    }
    /// <summary>
    /// Renders a titled fieldset the same size as the component; it has no content of its own, so
    /// other elements appear over it only through their own absolute coordinates.
    /// </summary>
    protected override void AddPanel(StiPanelElement panel, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      if (!addedCompoment.Contains("Panel"))
      {
        renderController.Add($@"app.component('sti-panel',{{
template:'#sti-panel',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-panel'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        renderTemplate.Add($"<fieldset v-bind:style=\"{{width: width, height: height}}\"><legend>{Encode(panel.Label)}</legend>\r\n</fieldset>\r\n"); //ширина и высота задается, потому что не растягиваются при добавлении элементов
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("Panel");
      }

      renderComponent.Add($@"<sti-panel left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-panel>");
    }
    protected override void AddSignature(StiSignatureElement signature, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);
    }
    /// <summary>
    /// Renders one radio button per option; they all share the encoded label as their name, which
    /// groups them so only one can be chosen.
    /// </summary>
    protected override void AddSingleselection(StiSingleSelectionElement singleSelection, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);

      if (!addedCompoment.Contains("singleSelection"))
      {
        renderController.Add($@"app.component('sti-single-selection',{{
template:'#sti-single-selection',
props:['left','top','width','height']
}});
");

        renderTemplate.Add($@"<template id='sti-single-selection'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        renderTemplate.Add("<div>" + Encode(singleSelection.Label) + "</div>");
        renderTemplate.Add("<div>");
        foreach (string option in singleSelection.Options)
        {
          renderTemplate.Add("<div><input type = 'radio' name = '" + Encode(singleSelection.Label) + "'><label for= '" + Encode(singleSelection.Label) + "'>" + Encode(option) + "</label></div>");
        }
        renderTemplate.Add("</div>");
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("singleSelection");
      }

      renderComponent.Add($@"<sti-single-selection left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-single-selection>");

    }
    /// <summary>
    /// Renders a text input with its initial value; the label placement follows the same three-way
    /// LabelAlignment choice as the number box.
    /// </summary>
    protected override void AddTextbox(StiTextBoxElement textBox, StiRectangleGeometry geometry, Point offset)
    {
      int x = offset.X + Convert.ToInt32(geometry.X);
      int y = offset.Y + Convert.ToInt32(geometry.Y);
      int width = Convert.ToInt32(geometry.Width);
      int height = Convert.ToInt32(geometry.Height);
      // As in the number box, spaces in the label become underscores for the id and name
      // attributes.
      string label = textBox.Label.Replace(" ", "_");

      if (!addedCompoment.Contains("textBox"))
      {
        renderController.Add($@"app.component('sti-text-box',{{
template:'#sti-text-box',
props:['left','top','width','height']
}});
");
        renderTemplate.Add($@"<template id='sti-text-box'>
<div v-bind:style=""{{position: 'absolute', left: left, top: top, width: width, height: height}}"">");
        if (textBox.LabelAlignment == StiLabelAlignment.Right)
        {
          renderTemplate.Add("<input type='text' id='" + Encode(label) + "' name='" + Encode(label) + "' value='" + Encode(textBox.InitialValue) + "'>" + Encode(textBox.Label));
        }
        else if (textBox.LabelAlignment == StiLabelAlignment.Left)
        {
          renderTemplate.Add(Encode(textBox.Label) + @"<input type=""text"" id=""" + Encode(label) + @""" name=""" + Encode(label) + @""" value=""" + Encode(textBox.InitialValue) + @""">");
        }
        else
        {
          renderTemplate.Add("<div>" + Encode(textBox.Label) + "</div><input type='text' id='" + Encode(label) + "' name='" + Encode(label) + "' value='" + Encode(textBox.InitialValue) + "'>");
        }
        renderTemplate.Add(@"</div>
</template>
");
        addedCompoment.Add("textBox");
      }

      renderComponent.Add($@"<sti-text-box left=""{x}px"" top=""{y}px"" width=""{width}px"" height=""{height}px""></sti-text-box>");
    }

    /// <summary>
    /// Assembles the page in a fixed order: head, mounted root with instance tags, templates, then
    /// the script with registrations, then the closing tags.
    /// </summary>
    public override void Save(string path)
    {
      Head();

      // The app mounts on this div, so only the tags inside it are compiled as Vue components.
      str.AppendLine(@"<div id=""app"">
");
      foreach (string component in renderComponent)
      {
        str.AppendLine(component);
      }
      str.AppendLine(@"</div>");


      // Templates are written outside the mounted div, so Vue does not render them directly; the
      // components look them up by id.
      foreach (string template in renderTemplate)
      {
        str.AppendLine(template);
      }

      StartScript();
      foreach (string component in renderController)
      {
        // Uses Append rather than AppendLine because each registration string already ends with a
        // line break.
        str.Append(component);
      }
      EndScript();

      Footer();

      string final = str.ToString();

      // Creates the file or overwrites an existing one at the path, then writes the assembled page
      // to it with a trailing line break.
      using (StreamWriter outputFile = new StreamWriter(path))
      {
        outputFile.WriteLine(final);
        outputFile.Close();
      }
    }
  }
}
