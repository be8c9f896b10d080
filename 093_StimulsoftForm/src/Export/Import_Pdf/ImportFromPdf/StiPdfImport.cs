/*
 * Converts a parsed PDF import document into a form. Each source page sets the size, padding and
 * colour of the form page at the same index. Each element on that page then passes through a
 * nested chain of type tests, which builds the matching form control and copies its geometry,
 * flags, options and colours. One factor of 4/3 scales every position and size, and each vertical
 * position is the page height minus the source Y. Null entries and elements of no recognised type
 * are dropped, and converted elements keep their source order on the page.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Export.Import_Pdf.CheckBox;
using Stimulsoft.Form.Export.Import_Pdf.ComboBox;
using Stimulsoft.Form.Export.Import_Pdf.Digital_Signature;
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.Image;
using Stimulsoft.Form.Export.Import_Pdf.ListBox;
using Stimulsoft.Form.Export.Import_Pdf.Button;
using Stimulsoft.Form.Export.Import_Pdf.MultipleSelection;
using Stimulsoft.Form.Export.Import_Pdf.NumberBox;
using Stimulsoft.Form.Export.Import_Pdf.Primitives;
using Stimulsoft.Form.Export.Import_Pdf.SingleSelection;
using Stimulsoft.Form.Export.Import_Pdf.TextBox;
using Stimulsoft.Form.Export.Import_Pdf.Utils.Enums;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Export.Import_Pdf.DropDownBox;
using System.Globalization;
using Stimulsoft.Form.Primitives;

namespace Stimulsoft.Form.Export.Import_Pdf.ImportFromPdf
{
    /// <summary>
    /// Holds one static entry point and no fields, so each call builds a new form that depends only
    /// on the document passed in.
    /// </summary>
    public class StiPdfImport
    {
        /// <summary>
        /// Walks pages in order and, within each page, elements in their listed order, then returns
        /// the form it built. With an empty Pages list the loop never runs and the form from
        /// GetEmpty comes back with no page sized or coloured.
        /// </summary>
        public static StiFormElement StiImportFromPdf(StiPdfImportDocument document)
        {
            // One scale factor of 4/3, applied to every coordinate, size, padding and line
            // thickness below. For example, a source width of 612 becomes 816, and a height of 792
            // becomes 1056.
            decimal koef = 1.3333333333333333333333333333m;

            // Page 0 is taken from this empty form rather than added in the loop, so
            // report.Pages[i] lines up with document.Pages[i] only because the loop creates pages
            // from the second one on.
            var report = StiFormElement.GetEmpty();
            // The source page count drives the loop, so the form gains one page for each source
            // page after the first.
            for (int i = 0; i < document.Pages.Count; i++)
            {
                // Skipping index 0 keeps the two page lists aligned. Adding a page here for i == 0
                // as well would leave the first form page unsized and push every later page one
                // index back.
                if (i > 0)
                {
                    var p = new StiPageElement();
                    report.Pages.Add(p);
                }

                // Page width and height are scaled by koef alone, with no offset. A source page of
                // 595 by 842 gives about 793.33 by 1122.67.
                report.Pages[i].Width = document.Pages[i].Width * koef;
                report.Pages[i].Height = document.Pages[i].Height * koef;
                // The source gives one padding number, which is scaled before it is passed to
                // StiPadding. For example, 18 becomes 24.
                report.Pages[i].Padding = new StiPadding(document.Pages[i].Padding * koef);

                // Page backgrounds need four components passed in ARGB order, with alpha first.
                // The field colours further down take only three. A list of any other length
                // leaves the page's existing back colour.
                if (document.Pages[i].ARGBBackground.Count == 4)
                {
                    report.Pages[i].BackColor = StiPdfImportUtils.BuildColor(
                        document.Pages[i].ARGBBackground[0],
                        document.Pages[i].ARGBBackground[1],
                        document.Pages[i].ARGBBackground[2],
                        document.Pages[i].ARGBBackground[3]
                        );
                }

                // Each non-null element is tested against the import types in a fixed order, and
                // the first match converts it and skips every later test. If one import type
                // derives from another, its place in this chain decides which form control it
                // becomes.
                foreach (var el in document.Pages[i].Elements)
                {


                    // Null entries are passed over without adding anything, so the form page can
                    // hold fewer elements than the source list.
                    if (el != null)
                    {
                        // Path elements are tested first and become line controls.
                        var imPa = el as StiPdfImportPathElement;

                        if (imPa != null)
                        {

                            var line = new StiLineElement();
                            // The vertical position subtracts the source Y from the unscaled page
                            // height before scaling, because the code treats Y as counted from the
                            // opposite page edge. For example, page height 792 and Y 700 give (792
                            // − 700) × 4/3 ≈ 122.67. The same scaled width and height are also set
                            // as the box's maximum size, and every branch below builds its
                            // geometry the same way.
                            line.Geometry = new StiRectangleGeometry(
                                imPa.X * koef,
                                (document.Pages[i].Height - imPa.Y) * koef,
                                imPa.Width * koef,
                                imPa.Height * koef)
                                .WithMaxHeight(imPa.Height * koef)
                                .WithMaxWidth(imPa.Width * koef);

                            // Thickness is the scaled path height rounded up to a whole number and
                            // then cast to int. For example, 0.75 gives 1.0 and so 1, while 2
                            // gives 2.67 and so 3. A zero height gives 0.
                            line.LineThickness = (int)Math.Ceiling(imPa.Height * koef);

                            // Like the page background, a line colour needs all four ARGB
                            // components. Any other count leaves the new line with its default
                            // colour.
                            if (imPa.ARGBBackground.Count == 4)
                            {
                                line.LineColor = StiPdfImportUtils.BuildColor(
                                    imPa.ARGBBackground[0],
                                    imPa.ARGBBackground[1],
                                    imPa.ARGBBackground[2],
                                    imPa.ARGBBackground[3]);
                            }

                            report.Pages[i].Elements.Add(line);
                        }
                        else
                        {
                            // Text fields are tested only after paths, so an element that is a
                            // path never reaches this branch.
                            var imTxt = el as StiPdfImportTextBoxElement;

                            if (imTxt != null)
                            {

                                // The font comes from the base element reference el rather than
                                // from imTxt. Both refer to the same object, so the values match.
                                var txt = new StiTextBoxElement();
                                txt.Font = el.Font;
                                txt.Geometry = new StiRectangleGeometry(
                                    imTxt.X * koef,
                                    (document.Pages[i].Height - imTxt.Y) * koef,
                                    imTxt.Width * koef,
                                    imTxt.Height * koef)
                                    .WithMaxHeight(imTxt.Height * koef)
                                    .WithMaxWidth(imTxt.Width * koef);
                                // The source text becomes the starting value, and name, tooltip,
                                // visibility, read-only, required, password and multi-line flags
                                // are copied one to one.
                                txt.InitialValue = imTxt.Text;
                                txt.Name = imTxt.Name;
                                txt.Tooltip = imTxt.Tooltip;
                                txt.Visible = imTxt.IsVisible;
                                txt.ReadOnly = imTxt.IsReadOnly;
                                txt.Required = imTxt.Required;
                                txt.isPassword = imTxt.IsPassword;
                                txt.Multiline = imTxt.IsMultiLine;
                                // The horizontal alignment goes to ContentAlignment here and in
                                // the number box. The date box below puts it in
                                // HorizontalAlignment instead.
                                txt.ContentAlignment = imTxt.TextHorizontalAlignment;

                                // A maximum length turns the range on and stores the character
                                // count as Maximum. Without the flag, neither UseRange nor Maximum
                                // is touched.
                                if (imTxt.IsMaxLength)
                                {
                                    txt.UseRange = true;
                                    txt.Maximum = imTxt.MaxLengthCount;
                                }

                                // The line count is set only for multi-line fields, so single-line
                                // fields keep the element's default.
                                if (imTxt.IsMultiLine)
                                {
                                    // Visible lines are the unscaled field height divided by the
                                    // scaled font size, truncated toward zero by the int cast. For
                                    // example, height 60 and font size 10 give 60 / 13.33 = 4.5,
                                    // so 4 lines. A height below one scaled font size gives 0.
                                    txt.LinesCount = (int)(imTxt.Height / ((decimal)imTxt.Font.Size * koef));
                                }

                                // Label and description are set to empty strings, and every
                                // converted control below does the same before it is added.
                                txt.Label = "";
                                txt.Description = "";


                                // Field colours need exactly three components, which go to
                                // BuildColor as three arguments. A list of any other length,
                                // including a four-component ARGB list, leaves the default
                                // background.
                                if (imTxt.ARGBBackground.Count == 3)
                                {

                                    txt.Background = StiPdfImportUtils.BuildColor(
                                        imTxt.ARGBBackground[0],
                                        imTxt.ARGBBackground[1],
                                        imTxt.ARGBBackground[2]
                                        );
                                }

                                // The foreground works the same way and becomes the text colour. A
                                // list that is not three long leaves the default.
                                if (imTxt.ARGBForeground.Count == 3)
                                {

                                    txt.TextColor = StiPdfImportUtils.BuildColor(
                                        imTxt.ARGBForeground[0],
                                        imTxt.ARGBForeground[1],
                                        imTxt.ARGBForeground[2]
                                        );
                                }

                                // Each control is added only after all of its properties are set,
                                // so the page's element order follows the source order.
                                report.Pages[i].Elements.Add(txt);
                            }
                            else
                            {
                                // Number fields are tested only after paths and text fields have
                                // failed to match.
                                var imNumb = el as StiPdfImportNumberBoxElement;

                                if(imNumb!= null)
                                {
                                    var number = new StiNumberBoxElement();
                                    number.Font = el.Font;
                                    number.Geometry = new StiRectangleGeometry(
                                        imNumb.X * koef,
                                        (document.Pages[i].Height - imNumb.Y) * koef,
                                        imNumb.Width * koef,
                                        imNumb.Height * koef)
                                        .WithMaxHeight(imNumb.Height * koef)
                                        .WithMaxWidth(imNumb.Width * koef);
                                    try
                                    {
                                        // InvariantCulture makes the period the decimal separator
                                        // whatever the machine's culture. The catch takes every
                                        // exception from a null, empty, malformed or out-of-range
                                        // string and sets the value to 0 instead. For example,
                                        // "12.50" gives 12.50, and "abc" gives 0.
                                        number.InitialValue = decimal.Parse(imNumb.Numbers, CultureInfo.InvariantCulture);
                                    }
                                    catch
                                    {
                                        number.InitialValue = 0;
                                    }
                                    number.Name = imNumb.Name;
                                    number.Tooltip = imNumb.Tooltip;
                                    number.Visible = imNumb.IsVisible;
                                    number.ReadOnly = imNumb.IsReadOnly;
                                    number.Required = imNumb.Required;
                                    number.ContentAlignment = imNumb.TextHorizontalAlignment;

                                    // The number type comes from the digit count and the currency
                                    // symbol. Zero digits and no symbol give Integer. Digits
                                    // without a symbol, such as 2, give Float. Any non-empty
                                    // symbol gives Currency, even with 0 digits. The Integer
                                    // branch skips the DecimalDigits and ThousandSeparator
                                    // settings below.
                                    if (imNumb.DecimalDigits == 0 && string.IsNullOrEmpty(imNumb.Symbol))
                                    {
                                        number.NumberType = StiNumberType.Integer;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(imNumb.Symbol))
                                        {
                                            number.NumberType = StiNumberType.Float;
                                        }
                                        else
                                        {
                                            // A non-empty symbol becomes the currency text, and a
                                            // side flag that is false places it on the left.
                                            number.NumberType = StiNumberType.Currency;
                                            number.Currency = imNumb.Symbol;
                                            if(imNumb.SymbolPlaseIsOnRightSyde)
                                            {
                                                number.ShowAs = StiDisplayCurrencyAs.Right;
                                            }
                                            else
                                            {
                                                number.ShowAs = StiDisplayCurrencyAs.Left;
                                            }
                                        }
                                        // The digit count is copied for Float and Currency, and is
                                        // set after the type has been chosen.
                                        number.DecimalDigits = imNumb.DecimalDigits;

                                        // The source separator code maps by value: 0 to Comma, 1
                                        // to None, 2 to Symbol and 3 to Space. Any other code
                                        // leaves the element's existing separator.
                                        if (imNumb.ThousandSeparator == 0)
                                                number.ThousandSeparator = StiThousandSeparator.Comma;
                                        else if (imNumb.ThousandSeparator == 1)
                                            number.ThousandSeparator = StiThousandSeparator.None;
                                        else if (imNumb.ThousandSeparator == 2)
                                            number.ThousandSeparator = StiThousandSeparator.Symbol;
                                        else if(imNumb.ThousandSeparator == 3)
                                            number.ThousandSeparator = StiThousandSeparator.Space;                                        
                                    }

                                    // A maximum length gives a range with a single limit and
                                    // stores the length count as Maximum, converted to a string.
                                    if (imNumb.IsMaxLength)
                                    {
                                        number.UseRange = true;
                                        number.RangeFormat = StiNumberRangeFormat.OneRangeLimit;
                                        number.Maximum = imNumb.MaxLengthCount.ToString();
                                    }
                                    // This check runs after the max-length one, so min/max values
                                    // win when both flags are set. The format becomes
                                    // TwoRangeLimits and Maximum is replaced by MaxValue. For
                                    // example, MaxLengthCount 5 with MinValue 1 and MaxValue 100
                                    // ends with Minimum "1" and Maximum "100".
                                    if (imNumb.IsMinMaxValues)
                                    {
                                        number.UseRange = true;
                                        number.RangeFormat = StiNumberRangeFormat.TwoRangeLimits;
                                        number.Minimum = imNumb.MinValue.ToString();
                                        number.Maximum = imNumb.MaxValue.ToString();
                                    }
                                    number.Label = "";
                                    number.Description = "";

                                    // Background and text colours follow the same three-component
                                    // rule as the text field.
                                    if (imNumb.ARGBBackground.Count == 3)
                                    {
                                        number.Background = StiPdfImportUtils.BuildColor(
                                            imNumb.ARGBBackground[0],
                                            imNumb.ARGBBackground[1],
                                            imNumb.ARGBBackground[2]
                                            );
                                    }

                                    if (imNumb.ARGBForeground.Count == 3)
                                    {

                                        number.TextColor = StiPdfImportUtils.BuildColor(
                                            imNumb.ARGBForeground[0],
                                            imNumb.ARGBForeground[1],
                                            imNumb.ARGBForeground[2]
                                            );
                                    }

                                    report.Pages[i].Elements.Add(number);
                                }
                                else
                                {
                                    // Date and time fields come next in the chain.
                                    var imDate = el as StiPdfImportDateTimeBoxElement;

                                    if(imDate!= null)
                                    {
                                        var date = new StiDateTimeBoxElement();
                                        date.Font = el.Font;
                                        date.Geometry = new StiRectangleGeometry(
                                            imDate.X * koef,
                                            (document.Pages[i].Height - imDate.Y) * koef,
                                            imDate.Width * koef,
                                            imDate.Height * koef)
                                            .WithMaxHeight(imDate.Height * koef)
                                            .WithMaxWidth(imDate.Width * koef);

                                        // Unlike the number parse, DateTime.Parse is not wrapped
                                        // in try/catch and uses the current culture. A null or
                                        // unparsable date string therefore throws out of
                                        // StiImportFromPdf, and no form is returned for the whole
                                        // document.
                                        date.DateValue = DateTime.Parse(imDate.Date);

                                        // Every imported date box gets the same initial-state
                                        // choice, whatever date was parsed above.
                                        date.InitialState = StiDateTimeBoxValueChoise.SetCurrentDateTimeByOpenFormOrBookmarkData;
                                        // The source format maps one to one to DateTime, Date or
                                        // Time. Any other value leaves the element's default Type.
                                        if (imDate.DateFormat == StiDateTimeFormate.DateTime)
                                            date.Type = StiDateTimeBoxType.DateTime;
                                        else if (imDate.DateFormat == StiDateTimeFormate.Date)
                                            date.Type = StiDateTimeBoxType.Date;
                                        else if (imDate.DateFormat == StiDateTimeFormate.Time)
                                            date.Type = StiDateTimeBoxType.Time;


                                        // Read-only is copied to ReadOnly here, as in the text and
                                        // number branches. The branches below invert it into
                                        // Enabled instead.
                                        date.Name = imDate.Name;
                                        date.Tooltip = imDate.Tooltip;
                                        date.Visible = imDate.IsVisible;
                                        date.ReadOnly = imDate.IsReadOnly;
                                        date.Required = imDate.Required;
                                        date.HorizontalAlignment = imDate.TextHorizontalAlignment;
                                        date.Label = "";
                                        date.Description = "";

                                        // Date colours also need exactly three components, or the
                                        // defaults stay.
                                        if (imDate.ARGBBackground.Count == 3)
                                        {
                                            date.Background = StiPdfImportUtils.BuildColor(
                                                imDate.ARGBBackground[0],
                                                imDate.ARGBBackground[1],
                                                imDate.ARGBBackground[2]
                                                );
                                        }

                                        if (imDate.ARGBForeground.Count == 3)
                                        {

                                            date.TextColor = StiPdfImportUtils.BuildColor(
                                                imDate.ARGBForeground[0],
                                                imDate.ARGBForeground[1],
                                                imDate.ARGBForeground[2]
                                                );
                                        }

                                        report.Pages[i].Elements.Add(date);
                                    }
                                    else
                                    {
                                        // Drop-down boxes become combo box controls.
                                        var imDDBox = el as StiPdfImportDropDownBoxElement;

                                        if (imDDBox != null)
                                        {

                                            var drb = new StiComboBoxElement();
                                            drb.Font = el.Font;
                                            drb.Geometry = new StiRectangleGeometry(
                                                imDDBox.X * koef,
                                                (document.Pages[i].Height - imDDBox.Y) * koef,
                                                imDDBox.Width * koef,
                                                imDDBox.Height * koef)
                                                .WithMaxHeight(imDDBox.Height * koef)
                                                .WithMaxWidth(imDDBox.Width * koef);
                                            // The selected item string becomes the starting value.
                                            // Options is assigned from the source as is, while the
                                            // selection controls below build a new immutable list
                                            // from theirs.
                                            drb.InitialValue = imDDBox.SelectedItem;
                                            drb.Name = imDDBox.Name;
                                            drb.Tooltip = imDDBox.Tooltip;
                                            drb.Visible = imDDBox.IsVisible;
                                            // Read-only is inverted into Enabled, so a read-only
                                            // source field becomes a disabled combo box.
                                            drb.Enabled = !imDDBox.IsReadOnly;
                                            drb.Required = imDDBox.Required;
                                            drb.Options = imDDBox.Options;
                                            // The source's text-editable flag decides whether the
                                            // combo box accepts typed text.
                                            drb.Editable = imDDBox.IsTextEditable;
                                            drb.Label = "";
                                            drb.Description = "";


                                            // Combo box colours use the same three-component rule.
                                            if (imDDBox.ARGBBackground.Count == 3)
                                            {

                                                drb.Background = StiPdfImportUtils.BuildColor(
                                                    imDDBox.ARGBBackground[0],
                                                    imDDBox.ARGBBackground[1],
                                                    imDDBox.ARGBBackground[2]
                                                    );
                                            }

                                            if (imDDBox.ARGBForeground.Count == 3)
                                            {

                                                drb.TextColor = StiPdfImportUtils.BuildColor(
                                                    imDDBox.ARGBForeground[0],
                                                    imDDBox.ARGBForeground[1],
                                                    imDDBox.ARGBForeground[2]
                                                    );
                                            }

                                            report.Pages[i].Elements.Add(drb);
                                        }
                                        else
                                        {
                                            // List boxes come next in the chain.
                                            var imLboxBox = el as StiPdfImportListBoxElement;

                                            if (imLboxBox != null)
                                            {

                                                var lbox = new StiListBoxElement(); 
                                                lbox.Font = el.Font;
                                                lbox.Geometry = new StiRectangleGeometry(
                                                    imLboxBox.X * koef,
                                                    (document.Pages[i].Height - imLboxBox.Y) * koef,
                                                    imLboxBox.Width * koef,
                                                    imLboxBox.Height * koef)
                                                    .WithMaxHeight(imLboxBox.Height * koef)
                                                    .WithMaxWidth(imLboxBox.Width * koef);

                                                // The selected items are copied into a new immutable
                                                // list only when the source list is present. When it
                                                // is null, InitialValue keeps whatever the new
                                                // element starts with, and the count check below
                                                // reads that value.
                                                if (imLboxBox.SelectedItems != null)
                                                    lbox.InitialValue = StiImmutableList<string>.Empty.AddRange(imLboxBox.SelectedItems);

                                                if(lbox.InitialValue.Count > 1)
                                                    lbox.MultipleSelections = true;

                                                lbox.Name = imLboxBox.Name;
                                                lbox.Tooltip = imLboxBox.Tooltip;
                                                lbox.Visible = imLboxBox.IsVisible;
                                                // As with the combo box, read-only becomes a
                                                // disabled control through Enabled.
                                                lbox.Enabled = !imLboxBox.IsReadOnly;
                                                lbox.Required = imLboxBox.Required;
                                                lbox.MultipleSelections = imLboxBox.IsMultipleSelection;
                                                // Options is passed through as is, in the same way
                                                // as for the combo box.
                                                lbox.Options = imLboxBox.Options;
                                                lbox.Label = "";
                                                lbox.Description = "";


                                                // List box colours follow the same three-component
                                                // rule.
                                                if (imLboxBox.ARGBBackground.Count == 3)
                                                {

                                                    lbox.Background = StiPdfImportUtils.BuildColor(
                                                        imLboxBox.ARGBBackground[0],
                                                        imLboxBox.ARGBBackground[1],
                                                        imLboxBox.ARGBBackground[2]
                                                        );
                                                }

                                                if (imLboxBox.ARGBForeground.Count == 3)
                                                {

                                                    lbox.TextColor = StiPdfImportUtils.BuildColor(
                                                        imLboxBox.ARGBForeground[0],
                                                        imLboxBox.ARGBForeground[1],
                                                        imLboxBox.ARGBForeground[2]
                                                        );
                                                }

                                                report.Pages[i].Elements.Add(lbox);
                                            }
                                            else
                                            {
                                                // Radio-button groups come next in the chain.
                                                var singSel = el as StiPdfImportSingleSelectionElement;

                                                if (singSel != null)
                                                {
                                                    var sinSel = new StiSingleSelectionElement();
                                                    // Single-selection controls set no Font before the
                                                    // geometry. The font is copied from the source after
                                                    // the options are set.
                                                    sinSel.Geometry = new StiRectangleGeometry(
                                                        singSel.X * koef,
                                                        (document.Pages[i].Height - singSel.Y) * koef,
                                                        singSel.Width * koef,
                                                        singSel.Height * koef)
                                                        .WithMaxHeight(singSel.Height * koef)
                                                        .WithMaxWidth(singSel.Width * koef);

                                                    // The source options are copied into a new immutable
                                                    // list in their original order.
                                                    sinSel.Options = StiImmutableList<string>.Empty.AddRange(singSel.Options);
                                                    // The starting value is the option at the selected
                                                    // index. For example, options ["A","B","C"] with
                                                    // index 1 give "B". An index outside 0 to Count − 1
                                                    // throws from the indexer and ends the import.
                                                    sinSel.InitialValue = singSel.Options[singSel.SelectedRadiobuttonIndex];
                                                    sinSel.Font = singSel.Font;
                                                    sinSel.Name = singSel.Name;
                                                    sinSel.Tooltip = singSel.Tooltip;
                                                    sinSel.Visible = singSel.IsVisible;
                                                    sinSel.Enabled = !singSel.IsReadOnly;
                                                    sinSel.Required = singSel.Required;
                                                    sinSel.Label = "";
                                                    sinSel.Description = "";


                                                    if (singSel.ARGBBackground.Count == 3)
                                                    {

                                                        sinSel.Background = StiPdfImportUtils.BuildColor(
                                                            singSel.ARGBBackground[0],
                                                            singSel.ARGBBackground[1],
                                                            singSel.ARGBBackground[2]
                                                            );
                                                    }

                                                    if (singSel.ARGBForeground.Count == 3)
                                                    {

                                                        // For radio groups the foreground colour goes to
                                                        // CheckColor rather than TextColor. Checkboxes and
                                                        // multiple selection do the same.
                                                        sinSel.CheckColor = StiPdfImportUtils.BuildColor(
                                                            singSel.ARGBForeground[0],
                                                            singSel.ARGBForeground[1],
                                                            singSel.ARGBForeground[2]
                                                            );
                                                    }

                                                    report.Pages[i].Elements.Add(sinSel);
                                                }
                                                else
                                                {
                                                    // Multiple-selection groups come next in the chain.
                                                    var msSel = el as StiPdfImportMultipleSelectionElement;

                                                    if (msSel != null)
                                                    {

                                                        // The source carries only one selected index, so the
                                                        // list of starting values always holds exactly one
                                                        // item. For example, options ["X","Y","Z"] with
                                                        // index 2 give ["Z"]. An index out of range throws
                                                        // here, before the element is created.
                                                        var items = new List<string>();
                                                        items.Add(msSel.Options[msSel.SelectedCheckBoxIndex]);
                                                        var sinMSel = new StiMultipleSelectionElement();
                                                        sinMSel.Geometry = new StiRectangleGeometry(
                                                            msSel.X * koef,
                                                            (document.Pages[i].Height - msSel.Y) * koef,
                                                            msSel.Width * koef,
                                                            msSel.Height * koef)
                                                            .WithMaxHeight(msSel.Height * koef)
                                                            .WithMaxWidth(msSel.Width * koef);

                                                        // Options and the single starting value are each
                                                        // wrapped in a new immutable list.
                                                        sinMSel.Options = StiImmutableList<string>.Empty.AddRange(msSel.Options);
                                                        sinMSel.InitialValues = StiImmutableList<string>.Empty.AddRange(items);
                                                        sinMSel.Font = msSel.Font;
                                                        sinMSel.Name = msSel.Name;
                                                        sinMSel.Tooltip = msSel.Tooltip;
                                                        sinMSel.Visible = msSel.IsVisible;
                                                        sinMSel.Enabled = !msSel.IsReadOnly;
                                                        sinMSel.Required = msSel.Required;
                                                        sinMSel.Label = "";
                                                        sinMSel.Description = "";


                                                        // Background and check colours use the same
                                                        // three-component rule.
                                                        if (msSel.ARGBBackground.Count == 3)
                                                        {

                                                            sinMSel.Background = StiPdfImportUtils.BuildColor(
                                                                msSel.ARGBBackground[0],
                                                                msSel.ARGBBackground[1],
                                                                msSel.ARGBBackground[2]
                                                                );
                                                        }

                                                        if (msSel.ARGBForeground.Count == 3)
                                                        {

                                                            sinMSel.CheckColor = StiPdfImportUtils.BuildColor(
                                                                msSel.ARGBForeground[0],
                                                                msSel.ARGBForeground[1],
                                                                msSel.ARGBForeground[2]
                                                                );
                                                        }

                                                        report.Pages[i].Elements.Add(sinMSel);
                                                    }
                                                    else
                                                    {
                                                        // Standalone checkboxes come next in the chain.
                                                        var checkBox = el as StiPdfImportCheckBoxElement;

                                                        if (checkBox != null)
                                                        {

                                                            var ch = new StiCheckBoxElement();
                                                            ch.Geometry = new StiRectangleGeometry(
                                                                checkBox.X * koef,
                                                                (document.Pages[i].Height - checkBox.Y) * koef,
                                                                checkBox.Width * koef,
                                                                checkBox.Height * koef)
                                                                .WithMaxHeight(checkBox.Height * koef)
                                                                .WithMaxWidth(checkBox.Width * koef);

                                                            // The source's checked flag becomes the box's
                                                            // starting state.
                                                            ch.InitialState = checkBox.isChecked;
                                                            ch.Font = checkBox.Font;
                                                            ch.Name = checkBox.Name;
                                                            ch.Tooltip = checkBox.Tooltip;
                                                            ch.Visible = checkBox.IsVisible;
                                                            ch.Enabled = !checkBox.IsReadOnly;
                                                            ch.Required = checkBox.Required;
                                                            ch.Label = "";
                                                            ch.Description = "";


                                                            // Checkbox colours use the three-component rule, and
                                                            // the foreground goes to CheckColor.
                                                            if (checkBox.ARGBBackground.Count == 3)
                                                            {

                                                                ch.Background = StiPdfImportUtils.BuildColor(
                                                                    checkBox.ARGBBackground[0],
                                                                    checkBox.ARGBBackground[1],
                                                                    checkBox.ARGBBackground[2]
                                                                    );
                                                            }

                                                            if (checkBox.ARGBForeground.Count == 3)
                                                            {

                                                                ch.CheckColor = StiPdfImportUtils.BuildColor(
                                                                    checkBox.ARGBForeground[0],
                                                                    checkBox.ARGBForeground[1],
                                                                    checkBox.ARGBForeground[2]
                                                                    );
                                                            }

                                                            report.Pages[i].Elements.Add(ch);
                                                        }
                                                        else
                                                        {
                                                            // Images come next in the chain. They take no font,
                                                            // required flag or colours.
                                                            var imImage = el as StiPdfImportImageElement;

                                                            if (imImage != null)
                                                            {
                                                                var img = new StiImageElement();
                                                                img.Geometry = new StiRectangleGeometry(
                                                                    imImage.X * koef,
                                                                    (document.Pages[i].Height - imImage.Y) * koef,
                                                                    imImage.Width * koef,
                                                                    imImage.Height * koef)
                                                                    .WithMaxHeight(imImage.Height * koef)
                                                                    .WithMaxWidth(imImage.Width * koef);

                                                                // The source image bytes become the background
                                                                // image.
                                                                img.BackgroundImage = imImage.ImageBytes;

                                                                // Aspect-ratio preservation is turned off for every
                                                                // imported image.
                                                                img.PreserveAspectRatio = false;
                                                                img.Name = imImage.Name;
                                                                img.Tooltip = imImage.Tooltip;
                                                                img.Visible = imImage.IsVisible;
                                                                img.Enabled = !imImage.IsReadOnly;
                                                                img.Label = "";
                                                                img.Description = "";

                                                                report.Pages[i].Elements.Add(img);
                                                            }
                                                            else
                                                            {
                                                                // Buttons come next in the chain.
                                                                var imButton = el as StiPdfImportButtonElement;

                                                                if(imButton != null)
                                                                {
                                                                    var butt = new StiButtonElement();
                                                                    butt.Geometry = new StiRectangleGeometry(
                                                                        imButton.X * koef,
                                                                        (document.Pages[i].Height - imButton.Y) * koef,
                                                                        imButton.Width * koef,
                                                                        imButton.Height * koef)
                                                                        .WithMaxHeight(imButton.Height * koef)
                                                                        .WithMaxWidth(imButton.Width * koef);

                                                                    butt.Font = imButton.Font;
                                                                    butt.Name = imButton.Name;
                                                                    butt.Tooltip = imButton.Tooltip;
                                                                    butt.Visible = imButton.IsVisible;
                                                                    butt.Enabled = !imButton.IsReadOnly;


                                                                    // The clear-form flag is checked first, so a button
                                                                    // flagged for both clearing and sending becomes a
                                                                    // reset button and gets no send type and no URL. A
                                                                    // button with neither flag keeps its default type.
                                                                    if (imButton.IsClearForm)
                                                                    {
                                                                        butt.ButtonType = StiButtonType.ResetFormFields;
                                                                    }
                                                                    else if (imButton.IsSendForm)
                                                                    {
                                                                        butt.ButtonType = StiButtonType.SendFormToUrl;
                                                                        // The date-format flag is only ever set to true.
                                                                        // When the source flag is off, the element keeps its
                                                                        // default.
                                                                        if (imButton.IsDateStandartFormat)
                                                                        {
                                                                            butt.DateStandartFormat = true;
                                                                        }
                                                                        // The first send flag that is set wins, in this
                                                                        // order: FDF, whole document, HTML, then XFDF, which
                                                                        // maps to SendXml. If none is set, the element keeps
                                                                        // its default send type.
                                                                        if (imButton.IsSendFDF)
                                                                        {
                                                                            butt.ButtonSendType = StiButtonSendType.SendFDF;
                                                                        }
                                                                        else if (imButton.IsSendAllPdf)
                                                                        {
                                                                            butt.ButtonSendType = StiButtonSendType.SendDocument;
                                                                        }
                                                                        else if (imButton.IsSendHtml)
                                                                        {
                                                                            butt.ButtonSendType = StiButtonSendType.SendHtml;
                                                                        }
                                                                        else if (imButton.IsSendXFDF)
                                                                        {
                                                                            butt.ButtonSendType = StiButtonSendType.SendXml;
                                                                        }
                                                                        // The target URL is copied only for send-form
                                                                        // buttons.
                                                                        butt.FormSendURL = imButton.URL;
                                                                    }

                                                                    // Button colours use the same three-component rule
                                                                    // as the fields, with the foreground going to
                                                                    // TextColor.
                                                                    if (imButton.ARGBBackground.Count == 3)
                                                                    {

                                                                        butt.Background = StiPdfImportUtils.BuildColor(
                                                                            imButton.ARGBBackground[0],
                                                                            imButton.ARGBBackground[1],
                                                                            imButton.ARGBBackground[2]
                                                                            );
                                                                    }

                                                                    if (imButton.ARGBForeground.Count == 3)
                                                                    {

                                                                        butt.TextColor = StiPdfImportUtils.BuildColor(
                                                                            imButton.ARGBForeground[0],
                                                                            imButton.ARGBForeground[1],
                                                                            imButton.ARGBForeground[2]
                                                                            );
                                                                    }

                                                                    // The caption is set after the colours. Like the
                                                                    // other controls, its label and description are set
                                                                    // to empty strings.
                                                                    butt.Text = imButton.Text;
                                                                    butt.Label = "";
                                                                    butt.Description = "";

                                                                    report.Pages[i].Elements.Add(butt);
                                                                }
                                                                else
                                                                {
                                                                    // Digital signature fields are the last type tested.
                                                                    // An element that matches none of the types is not
                                                                    // added.
                                                                    var imDigSig = el as StiPdfImportDigitalSignatureElement;

                                                                    if (imDigSig != null)
                                                                    {
                                                                        // Every imported signature uses the default
                                                                        // signature type. No colours are copied for
                                                                        // signatures.
                                                                        var sig = new StiSignatureElement();
                                                                        sig.SignatureType = StiSignatureType.Default;
                                                                        sig.Geometry = new StiRectangleGeometry(
                                                                            imDigSig.X * koef,
                                                                            (document.Pages[i].Height - imDigSig.Y) * koef,
                                                                            imDigSig.Width * koef,
                                                                            imDigSig.Height * koef)
                                                                            .WithMaxHeight(imDigSig.Height * koef)
                                                                            .WithMaxWidth(imDigSig.Width * koef);

                                                                        sig.Font = imDigSig.Font;
                                                                        sig.Name = imDigSig.Name;
                                                                        sig.Tooltip = imDigSig.Tooltip;
                                                                        sig.Visible = imDigSig.IsVisible;
                                                                        sig.Enabled = !imDigSig.IsReadOnly;
                                                                        sig.Required = imDigSig.Required;
                                                                        sig.Label = "";
                                                                        sig.Description = "";

                                                                        report.Pages[i].Elements.Add(sig);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // By this point each source page has sized, padded and possibly coloured the form page
            // at the same index, and added its converted controls.
            return report;
        }
    }
}
