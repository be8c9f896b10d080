/*
 * Turns a single-selection form element into a grid of PDF radio buttons, each paired with its
 * option label, and returns that grid for the caller to place. ExportSingleSelection walks the
 * element's options and fills cells row by row across the element's column count. When the custom
 * option is enabled, it then adds one more radio button followed by a text box with optional
 * prefix and suffix labels. Every radio button it creates is passed to AddRadioButton, which
 * builds the vector drawings for the button's four appearance objects. All buttons of one element
 * share the element's full name as group name and one list of option texts.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.RadioButton;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Path;
using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.TextBox;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    class StiPdfSingleSelectionConverter
    {
        #region Static Methods
        /// <summary>
        /// Returns a grid with ceil(n / Columns) rows and Columns columns, where n is the option
        /// count plus one when the custom option is on. Columns must be at least 1, because zero
        /// makes the row-count division throw. The page argument is only handed to the constructors
        /// of the PDF objects created here.
        /// </summary>
        internal static StiGridLayout ExportSingleSelection(StiPdfPage pdfPage, StiSingleSelectionElement singleSelectionElement)
        {
            // The name list holds only the regular options and drives both loops below. The text
            // list gets the same entries plus a marker for the custom option, so each button's
            // NumberIndex is also its position in the text list.
            var listRadioButtonsName = new List<string>();
            var listRadioButtonsText = new List<string>();
            var options = singleSelectionElement.Options;
            var maxValueWidth = new long[singleSelectionElement.Columns];

            var countRadioButton = options.Count;
            int currentColumn = 0;
            int currentRow = 0;
            int countRows = countRadioButton / singleSelectionElement.Columns;
            var font = singleSelectionElement.Font;

            for (var i = 0; i < options.Count; i++)
            {
                listRadioButtonsName.Add(options[i].Text);
                listRadioButtonsText.Add(options[i].Text);
                var currentTextWidth = System.Convert.ToInt64(StiPdfUtils.MeasureSize(options[i].Text, font).Width);
                if (currentTextWidth > maxValueWidth[i % singleSelectionElement.Columns])
                {
                    maxValueWidth[i % singleSelectionElement.Columns] = currentTextWidth;
                }
            }

            // The custom option counts as one extra cell in the row calculation. Its marker text
            // goes last in the text list, after every regular option.
            if (singleSelectionElement.UseCustomOption)
            {
                countRadioButton += 1;
                listRadioButtonsText.Add("CheckBoxCustom");
            }

            // Ceiling division. For example, 5 options plus a custom option in 4 columns gives 6 /
            // 4 = 1 with remainder 2, so 2 rows.
            countRows = countRadioButton / singleSelectionElement.Columns;
            if (countRadioButton % singleSelectionElement.Columns != 0) countRows++;

            var countRowOptions = new StiGridLayout(countRows, singleSelectionElement.Columns);

            // Ends as the index of the last option marked selected, or -1 when none is. The custom
            // option's selection is not considered here. Each button receives this value alongside
            // its own IsChecked flag.
            var checkedRadioButtonIndex = -1;
            for (int i = 0; i < listRadioButtonsName.Count; i++)
            {
                if (singleSelectionElement.Options[i].IsSelected)
                    checkedRadioButtonIndex = i;
            }
            // Places options row-major. With 5 options in 2 columns they land at (0,0), (0,1),
            // (1,0), (1,1), (2,0), leaving currentRow and currentColumn at the next free cell,
            // which the custom option uses after the loop.
            for (int i = 0; i < listRadioButtonsName.Count; i++)
            {
                var radioButton = new StiPdfRadioButton(pdfPage);

                radioButton.Font = singleSelectionElement.Font;
                // The appearance paths in AddRadioButton span from 0 to 10 around a center at (5,
                // 5), the same extent as this size.
                radioButton.Size = 10;
                radioButton.Background = singleSelectionElement.BackgroundColor;
                radioButton.Foreground = singleSelectionElement.CheckColor;
                radioButton.BorderColor = singleSelectionElement.BorderColor;
                radioButton.IsObligatory = singleSelectionElement.Required;
                // Using the element's full name as the group name ties every button of this
                // element, the custom one included, into one group.
                radioButton.GroupName = singleSelectionElement.GetFullName();
                // IsChecked comes from each option itself, so several buttons can carry it while
                // CheckedRadioButtonIndex names only the last selected one.
                radioButton.IsChecked = singleSelectionElement.Options[i].IsSelected;
                radioButton.CheckedRadioButtonIndex = checkedRadioButtonIndex;
                radioButton.IsEnabled = !singleSelectionElement.ReadOnly;
                radioButton.IsVisible = singleSelectionElement.Visible;
                radioButton.RadioButtonsText = listRadioButtonsText;
                radioButton.Name = listRadioButtonsName[i];
                radioButton.NumberIndex = i;
                radioButton.VerticalAlignment = StiLayoutVerticalAlignment.Center;

                // The button's vertical spacing grows with the font. At size 12 the two scaled
                // values are 5.4 and 1.92. From size 26 up both become half the size, so 30 gives
                // 15 and 15.
                if (font.Size < 26)
                    radioButton.Margin = new StiPadding(0, (decimal)font.Size * 0.45m, 0, (decimal)font.Size * 0.16m);
                else
                    radioButton.Margin = new StiPadding(0, (decimal)font.Size * 0.5m, 0, (decimal)font.Size * 0.5m);

                // The drawings are built from the Background, Foreground and BorderColor assigned
                // just above, so those must be set before this call.
                AddRadioButton(radioButton);

                if (!string.IsNullOrEmpty(singleSelectionElement.Tooltip))
                {
                    radioButton.IsTooltip = true;
                    radioButton.TooltipText = singleSelectionElement.Tooltip;
                }

                var optionText = new StiPdfText(pdfPage);
                optionText.Font = singleSelectionElement.Font;
                optionText.TextLetters = listRadioButtonsName[i];
                optionText.LineSpacing = 2;
                optionText.TextColor = singleSelectionElement.TextColor;

                // Below size 26 the label is centered beside the button. At 26 and above it is
                // top-aligned and relies on its top margin instead.
                if (font.Size < 26)
                {
                    optionText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                }
                else
                {
                    optionText.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                }
                // Label top spacing has three bands. Under size 10 there is none. From 10 to under
                // 26 it is 0.45 of the size (12 gives 5.4, matching the button's top spacing).
                // From 26 up it is 0.15 of the size (30 gives 4.5).
                if (font.Size < 10)
                {
                    optionText.Margin = new StiPadding(2, 0, 2, 0);
                }
                else if (font.Size >= 26)
                {
                    optionText.Margin = new StiPadding(2, (decimal)font.Size * 0.15m, 2, 0);
                }
                else
                {
                    optionText.Margin = new StiPadding(2, (decimal)font.Size * 0.45m, 2, 0);
                }

                // Each cell is a one-row pair of button and label in which only the label column
                // stretches, so extra width goes to the text.
                var optionRow = new StiGridLayout(1, 2);
                optionRow.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
                optionRow.Add(radioButton, 0, 0, 1, 1);
                optionRow.Add(optionText, 0, 1, 1, 1);

                countRowOptions.Margin = new StiPadding(0, -3, 0, 0);
                countRowOptions.RowStretchOptions = StiGridStretchOptions.ProportionalStretching;
                countRowOptions.Add(optionRow, currentRow, currentColumn, 1, 1);

                currentColumn++;
                if (currentColumn == singleSelectionElement.Columns)
                {
                    currentColumn = 0;
                    currentRow++;
                }
            }

            // The custom button reuses the group name and colors but gets no Font, and it uses a
            // fixed margin instead of the font-scaled one.
            if (singleSelectionElement.UseCustomOption)
            {
                var customOption = new StiPdfRadioButton(pdfPage);

                customOption.Size = 10;
                customOption.Background = singleSelectionElement.BackgroundColor;
                customOption.Foreground = singleSelectionElement.CheckColor;
                customOption.BorderColor = singleSelectionElement.BorderColor;
                customOption.IsObligatory = singleSelectionElement.Required;
                customOption.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                customOption.Margin = new StiPadding(0, 5, 5, 5);
                customOption.GroupName = singleSelectionElement.GetFullName();
                customOption.Name = "RadioButtonCustom";
                customOption.IsChecked = singleSelectionElement.CustomOption.IsSelected;
                customOption.IsEnabled = !singleSelectionElement.ReadOnly;
                customOption.IsVisible = singleSelectionElement.Visible;
                // countRadioButton was raised by one for the custom option, so this equals the
                // number of regular options. That is the index of the marker text in the shared
                // text list; for example, 4 options give index 4.
                customOption.NumberIndex = countRadioButton - 1;
                customOption.RadioButtonsText = listRadioButtonsText;

                AddRadioButton(customOption);

                if (singleSelectionElement.Tooltip.Length > 0)
                {
                    customOption.IsTooltip = true;
                    customOption.TooltipText = singleSelectionElement.Tooltip;
                }

                // Three columns: the optional prefix label at 0, the text box at 1 as the only
                // stretching column, and the optional suffix label at 2. Column 0 or 2 stays empty
                // when the matching prefix or suffix is empty.
                var textBoxRow = new StiGridLayout(1, 3);
                textBoxRow.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);

                var customTextBox = new StiPdfTextBox(pdfPage);
                customTextBox.Font = singleSelectionElement.Font;
                // The text box starts with the text already held by the custom option's own text
                // box.
                customTextBox.Text = singleSelectionElement.CustomOption.TextBox.Text;
                customTextBox.Foreground = singleSelectionElement.TextColor;
                customTextBox.Background = singleSelectionElement.BackgroundColor;
                customTextBox.BorderColor = singleSelectionElement.BorderColor;
                customTextBox.IsReadOnly = singleSelectionElement.ReadOnly;
                customTextBox.IsUnderLine = singleSelectionElement.Font.Underline;
                customTextBox.Name = singleSelectionElement.CustomOption.TextBox.GetFullName();
                customTextBox.Margin = new StiPadding(0, 2, 0, 4);

                textBoxRow.Add(customTextBox, 0, 1, 1, 1);

                if (!string.IsNullOrEmpty(singleSelectionElement.Prefix))
                {
                    var customTextPrefix = new StiPdfText(pdfPage);
                    customTextPrefix.Font = singleSelectionElement.Font;
                    customTextPrefix.TextColor = singleSelectionElement.TextColor;
                    customTextPrefix.TextLetters = singleSelectionElement.Prefix;
                    customTextPrefix.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    customTextPrefix.Margin = new StiPadding(0, 0, 2, 0);

                    textBoxRow.Add(customTextPrefix, 0, 0, 1, 1);
                }

                if (!string.IsNullOrEmpty(singleSelectionElement.Suffix))
                {
                    var customTextSuffix = new StiPdfText(pdfPage);
                    customTextSuffix.Font = singleSelectionElement.Font;
                    customTextSuffix.TextColor = singleSelectionElement.TextColor;
                    customTextSuffix.TextLetters = singleSelectionElement.Suffix;
                    customTextSuffix.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    customTextSuffix.Margin = new StiPadding(2, 0, 0, 0);

                    textBoxRow.Add(customTextSuffix, 0, 2, 1, 1);
                }

                // The custom cell pairs the button with the whole text box row. Unlike the regular
                // cells, no column stretch option is set on this row.
                var optionRow = new StiGridLayout(1, 2);
                optionRow.Add(customOption, 0, 0, 1, 1);
                optionRow.Add(textBoxRow, 0, 1, 1, 1);

                // The custom cell spans the rest of the current row. With 5 options in 3 columns,
                // 5 % 3 = 2, so it starts at column 2 and spans 1. With 4 options in 2 columns the
                // remainder is 0, so it starts a new row at column 0 and spans both columns.
                var countCols = singleSelectionElement.Columns - listRadioButtonsName.Count % singleSelectionElement.Columns;
                countRowOptions.Add(optionRow, currentRow, currentColumn, 1, countCols);
            }

            return countRowOptions;
        }

        /// <summary>
        /// Builds four drawings in the button's appearance objects, each composed of circles in a
        /// 10-unit box. Each has a disk of radius 5, a ring of radius 4.5 and a half ring of radius
        /// 3.5 turned by 45 degrees. The first and third also have a center dot of radius 1.5. The
        /// first two fill the disk with Background; the third and fourth fill it with red.
        /// </summary>
        internal static void AddRadioButton(StiPdfRadioButton newText)
        {
            // Every circle is four cubic Bezier quarter arcs with control points at about 0.5523
            // times the radius, the usual circle approximation. Radius 5 gives 2.7615, 4.5 gives
            // 2.4854, 3.5 gives 1.9331 and 1.5 gives 0.8285. The transform moves the origin to (5,
            // 5), the center of the box.
            var templatePathFirst = new StiPdfPath();
            templatePathFirst.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templatePathFirst.MoveTo(5, 0);
            templatePathFirst.BizieTo(5, 27615e-4m, 27615e-4m, 5, 0, 5);
            templatePathFirst.BizieTo(-27615e-4m, 5, -5, 27615e-4m, -5, 0);
            templatePathFirst.BizieTo(-5, -27615e-4m, -27615e-4m, -5, 0, -5);
            templatePathFirst.BizieTo(27615e-4m, -5, 5, -27615e-4m, 5, 0);

            // Only a color with nonzero alpha is used as the fill, which also rules out
            // Color.Transparent. Otherwise the disk gets no fill color here.
            if ((newText.Background.ToArgb() != Color.Transparent.ToArgb()) && (newText.Background.A != 0))
            {
                templatePathFirst.FillColor = newText.Background;
            }
            newText.RadioButtonXObjectFirst.PathCollection.Add(templatePathFirst);

            var templateCircleFirst = new StiPdfPath();
            templateCircleFirst.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleFirst.MoveTo(4.5m, 0);
            templateCircleFirst.BizieTo(4.5m, 2.4854m, 2.4854m, 4.5m, 0, 4.5m);
            templateCircleFirst.BizieTo(-2.4854m, 4.5m, -4.5m, 2.4854m, -4.5m, 0);
            templateCircleFirst.BizieTo(-4.5m, -2.4854m, -2.4854m, -4.5m, 0, -4.5m);
            templateCircleFirst.BizieTo(2.4854m, -4.5m, 4.5m, -2.4854m, 4.5m, 0);
            // The same test applies to the border: a transparent border color leaves the ring
            // without a pen.
            if ((newText.BorderColor.ToArgb() != Color.Transparent.ToArgb()) && (newText.BorderColor.A != 0))
            {
                templateCircleFirst.Pen = new StiPdfPen(newText.BorderColor, 3);
            }
            newText.RadioButtonXObjectFirst.PathCollection.Add(templateCircleFirst);

            // The matrix 0.7071, 0.7071, -0.7071, 0.7071 is a 45-degree rotation, applied with the
            // same move to (5, 5). The two quarter arcs from (3.5, 0) through (0, 3.5) to (-3.5,
            // 0) form half of a ring, stroked in gray with width 3.
            var templateSectorFirst = new StiPdfPath();
            templateSectorFirst.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorFirst.MoveTo(3.5m, 0);
            templateSectorFirst.BizieTo(3.5m, 1.9331m, 1.9331m, 3.5m, 0, 3.5m);
            templateSectorFirst.BizieTo(-1.9331m, 3.5m, -3.5m, 1.9331m, -3.5m, 0);
            templateSectorFirst.Pen = new StiPdfPen(Color.Gray, 3);
            newText.RadioButtonXObjectFirst.PathCollection.Add(templateSectorFirst);

            // The center dot is filled with Foreground. Unlike the disk and ring, it has no
            // transparency test.
            var templateCircleFillFirst = new StiPdfPath();
            templateCircleFillFirst.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleFillFirst.MoveTo(1.5m, 0);
            templateCircleFillFirst.BizieTo(1.5m, 0.8285m, 0.8285m, 1.5m, 0, 1.5m);
            templateCircleFillFirst.BizieTo(-0.8285m, 1.5m, -1.5m, 0.8285m, -1.5m, 0);
            templateCircleFillFirst.BizieTo(-1.5m, -0.8285m, -0.8285m, -1.5m, 0, -1.5m);
            templateCircleFillFirst.BizieTo(0.8285m, -1.5m, 1.5m, -0.8285m, 1.5m, 0);
            templateCircleFillFirst.FillColor = newText.Foreground;
            newText.RadioButtonXObjectFirst.PathCollection.Add(templateCircleFillFirst);

            // The second drawing repeats the disk, ring and gray half ring of the first. It adds
            // the opposite half ring in dark gray and has no center dot.
            var templatePathSecond = new StiPdfPath();
            templatePathSecond.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templatePathSecond.MoveTo(5, 0);
            templatePathSecond.BizieTo(5, 27615e-4m, 27615e-4m, 5, 0, 5);
            templatePathSecond.BizieTo(-27615e-4m, 5, -5, 27615e-4m, -5, 0);
            templatePathSecond.BizieTo(-5, -27615e-4m, -27615e-4m, -5, 0, -5);
            templatePathSecond.BizieTo(27615e-4m, -5, 5, -27615e-4m, 5, 0);
            if ((newText.Background.ToArgb() != Color.Transparent.ToArgb()) && (newText.Background.A != 0))
            {
                templatePathSecond.FillColor = newText.Background;
            }
            newText.RadioButtonXObjectSecond.PathCollection.Add(templatePathSecond);

            var templateCircleSecond = new StiPdfPath();
            templateCircleSecond.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleSecond.MoveTo(4.5m, 0);
            templateCircleSecond.BizieTo(4.5m, 2.4854m, 2.4854m, 4.5m, 0, 4.5m);
            templateCircleSecond.BizieTo(-2.4854m, 4.5m, -4.5m, 2.4854m, -4.5m, 0);
            templateCircleSecond.BizieTo(-4.5m, -2.4854m, -2.4854m, -4.5m, 0, -4.5m);
            templateCircleSecond.BizieTo(2.4854m, -4.5m, 4.5m, -2.4854m, 4.5m, 0);
            if ((newText.BorderColor.ToArgb() != Color.Transparent.ToArgb()) && (newText.BorderColor.A != 0))
            {
                templateCircleSecond.Pen = new StiPdfPen(newText.BorderColor, 3);
            }
            newText.RadioButtonXObjectSecond.PathCollection.Add(templateCircleSecond);

            var templateSectorSecond = new StiPdfPath();
            templateSectorSecond.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorSecond.MoveTo(3.5m, 0);
            templateSectorSecond.BizieTo(3.5m, 1.9331m, 1.9331m, 3.5m, 0, 3.5m);
            templateSectorSecond.BizieTo(-1.9331m, 3.5m, -3.5m, 1.9331m, -3.5m, 0);
            templateSectorSecond.Pen = new StiPdfPen(Color.Gray, 3);
            newText.RadioButtonXObjectSecond.PathCollection.Add(templateSectorSecond);

            // Starting at (-3.5, 0) with the same rotation, these arcs cover the half the gray one
            // leaves out, so together they trace the full ring of radius 3.5.
            var templateSectorBeforeSecond = new StiPdfPath();
            templateSectorBeforeSecond.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorBeforeSecond.MoveTo(-3.5m, 0);
            templateSectorBeforeSecond.BizieTo(-3.5m, -1.9331m, -1.9331m, -3.5m, 0, -3.5m);
            templateSectorBeforeSecond.BizieTo(1.9331m, -3.5m, 3.5m, -1.9331m, 3.5m, 0);
            templateSectorBeforeSecond.Pen = new StiPdfPen(Color.DarkGray, 3);
            newText.RadioButtonXObjectSecond.PathCollection.Add(templateSectorBeforeSecond);

            // The third drawing uses a red disk regardless of Background, a black half ring, and
            // the Foreground center dot.
            var templatePathThird = new StiPdfPath();
            templatePathThird.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templatePathThird.MoveTo(5, 0);
            templatePathThird.BizieTo(5, 27615e-4m, 27615e-4m, 5, 0, 5);
            templatePathThird.BizieTo(-27615e-4m, 5, -5, 27615e-4m, -5, 0);
            templatePathThird.BizieTo(-5, -27615e-4m, -27615e-4m, -5, 0, -5);
            templatePathThird.BizieTo(27615e-4m, -5, 5, -27615e-4m, 5, 0);
            templatePathThird.FillColor = Color.Red;
            newText.RadioButtonXObjectThird.PathCollection.Add(templatePathThird);

            var templateCircleThird = new StiPdfPath();
            templateCircleThird.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleThird.MoveTo(4.5m, 0);
            templateCircleThird.BizieTo(4.5m, 2.4854m, 2.4854m, 4.5m, 0, 4.5m);
            templateCircleThird.BizieTo(-2.4854m, 4.5m, -4.5m, 2.4854m, -4.5m, 0);
            templateCircleThird.BizieTo(-4.5m, -2.4854m, -2.4854m, -4.5m, 0, -4.5m);
            templateCircleThird.BizieTo(2.4854m, -4.5m, 4.5m, -2.4854m, 4.5m, 0);
            if ((newText.BorderColor.ToArgb() != Color.Transparent.ToArgb()) && (newText.BorderColor.A != 0))
            {
                templateCircleThird.Pen = new StiPdfPen(newText.BorderColor, 3);
            }
            newText.RadioButtonXObjectThird.PathCollection.Add(templateCircleThird);

            var templateSectorThird = new StiPdfPath();
            templateSectorThird.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorThird.MoveTo(3.5m, 0);
            templateSectorThird.BizieTo(3.5m, 1.9331m, 1.9331m, 3.5m, 0, 3.5m);
            templateSectorThird.BizieTo(-1.9331m, 3.5m, -3.5m, 1.9331m, -3.5m, 0);
            templateSectorThird.Pen = new StiPdfPen(Color.Black, 3);
            newText.RadioButtonXObjectThird.PathCollection.Add(templateSectorThird);

            var templateCircleFillThird = new StiPdfPath();
            templateCircleFillThird.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleFillThird.MoveTo(1.5m, 0);
            templateCircleFillThird.BizieTo(1.5m, 0.8285m, 0.8285m, 1.5m, 0, 1.5m);
            templateCircleFillThird.BizieTo(-0.8285m, 1.5m, -1.5m, 0.8285m, -1.5m, 0);
            templateCircleFillThird.BizieTo(-1.5m, -0.8285m, -0.8285m, -1.5m, 0, -1.5m);
            templateCircleFillThird.BizieTo(0.8285m, -1.5m, 1.5m, -0.8285m, 1.5m, 0);
            templateCircleFillThird.FillColor = newText.Foreground;

            newText.RadioButtonXObjectThird.PathCollection.Add(templateCircleFillThird);

            // The fourth drawing matches the third's red disk, border ring and black half ring,
            // but has no dot. Its other half ring takes the Background color and, like the disk in
            // the first two drawings, gets no pen when that color is transparent.
            var templatePathFourth = new StiPdfPath();
            templatePathFourth.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templatePathFourth.MoveTo(5, 0);
            templatePathFourth.BizieTo(5, 27615e-4m, 27615e-4m, 5, 0, 5);
            templatePathFourth.BizieTo(-27615e-4m, 5, -5, 27615e-4m, -5, 0);
            templatePathFourth.BizieTo(-5, -27615e-4m, -27615e-4m, -5, 0, -5);
            templatePathFourth.BizieTo(27615e-4m, -5, 5, -27615e-4m, 5, 0);
            templatePathFourth.FillColor = Color.Red;
            newText.RadioButtonXObjectFourth.PathCollection.Add(templatePathFourth);

            var templateCircleFourth = new StiPdfPath();
            templateCircleFourth.TransformMatrix(1.0m, 0, 0, 1.0m, 5, 5);
            templateCircleFourth.MoveTo(4.5m, 0);
            templateCircleFourth.BizieTo(4.5m, 2.4854m, 2.4854m, 4.5m, 0, 4.5m);
            templateCircleFourth.BizieTo(-2.4854m, 4.5m, -4.5m, 2.4854m, -4.5m, 0);
            templateCircleFourth.BizieTo(-4.5m, -2.4854m, -2.4854m, -4.5m, 0, -4.5m);
            templateCircleFourth.BizieTo(2.4854m, -4.5m, 4.5m, -2.4854m, 4.5m, 0);
            if ((newText.BorderColor.ToArgb() != Color.Transparent.ToArgb()) && (newText.BorderColor.A != 0))
            {
                templateCircleFourth.Pen = new StiPdfPen(newText.BorderColor, 3);
            }
            newText.RadioButtonXObjectFourth.PathCollection.Add(templateCircleFourth);

            var templateSectorFourth = new StiPdfPath();
            templateSectorFourth.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorFourth.MoveTo(3.5m, 0);
            templateSectorFourth.BizieTo(3.5m, 1.9331m, 1.9331m, 3.5m, 0, 3.5m);
            templateSectorFourth.BizieTo(-1.9331m, 3.5m, -3.5m, 1.9331m, -3.5m, 0);
            templateSectorFourth.Pen = new StiPdfPen(Color.Black, 3);
            newText.RadioButtonXObjectFourth.PathCollection.Add(templateSectorFourth);

            var templateSectorBeforeFourth = new StiPdfPath();
            templateSectorBeforeFourth.TransformMatrix(0.7071m, 0.7071m, -0.7071m, 0.7071m, 5, 5);
            templateSectorBeforeFourth.MoveTo(-3.5m, 0);
            templateSectorBeforeFourth.BizieTo(-3.5m, -1.9331m, -1.9331m, -3.5m, 0, -3.5m);
            templateSectorBeforeFourth.BizieTo(1.9331m, -3.5m, 3.5m, -1.9331m, 3.5m, 0);
            if ((newText.Background.ToArgb() != Color.Transparent.ToArgb()) && (newText.Background.A != 0))
            {
                templateSectorBeforeFourth.Pen = new StiPdfPen(newText.Background, 3);
            }
            newText.RadioButtonXObjectFourth.PathCollection.Add(templateSectorBeforeFourth);
        }
        #endregion
    }
}
