/*
 * Shows a popup for a text component dropped onto another one, letting the user replace or combine
 * the target's text with the dropped text. Activate places and opens the popup next to the target.
 * Hovering a button previews the result in the target through SetContent, and leaving the button
 * restores it. A click commits through SetNewText, which records the text in the designer's
 * TextAliasesHash, removes the dragged and label components for every button except Cancel, then
 * closes the popup and refreshes. isChanged carries whether a commit happened into
 * popupWindowClosed, which picks the kind of redraw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using ObtaFen.Visuals;
using Stimulsoft.Report.Components;
using Forms = System.Windows.Forms;
using Point = System.Windows.Point;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace ObtaFen.Wizards {
    internal sealed class StiHighlightComponentService {

        #region Variables
        private StiDesignerControl designer;
        private StiText highlightedComp;
        private StiText dragingComponent;
        private StiComponent labelComp;
        private Popup popupWindow;
        private StiHighlightComponentControl highlightComponentControl;
        /// <summary>
        /// The target's text captured by Activate; mouse leave and Cancel fall back to it.
        /// </summary>
        private string currentText;
        /// <summary>
        /// The dragged component's text, combined with currentText by the buttons.
        /// </summary>
        private string additionalText;
        /// <summary>
        /// Set by SetNewText and read and reset by popupWindowClosed to choose a full designer
        /// refresh over a highlight update.
        /// </summary>
        private bool isChanged;
        #endregion

        #region Properties
        public bool IsOpen {
            get {
                // The popup is created lazily, so this reports false until the first Activate.
                if (this.popupWindow == null) return false;
                return this.popupWindow.IsOpen;
            }
        }
        #endregion

        private void buttonReplaceContentClick(object sender, System.Windows.RoutedEventArgs e) {
            this.SetNewText(additionalText, true);
        }

        private void buttonAddContentLeftClick(object sender, System.Windows.RoutedEventArgs e) {
            this.SetNewText(this.additionalText + this.currentText, true);
        }

        private void buttonAddContentRightClick(object sender, System.Windows.RoutedEventArgs e) {
            this.SetNewText(this.currentText + this.additionalText, true);
        }

        private void buttonAddContentNewLineClick(object sender, System.Windows.RoutedEventArgs e) {
            // For example, "A" and "B" give "A\r\nB", putting the dragged text on its own line.
            this.SetNewText(this.currentText + "\r\n" + this.additionalText, true);
        }

        private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e) {
            // Keeps the dragged and label components and writes the original text as the alias,
            // but still marks the state changed, so a full refresh follows.
            this.SetNewText(this.currentText, false);
        }

        private void popupWindowClosed(object sender, EventArgs e) {
            // Detached here because the handler is also run directly from SetNewText, and a later
            // Activate attaches it again.
            this.popupWindow.Closed -= this.popupWindowClosed;
            this.UnSubscribeToEvent();
            this.designer.SelectToolService.ResetHighlightState();
            // After a commit the whole designer is refreshed; otherwise only components queued by
            // hover previews are redrawn.
            if (isChanged) {
                this.isChanged = false;
                this.designer.UpdateAllComponents = false;
                this.designer.Refresh(false);
            }
            else {
                if (designer.ComponentsToUpdate.Count > 0) StiVisualUpdater.SimpleHighlightUpdate(this.designer);
            }
        }

        private void buttonReplaceContentMouseEnter(object sender, MouseEventArgs e) {
            this.SetContent(this.additionalText);
        }

        private void buttonAddContentLeftMouseEnter(object sender, MouseEventArgs e) {
            this.SetContent(this.additionalText + this.currentText);
        }

        private void buttonAddContentRightMouseEnter(object sender, MouseEventArgs e) {
            this.SetContent(this.currentText + this.additionalText);
        }

        private void buttonAddContentNewLineMouseEnter(object sender, MouseEventArgs e) {
            this.SetContent(this.currentText + "\r\n" + this.additionalText);
        }

        private void buttonsMouseLeave(object sender, MouseEventArgs e) {
            this.SetContent(this.currentText);
        }

        /// <summary>
        /// Initialize must run before ClosePopup, which dereferences popupWindow; closing first
        /// clears handlers left from an earlier activation.
        /// </summary>
        public void Activate(StiText highlightedComp, StiText dragingComponent, StiComponent labelComp) {
            this.Initialize();
            this.ClosePopup();
            this.highlightedComp = highlightedComp;
            this.dragingComponent = dragingComponent;
            this.labelComp = labelComp;
            this.currentText = ((StiSimpleText)highlightedComp).Text.Value;
            this.additionalText = ((StiSimpleText)dragingComponent).Text.Value;
            StiPage page = highlightedComp.Page;
            RectangleD paintRect = highlightedComp.GetPaintRectangle(true, false);
            // The page margins are converted with ConvertToHInches and truncated to int, then
            // added to the paint rectangle origin before converting to screen coordinates.
            int topMargin = (int)page.Unit.ConvertToHInches(page.Margins.Top);
            int leftMargin = (int)page.Unit.ConvertToHInches(page.Margins.Left);
            Point point = this.designer.PageViewControl.View.PointToScreen(new Point(paintRect.X + leftMargin, paintRect.Y + topMargin));
            // Goes below the target unless its zoomed bottom plus 80 passes the primary screen's
            // working-area height; then it goes above, or to the cursor position if above would be
            // negative.
            if (point.Y + (paintRect.Height * page.Zoom) + 80 > Forms.Screen.PrimaryScreen.WorkingArea.Height) {
                if ((point.Y - this.highlightComponentControl.ActualHeight - 5) < 0) {
                    this.popupWindow.HorizontalOffset = Forms.Cursor.Position.X;
                    this.popupWindow.VerticalOffset = Forms.Cursor.Position.Y;
                }
                else {
                    // Centred horizontally on the target, for example X 100, width 200, zoom 1 and
                    // control width 300 give 100 + (200 - 300) / 2 = 50.
                    this.popupWindow.HorizontalOffset = point.X + (paintRect.Width * page.Zoom - this.highlightComponentControl.ActualWidth) / 2;
                    this.popupWindow.VerticalOffset = point.Y - this.highlightComponentControl.ActualHeight - 5;
                }
            }
            else {
                this.popupWindow.HorizontalOffset = point.X + (paintRect.Width * page.Zoom - this.highlightComponentControl.ActualWidth) / 2;
                this.popupWindow.VerticalOffset = point.Y + (paintRect.Height * page.Zoom) + 5;
            }
            // With StaysOpen false, a click outside closes the popup and fires Closed, so this
            // handler also covers dismissal without a button.
            this.popupWindow.Closed += this.popupWindowClosed;
            this.SubscribeToEvent();
            isChanged = false;
            this.popupWindow.IsOpen = true;
        }

        /// <summary>
        /// Runs its body only once; Click handlers stay attached for the service's lifetime, while
        /// hover handlers are attached per activation.
        /// </summary>
        private void Initialize() {
            if (this.popupWindow != null) return;
            this.popupWindow = new Popup { StaysOpen = false, AllowsTransparency = true };
            this.highlightComponentControl = new StiHighlightComponentControl { Background = Brushes.Transparent };

            this.highlightComponentControl.buttonReplaceContent.Click += this.buttonReplaceContentClick;
            this.highlightComponentControl.buttonAddContentLeft.Click += this.buttonAddContentLeftClick;
            this.highlightComponentControl.buttonAddContentRight.Click += this.buttonAddContentRightClick;
            this.highlightComponentControl.buttonAddContentNewLine.Click += this.buttonAddContentNewLineClick;
            this.highlightComponentControl.buttonCancel.Click += this.buttonCancelClick;
            this.popupWindow.Child = this.highlightComponentControl;
        }

        private void SetNewText(string text, bool removeComponents) {
            // Adds or overwrites the entry keyed by the target, so repeated commits on the same
            // component keep one alias.
            if (this.designer.TextAliasesHash.ContainsKey(highlightedComp))
                this.designer.TextAliasesHash[highlightedComp] = text;
            else this.designer.TextAliasesHash.Add(highlightedComp, text);
            if (removeComponents) {
                // Each component is removed only while it still has a parent, so a component
                // already detached is skipped.
                if (this.dragingComponent.Parent != null) {
                    this.dragingComponent.Parent.Components.Remove(this.dragingComponent);
                }
                if (this.labelComp != null && this.labelComp.Parent != null) {
                    this.labelComp.Parent.Components.Remove(this.labelComp);
                }
            }
            this.isChanged = true;
            // Closed is detached inside ClosePopup, so popupWindowClosed is called directly here to
            // run the refresh for the changed text.
            this.ClosePopup();
            this.popupWindowClosed(this.popupWindow, EventArgs.Empty);
        }

        /// <summary>
        /// Needs Initialize to have run. When the popup is already closed it only detaches
        /// handlers.
        /// </summary>
        public void ClosePopup() {
            this.popupWindow.Closed -= this.popupWindowClosed;
            UnSubscribeToEvent();
            if (!this.popupWindow.IsOpen) return;
            this.popupWindow.IsOpen = false;
        }

        /// <summary>
        /// The Cancel button gets no preview, and all four preview buttons share one MouseLeave
        /// handler that restores the original text.
        /// </summary>
        private void SubscribeToEvent() {
            this.highlightComponentControl.buttonReplaceContent.MouseEnter += this.buttonReplaceContentMouseEnter;
            this.highlightComponentControl.buttonReplaceContent.MouseLeave += this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentLeft.MouseEnter += this.buttonAddContentLeftMouseEnter;
            this.highlightComponentControl.buttonAddContentLeft.MouseLeave += this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentRight.MouseEnter += this.buttonAddContentRightMouseEnter;
            this.highlightComponentControl.buttonAddContentRight.MouseLeave += this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentNewLine.MouseEnter += this.buttonAddContentNewLineMouseEnter;
            this.highlightComponentControl.buttonAddContentNewLine.MouseLeave += this.buttonsMouseLeave;
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so this can run twice, as happens
        /// when SetNewText calls ClosePopup and then popupWindowClosed.
        /// </summary>
        private void UnSubscribeToEvent() {
            this.highlightComponentControl.buttonReplaceContent.MouseEnter -= this.buttonReplaceContentMouseEnter;
            this.highlightComponentControl.buttonReplaceContent.MouseLeave -= this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentLeft.MouseEnter -= this.buttonAddContentLeftMouseEnter;
            this.highlightComponentControl.buttonAddContentLeft.MouseLeave -= this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentRight.MouseEnter -= this.buttonAddContentRightMouseEnter;
            this.highlightComponentControl.buttonAddContentRight.MouseLeave -= this.buttonsMouseLeave;
            this.highlightComponentControl.buttonAddContentNewLine.MouseEnter -= this.buttonAddContentNewLineMouseEnter;
            this.highlightComponentControl.buttonAddContentNewLine.MouseLeave -= this.buttonsMouseLeave;
        }

        /// <summary>
        /// Writes the preview straight into the component's text and queues it for a redraw; only
        /// SetNewText records a text in TextAliasesHash.
        /// </summary>
        private void SetContent(string text) {
            ((StiSimpleText)this.highlightedComp).Text.Value = text;
            this.designer.ComponentsToUpdate.Add(highlightedComp);
            StiVisualUpdater.SimpleHighlightUpdate(this.designer);
        }

        public void Localize() {
            // Before the first Activate there is no control yet, so nothing is localized.
            if (this.highlightComponentControl != null) this.highlightComponentControl.Localize();
        }

        /// <summary>
        /// Only stores the designer; the popup and its control are built on the first Activate.
        /// </summary>
        public StiHighlightComponentService(StiDesignerControl designer) {
            this.designer = designer;
        }
    }
}
