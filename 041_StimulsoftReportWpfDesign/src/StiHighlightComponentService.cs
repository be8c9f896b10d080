/*
 * Offers, in a popup placed by a highlighted text component, ways to combine its text with the
 * text of a second component, previews each choice on hover and records the one clicked. Activate
 * builds the popup once, positions it, wires hover handlers and opens it. Hovering writes a
 * candidate straight into the highlighted component's Text.Value, and leaving restores the
 * captured original. A click stores the result in designer.TextAliasesHash, removes the second and
 * label components unless cancelled, and closes through ClosePopup. Closing from outside runs
 * popupWindowClosed instead, which undoes handlers and highlight state but stores nothing.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.WpfDesign.Wizards;
using System.Windows;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.WpfDesign
{
    internal class StiHighlightComponentService
    {
        #region Fields
        private StiWpfDesignerControl designer;

        /// <summary>
        /// These three components are set together by Activate and used by every handler until the
        /// next Activate. labelComp may be null, which RemoveRemporaryComponents allows for.
        /// </summary>
        private StiText highlightedComp = null;
        private StiText dragingComponent = null;
        private StiComponent labelComp = null;

        private Popup popupWindow = null;
        private StiHighlightComponentControl highlightComponentControl = null;
        /// <summary>
        /// currentText is the highlighted text as it was at Activate; it is restored on mouse leave
        /// and stored on cancel. additionalText is the second component's text.
        /// </summary>
        private string currentText;
        private string additionalText;
        #endregion

        #region Properties
        /// <summary>
        /// Returns false until the first Activate creates the popup.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (popupWindow == null)
                    return false;

                return popupWindow.IsOpen;
            }
        }
        #endregion

        #region Events
        private void btReplaceContentClick(object sender, RoutedEventArgs e)
        {
            SetNewText(additionalText, true);
        }

        private void btAddContentLeftClick(object sender, RoutedEventArgs e)
        {
            SetNewText(additionalText + currentText, true);
        }

        private void btAddContentRightClick(object sender, RoutedEventArgs e)
        {
            SetNewText(currentText + additionalText, true);
        }

        private void btAddContentNewLineClick(object sender, RoutedEventArgs e)
        {
            // For example, current "A" and additional "B" give "A\r\nB" here; the left button
            // gives "BA" and the right button gives "AB".
            SetNewText(currentText + "\r\n" + additionalText, true);
        }

        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancel stores the unchanged text and leaves the temporary components in their
            // parents.
            SetNewText(currentText, false);
        }

        /// <summary>
        /// Runs only when the popup closes on its own, for instance on an outside click with
        /// StaysOpen false, because ClosePopup detaches this handler before closing. It undoes the
        /// hover wiring and highlight state, then refreshes with UpdateAllComponents set to false.
        /// </summary>
        private void popupWindowClosed(object sender, EventArgs e)
        {
            popupWindow.Closed -= popupWindowClosed;
            UnSubscribeToEvent();

            designer.SelectTool.ResetHighlightState();
            designer.UpdateAllComponents = false;
            designer.Refresh(false);
        }
        #endregion

        #region Methods

        /// <summary>
        /// These hover previews each write a candidate into the component through SetContent, and
        /// buttonsMouseLeave puts currentText back.
        /// </summary>
        private void btReplaceContentMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetContent(additionalText);
        }

        private void btAddContentLeftMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetContent(additionalText + currentText);
        }

        private void BtAddContentRightMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetContent(currentText + additionalText);
        }

        private void btAddContentNewLineMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetContent(currentText + "\r\n" + additionalText);
        }

        private void buttonsMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetContent(currentText);
        }

        public void Activate(StiText highlightedComp, StiText dragingComponent, StiComponent labelComp)
        {
            // Initialize must run first, because ClosePopup dereferences popupWindow. ClosePopup
            // then shuts any popup left from an earlier Activate and removes its handlers.
            Initialize();
            ClosePopup();

            this.highlightedComp = highlightedComp;
            this.dragingComponent = dragingComponent;
            this.labelComp = labelComp;

            // Captured before any preview changes Text.Value, so both keep the original texts.
            this.currentText = highlightedComp.Text.Value;
            this.additionalText = dragingComponent.Text.Value;

            var page = highlightedComp.Page;
            var paintRect = highlightedComp.GetPaintRectangle(true, false);
            // The margins are converted to HInches and added to the paint rectangle's origin
            // before PointToScreen maps it to screen coordinates.
            var top = (int)page.Unit.ConvertToHInches(page.Margins.Top);
            var left = (int)page.Unit.ConvertToHInches(page.Margins.Left);

            var point = designer.PageView.GetCurrentPageView().view.PointToScreen(
                new Point(paintRect.X + left, paintRect.Y + top));

            // The popup goes 5 below the component unless its zoomed bottom plus 80 passes the
            // primary screen's working-area height. In that case it goes 5 above when that stays
            // at or below the top, and otherwise at the cursor. For example, Y 900 with zoomed
            // height 100 and working height 1040 gives 1080 > 1040, so a 60-high control is placed
            // at 900 - 60 - 5 = 835.
            if (point.Y + paintRect.Height * page.Zoom + 80 > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (point.Y - highlightComponentControl.ActualHeight - 5 < 0)
                {
                    popupWindow.HorizontalOffset = System.Windows.Forms.Cursor.Position.X;
                    popupWindow.VerticalOffset = System.Windows.Forms.Cursor.Position.Y;
                }
                else
                {
                    // Centres the popup on the zoomed width: a width of 200 at zoom 1 with a
                    // 120-wide control puts it at X + 40.
                    popupWindow.HorizontalOffset = point.X +
                        (paintRect.Width * page.Zoom - highlightComponentControl.ActualWidth) / 2;

                    popupWindow.VerticalOffset = point.Y - highlightComponentControl.ActualHeight - 5;
                }
            }
            else
            {
                popupWindow.HorizontalOffset = point.X +
                    (paintRect.Width * page.Zoom - highlightComponentControl.ActualWidth) / 2;

                popupWindow.VerticalOffset = point.Y + paintRect.Height * page.Zoom + 5;
            }

            // Handlers are attached just before opening, matching the detaching done in ClosePopup
            // and popupWindowClosed.
            popupWindow.Closed += this.popupWindowClosed;
            SubscribeToEvent();
            popupWindow.IsOpen = true;
        }

        private void Initialize()
        {
            // Runs once. Click handlers are hooked only here, while hover handlers are attached on
            // each Activate and detached on close, so neither kind piles up duplicate
            // subscriptions.
            if (popupWindow == null)
            {
                popupWindow = new Popup()
                {
                    StaysOpen = false,
                    AllowsTransparency = true
                };

                highlightComponentControl = new StiHighlightComponentControl()
                { Background = System.Windows.Media.Brushes.Transparent };

                highlightComponentControl.btReplaceContent.Click += this.btReplaceContentClick;
                highlightComponentControl.btAddContentLeft.Click += this.btAddContentLeftClick;
                highlightComponentControl.btAddContentRight.Click += this.btAddContentRightClick;
                highlightComponentControl.btAddContentNewLine.Click += this.btAddContentNewLineClick;
                highlightComponentControl.btCancel.Click += this.BtCancelClick;

                popupWindow.Child = highlightComponentControl;
            }
        }

        private void SetNewText(string text, bool removeComponents)
        {
            // Stores the result as an alias keyed by the component instead of assigning
            // Text.Value; an existing entry is overwritten.
            if (designer.TextAliasesHash.ContainsKey(this.highlightedComp))
                designer.TextAliasesHash[this.highlightedComp] = text;
            else
                designer.TextAliasesHash.Add(this.highlightedComp, text);

            if (removeComponents)
                this.RemoveRemporaryComponents();

            this.ClosePopup();
        }

        private void RemoveRemporaryComponents()
        {
            // Each removal is skipped when the component has no parent.
            if (this.dragingComponent.Parent != null)
            {
                this.dragingComponent.Parent.Components.Remove(this.dragingComponent);
            }

            if (this.labelComp != null && this.labelComp.Parent != null)
            {
                this.labelComp.Parent.Components.Remove(this.labelComp);
            }
        }

        public void ClosePopup()
        {
            // Detaching Closed before setting IsOpen to false keeps popupWindowClosed from
            // running, so the highlight reset and update happen once, here. Removing handlers that
            // are not attached has no effect, so calling this while nothing is open does nothing
            // beyond the checks.
            popupWindow.Closed -= popupWindowClosed;
            UnSubscribeToEvent();

            if (popupWindow.IsOpen)
            {
                popupWindow.IsOpen = false;
                designer.SelectTool.ResetHighlightState();
                StiWpfUpdater.Update(designer, false);
            }
        }

        /// <summary>
        /// UnSubscribeToEvent mirrors these hover handlers one for one, so any button added here
        /// must also be removed there.
        /// </summary>
        private void SubscribeToEvent()
        {
            highlightComponentControl.btReplaceContent.MouseEnter += btReplaceContentMouseEnter;
            highlightComponentControl.btReplaceContent.MouseLeave += buttonsMouseLeave;

            highlightComponentControl.btAddContentLeft.MouseEnter += btAddContentLeftMouseEnter;
            highlightComponentControl.btAddContentLeft.MouseLeave += buttonsMouseLeave;

            highlightComponentControl.btAddContentRight.MouseEnter += BtAddContentRightMouseEnter;
            highlightComponentControl.btAddContentRight.MouseLeave += buttonsMouseLeave;

            highlightComponentControl.btAddContentNewLine.MouseEnter += btAddContentNewLineMouseEnter;
            highlightComponentControl.btAddContentNewLine.MouseLeave += buttonsMouseLeave;
        }

        private void UnSubscribeToEvent()
        {
            highlightComponentControl.btReplaceContent.MouseEnter -= btReplaceContentMouseEnter;
            highlightComponentControl.btReplaceContent.MouseLeave -= buttonsMouseLeave;

            highlightComponentControl.btAddContentLeft.MouseEnter -= btAddContentLeftMouseEnter;
            highlightComponentControl.btAddContentLeft.MouseLeave -= buttonsMouseLeave;

            highlightComponentControl.btAddContentRight.MouseEnter -= BtAddContentRightMouseEnter;
            highlightComponentControl.btAddContentRight.MouseLeave -= buttonsMouseLeave;

            highlightComponentControl.btAddContentNewLine.MouseEnter -= btAddContentNewLineMouseEnter;
            highlightComponentControl.btAddContentNewLine.MouseLeave -= buttonsMouseLeave;
        }

        private void SetContent(string text)
        {
            // Changes the real Text.Value to give a live preview, and queues the component in
            // ComponentsToUpdate before SimpleUpdate is called.
            this.highlightedComp.Text.Value = text;
            designer.ComponentsToUpdate.Add(this.highlightedComp);

            StiWpfUpdater.SimpleUpdate(designer);
        }

        public void Localize()
        {
            // There is nothing to localize before the first Activate creates the control.
            if (highlightComponentControl != null)
            {
                highlightComponentControl.Localize();
            }
        }
        #endregion

        #region.ctor
        public StiHighlightComponentService(StiWpfDesignerControl designer)
        {
            this.designer = designer;
        }
        #endregion
    }
}
