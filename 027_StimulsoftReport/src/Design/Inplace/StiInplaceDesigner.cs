/*
 * Shows a floating in-place editor window beside a report component, tracks which component is
 * being edited, and tears the editor windows down again. The static state (EditorForm,
 * EditableComponent, OriginalComponent, AllForms and IsEditorActivated, which forwards to
 * StiInplaceEditor) is shared by every designer instance and by the editor forms, which call
 * Close(false, this) when they close on their own. DesignComponent gets a form from the subclass's
 * CreateEditorForm. It closes that form instead if the same editor type is already open for the
 * same component. Otherwise it closes any other open editor, places the new one to the left or
 * right of the component on screen, shows it owned by the designer's form and registers it in
 * AllForms. Activate and Close serialize on a shared lock, and Close also locks AllForms while
 * emptying it.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design.Inplace
{
    public abstract class StiInplaceDesigner : StiComponentDesigner
    {
        #region Methods
        /// <summary>
        /// Subclasses return the window that edits the given component; DesignComponent calls this
        /// before checking any state, and a null result makes it call Close instead of showing
        /// anything.
        /// </summary>
        protected abstract StiInplaceEditorForm CreateEditorForm(object component);

        #endregion

        #region Properties
        /// <summary>
        /// Shared by Activate and Close so that setting and clearing the edited component cannot
        /// interleave; Monitor locks are reentrant, so Close may run while the same thread already
        /// holds it.
        /// </summary>
        private static object lockObject = new object();

        public static bool IsEditorActivated
        {
            get
            {
                return StiInplaceEditor.IsEditorActivated;
            }
            set
            {
                StiInplaceEditor.IsEditorActivated = value;
            }
        }

        /// <summary>
        /// Every registered editor window; Localize and DoScaling reach only the visible ones, and
        /// Close removes entries one by one or all at once.
        /// </summary>
        public static List<StiInplaceEditorForm> AllForms { get; set; } = new List<StiInplaceEditorForm>();

        /// <summary>
        /// Callback run by InvokeStyleApplied; an editor form clears it when it closes on its own.
        /// </summary>
        public static Action ApplyStyle { get; set; }

        public static StiComponent EditableComponent { get; set; }

        public static StiComponent OriginalComponent { get; set; }

        public static StiInplaceEditorForm EditorForm { get; set; }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Makes an externally created form the current editor and registers it; the activation
        /// flag is set even when no component is passed.
        /// </summary>
        public static void AddEditor(StiInplaceEditorForm form, StiComponent comp = null)
        {
            EditorForm = form;

            AllForms.Add(form);

            if (comp != null)
                Activate(comp);
            
            IsEditorActivated = true;
        }

        public static void Activate(StiComponent component)
        {
            lock (lockObject)
            {
                EditableComponent = component;
                IsEditorActivated = true;
            }
        }

        public static void Localize()
        {
            // ToList takes a snapshot first, so a form's Localize that changes AllForms cannot
            // break the enumeration.
            AllForms.Where(f => f.Visible).ToList().ForEach(f => f.Localize());
        }

        public static void DoScaling()
        {
            AllForms.Where(f => f.Visible).ToList().ForEach(f => f.DoScaling());
        }

        /// <summary>
        /// Clears the activation state first, then with a form given unregisters it and brings its
        /// owner forward; with closeAllDesigners it also closes, disposes and removes every
        /// remaining form, and any exception in these steps is swallowed.
        /// </summary>
        public static void Close(bool closeAllDesigners = true, StiInplaceEditorForm form = null)
        {
            lock (lockObject)
            {
                try
                {
                    IsEditorActivated = false;
                    EditableComponent = null;
                    OriginalComponent = null;

                    lock (AllForms)
                    {
                        if (form != null)
                        {
                            AllForms.Remove(form);
                            form.Owner?.Activate();
                        }

                        if (closeAllDesigners)
                        {
                            // Each pass removes the first entry, so the loop ends even if an entry
                            // is null.
                            while (AllForms.Count > 0)
                            {
                                var editor = AllForms.FirstOrDefault();
                                editor?.Owner?.Activate();
                                // DeactivateForm closes the form with its skip flag set, so the
                                // form's OnFormClosed does not call back into Close while this
                                // loop is running.
                                editor?.DeactivateForm();
                                editor?.Dispose();
                                AllForms.Remove(editor);
                            }
                        }
                    }
                }
                catch { }
            }
        }

        public static void InvokeStyleApplied()
        {
            ApplyStyle?.Invoke();
        }
        #endregion

        #region IStiComponentDesigner
        /// <summary>
        /// The editor is modeless, so the result is always OK and says nothing about what the user
        /// does in the editor.
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            DesignComponent(component);
            return DialogResult.OK;
        }

        public virtual void DesignComponent(object component)
        {
            try
            {
                var editorForm = CreateEditorForm(component);

                // A second request for the same editor type on the same component acts as a toggle
                // and only closes the open editor.
                if (IsEditorActivated && editorForm.GetType() == EditorForm.GetType() && component == EditableComponent)
                {
                    Close();
                    return;
                }

                if (IsEditorActivated)
                {
                    // When a different editor is open, the top undo entry is held aside while it
                    // closes and pushed back afterwards, and the component is looked up again on
                    // the current page; if no match is found, nothing is shown.
                    var stackUndoAction = (base.Designer.DesignerControl as StiDesignerControl).UndoRedo.UndoStack;
                    var last = stackUndoAction.Pop();
                    Close();
                    component = FindComponent(component as StiComponent);
                    if (component == null)
                        return;
                    stackUndoAction.Push(last);
                }

                #region Position
                var comp = component as StiComponent;

                #region Show window
                EditorForm = editorForm;

                if (EditorForm != null)
                {
                    Activate(comp);

                    if (IsAllowCenterWindow(component))
                    {
                        EditorForm.StartPosition = FormStartPosition.CenterScreen;
                    }
                    else
                    {
                        // Size saved for this form type, used both to offset the left position and
                        // to check whether the window fits on screen.
                        Size editorSize = StiFormSettings.LoadSize(EditorForm);

                        if (comp != null)
                        {
                            bool isLeft = StiInplaceEditor.IsLeftLocation(comp);

                            // The left point already lies one form width to the left of the
                            // component, so the window ends just before the component.
                            Point posLeft = GetScreenLeftPosition(comp, editorSize);
                            Point posRight = GetScreenRightPosition(comp);
                            posRight.X += StiScaleUI.I2;
                            posLeft.Y -= StiScaleUI.I2;
                            posRight.Y -= StiScaleUI.I2;

                            EditorForm.StartPosition = FormStartPosition.Manual;

                            // Tries the side chosen by IsLeftLocation first and falls back to the
                            // other side and then to the screen edge.
                            SetFormPosition(posLeft, posRight, editorSize, isLeft);
                        }
                    }

                    try
                    {
                        // If the designer control is not a StiDesignerControl, the `as` cast gives
                        // null and this throws, so the window is shown without an owner.
                        var ownerForm = (base.Designer.DesignerControl as StiDesignerControl).FindForm();
                        EditorForm.Show(ownerForm);
                    }
                    catch
                    {
                        EditorForm.Show();
                    }

                    // Registered after showing so that Close can find and dispose it;
                    // FixFormLocation then pulls it back inside the screen.
                    AllForms.Add(EditorForm);

                    FixFormLocation();
                }
                else Close();
                #endregion

                #endregion
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Matches by Name and ClientRectangle on the current page only; returns null when there is
        /// no page or no such component.
        /// </summary>
        private StiComponent FindComponent(StiComponent component)
        {
            if (component == null) return null;
            var page = (Designer?.DesignerControl as StiDesignerControl)?.PageView?.GetCurrentPageView()?.Page;
            if (page == null)
                return null;
            
            var components = page.GetComponents();
            var findComponent = components.ToList().FirstOrDefault(c => c.Name == component.Name && c.ClientRectangle == component.ClientRectangle);
            return findComponent;
        }

        /// <summary>
        /// Keeps the window at least I4 from the left and top of the screen holding its top-left
        /// corner. If it is shorter than the primary working area, it is lifted so that its bottom
        /// stays inside; for example, a 400 px window with its bottom at 1100 and a working-area
        /// bottom of 1040 gets Top 640.
        /// </summary>
        private static void FixFormLocation()
        {
            var screen = GetScreen(EditorForm.Left, EditorForm.Top);

            if (EditorForm.Left - screen.Bounds.Left < StiScaleUI.I4)
                EditorForm.Left = screen.Bounds.Left + StiScaleUI.I4;

            if (EditorForm.Top - screen.Bounds.Top < StiScaleUI.I4)
                EditorForm.Top = screen.Bounds.Top + StiScaleUI.I4;

            if (EditorForm.Height < Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (EditorForm.Bottom > Screen.PrimaryScreen.WorkingArea.Bottom)
                    EditorForm.Top = Screen.PrimaryScreen.WorkingArea.Bottom - EditorForm.Height;
            }
        }

        /// <summary>
        /// Returns the first screen whose bounds contain the point, or the primary screen when none
        /// does.
        /// </summary>
        private static Screen GetScreen(int x, int y)
        {
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(x, y))
                    return screen;
            }
            return Screen.PrimaryScreen;
        }

        /// <summary>
        /// True only when the left edge lies strictly right of the screen's left bound and Left
        /// plus width stays below its right bound; on a 0..1920 screen, Left 1600 with width 400
        /// gives 2000, which fails.
        /// </summary>
        private static bool IsGoodHorizonalFormLocation(Size formSize)
        {
            var screen = GetScreen(EditorForm.Left, EditorForm.Top);

            if (EditorForm.Left > screen.Bounds.Left)
            {
                return EditorForm.Left + formSize.Width < screen.Bounds.Right;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Public entry point that picks the same side as DesignComponent, but without the I2
        /// adjustments applied there.
        /// </summary>
        public static Point GetScreenPosition(StiComponent component, Size formSize)
        {
            if (StiInplaceEditor.IsLeftLocation(component))
                return GetScreenLeftPosition(component, formSize);

            return GetScreenRightPosition(component);
        }

        /// <summary>
        /// Takes the component's display top-left plus its scaled left and top margins and converts
        /// it to screen space. It then moves left by the button margin, maps the point through the
        /// page view, or through the designer control if there is no view, and moves left by the
        /// form width.
        /// </summary>
        private static Point GetScreenLeftPosition(StiComponent component, Size formSize)
        {
            var designerControl = component?.Report?.Designer?.DesignerControl as StiDesignerControl;

            var mc = component as IStiMargin;
            int mlsPx = StiScaleUI.XXI(mc?.Margin.Left ?? 0);
            int mtsPx = StiScaleUI.YYI(mc?.Margin.Top ?? 0);

            var selectRect = component.GetDisplayRectangle();
            var clientRectangleSelection = new RectangleD(selectRect.X + mlsPx, selectRect.Y + mtsPx, 0, 0);

            var selectionRectangle = StiConvert.RectangleToScreen(designerControl, clientRectangleSelection);
            selectionRectangle.X -= StiScaleUI.XXI(StiInplaceEditor.ButtonMargin);

            var viewControl = designerControl.PageView.GetCurrentPageView()?.View;
            var screenPos = viewControl?.RectangleToScreen(selectionRectangle).Location ??
                designerControl.RectangleToScreen(selectionRectangle).Location;
            screenPos.X -= formSize.Width;

            return screenPos;
        }

        /// <summary>
        /// Anchors at the component's right edge and its top plus top margin, then moves right by
        /// half the button margin so the window clears the edit button.
        /// </summary>
        private static Point GetScreenRightPosition(StiComponent component)
        {
            var designerControl = component?.Report?.Designer?.DesignerControl as StiDesignerControl;

            var mc = component as IStiMargin;
            int mtsPx = StiScaleUI.YYI(mc?.Margin.Top ?? 0);

            var selectRect = component.GetDisplayRectangle();
            var clientRectangleSelection = new RectangleD(selectRect.Right, selectRect.Y + mtsPx, 0, 0);

            var selectionRectangle = StiConvert.RectangleToScreen(designerControl, clientRectangleSelection);
            selectionRectangle.X += StiScaleUI.XXI(StiInplaceEditor.ButtonMargin / 2);

            var viewControl = designerControl.PageView.GetCurrentPageView()?.View;
            return viewControl?.RectangleToScreen(selectionRectangle).Location ??
                designerControl.RectangleToScreen(selectionRectangle).Location;
        }

        /// <summary>
        /// With isLeft, it tries the left spot and, if that does not fit, recurses with isLeft
        /// false. That call tries the right spot, then the left spot again, and finally pins the
        /// right edge to the primary working area's right edge at the right-side height.
        /// </summary>
        private void SetFormPosition(Point posLeft, Point posRight, Size formSize, bool isLeft)
        {
            if (isLeft)
            {
                EditorForm.Location = new Point(posLeft.X + StiScaleUI.I2, posLeft.Y + StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize))
                    return;

                SetFormPosition(posLeft, posRight, formSize, false);
            }
            else
            {
                EditorForm.Location = new Point(posRight.X - StiScaleUI.I2, posRight.Y + StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize))
                    return;

                EditorForm.Location = new Point(posLeft.X + StiScaleUI.I2, posLeft.Y + StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize))
                    return;

                EditorForm.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - formSize.Width, posRight.Y + StiScaleUI.I2);
            }
        }

        /// <summary>
        /// Subclasses return true to open the editor centered on screen instead of beside the
        /// component.
        /// </summary>
        public virtual bool IsAllowCenterWindow(object component)
        {
            return false;
        }

        public StiInplaceDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
