/*
 * Shows a small popup beside a highlighted text component that lets the user replace its text with
 * the text of a second, dragged component, put that text before or after it or on a new line, or
 * cancel. Activate captures both texts, builds the popup and its button control, places it on
 * screen relative to the highlighted component, then hooks hover handlers. Hovering a button
 * previews the combined text by writing Text.Value directly, and leaving the button restores the
 * captured text. A click commits the result through SetTextInternal, removes the dragged and label
 * components unless cancelled, and closes the popup. Both close paths clear IsOpen, unhook the
 * hover handlers, reset the select tool's highlight state and refresh the designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Wizards;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public sealed class StiHighlightComponentService : IStiHighlightComponentService
    {
        #region Public Properties
        /// <summary>
        /// Set to true at the end of Activate and back to false by ClosePopup and
        /// PopupWindow_ClosePopup.
        /// </summary>
        public bool IsOpen { get; private set; }
        #endregion

        #region Private Events
        void ButtonReplaceContent_Click(object sender, EventArgs e)
        {
            // Replace keeps only the dragged text, and true asks SetNewText to remove the
            // temporary components.
            SetNewText(this.additionalText, true);
        }

        void ButtonAddContentLeft_Click(object sender, EventArgs e)
        {
            SetNewText(this.additionalText + currentText, true);
        }

        void ButtonAddContentRight_Click(object sender, EventArgs e)
        {
            SetNewText(currentText + this.additionalText, true);
        }

        void ButtonAddContentNewLine_Click(object sender, EventArgs e)
        {
            // The two texts are joined with "\r\n", so "A" and "B" become "A\r\nB".
            SetNewText(currentText + "\r\n" + this.additionalText, true);
        }

        void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Writing the captured text back through SetTextInternal undoes any hover preview
            // still in Text.Value, and false leaves the dragged and label components in place.
            SetNewText(currentText, false);
        }

        void ButtonReplaceContent_MouseEnter(object sender, EventArgs e)
        {
            // Hover handlers only preview; SetContent changes Text.Value without going through
            // SetTextInternal.
            SetContent(this.additionalText);
        }

        void ButtonAddContentLeft_MouseEnter(object sender, EventArgs e)
        {
            SetContent(this.additionalText + currentText);
        }

        void ButtonAddContentRight_MouseEnter(object sender, EventArgs e)
        {
            SetContent(currentText + this.additionalText);
        }

        void ButtonAddContentNewLine_MouseEnter(object sender, EventArgs e)
        {
            SetContent(currentText + "\r\n" + this.additionalText);
        }

        void Button_MouseLeave(object sender, EventArgs e)
        {
            // One handler serves all four buttons and restores the text captured in Activate,
            // discarding the preview.
            SetContent(this.currentText);
        }

        /// <summary>
        /// Runs when the popup form raises ClosePopup and does the same cleanup as ClosePopup
        /// without closing the form again; it detaches itself first.
        /// </summary>
        void PopupWindow_ClosePopup(object sender, EventArgs e)
        {
            this.IsOpen = false;
            this.popupWindow.ClosePopup -= PopupWindow_ClosePopup;
            UnSubscribeToEvent();

            designer.SelectTool.ResetHighlightState();
            designer.Refresh();
        }
        #endregion

        #region Methods
        public void Activate(StiText highlightedComp, StiText dragingComponent, StiComponent labelComp)
        {
            this.highlightedComp = highlightedComp;
            this.dragingComponent = dragingComponent;
            this.labelComp = labelComp;
            // Both texts are read once here, and every preview and commit is built from these
            // values, not from the live Text.Value.
            currentText = highlightedComp.Text.Value;
            additionalText = dragingComponent.Text.Value;

            // Each Activate builds a new popup and control, so handlers attached during an earlier
            // call stay on the old instances.
            this.popupWindow = null;
            this.highlightComponentControl = null;
            this.popupWindow = new StiPopupForm();
            this.popupWindow.ClosePopup += PopupWindow_ClosePopup;
            this.popupWindow.IsDrawShadowInPopupWindow = false;
            this.highlightComponentControl = new StiHighlightComponentControl();
            this.highlightComponentControl.btReplaceContent.Click += ButtonReplaceContent_Click;
            this.highlightComponentControl.btAddContentLeft.Click += ButtonAddContentLeft_Click;
            this.highlightComponentControl.btAddContentRight.Click += ButtonAddContentRight_Click;
            this.highlightComponentControl.btAddContentNewLine.Click += ButtonAddContentNewLine_Click;
            this.highlightComponentControl.btCancel.Click += ButtonCancel_Click;

            // With empty dragged text the three combining modes would give back the current text
            // unchanged, so only Replace and Cancel stay enabled.
            this.highlightComponentControl.btAddContentLeft.Enabled = !string.IsNullOrEmpty(dragingComponent.Text.Value);
            this.highlightComponentControl.btAddContentRight.Enabled = !string.IsNullOrEmpty(dragingComponent.Text.Value);
            this.highlightComponentControl.btAddContentNewLine.Enabled = !string.IsNullOrEmpty(dragingComponent.Text.Value);

            // Unscaled size; SetLocation below receives the same size scaled for the UI.
            this.popupWindow.Width = 182;
            this.popupWindow.Height = 79;
            this.popupWindow.Controls.Add(this.highlightComponentControl);

            int x, y;
            x = 0;
            y = 0;

            var page = highlightedComp.Page;
            RectangleD paintRect = this.highlightedComp.GetPaintRectangle();
            // The paint rectangle is truncated to integers and converted from page view client
            // coordinates to screen coordinates.
            Rectangle highlightedComponentScreenRectangle = designer.PageView.GetCurrentPageView().View.RectangleToScreen(new Rectangle((int)paintRect.X,
                                                                                                                                       (int)paintRect.Y,
                                                                                                                                       (int)paintRect.Width,
                                                                                                                                       (int)paintRect.Height));

            // Page margins are converted with ConvertToHInches and multiplied by the zoom, then
            // added to the popup position below.
            int topOffset = (int)(page.Unit.ConvertToHInches(page.Margins.Top) * page.Zoom);
            int leftOffset = (int)(page.Unit.ConvertToHInches(page.Margins.Left) * page.Zoom);

            // The popup goes below the component unless it would pass the bottom of the primary
            // screen's working area. Example: screen Y 900, component height 40, working height
            // 1000 gives 900 + 79 + 40 + 5 = 1024 > 1000. It is then placed above, since 900 - 79
            // - 5 = 816 is not negative.
            if (highlightedComponentScreenRectangle.Y + this.popupWindow.Height + paintRect.Height + 5 > Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (highlightedComponentScreenRectangle.Y - this.popupWindow.Height - 5 < 0)
                {
                    // If neither below nor above fits, the popup opens at the mouse cursor.
                    x = Cursor.Position.X;
                    y = Cursor.Position.Y;
                }
                else
                {
                    // Centres the popup on the component; a component 100 wide gives X + (100 -
                    // 182) / 2 = X - 41, before leftOffset is added.
                    x = highlightedComponentScreenRectangle.X + (int)((paintRect.Width - this.popupWindow.Width) / 2) + leftOffset;
                    y = highlightedComponentScreenRectangle.Y - (this.popupWindow.Height + 5) + topOffset;
                }
            }
            else
            {
                x = highlightedComponentScreenRectangle.X + (int)((paintRect.Width - this.popupWindow.Width) / 2) + leftOffset;
                y = highlightedComponentScreenRectangle.Y + ((int)paintRect.Height + 5 + topOffset);
            }

            this.popupWindow.SetLocation(x, y, StiScaleUI.XXI(182), StiScaleUI.YYI(79));
            // Hover handlers are attached only after the popup is built and placed, and
            // UnSubscribeToEvent removes them on either close path.
            SubscribeToEvent();
            this.popupWindow.ShowPopupForm();
            this.IsOpen = true;
        }

        /// <summary>
        /// removeComponents is false only on the Cancel path.
        /// </summary>
        void SetNewText(string text, bool removeComponents)
        {
            this.highlightedComp.SetTextInternal(text);
            if (removeComponents)
                RemoveTemporaryComponents();
            ClosePopup();
        }

        /// <summary>
        /// A component whose Parent is null is already detached and is skipped; labelComp may also
        /// be null.
        /// </summary>
        void RemoveTemporaryComponents()
        {
            if (dragingComponent.Parent != null)
                dragingComponent.Parent.Components.Remove(dragingComponent);
            if (labelComp != null && labelComp.Parent != null)
                labelComp.Parent.Components.Remove(labelComp);
        }

        /// <summary>
        /// The ClosePopup handler is detached before ClosePopupForm, so if the form raises
        /// ClosePopup while closing, PopupWindow_ClosePopup does not repeat this cleanup.
        /// </summary>
        public void ClosePopup()
        {
            this.IsOpen = false;
            this.popupWindow.ClosePopup -= PopupWindow_ClosePopup;
            UnSubscribeToEvent();
            this.popupWindow?.ClosePopupForm();
            designer.SelectTool.ResetHighlightState();
            designer.Refresh();
        }

        /// <summary>
        /// Unlike SetNewText, this writes Text.Value directly and repaints, so the preview shows on
        /// the page at once.
        /// </summary>
        void SetContent(string text)
        {
            this.highlightedComp.Text.Value = text;
            designer.Refresh();
        }

        void SubscribeToEvent()
        {
            this.highlightComponentControl.btReplaceContent.MouseEnter += ButtonReplaceContent_MouseEnter;
            this.highlightComponentControl.btReplaceContent.MouseLeave += Button_MouseLeave;
            this.highlightComponentControl.btAddContentLeft.MouseEnter += ButtonAddContentLeft_MouseEnter;
            this.highlightComponentControl.btAddContentLeft.MouseLeave += Button_MouseLeave;
            this.highlightComponentControl.btAddContentRight.MouseEnter += ButtonAddContentRight_MouseEnter;
            this.highlightComponentControl.btAddContentRight.MouseLeave += Button_MouseLeave;
            this.highlightComponentControl.btAddContentNewLine.MouseEnter += ButtonAddContentNewLine_MouseEnter;
            this.highlightComponentControl.btAddContentNewLine.MouseLeave += Button_MouseLeave;
        }

        void UnSubscribeToEvent()
        {
            this.highlightComponentControl.btReplaceContent.MouseEnter -= ButtonReplaceContent_MouseEnter;
            this.highlightComponentControl.btReplaceContent.MouseLeave -= Button_MouseLeave;
            this.highlightComponentControl.btAddContentLeft.MouseEnter -= ButtonAddContentLeft_MouseEnter;
            this.highlightComponentControl.btAddContentLeft.MouseLeave -= Button_MouseLeave;
            this.highlightComponentControl.btAddContentRight.MouseEnter -= ButtonAddContentRight_MouseEnter;
            this.highlightComponentControl.btAddContentRight.MouseLeave -= Button_MouseLeave;
            this.highlightComponentControl.btAddContentNewLine.MouseEnter -= ButtonAddContentNewLine_MouseEnter;
            this.highlightComponentControl.btAddContentNewLine.MouseLeave -= Button_MouseLeave;
        }

        /// <summary>
        /// Returns the first component on the page whose HighlightState is Active, or null if there
        /// is none.
        /// </summary>
        public static StiComponent GetHighlightedComponent(StiPage page)
        {
            return page.GetComponents().ToList().FirstOrDefault(c => c.HighlightState == StiHighlightState.Active);
        }
        #endregion

        #region Fields
        /// <summary>
        /// The designer whose page view gives screen coordinates and whose select tool and Refresh
        /// are used on every close.
        /// </summary>
        StiDesignerControl designer;
        StiText highlightedComp;
        StiText dragingComponent;
        StiComponent labelComp;
        StiPopupForm popupWindow;
        StiHighlightComponentControl highlightComponentControl;
        string currentText;
        string additionalText;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the designer; the popup and its control are created later, in Activate.
        /// </summary>
        public StiHighlightComponentService(StiDesignerControl designer)
        {
            this.designer = designer;
        }
        #endregion
    }
}
