/*
 * Commands and state queries for the current page's watermark, split into text settings and image
 * settings. Most Invoke methods record an undo step labelled with a localized string, change one
 * property of designer.Report.GetCurrentPage().Watermark, then repaint, either with
 * designer.Refresh or with a selection-changed notification followed by designer.Builder.Redraw.
 * Exceptions are caught and shown through StiExceptionProvider. The nested States classes read the
 * same properties back for toolbar controls, return a fixed fallback when there is no report or no
 * page is selected, and report whether each control is enabled.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class WatermarkText
        {
            #region Invoke
            /// <summary>
            /// UndoRedoSave runs before the change, as in every method here that calls it.
            /// StiFontUtils.ChangeFontStyleUnderline returns a font based on the current one with
            /// underline set to value, which is assigned back. Besides repainting, this method
            /// raises the selection-changed notification.
            /// </summary>
            public static void InvokeUnderline(StiDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleUnderline"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleUnderline(page.Watermark.Font, value);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Whatever brush the watermark had is replaced by a new StiSolidBrush of the given
            /// color.
            /// </summary>
            public static void InvokeTextBrush(StiDesignerControl designer, Color textColor)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextColor"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.TextBrush = new StiSolidBrush(textColor);
                    designer.Refresh();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Text changes repaint through Builder.Redraw after notifying selection listeners, not
            /// through designer.Refresh; the text string is assigned exactly as passed.
            /// </summary>
            public static void InvokeText(StiDesignerControl designer, string text)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Text"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Text = text;
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// The angle is stored as given with no range check, so values such as 30 or 360 are
            /// kept, but the angle checkers in States recognize only 0, 45, 90, 180 and 270.
            /// </summary>
            public static void InvokeAngle(StiDesignerControl designer, float angle)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Angle"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.Angle = angle;
                    designer.Refresh();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            public static void InvokeShowBehind(StiDesignerControl designer, bool showBehind)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowBehind"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ShowBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }
            #endregion

            #region States
            /// <summary>
            /// State queries for the watermark text controls. The bold, italic and underline
            /// checkers return false when a form or dashboard is selected. The font name and size
            /// getters fall back when no page or a dashboard is selected. The remaining getters
            /// check only IsNotPageSelected.
            /// </summary>
            public sealed class States
            {
                #region Get
                /// <summary>
                /// The watermark font's own Bold flag decides the checked state; the three style
                /// checkers differ only in which flag they read.
                /// </summary>
                public static bool GetFontBoldChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsFormSelected || designer.IsDashboardSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Font.Bold;
                }

                public static bool GetFontItalicChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsFormSelected || designer.IsDashboardSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Font.Italic;
                }

                public static bool GetFontUnderlineChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsFormSelected || designer.IsDashboardSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Font.Underline;
                }

                /// <summary>
                /// Falls back to an empty string when there is no report, no page is selected or a
                /// dashboard is selected.
                /// </summary>
                public static string GetFontName(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected || designer.IsDashboardSelected) return string.Empty;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Font.Name;
                }

                /// <summary>
                /// Falls back to 0 under the same conditions as GetFontName.
                /// </summary>
                public static float GetFontSize(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected || designer.IsDashboardSelected) return 0;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Font.Size;
                }

                /// <summary>
                /// StiBrush.ToColor turns the watermark brush into a single color; with no report
                /// or no selected page the fallback is Color.White.
                /// </summary>
                public static Color GetTextBrush(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return Color.White;
                    var page = designer.Report.GetCurrentPage();
                    return StiBrush.ToColor(page.Watermark.TextBrush);
                }

                public static string GetText(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return string.Empty;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Text;
                }

                public static float GetAngle(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return 0;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle;
                }

                /// <summary>
                /// Reads the ShowBehind flag directly, with false as the fallback.
                /// </summary>
                public static bool GetShowBehindChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ShowBehind;
                }

                /// <summary>
                /// Exact equality on the stored float: 45 checks the 45 item, while 44.9 or 405
                /// checks none of the five angle items.
                /// </summary>
                public static bool GetAngle0Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle == 0;
                }

                public static bool GetAngle45Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle == 45;
                }

                public static bool GetAngle90Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle == 90;
                }

                public static bool GetAngle180Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle == 180;
                }

                public static bool GetAngle270Checked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.Angle == 270;
                }
                #endregion

                #region GetEnabled
                /// <summary>
                /// Enabled getters need only a report and a selected page; they don't test
                /// IsFormSelected or IsDashboardSelected, which the bold, italic and underline
                /// checkers do.
                /// </summary>
                public static bool GetFontBoldEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetFontItalicEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetFontUnderlineEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetFontNameEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetFontSizeEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetTextBrushEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetTextEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetAngleEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetShowBehindEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Commands for the watermark image. Loading goes through a modal editor, while
        /// behind-text, alignment and transparency are set directly after an undo step is recorded.
        /// </summary>
        public sealed class WatermarkImage
        {
            #region Invoke
            /// <summary>
            /// Passes the current image from TakeGdiImage to StiSimpleImageEditorForm, makes the
            /// form owned by the designer, and stores the edited image with PutImage only when the
            /// dialog returns OK. The using block disposes the form afterwards. On cancel the
            /// watermark keeps its image, yet the selection-changed notification and redraw still
            /// run.
            /// </summary>
            public static void InvokeLoadImage(StiDesignerControl designer)
            {
                try
                {
                    var image = designer.Report.GetCurrentPage().Watermark.TakeGdiImage();
                    using (var form = new StiSimpleImageEditorForm(image))
                    {
                        designer?.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                            designer.Report.GetCurrentPage().Watermark.PutImage(form.Image);
                    }
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            public static void InvokeShowImageBehind(StiDesignerControl designer, bool showBehind)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ShowImageBehind"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ShowImageBehind = showBehind;
                    designer.Refresh();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Stores the ContentAlignment value as given; the nine checkers in States each test
            /// one of its named values.
            /// </summary>
            public static void InvokeImageAlignment(StiDesignerControl designer, ContentAlignment alignment)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageAlignment"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ImageAlignment = alignment;
                    designer.Refresh();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// The integer is stored unchanged with no range check; as with text changes, it
            /// repaints through Builder.Redraw after the selection-changed notification.
            /// </summary>
            public static void InvokeImageTransparency(StiDesignerControl designer, int imageTransparency)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ImageTransparency"));
                    var page = designer.Report.GetCurrentPage();
                    page.Watermark.ImageTransparency = imageTransparency;
                    designer.InvokeSelectedObjectsChanged();
                    designer.Builder.Redraw();
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            }
            #endregion

            #region States
            /// <summary>
            /// State queries for the image controls, guarded only by a null report or
            /// IsNotPageSelected.
            /// </summary>
            public sealed class States
            {
                #region Get
                /// <summary>
                /// With no report or no selected page the alignment reads as MiddleCenter, yet
                /// GetImageAlignmentMiddleCenterChecked returns false under the same condition.
                /// </summary>
                public static ContentAlignment GetImageAlignment(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return ContentAlignment.MiddleCenter;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment;
                }

                public static bool GetShowImageBehindChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ShowImageBehind;
                }

                /// <summary>
                /// Returns the integer ImageTransparency widened to float, with 0 as the fallback.
                /// </summary>
                public static float GetImageTransparency(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return 0;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageTransparency;
                }

                /// <summary>
                /// Each alignment checker compares against one value, so with a selected page at
                /// most one of the nine is true.
                /// </summary>
                public static bool GetImageAlignmentTopLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.TopLeft;
                }

                public static bool GetImageAlignmentTopCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.TopCenter;
                }

                public static bool GetImageAlignmentTopRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.TopRight;
                }

                public static bool GetImageAlignmentMiddleLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.MiddleLeft;
                }

                public static bool GetImageAlignmentMiddleCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.MiddleCenter;
                }

                public static bool GetImageAlignmentMiddleRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.MiddleRight;
                }

                public static bool GetImageAlignmentBottomLeftChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.BottomLeft;
                }

                public static bool GetImageAlignmentBottomCenterChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.BottomCenter;
                }

                public static bool GetImageAlignmentBottomRightChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null || designer.IsNotPageSelected) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.Watermark.ImageAlignment == ContentAlignment.BottomRight;
                }
                #endregion

                #region GetEnabled
                /// <summary>
                /// All four enabled getters share one rule: a report exists and a page is selected.
                /// </summary>
                public static bool GetImageAlignmentEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetShowImageBehindEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetLoadImageEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }

                public static bool GetImageTransparencyEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected;
                }
                #endregion
            }
            #endregion
        }
    }
}
