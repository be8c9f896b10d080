using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using WForms = global::System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes a tool for Style selection.
    /// </summary>
    [StiServiceBitmap(typeof(StiWpfStyleToolService),
        "Stimulsoft.Report.WpfDesign.ImagesLight.Tools.Style.png", null,
        "Stimulsoft.Report.WpfDesign.ImagesDark.Tools.Style.png", null)]
    public class StiWpfStyleToolService : StiWpfToolService
    {
        #region Fields
        private static Cursor cursorGetStyle;
        private static Cursor cursorSetStyle;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a service name.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbox", "Style");
            }
        }

        /// <summary>
        /// Gets a position of service on a toolbar.
        /// </summary>
        public override int Position
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Gets a shortcut key for service.
        /// </summary>
        public override Key Shortcut
        {
            get
            {
                return Key.F6;
            }
        }

        /// <summary>
        /// Gets or sets the current action of the tool.
        /// </summary>
        public StiStyleToolAction Action { get; set; }
        #endregion

        #region Methods
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The tool starts in get-style mode; with a selection, the first selected component's
            // style becomes the current style to apply and the tool moves to set-style mode.
            Action = StiStyleToolAction.GetStyle;

            var selectedComponents = Designer.Report.GetCurrentPage().GetSelectedComponents();
            if (selectedComponents.Count > 0)
            {
                Designer.CurrentStyle = StiBaseStyle.GetStyle(selectedComponents[0]);
                Action = StiStyleToolAction.SetStyle;
            }
        }

        /// <summary>
        /// Performs an action, when the user click on any control.
        /// </summary>
        public override void OnClick(object sender, EventArgs e)
        {
            base.OnClick(sender, e);

            // In get-style mode a click on a non-page component picks up its style and switches
            // straight to set-style mode.
            if (Action == StiStyleToolAction.GetStyle)
            {
                var point = GetCursorPosition();
                var component = Designer.Report.GetCurrentPage().GetComponentInPoint(Designer.XToPage((int)point.X), Designer.YToPage((int)point.Y));
                if (component != null && !(component is StiPage))
                {
                    Designer.CurrentStyle = StiBaseStyle.GetStyle(component);
                    Action = StiStyleToolAction.SetStyle;
                    return;
                }
            }
            else
            {
                // An undo point is saved before every set-style click, even if the click hits no
                // component.
                Designer.UndoRedoSave(StiLocalization.Get("Toolbox", "Style"), true);

                var point = GetCursorPosition();
                var component = Designer.Report.GetCurrentPage().GetComponentInPoint(Designer.XToPage((int)point.X), Designer.YToPage((int)point.Y));
                if (component != null && !(component is StiPage))
                {
                    var selected = Designer.SelectedComponentsOnPage;
                    // A named style on the first selected component takes priority; otherwise the
                    // named style is cleared and the current style's properties are copied onto
                    // the component.
                    if (selected != null && selected.Count > 0 && !string.IsNullOrEmpty(selected[0].ComponentStyle))
                    {
                        component.ComponentStyle = selected[0].ComponentStyle;
                    }
                    else
                    {
                        component.ComponentStyle = string.Empty;
                        if (Designer.CurrentStyle != null)
                            Designer.CurrentStyle.SetStyleToComponent(component);
                    }

                    Designer.ComponentsToUpdate.Add(component);
                    Designer.Refresh();
                }
            }
        }

        private Point GetCursorPosition()
        {
            // Unlike the base helper, this does not check for a presentation source, so it needs
            // an attached page view.
            return Designer.PageView.GetCurrentPageView().PageVisual.PointFromScreen(new Point(WForms.Cursor.Position.X, WForms.Cursor.Position.Y));
        }

        /// <summary>
        /// Returns the style tool from the designer options.
        /// </summary>
        public static StiWpfStyleToolService GetStyleToolService()
        {
            return GetStyleToolService(null);
        }

        /// <summary>
        /// Returns the style tool of the specified designer.
        /// </summary>
        public static StiWpfStyleToolService GetStyleToolService(StiWpfDesignerControl designer)
        {
            // Without a designer the tool is looked up by exact type in the global options, so
            // subclasses are not matched; with a designer any subclass is found.
            if (designer == null)
                return StiWpfDesignerOptions.Tools.FirstOrDefault(c => c.GetType() == typeof(StiWpfStyleToolService)) as StiWpfStyleToolService;

            return designer.Services.GetServices(typeof(StiWpfToolService)).OfType<StiWpfStyleToolService>().FirstOrDefault();
        }

        /// <summary>
        /// Returns a cursor of current service.
        /// </summary>
        public override Cursor GetCursor()
        {
            if (Action != StiStyleToolAction.GetStyle)
                return cursorSetStyle;

            return cursorGetStyle;
        }
        #endregion

        #region Constructors
        static StiWpfStyleToolService()
        {
            // Cursors are loaded only outside web configuration; otherwise both stay null and
            // GetCursor returns null.
            if (!StiOptions.Configuration.IsWeb)
            {
                cursorGetStyle = StiCursorHelper.GetCursorFromResource("Stimulsoft.Report.WpfDesign", "Stimulsoft.Report.WpfDesign.Cursors.StyleGet.cur");
                cursorSetStyle = StiCursorHelper.GetCursorFromResource("Stimulsoft.Report.WpfDesign", "Stimulsoft.Report.WpfDesign.Cursors.StyleSet.cur");
            }
        }
        #endregion
    }
}
