/*
 * Watermark commands for the current page. The editor command picks a dialog by page kind and
 * shows it modally. Each WatermarkText command replaces the page watermark's font with one
 * returned by StiFontUtils with one aspect changed, then repaints the designer and raises a
 * selection-changed notification. The WatermarkText commands record an undo step before changing
 * anything, and all commands send exceptions to StiExceptionProvider.Show.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed class Watermark
        {
            /// <summary>
            /// Report pages open the page setup dialog on its watermark tab, and dashboards open
            /// the dashboard watermark form. Pages of any other kind open nothing. Both dialogs are
            /// modal and are disposed by their using blocks.
            /// </summary>
            public static void InvokeWatermarkEditor(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    if (page.IsPage)
                    {
                        using (var pageSetupForm = new StiPageSetupForm(page, designer, StiPageSetupForm.StiActiveTabIndex.WatermarkTab))
                        {
                            designer.AddOwnedForm(pageSetupForm);
                            pageSetupForm.ShowDialog();
                        }
                    }
                    else if (page.IsDashboard)
                    {
                        // Only the first selected component is considered. An empty selection or a
                        // first component that is not an IStiDashboardWatermark falls back to the
                        // page itself.
                        var wm = page.GetSelectedComponents().ToList().FirstOrDefault() as IStiDashboardWatermark ?? page as IStiDashboardWatermark;
                        using (var form = StiDashboardDesignAssembly.GetWatermarkFormFactory(wm))
                        {
                            designer.AddOwnedForm(form);
                            form.ShowDialog();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public sealed class States
            {
                /// <summary>
                /// Enabled for a report page or a dashboard, matching the two branches of
                /// InvokeWatermarkEditor.
                /// </summary>
                public static bool GetEditorEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && (designer.IsPageSelected || designer.IsDashboardSelected);
                }
            }
        }

        public sealed partial class WatermarkText
        {
            /// <summary>
            /// The font is replaced by the one ChangeFontName builds from the current font. Refresh
            /// then repaints the designer, and InvokeSelectedObjectsChanged notifies listeners of
            /// the selection.
            /// </summary>
            public static void InvokeFontName(StiDesignerControl designer, string fontName)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontName(page.Watermark.Font, fontName);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same flow using ChangeFontSize, with the size passed through as given.
            /// </summary>
            public static void InvokeFontSize(StiDesignerControl designer, float fontSize)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontSize(page.Watermark.Font, fontSize);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// value sets bold on or off rather than toggling it, so calling twice with true keeps
            /// bold on.
            /// </summary>
            public static void InvokeBold(StiDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleBold(page.Watermark.Font, value);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Like bold, italic is set from value rather than toggled.
            /// </summary>
            public static void InvokeItalic(StiDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Watermark.Font = StiFontUtils.ChangeFontStyleItalic(page.Watermark.Font, value);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }
    }
}
