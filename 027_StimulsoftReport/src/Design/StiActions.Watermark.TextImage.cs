/*
 * Edits the current page's watermark text and image from designer commands and reports its state
 * to toolbar controls. Every Invoke method except the image loader first records an undo step
 * labelled with a localized string, then changes one Watermark property on
 * designer.Report.GetCurrentPage(), then repaints through Refresh or Builder.Redraw. Some of them
 * also raise InvokeSelectedObjectsChanged, and every Invoke method shows exceptions through
 * StiExceptionProvider instead of throwing them. The nested States classes read the same
 * properties back and fall back to neutral values (false, 0, empty text, White, MiddleCenter) when
 * no report is loaded or no page is selected.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region Watermark Text
        public sealed partial class WatermarkText
        {
            #region Methods
            /// <summary>
            /// Change font style bold of the current page watermark.
            /// </summary>
            public static void InvokeBold(StiDesignerControl designer, bool value)
            {
                try
                {
                    // The undo point is recorded before the font is replaced, and its label is the
                    // localized bold toolbar text.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));

                    var page = designer.Report.GetCurrentPage();
                    // The passed value sets bold on or off rather than toggling it. The helper's
                    // returned font replaces the watermark font, and the other style flags are
                    // left to the helper.
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleBold(page.Watermark.Font, value);
                    designer.Refresh();
                    // After repainting, the designer's selected-objects-changed notification is
                    // raised so the change reaches parts of the designer that react to the
                    // selection.
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Change font style italic of the current page watermark.
            /// </summary>
            public static void InvokeItalic(StiDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"));

                    var page = designer.Report.GetCurrentPage();
                    // Same sequence as InvokeBold with the italic flag: undo point, font
                    // replacement, refresh, notification.
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleItalic(page.Watermark.Font, value);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Change font style underline of the current page watermark.
            /// </summary>
            public static void InvokeUnderline(StiDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleUnderline"));

                    var page = designer.Report.GetCurrentPage();
                    // Same sequence for underline; the label comes from the FontStyleUnderline
                    // toolbar string.
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleUnderline(page.Watermark.Font, value);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Unlike the font-style actions, this one refreshes without raising the
            /// selected-objects notification.
            /// </summary>
            public static void InvokeTextBrush(StiDesignerControl designer, Color textColor)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextColor"));

                    var page = designer.Report.GetCurrentPage();
                    // Whatever brush the watermark had before is replaced by a new solid brush of
                    // the given color, so only the color survives into GetTextBrush.
                    page.Watermark.TextBrush = new StiSolidBrush(textColor);
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeText(StiDesignerControl designer, string text)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Text"));

                    var page = designer.Report.GetCurrentPage();
                    // The text is stored as given, and no null or empty check is made here.
                    page.Watermark.Text = text;
                    // Text changes raise the notification first and then repaint through
                    // Builder.Redraw instead of Refresh.
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeAngle(StiDesignerControl designer, float angle)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Angle"));

                    var page = designer.Report.GetCurrentPage();
                    // Any float is accepted, but only 0, 45, 90, 180 and 270 match a checked
                    // getter in States, so an angle such as 30 leaves every angle item unchecked.
                    page.Watermark.Angle = angle;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeShowBehind(StiDesignerControl designer, bool showBehind)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowBehind"));

                    var page = designer.Report.GetCurrentPage();
                    // ShowBehind is set to the passed value rather than inverted, so repeating the
                    // call with the same value changes nothing.
                    page.Watermark.ShowBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Class States
            /// <summary>
            /// State getters for the watermark text controls; checked and value getters return
            /// defaults when there is no report or the selection is not a page, and enabled getters
            /// return false in those cases.
            /// </summary>
            public sealed class States
            {
                #region Methods.CheckState

                public static bool GetFontBoldChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // The font-style checked getters also return false when a form or a dashboard
                    // is selected, before any watermark font is read.
                    if (designer.IsFormSelected) return false;
                    if (designer.IsDashboardSelected) return false;

                    // Reads the style from the current watermark font, so it follows InvokeBold
                    // after each refresh.
                    return designer.Report.GetCurrentPage().Watermark.Font.Bold;
                }

                public static bool GetFontItalicChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsFormSelected) return false;
                    if (designer.IsDashboardSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.Font.Italic;
                }

                public static bool GetFontUnderlineChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsFormSelected) return false;
                    if (designer.IsDashboardSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.Font.Underline;
                }


                /// <summary>
                /// The font name and size getters check IsNotPageSelected and IsDashboardSelected
                /// instead of IsFormSelected.
                /// </summary>
                public static string GetFontName(StiDesignerControl designer)
                {
                    // An empty string is the fallback, so a font-name box shows nothing without a
                    // selected page.
                    if (designer.Report == null) return string.Empty;
                    if (designer.IsNotPageSelected) return string.Empty;
                    if (designer.IsDashboardSelected) return string.Empty;

                    return designer.Report.GetCurrentPage().Watermark.Font.Name;
                }

                public static float GetFontSize(StiDesignerControl designer)
                {
                    // Zero is the fallback size when no report is loaded or no page or dashboard
                    // is suitable.
                    if (designer.Report == null) return 0;
                    if (designer.IsNotPageSelected) return 0;
                    if (designer.IsDashboardSelected) return 0;

                    return designer.Report.GetCurrentPage().Watermark.Font.Size;
                }


                public static Color GetTextBrush(StiDesignerControl designer)
                {
                    // White is the fallback color when there is no report or no page is selected.
                    if (designer.Report == null) return Color.White;
                    if (designer.IsNotPageSelected) return Color.White;

                    // StiBrush.ToColor turns the stored brush into one color for the color picker;
                    // after InvokeTextBrush this is the color that was passed in.
                    return StiBrush.ToColor(designer.Report.GetCurrentPage().Watermark.TextBrush);
                }

                public static string GetText(StiDesignerControl designer)
                {
                    if (designer.Report == null) return string.Empty;
                    if (designer.IsNotPageSelected) return string.Empty;

                    return designer.Report.GetCurrentPage().Watermark.Text;
                }

                /// <summary>
                /// These getters only check IsNotPageSelected, so unlike the font getters they
                /// still read the watermark while a dashboard is selected.
                /// </summary>
                public static float GetAngle(StiDesignerControl designer)
                {
                    if (designer.Report == null) return 0;
                    if (designer.IsNotPageSelected) return 0;

                    return designer.Report.GetCurrentPage().Watermark.Angle;
                }

                public static bool GetShowBehindChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ShowBehind;
                }

                public static bool GetAngle0Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    // Exact float equality is used, so 0.5 or 359.9 does not count as 0.
                    return designer.Report.GetCurrentPage().Watermark.Angle == 0;
                }

                public static bool GetAngle45Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    // Matches only an angle of exactly 45.
                    return designer.Report.GetCurrentPage().Watermark.Angle == 45;
                }

                public static bool GetAngle90Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 90;
                }

                public static bool GetAngle180Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.Angle == 180;
                }

                public static bool GetAngle270Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    // Of the five angle getters, at most one can be true for a given angle.
                    return designer.Report.GetCurrentPage().Watermark.Angle == 270;
                }
                #endregion

                #region Methods.EnabledState
                /// <summary>
                /// Enabled getters only need a report and a selected page; they do not test
                /// dashboard selection, so an item can be enabled while its checked getter returns
                /// false for a dashboard.
                /// </summary>
                public static bool GetFontBoldEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetFontItalicEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetFontUnderlineEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetFontNameEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetFontSizeEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetTextBrushEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetTextEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                /// <summary>
                /// Enables the angle control on the same terms as the other watermark text
                /// controls.
                /// </summary>
                public static bool GetAngleEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;

                }            

                public static bool GetShowBehindEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }            
                #endregion
            }
            #endregion
        }
        #endregion

        #region Watermark Image
        /// <summary>
        /// Actions and state getters for the current page's watermark image.
        /// </summary>
        public sealed class WatermarkImage
        {            
            #region Methods
            /// <summary>
            /// Opens the simple image editor on the current watermark image and stores the edited
            /// image only when the dialog returns OK. No undo step is recorded here, unlike the
            /// other watermark actions.
            /// </summary>
            public static void InvokeLoadImage(StiDesignerControl designer)
            {
                try
                {
                    var image = designer.Report.GetCurrentPage().Watermark.TakeGdiImage();
                    // The using block disposes the editor form once the dialog has closed, after
                    // the image has been copied back when accepted.
                    using (StiSimpleImageEditorForm form = new StiSimpleImageEditorForm(image))
                    {
                        // Registers the editor as a form owned by the designer before it is shown
                        // modally.
                        designer?.AddOwnedForm(form);

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // Only an OK result writes the image back; cancelling leaves the
                            // watermark image unchanged.
                            designer.Report.GetCurrentPage().Watermark.PutImage(form.Image);
                        }
                    }

                    // The notification and redraw run after the dialog closes, whether it was
                    // accepted or cancelled.
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeShowImageBehind(StiDesignerControl designer, bool showBehind)
            {
                try
                {
                    // Records an undo point labelled with the localized ShowImageBehind text
                    // before the flag is changed.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowImageBehind"));

                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ShowImageBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeImageAlignment(StiDesignerControl designer, ContentAlignment alignment)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageAlignment"));

                    var page = designer.Report.GetCurrentPage();
                    // Any ContentAlignment value is stored; States has one checked getter for each
                    // of the nine values.
                    page.Watermark.ImageAlignment = alignment;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeImageTransparency(StiDesignerControl designer, int imageTransparency)
            {
                try
                {
                    // Records an undo point labelled with the localized ImageTransparency text
                    // before the value is changed.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageTransparency"));

                    var page = designer.Report.GetCurrentPage();
                    // The integer is stored as given with no range check, then the notification is
                    // raised and Builder.Redraw repaints, as InvokeText does.
                    page.Watermark.ImageTransparency = imageTransparency;
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Class States
            public sealed class States
            {
                /// <summary>
                /// MiddleCenter is returned as the fallback; GetImageAlignmentMiddleCenterChecked
                /// still returns false in the same no-report or no-page cases.
                /// </summary>
                public static ContentAlignment GetImageAlignment(StiDesignerControl designer)
                {
                    if (designer.Report == null) return ContentAlignment.MiddleCenter;
                    if (designer.IsNotPageSelected) return ContentAlignment.MiddleCenter;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment;
                }

                public static bool GetShowImageBehindChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ShowImageBehind;
                }

                /// <summary>
                /// The integer transparency is returned widened to float, and zero is the fallback.
                /// </summary>
                public static float GetImageTransparency(StiDesignerControl designer)
                {
                    if (designer.Report == null) return 0;
                    if (designer.IsNotPageSelected) return 0;

                    return designer.Report.GetCurrentPage().Watermark.ImageTransparency;
                }

                #region ImageAlignment
                /// <summary>
                /// Each alignment getter compares against one value, so when a page is selected
                /// exactly one of the nine returns true.
                /// </summary>
                public static bool GetImageAlignmentTopLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.TopLeft;
                }

                public static bool GetImageAlignmentTopCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.TopCenter;
                }

                public static bool GetImageAlignmentTopRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.TopRight;
                }

                public static bool GetImageAlignmentMiddleLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.MiddleLeft;
                }

                public static bool GetImageAlignmentMiddleCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    // True for the MiddleCenter alignment only when a report is loaded and a page
                    // is selected.
                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.MiddleCenter;
                }

                public static bool GetImageAlignmentMiddleRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.MiddleRight;
                }

                public static bool GetImageAlignmentBottomLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.BottomLeft;
                }

                public static bool GetImageAlignmentBottomCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.BottomCenter;
                }

                public static bool GetImageAlignmentBottomRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.IsNotPageSelected) return false;

                    return designer.Report.GetCurrentPage().Watermark.ImageAlignment == ContentAlignment.BottomRight;
                }
                #endregion

                /// <summary>
                /// The image controls are enabled whenever a report is loaded and the selection is
                /// a page, the same rule the text controls use.
                /// </summary>
                public static bool GetImageAlignmentEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetShowImageBehindEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                /// <summary>
                /// The image loader is gated on the same terms even though InvokeLoadImage itself
                /// only requires a current page.
                /// </summary>
                public static bool GetLoadImageEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }

                public static bool GetImageTransparencyEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !designer.IsNotPageSelected;
                }
            }
            #endregion
        }
        #endregion
    }
}
