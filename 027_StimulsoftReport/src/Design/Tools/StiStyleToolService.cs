/*
 * Runs a two-mode designer tool that copies a style from one component and applies it to others.
 * Activation, or a click in GetStyle mode, reads the style of a component into shared designer
 * state and switches to SetStyle mode. This state is the base style, the dashboard style ident,
 * the custom style name and the element type. Later clicks in SetStyle mode apply that state to
 * the component under the mouse, saving an undo step first. GetCursor follows the mode, and both
 * cursors are cached in static fields shared by every instance.
 */
using System;
using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Tools
{
    [Stimulsoft.Base.Services.StiServiceBitmapAttribute(typeof(Stimulsoft.Report.Design.Tools.StiStyleToolService), "Stimulsoft.Report.Design.Bmp.Tools.Style.bmp")]
    public class StiStyleToolService : StiToolService
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return Loc.Get("Toolbox", "Style");
            }
        }

        /// <summary>
        /// Filled on the first read of CursorGetStyle, then reused by every instance of the tool.
        /// </summary>
        private static System.Windows.Forms.Cursor cursorGetStyle = null;
        private static System.Windows.Forms.Cursor cursorSetStyle = null;

        /// <summary>
        /// Current mode. It decides which branch OnClick runs and which cursor GetCursor returns.
        /// </summary>
        public StiStyleToolAction Action { get; set; }
        #endregion

        /// <summary>
        /// Picks up the style of the first selected component, if there is one, and moves to
        /// SetStyle mode; without a selection the tool starts in GetStyle mode.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Reset on every activation so a SetStyle mode left from an earlier use does not carry
            // over when nothing is selected.
            this.Action = StiStyleToolAction.GetStyle;
            var components = CurrentPage.GetSelectedComponents();
            if (components.Count > 0)
            {
                var comp = components[0];

                if (comp is Stimulsoft.Report.Dashboard.IStiDashboardElementStyle dashCompStyle)
                {
                    Designer.CurrentDashboardStyleIdent = dashCompStyle.Style;
                    Designer.CurrentDashboardCustomStyleName = dashCompStyle.CustomStyleName;
                    // The element type is kept so that a Custom dashboard style is later applied
                    // only to elements of the same type.
                    Designer.CurrentDashboardElementType = comp.GetType();
                }

                Designer.CurrentStyle = StiBaseStyle.GetStyle(comp);

                if (comp is IStiCopyStyleExt copyComp)
                    copyComp.InvokeGetCopyStyle();

                this.Action = StiStyleToolAction.SetStyle;
            }
        }

        public override void OnClick(object sender, EventArgs e)
        {
            base.OnClick(sender, e);

            if (Action == StiStyleToolAction.GetStyle)
            {
                // The screen mouse position is converted to view client coordinates, then to page
                // units through XToPage and YToPage, so the hit test works in page coordinates.
                var pt = Designer.CurrentPageView.View.PointToClient(System.Windows.Forms.Control.MousePosition);
                var comp = CurrentPage.GetComponentInPoint(Designer.XToPage(pt.X), Designer.YToPage(pt.Y));
                // A click on empty space or on the page itself changes nothing, and the tool stays
                // in GetStyle mode.
                if (comp != null && !(comp is Stimulsoft.Report.Components.StiPage))
                {
                    if (comp is Stimulsoft.Report.Dashboard.IStiDashboardElementStyle dashCompStyle)
                    {
                        Designer.CurrentDashboardStyleIdent = dashCompStyle.Style;
                        Designer.CurrentDashboardCustomStyleName = dashCompStyle.CustomStyleName;
                        Designer.CurrentDashboardElementType = comp.GetType();
                    }

                    Designer.CurrentStyle = StiBaseStyle.GetStyle(comp);

                    if (comp is IStiCopyStyleExt copyComp)
                        copyComp.InvokeGetCopyStyle();

                    // No click path sets the mode back to GetStyle, so every later click applies
                    // the captured style until the tool is activated again.
                    this.Action = StiStyleToolAction.SetStyle;
                }
            }
            else
            {
                // The undo point is saved before the hit test, so it is recorded even when the
                // click misses every component.
                Designer.UndoRedoSave(Loc.Get("Toolbox", "Style"), true);

                var pt = Designer.CurrentPageView.View.PointToClient(System.Windows.Forms.Control.MousePosition);
                var comp = CurrentPage.GetComponentInPoint(Designer.XToPage(pt.X), Designer.YToPage(pt.Y));
                if (comp != null && !(comp is Stimulsoft.Report.Components.StiPage))
                {
                    // When the first selected component has a named ComponentStyle, only that name
                    // is copied. The dashboard style, SetStyleToComponent and the copy extension
                    // are then skipped.
                    if (Designer.SelectedComponentsOnPage != null && 
                        Designer.SelectedComponentsOnPage.Count > 0 &&
                        !string.IsNullOrEmpty(Designer.SelectedComponentsOnPage[0].ComponentStyle))
                    {
                        comp.ComponentStyle = Designer.SelectedComponentsOnPage[0].ComponentStyle;
                    }
                    else
                    {
                        // Otherwise the named style is cleared and the captured values are applied
                        // directly instead.
                        comp.ComponentStyle = string.Empty;

                        if (comp is Stimulsoft.Report.Dashboard.IStiDashboardElementStyle dashCompStyle)
                        {
                            // A Custom style moves only between elements of one type. For example,
                            // a Custom style captured from one element type and clicked onto
                            // another type leaves that element's dashboard style as it was.
                            if (Designer.CurrentDashboardStyleIdent == Stimulsoft.Report.Dashboard.StiElementStyleIdent.Custom)
                            {
                                if (comp.GetType() == Designer.CurrentDashboardElementType)
                                {
                                    dashCompStyle.Style = Stimulsoft.Report.Dashboard.StiElementStyleIdent.Custom;
                                    dashCompStyle.CustomStyleName = Designer.CurrentDashboardCustomStyleName;
                                }
                            }
                            else
                            {
                                // A built-in ident is applied to any dashboard element, and any
                                // custom style name is cleared.
                                dashCompStyle.Style = Designer.CurrentDashboardStyleIdent;
                                dashCompStyle.CustomStyleName = null;
                            }
                        }

                        Designer.SetStyleToComponent(comp);

                        if (comp is IStiCopyStyleExt copyComp)
                            copyComp.InvokeSetCopyStyle();
                    }

                    // The view is redrawn whenever a component was hit, whichever style path was
                    // taken.
                    Designer.Refresh();
                }
            }
        }
        
        #region static methods
        public static StiStyleToolService GetStyleToolService()
        {
            return GetStyleToolService(null);
        }

        /// <summary>
        /// Returns null when no matching tool exists. The global list is matched on the exact type,
        /// while the designer's services also accept subclasses through OfType.
        /// </summary>
        public static StiStyleToolService GetStyleToolService(StiDesignerControl designer)
        {
            if (designer == null)
                return StiDesignerOptions.Tools.FirstOrDefault(c => c.GetType() == typeof(StiStyleToolService)) as StiStyleToolService;

            else
                return designer.Services.GetServices(typeof(StiToolService)).OfType<StiStyleToolService>().FirstOrDefault();
        }
        #endregion

        #region IStiDesignerTool interface
        public override System.Windows.Forms.Cursor GetCursor()
        {
            if (this.Action == StiStyleToolAction.GetStyle)
                return CursorGetStyle;
            else
                return CursorSetStyle;
        }

        /// <summary>
        /// Loaded from an embedded resource of the Stimulsoft.Report assembly. If the load yields
        /// null, it is tried again on the next read.
        /// </summary>
        public static System.Windows.Forms.Cursor CursorGetStyle
        {
            get
            {
                if (cursorGetStyle == null)
                {
                    string path = "Stimulsoft.Report.Cursors.StyleGet.cur";
                    cursorGetStyle = Stimulsoft.Report.Design.Helpers.StiCursorUtils.GetCursor("Stimulsoft.Report", path);
                }
                return cursorGetStyle;
            }
        }

        public static System.Windows.Forms.Cursor CursorSetStyle
        {
            get
            {
                if (cursorSetStyle == null)
                {
                    string path = "Stimulsoft.Report.Cursors.StyleSet.cur";
                    cursorSetStyle = Stimulsoft.Report.Design.Helpers.StiCursorUtils.GetCursor("Stimulsoft.Report", path);
                }
                return cursorSetStyle;
            }
        }

        public override int Position
        {
            get
            {
                return 5;
            }
        }

        public override System.Windows.Forms.Keys Shortcut
        {
            get
            {
                return System.Windows.Forms.Keys.F6;
            }
        }
        #endregion
    }
}
