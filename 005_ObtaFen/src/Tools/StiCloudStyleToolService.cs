/*
 * A designer tool that copies the style of one report component onto others by clicking. It works
 * in two modes held in Action. In GetStyle mode, a click stores the style of the component under
 * the cursor in the designer's CurrentStyle and switches to SetStyle. In SetStyle mode, each click
 * saves an undo step and then applies a style to the component under the cursor. Action also
 * decides which of the two resource cursors GetCursor returns, and page components are ignored in
 * both modes.
 */
using System;
using System.Windows.Input;
using ObtaFen.Visuals;
using Stimulsoft.Report;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Tools
{
    public sealed class StiCloudStyleToolService : StiCloudToolService
    {
        #region Fields
        private Cursor cursorGetStyle;
        private Cursor cursorSetStyle;
        /// <summary>
        /// GetCursor and OnClick both read this field. Within this class, only OnActivated sets it
        /// back to GetStyle, so once a style is picked, later clicks keep applying it.
        /// </summary>
        public StiStyleToolAction Action;
        #endregion

        #region Properties
        public override Key Shortcut
        {
            get
            {
                return Key.F6;
            }
        }
        #endregion

        #region Cursor
        public override Cursor GetCursor()
        {
            if (this.Action == StiStyleToolAction.GetStyle) return cursorGetStyle;
            return this.cursorSetStyle;
        }
        #endregion

        /// <summary>
        /// The base is disposed first. Each cursor is then released and nulled, so a repeated
        /// Dispose call skips it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (cursorGetStyle != null)
            {
                cursorGetStyle.Dispose();
                cursorGetStyle = null;
            }

            if (cursorSetStyle != null)
            {
                cursorSetStyle.Dispose();
                cursorSetStyle = null;
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Activation starts in GetStyle mode unless a selected component supplies the style.
            this.Action = StiStyleToolAction.GetStyle;

            // Only the first selected component on the current page supplies the style, even when
            // several are selected.
            var selectedComponents = this.Designer.Report.GetCurrentPage().GetSelectedComponents();
            if (selectedComponents.Count > 0)
            {
                this.Designer.CurrentStyle = Stimulsoft.Report.StiBaseStyle.GetStyle(selectedComponents[0]);
                this.Action = StiStyleToolAction.SetStyle;
            }
        }

        protected override void OnDeactivated(EventArgs e)
        {
            // Unchecks the ribbon copy-style button so it matches the tool no longer being active.
            this.Designer.RibbonMenu.buttonCopyStyle.IsChecked = false;
        }

        public override void OnClick(object sender, MouseButtonEventArgs e)
        {
            base.OnClick(sender, e);

            var page = this.Designer.Report.GetCurrentPage();
            var unit = page.Unit;

            if (this.Action == StiStyleToolAction.GetStyle)
            {
                var cursorPosition = this.GetCursorPosition();
                // The cursor position is converted from hundredths of inches into page units, then
                // shifted by the left and top margins so the hit test is relative to the page
                // content.
                var component = page.GetComponentInPoint(
                    unit.ConvertFromHInches(cursorPosition.X) - page.Margins.Left,
                    unit.ConvertFromHInches(cursorPosition.Y) - page.Margins.Top);

                if (component != null && !(component is StiPage))
                {
                    this.Designer.CurrentStyle = Stimulsoft.Report.StiBaseStyle.GetStyle(component);
                    this.Action = StiStyleToolAction.SetStyle;
                }
            }
            else
            {
                // The undo snapshot is taken before any change, even when the click misses every
                // component.
                this.Designer.UndoRedoSave(StiLocalization.Get("Toolbox", "Style"), true);

                var cursorPosition = this.GetCursorPosition();
                var component = page.GetComponentInPoint(
                        unit.ConvertFromHInches(cursorPosition.X) - page.Margins.Left,
                        unit.ConvertFromHInches(cursorPosition.Y) - page.Margins.Top);

                if (component != null && !(component is StiPage))
                {
                    // If the first selected component has a named style, that name is copied.
                    // Otherwise the name is cleared and CurrentStyle's properties, if any, are
                    // applied directly.
                    if (this.Designer.SelectedComponentsOnPage != null && this.Designer.SelectedComponentsOnPage.Count > 0 &&
                        !string.IsNullOrEmpty(this.Designer.SelectedComponentsOnPage[0].ComponentStyle))
                    {
                        component.ComponentStyle = this.Designer.SelectedComponentsOnPage[0].ComponentStyle;
                    }
                    else
                    {
                        component.ComponentStyle = string.Empty;

                        if (this.Designer.CurrentStyle != null)
                            this.Designer.CurrentStyle.SetStyleToComponent(component);
                    }

                    // Only the changed component is redrawn.
                    StiVisualUpdater.SimpleUpdate(this.Designer, component);
                }
            }
        }

        public StiCloudStyleToolService()
        {
            // Both cursors come from embedded resources and are released in Dispose.
            cursorGetStyle = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.StyleGet.cur");
            cursorSetStyle = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.StyleSet.cur");
        }
    }
}
