/*
 * Copies a component's style onto other components on the current page. In GetStyle mode a click
 * stores the style of the component under the cursor in Designer.CurrentStyle and switches to
 * SetStyle. In SetStyle mode each click applies that style to the clicked component. Activation
 * through the base class's Activate runs OnActivated, which can skip GetStyle by taking the style
 * from the current selection. The cursor shows the current mode, and the two cursors are owned and
 * released by this tool.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using ObtaFen.Visuals;

namespace ObtaFen.Tools
{
    /// <summary>
    /// Tool bound to F6 that switches between picking up a style and applying it, driven by the
    /// Action field.
    /// </summary>
    public sealed class StiStyleToolService : StiToolService
    {
        #region Fields
        /// <summary>
        /// Loaded from embedded resources in the constructor and released in Dispose; after
        /// Dispose, GetCursor returns null.
        /// </summary>
        private Cursor cursorGetStyle;
        private Cursor cursorSetStyle;
        /// <summary>
        /// Current mode. OnActivated and the GetStyle click branch set it; it stays SetStyle after
        /// each apply, so repeated clicks keep painting the same style.
        /// </summary>
        public StiStyleToolAction Action;
        #endregion

        #region Properties
        public override Key Shortcut => Key.F6;
        #endregion

        #region Methods
        /// <summary>
        /// Any mode other than GetStyle gets the set-style cursor; the base class calls this on
        /// every click and mouse down, move and up, so the cursor follows the mode.
        /// </summary>
        public override Cursor GetCursor()
        {
            if (Action == StiStyleToolAction.GetStyle)
                return this.cursorGetStyle;
            else
                return this.cursorSetStyle;
        }
        #endregion

        #region IStiDisposed override
        public override void Dispose()
        {
            base.Dispose();

            // Each cursor is disposed and then nulled, so calling Dispose again does not dispose
            // it twice.
            if (this.cursorGetStyle != null)
            {
                this.cursorGetStyle.Dispose();
                this.cursorGetStyle = null;
            }

            if (this.cursorSetStyle != null)
            {
                this.cursorSetStyle.Dispose();
                this.cursorSetStyle = null;
            }
        }
        #endregion

        #region Events
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Activation starts in GetStyle. The style comes from the first selected
            // component when one exists and the tool moves to SetStyle; otherwise the next
            // click picks the style up.
            Action = StiStyleToolAction.GetStyle;

            StiComponentsCollection comps = Designer.Report.GetCurrentPage().GetSelectedComponents();
            if (comps.Count > 0)
            {
                Designer.CurrentStyle = StiBaseStyle.GetStyle(comps[0]);
                Action = StiStyleToolAction.SetStyle;
            }
        }

        /// <summary>
        /// Reset raises this hook, which unchecks the ribbon's copy-style toggle; the cast throws
        /// if that button is not a ToggleButton.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            ((ToggleButton)Designer.RibbonMenu.buttonCopyStyle).IsChecked = false;
        }

        public override void OnClick(object sender, MouseButtonEventArgs e)
        {
            // The base call refreshes the cursor before the mode changes below, so the new cursor
            // appears on the next mouse event.
            base.OnClick(sender, e);

            StiPage page = this.Designer.Report.GetCurrentPage();
            StiUnit unit = page.Unit;

            switch (Action)
            {
                case StiStyleToolAction.GetStyle:
                {
                    var cursPos = GetCursorPosition();

                    // The cursor point goes through ConvertFromHInches, and the margins are
                    // subtracted to get the page coordinates GetComponentInPoint expects; a hit on
                    // the page itself is ignored, so the mode stays GetStyle.
                    StiComponent comp = page.GetComponentInPoint(unit.ConvertFromHInches(cursPos.X) - page.Margins.Left, unit.ConvertFromHInches(cursPos.Y) - page.Margins.Top);
                    if ((comp != null) && (!(comp is StiPage)))
                    {
                        this.Designer.CurrentStyle = StiBaseStyle.GetStyle(comp);
                        Action = StiStyleToolAction.SetStyle;
                    }
                }
                    break;

                case StiStyleToolAction.SetStyle:
                {
                    // The undo point is recorded before the component's style is changed.
                    this.Designer.UndoRedoSave(StiLocalization.Get("Toolbox", "Style"), true);

                    var cursPos = GetCursorPosition();

                    StiComponent comp = page.GetComponentInPoint(unit.ConvertFromHInches(cursPos.X) - page.Margins.Left, unit.ConvertFromHInches(cursPos.Y) - page.Margins.Top);
                    if ((comp != null) && (!(comp is StiPage)))
                    {
                        // A named style on the first selected component takes precedence and is
                        // copied by name; otherwise the name is cleared and CurrentStyle's
                        // properties are written straight onto the component.
                        if ((this.Designer.SelectedComponentsOnPage != null) && (this.Designer.SelectedComponentsOnPage.Count > 0) &&
                            (!string.IsNullOrEmpty(this.Designer.SelectedComponentsOnPage[0].ComponentStyle)))
                            comp.ComponentStyle = this.Designer.SelectedComponentsOnPage[0].ComponentStyle;
                        else
                        {
                            comp.ComponentStyle = string.Empty;
                            if (this.Designer.CurrentStyle != null)
                                this.Designer.CurrentStyle.SetStyleToComponent(comp);
                        }

                        // Only the clicked component is redrawn.
                        StiVisualUpdater.SimpleUpdate(this.Designer, comp);
                    }
                }
                    break;
            }
        }
        #endregion

        public StiStyleToolService()
        {
            this.cursorGetStyle = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.StyleGet.cur");
            this.cursorSetStyle = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.StyleSet.cur");
        }
    }
}
