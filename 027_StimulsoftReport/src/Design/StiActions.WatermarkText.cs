/*
 * Changes the font name or size of the current page's watermark text. Each command records an undo
 * step and replaces the watermark font with the result of a StiFontUtils helper. It then repaints
 * the designer and raises the selected-objects-changed notification. Exceptions are shown through
 * StiExceptionProvider.
 */
#region Using

#region System
using System;
using System.CodeDom;
using System.Drawing;
using System.Windows.Forms;
#endregion

#region Stimulsoft.Base
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
#endregion

#region Stimulsoft.Report
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Design.Controls;
#endregion
#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The class contains functions specifying the type of lists and objects in the designer.
    /// </summary>
    public static partial class StiActions
    {
        #region Watermark
        /// <summary>
        /// The class contains information about the selected state of the Watermark Actions.
        /// </summary>
        public sealed partial class WatermarkText
        {
            #region InvokeActions
            public static void InvokeFontName(StiDesignerControl designer, string fontName)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);

                    var page = designer.Report.GetCurrentPage();
                    // The helper receives the current watermark font and the new name, and its
                    // result is assigned back to the watermark as a whole Font.
                    page.Watermark.Font = StiFontUtils.ChangeFontName(page.Watermark.Font, fontName);
                    designer.Refresh();
                    // The selected-objects-changed notification is raised after the repaint, once
                    // the new font is already stored on the watermark.
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeFontSize(StiDesignerControl designer, float fontSize)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);

                    var page = designer.Report.GetCurrentPage();
                    // This follows the same sequence as InvokeFontName, with the size passed
                    // through unchanged to StiFontUtils.ChangeFontSize.
                    page.Watermark.Font = StiFontUtils.ChangeFontSize(page.Watermark.Font, fontSize);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
