/*
 * Static command handlers and state queries for the WPF report designer's page layout, watermark
 * text, watermark image and grid toggle controls. Each Invoke method reads the page returned by
 * designer.Report.GetCurrentPage(), changes one property, then redraws through
 * StiWpfUpdater.Update, designer.Builder.BuildReport or designer.Refresh; except for the grid
 * toggle, any exception is caught and passed to StiWpfExceptionProvider.Show. Watermark handlers
 * other than image loading call designer.UndoRedoSave with a localized caption before they change
 * the page. The nested States classes answer checked, value and enabled queries, returning false
 * or a fixed default when there is no report or the current page is a StiForm.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Maps;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// Commands for the current page's margins, orientation, column count and page setup
        /// window; each wraps its work in a try/catch that shows any exception instead of letting
        /// it escape.
        /// </summary>
        public sealed class Page
        {
            #region Methods

            /// <summary>
            /// Sets all four margins of the current page to one value derived from the report's
            /// unit, then redraws through StiWpfUpdater. The narrow and wide variants start from
            /// the same converted and rounded value and halve or double it.
            /// </summary>
            public static void InvokeMarginsNormal(StiWpfDesignerControl designer)
            {
                try
                {
                    // The converted double is cast to decimal so the rounding below works on a
                    // decimal value; a NaN or out-of-range double makes this cast throw, which the
                    // catch block reports.
                    var marginValue = (decimal)designer.Report.Unit.ConvertFromHInches(39.0);
                    // Rounds to one decimal place using Math.Round's default midpoint rule for
                    // decimal, which rounds to even: 2.46 becomes 2.5, while 2.45 becomes 2.4
                    // rather than 2.5.
                    marginValue = Math.Round(marginValue, 1);
                    var page = designer.Report.GetCurrentPage();
                    // The same value goes to left, right, top and bottom, converted back to double
                    // because StiMargins takes doubles.
                    page.Margins = new StiMargins((double)marginValue, (double)marginValue, (double)marginValue, (double)marginValue);

                    // Margin changes are redrawn through StiWpfUpdater, whereas the orientation
                    // and column handlers rebuild through designer.Builder.BuildReport.
                    StiWpfUpdater.Update(designer);
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Same as InvokeMarginsNormal, but each margin is half of the rounded value.
            /// </summary>
            public static void InvokeMarginsNarrow(StiWpfDesignerControl designer)
            {
                try
                {
                    var marginValue = (decimal)designer.Report.Unit.ConvertFromHInches(39.0);
                    // Rounding happens before halving, so the result can carry two decimals: a
                    // rounded 2.5 gives margins of 1.25.
                    marginValue = Math.Round(marginValue, 1) / 2;
                    var page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)marginValue, (double)marginValue, (double)marginValue, (double)marginValue);

                    StiWpfUpdater.Update(designer);
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Same as InvokeMarginsNormal, but each margin is twice the rounded value.
            /// </summary>
            public static void InvokeMarginsWide(StiWpfDesignerControl designer)
            {
                try
                {
                    var marginValue = (decimal)designer.Report.Unit.ConvertFromHInches(39.0);
                    // Rounding happens before doubling: a converted 2.46 rounds to 2.5 and gives
                    // margins of 5.0.
                    marginValue = Math.Round(marginValue, 1) * 2;
                    var page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)marginValue, (double)marginValue, (double)marginValue, (double)marginValue);

                    StiWpfUpdater.Update(designer);
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Switches the current page to portrait and rebuilds it through the designer's
            /// builder, so the orientation state getters report the new value afterwards.
            /// </summary>
            public static void InvokeOrientationPortrait(StiWpfDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    page.Orientation = StiPageOrientation.Portrait;
                    // Orientation changes are followed by a full BuildReport call rather than
                    // StiWpfUpdater.Update.
                    designer.Builder.BuildReport();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Mirror of InvokeOrientationPortrait that sets landscape and rebuilds through the
            /// builder.
            /// </summary>
            public static void InvokeOrientationLandscape(StiWpfDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    page.Orientation = StiPageOrientation.Landscape;
                    designer.Builder.BuildReport();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Selects single-column layout by writing 0 to Columns, not 1; GetColumnsOneChecked
            /// counts any value below 2 as one column, so both 0 and 1 show this choice as checked.
            /// </summary>
            public static void InvokeColumnsOne(StiWpfDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    page.Columns = 0;
                    designer.Builder.BuildReport();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets two columns and rebuilds; GetColumnsTwoChecked reports true only when Columns
            /// is exactly 2.
            /// </summary>
            public static void InvokeColumnsTwo(StiWpfDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    page.Columns = 2;
                    designer.Builder.BuildReport();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets three columns and rebuilds; GetColumnsThreeChecked reports true only when
            /// Columns is exactly 3.
            /// </summary>
            public static void InvokeColumnsThree(StiWpfDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    page.Columns = 3;
                    designer.Builder.BuildReport();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Opens StiPageSetupWindow for the current page and the designer; whatever the window
            /// changes, this method itself performs no redraw after it closes.
            /// </summary>
            public static void InvokePageSetupDialog(StiWpfDesignerControl designer)
            {
                try
                {
                    var form = new StiPageSetupWindow(designer.Report.GetCurrentPage(), designer);
                    // The owner window is found from the designer control so the setup window is
                    // attached to the window that hosts it.
                    form.Owner = StiWindowHelper.FindWindow(designer);
                    // ShowDialog is modal, so this method does not return until the setup window
                    // is closed.
                    form.ShowDialog();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }
            #endregion

            /// <summary>
            /// State queries for the page commands. Each checks designer.Report for null before
            /// touching the page, and treats a StiForm page as having no page layout, reporting
            /// false.
            /// </summary>
            public sealed class States
            {
                #region Methods

                /// <summary>
                /// True only for a non-form page whose orientation is portrait; a null report or a
                /// StiForm page gives false.
                /// </summary>
                public static bool GetOrientationPortraitChecked(StiWpfDesignerControl designer)
                {
                    // Must come first: every later step dereferences designer.Report.
                    if (designer.Report == null) return false;

                    // A StiForm current page is excluded before its Orientation is read.
                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Orientation == StiPageOrientation.Portrait;
                }

                /// <summary>
                /// True only for a non-form page whose orientation is landscape.
                /// </summary>
                public static bool GetOrientationLandscapeChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Orientation == StiPageOrientation.Landscape;
                }

                /// <summary>
                /// True when Columns is below 2, which covers both 0, the value InvokeColumnsOne
                /// writes, and 1.
                /// </summary>
                public static bool GetColumnsOneChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    // Any Columns value less than 2 counts, so 0 and 1 both make the one-column
                    // choice appear checked.
                    return designer.Report.GetCurrentPage().Columns < 2;
                }

                /// <summary>
                /// True only when Columns is exactly 2.
                /// </summary>
                public static bool GetColumnsTwoChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Columns == 2;
                }

                /// <summary>
                /// True only when Columns is exactly 3; any larger count leaves all three column
                /// choices unchecked.
                /// </summary>
                public static bool GetColumnsThreeChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Columns == 3;
                }

                /// <summary>
                /// The enabled getters for margins, orientation, size, columns and page setup all
                /// apply the same rule: enabled when a report exists and the current page is not a
                /// StiForm.
                /// </summary>
                public static bool GetMarginsEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return true;
                }

                public static bool GetOrientationEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return true;
                }

                public static bool GetSizeEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return true;
                }

                public static bool GetColumnsEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return true;
                }

                /// <summary>
                /// Gives the same answer as the other enabled getters above; a StiForm page
                /// disables the page setup command.
                /// </summary>
                public static bool GetPageSetupDialogEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return true;
                }

                #endregion
            }
        }

        /// <summary>
        /// Commands for the current page's watermark text and font. Each saves an undo step with a
        /// localized caption, replaces one watermark property, then refreshes the designer.
        /// </summary>
        public sealed class WatermarkText
        {
            #region Methods

            /// <summary>
            /// Replaces the watermark font with a copy whose name is fontName; the new font object
            /// returned by StiFontUtils is assigned back to Watermark.Font.
            /// </summary>
            public static void InvokeFontName(StiWpfDesignerControl designer, string fontName)
            {
                try
                {
                    // UndoRedoSave runs before the property is changed, so whatever it captures
                    // reflects the page as it was before the edit.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));

                    var page = designer.Report.GetCurrentPage();
                    // The font is rebuilt through StiFontUtils rather than edited in place, and
                    // the result is written back to the watermark.
                    page.Watermark.Font = StiFontUtils.ChangeFontName(page.Watermark.Font, fontName);
                    // Refresh redraws the designer first, then InvokeSelectedObjectsChanged
                    // notifies listeners that selection-dependent data may have changed.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Replaces the watermark font with a copy at fontSize, keeping the same save, assign
            /// and refresh order as InvokeFontName.
            /// </summary>
            public static void InvokeFontSize(StiWpfDesignerControl designer, float fontSize)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontSize(page.Watermark.Font, fontSize);
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets or clears bold on the watermark font through StiFontUtils; value true turns
            /// bold on and false turns it off.
            /// </summary>
            public static void InvokeBold(StiWpfDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleBold(page.Watermark.Font, value);
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets or clears italic on the watermark font, recording the undo step under the
            /// italic caption.
            /// </summary>
            public static void InvokeItalic(StiWpfDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleItalic(page.Watermark.Font, value);
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets or clears underline on the watermark font, recording the undo step under the
            /// underline caption.
            /// </summary>
            public static void InvokeUnderline(StiWpfDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleUnderline"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleUnderline(page.Watermark.Font, value);
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Replaces the watermark's text brush with a new solid brush of textColor, whatever
            /// kind of brush was there before; no selection-changed notification is raised here.
            /// </summary>
            public static void InvokeTextBrush(StiWpfDesignerControl designer, System.Drawing.Color textColor)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextColor"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.TextBrush = new StiSolidBrush(textColor);
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Stores text as the watermark text; here InvokeSelectedObjectsChanged runs before
            /// Refresh, the reverse of the font handlers.
            /// </summary>
            public static void InvokeText(StiWpfDesignerControl designer, string text)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Text"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Text = text;

                    designer.InvokeSelectedObjectsChanged();
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Stores angle as given, with no range check or normalization; the angle state getters
            /// match only the exact values 0, 45, 90, 180 and 270.
            /// </summary>
            public static void InvokeAngle(StiWpfDesignerControl designer, float angle)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Angle"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Angle = angle;
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets the watermark text's ShowBehind flag and refreshes, without raising a
            /// selection-changed notification.
            /// </summary>
            public static void InvokeShowBehind(StiWpfDesignerControl designer, bool showBehind)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowBehind"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ShowBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }
            #endregion

            /// <summary>
            /// State queries for the watermark text controls. Value getters fall back to false, an
            /// empty string, 0f or white when there is no report or the current page is a StiForm.
            /// </summary>
            public sealed class States
            {
                #region Methods

                /// <summary>
                /// Reads Bold straight from the watermark font, so the button tracks whatever
                /// InvokeBold last stored.
                /// </summary>
                public static bool GetFontBoldChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Font.Bold;
                }

                public static bool GetFontItalicChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Font.Italic;
                }

                public static bool GetFontUnderlineChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Font.Underline;
                }

                /// <summary>
                /// Returns an empty string instead of a font name when there is no report or the
                /// page is a StiForm.
                /// </summary>
                public static string GetFontName(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return string.Empty;

                    if (designer.Report.GetCurrentPage() is StiForm) return string.Empty;

                    return designer.Report.GetCurrentPage().Watermark.Font.Name;
                }

                /// <summary>
                /// Returns 0f as the size when there is no report or the page is a StiForm.
                /// </summary>
                public static float GetFontSize(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return 0f;

                    if (designer.Report.GetCurrentPage() is StiForm) return 0f;

                    return designer.Report.GetCurrentPage().Watermark.Font.Size;
                }

                /// <summary>
                /// Converts the stored brush to a single color through StiBrush.ToColor; white is
                /// returned when there is no report or the page is a StiForm.
                /// </summary>
                public static System.Drawing.Color GetTextBrush(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return System.Drawing.Color.White;

                    if (designer.Report.GetCurrentPage() is StiForm) return System.Drawing.Color.White;

                    return StiBrush.ToColor(designer.Report.GetCurrentPage().Watermark.TextBrush);
                }

                /// <summary>
                /// Returns the watermark text, or an empty string when there is no report or the
                /// page is a StiForm.
                /// </summary>
                public static string GetText(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return string.Empty;

                    if (designer.Report.GetCurrentPage() is StiForm) return string.Empty;

                    return designer.Report.GetCurrentPage().Watermark.Text;
                }

                /// <summary>
                /// Returns the stored watermark angle, or 0f when there is no report or the page is
                /// a StiForm.
                /// </summary>
                public static float GetAngle(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return 0f;

                    if (designer.Report.GetCurrentPage() is StiForm) return 0f;

                    return designer.Report.GetCurrentPage().Watermark.Angle;
                }

                public static bool GetShowBehindChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ShowBehind;
                }

                /// <summary>
                /// Exact float comparison: an angle of 0 checks this item, while 360 or 0.5 leaves
                /// every angle item unchecked.
                /// </summary>
                public static bool GetAngle0Checked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 0f;

                }

                /// <summary>
                /// True only when the angle is exactly 45f; 44.9 checks nothing.
                /// </summary>
                public static bool GetAngle45Checked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 45f;

                }

                public static bool GetAngle90Checked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 90f;
                }

                /// <summary>
                /// True only when the angle is exactly 180f.
                /// </summary>
                public static bool GetAngle180Checked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 180f;

                }

                /// <summary>
                /// True only when the angle is exactly 270f; -90 is not treated as equal.
                /// </summary>
                public static bool GetAngle270Checked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 270f;

                }

                /// <summary>
                /// Enabled when a report exists and the current page is not a StiForm, written as
                /// one negated type test; every other watermark enabled getter below uses the same
                /// rule.
                /// </summary>
                public static bool GetFontBoldEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetFontItalicEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetFontUnderlineEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetFontNameEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetFontSizeEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetTextBrushEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetTextEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetAngleEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetShowBehindEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                #endregion
            }
        }

        /// <summary>
        /// Commands for the current page's watermark image: loading it through an editor window,
        /// layering, alignment and transparency.
        /// </summary>
        public sealed class WatermarkImage
        {
            #region Methods

            /// <summary>
            /// Passes the current watermark image to a modal editor window, then writes the
            /// window's Image back to the watermark and refreshes the designer.
            /// </summary>
            public static void InvokeLoadImage(StiWpfDesignerControl designer)
            {
                try
                {
                    // TakeGdiImage supplies the image the editor starts with.
                    var image = designer.Report.GetCurrentPage().Watermark.TakeGdiImage();

                    var form = new StiSimpleImageEditorWindow(image);
                    form.Owner = StiWindowHelper.FindWindow(designer);
                    // The result of ShowDialog is not read, so form.Image is written back once the
                    // window closes, however it was closed.
                    form.ShowDialog();


                    // The watermark is updated by PutImage with the editor's image, then listeners
                    // are notified and the designer is redrawn.
                    designer.Report.GetCurrentPage().Watermark.PutImage(form.Image);
                    designer.InvokeSelectedObjectsChanged();
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Sets whether the watermark image is drawn behind the page content, after saving an
            /// undo step.
            /// </summary>
            public static void InvokeShowImageBehind(StiWpfDesignerControl designer, bool showBehind)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowImageBehind"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ShowImageBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Stores one of the ContentAlignment values as the image alignment; the nine alignment
            /// state getters each match exactly one of these values.
            /// </summary>
            public static void InvokeImageAlignment(StiWpfDesignerControl designer, System.Drawing.ContentAlignment alignment)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageAlignment"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ImageAlignment = alignment;
                    designer.Refresh();
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }

            /// <summary>
            /// Stores imageTransparency without range checking, notifies selection listeners, and
            /// redraws through StiWpfUpdater with false as the second argument rather than calling
            /// designer.Refresh.
            /// </summary>
            public static void InvokeImageTransparency(StiWpfDesignerControl designer, int imageTransparency)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageTransparency"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ImageTransparency = imageTransparency;

                    designer.InvokeSelectedObjectsChanged();
                    StiWpfUpdater.Update(designer, false);
                }
                catch (Exception e1)
                {
                    StiWpfExceptionProvider.Show(e1);
                }
            }
            #endregion

            /// <summary>
            /// State queries for the watermark image controls, using the same null-report and
            /// StiForm guards as the other States classes.
            /// </summary>
            public sealed class States
            {
                #region Methods

                /// <summary>
                /// Falls back to MiddleCenter when there is no report or the page is a StiForm, so
                /// with no page the alignment reads as centered.
                /// </summary>
                public static System.Drawing.ContentAlignment GetImageAlignment(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return System.Drawing.ContentAlignment.MiddleCenter;

                    if (designer.Report.GetCurrentPage() is StiForm) return System.Drawing.ContentAlignment.MiddleCenter;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment;
                }

                /// <summary>
                /// Returns the ShowImageBehind flag, or false when there is no report or the page
                /// is a StiForm.
                /// </summary>
                public static bool GetShowImageBehindChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ShowImageBehind;
                }

                /// <summary>
                /// ImageTransparency is returned as a float, widened implicitly from the int stored
                /// by InvokeImageTransparency.
                /// </summary>
                public static float GetImageTransparency(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return 0f;

                    if (designer.Report.GetCurrentPage() is StiForm) return 0f;

                    return designer.Report.GetCurrentPage().Watermark.ImageTransparency;
                }

                /// <summary>
                /// Each of the nine alignment getters compares the stored alignment with one
                /// ContentAlignment value, so at most one of them is true for a given page.
                /// </summary>
                public static bool GetImageAlignmentTopLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.TopLeft;
                }

                public static bool GetImageAlignmentTopCenterChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.TopCenter;
                }

                public static bool GetImageAlignmentTopRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.TopRight;
                }

                public static bool GetImageAlignmentMiddleLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.MiddleLeft;
                }

                public static bool GetImageAlignmentMiddleCenterChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.MiddleCenter;
                }

                public static bool GetImageAlignmentMiddleRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.MiddleRight;
                }

                public static bool GetImageAlignmentBottomLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.BottomLeft;
                }

                public static bool GetImageAlignmentBottomCenterChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.BottomCenter;
                }

                public static bool GetImageAlignmentBottomRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.Report.GetCurrentPage() is StiForm) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == System.Drawing.ContentAlignment.BottomRight;
                }

                /// <summary>
                /// Same enabled rule as the rest of this file: a report must exist and the current
                /// page must not be a StiForm.
                /// </summary>
                public static bool GetImageAlignmentEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetShowImageBehindEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetLoadImageEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                public static bool GetImageTransparencyEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    return !(designer.Report.GetCurrentPage() is StiForm);
                }

                #endregion
            }
        }

        public sealed partial class ViewOptions
        {
            #region Methods

            /// <summary>
            /// Flips the report's ShowGrid flag, saves designer parameters and redraws; this
            /// handler has no try/catch, so an exception, such as a null report, reaches the
            /// caller.
            /// </summary>
            public static void InvokeShowGrid(StiWpfDesignerControl designer)
            {
                // Toggling rather than setting means two calls restore the original state.
                designer.Report.Info.ShowGrid = !designer.Report.Info.ShowGrid;
                // Called after the toggle so that the saved parameters include the new grid
                // setting.
                designer.SaveDesignerParam();
                designer.Refresh();
            }
            #endregion
        }
    }
}
