/*
 * Coordinates floating in-place editor windows for report components inside the designer. Static
 * state is shared by every designer instance: the active editor form, the component being edited,
 * and a list of all open forms. DesignComponent asks a subclass for a form through
 * CreateEditorForm. If the same kind of editor is already open on the same component, it closes
 * that editor instead of opening a new one. Otherwise it closes the old editor, finds the
 * component again on the current page, then positions and shows the new form. Close resets the
 * shared state and can dispose every open form.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Stimulsoft.Report.Design.Inplace
{
    #region Classes

    public abstract class StiInplaceDesigner : StiComponentDesigner
    {
        #region Properties
        /// <summary>
        /// Serializes Activate and Close, so that the editable component and the activation flag
        /// are updated together.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Forwards to the flag held by StiInplaceEditor, so both classes always read and write the
        /// same activation state.
        /// </summary>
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

        public static Action ApplyStyle { get; set; }

        public static Stimulsoft.Report.Components.StiComponent EditableComponent { get; set; }

        public static Stimulsoft.Report.Components.StiComponent OriginalComponent { get; set; }

        /// <summary>
        /// The most recently opened form; DesignComponent compares its type with a new form's type
        /// to detect a repeated request.
        /// </summary>
        public static StiInplaceEditorForm EditorForm{ get; set; }
        /// <summary>
        /// Every form shown through AddEditor or DesignComponent is added here, and Close with
        /// closeAllDesigners set removes and disposes them.
        /// </summary>
        public static List<StiInplaceEditorForm> AllForms { get; set; } = new List<StiInplaceEditorForm>();
        #endregion        

        #region Methods
        /// <summary>
        /// Registers a form created elsewhere as the current editor, and marks the editor as active
        /// even when no component is given.
        /// </summary>
        public static void AddEditor(StiInplaceEditorForm form, Stimulsoft.Report.Components.StiComponent comp = null)
        {
            EditorForm = form;
            AllForms.Add(form);

            if (comp != null)
                Activate(comp);

            IsEditorActivated = true;
        }

        public static void Activate(Stimulsoft.Report.Components.StiComponent component)
        {
            lock(lockObject)
            {
                EditableComponent = component;
                IsEditorActivated = true;
            }
        }

        public static void Localize()
        {
            // Only visible forms are updated; hidden forms still in AllForms are skipped.
            AllForms.Where(f => f.Visible).ToList().ForEach(f => f.Localize());
        }

        public static void DoScaling()
        {
            AllForms.Where(f => f.Visible).ToList().ForEach(f => f.DoScaling());
        }

        /// <summary>
        /// The editor state is always cleared. A given form is only removed from the list and not
        /// disposed. With closeAllDesigners true (the default), all remaining forms are disposed.
        /// Close(false) with no form only clears the state. Any exception is swallowed.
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

                        if (closeAllDesigners == true)
                        {
                            // Each pass removes the first form, so the loop ends once the list is
                            // empty.
                            while (AllForms.Count > 0)
                            {
                                var f = AllForms.FirstOrDefault();
                                f?.Owner?.Activate();
                                f?.DeactivateForm();
                                f?.Dispose();
                                AllForms.Remove(f);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
        }

        public static void InvokeStyleApplied()
        {
            ApplyStyle?.Invoke();
        }

        /// <summary>
        /// Always reports OK, because the editor is a modeless window and its outcome is not known
        /// here.
        /// </summary>
        public override DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            DesignComponent(component);
            return DialogResult.OK;
        }

        public virtual void DesignComponent(object component)
        {
            try
            {
                var form = CreateEditorForm(component);

                // A second request for the same editor type on the same component acts as a
                // toggle: it closes all editors and shows nothing.
                if (IsEditorActivated && form.GetType() == EditorForm.GetType() && component == EditableComponent)
                {
                    Close();
                    return;
                }

                if (IsEditorActivated)
                {
                    var undoStack = ((this.Designer.DesignerControl as StiDesignerControl).UndoRedo.UndoStack);

                    //Hide last EditorForm undo operation
                    var _lastUndo = undoStack.Pop();

                    Close();

                    //check components
                    component = FindComponent(component as StiComponent);

                    if (component == null)
                        return;

                    undoStack.Push(_lastUndo);
                }

                Stimulsoft.Report.Components.StiComponent comp = component as Stimulsoft.Report.Components.StiComponent;

                EditorForm = form;
                if (EditorForm != null)
                {
                    Activate(comp);

                    if (IsAllowCenterWindow(component))
                    {
                        EditorForm.StartPosition = FormStartPosition.CenterScreen;
                    }
                    else
                    {
                        // The saved form size is used to offset the form to the left of the
                        // component and to test whether it fits on the screen.
                        var size = Report.StiFormSettings.LoadSize(EditorForm);

                        if (comp != null)
                        {
                            bool isLeft = StiInplaceEditor.IsLeftLocation(comp);
                            var posLeft = GetScreenLeftPosition(comp, size);
                            var posRight = GetScreenRightPosition(comp);
                            // SetFormPosition later subtracts I2 from the right X and adds I2 to
                            // both Y values, so these adjustments cancel out. For example, a right
                            // anchor at (500, 200) becomes (502, 198) here and ends at (500, 200).
                            posRight.X += Base.StiScaleUI.I2;

                            posLeft.Y -= Base.StiScaleUI.I2;
                            posRight.Y -= Base.StiScaleUI.I2;

                            EditorForm.StartPosition = FormStartPosition.Manual;

                            SetFormPosition(posLeft, posRight, size, isLeft);
                        }
                    }

                    try
                    {
                        var owner = (this.Designer.DesignerControl as StiDesignerControl).FindForm();
                        // Shows the form as modeless, owned by the designer's window; if finding
                        // or using that owner throws, the form is shown without an owner.
                        EditorForm.Show(owner);
                    }
                    catch
                    {
                        EditorForm.Show();
                    }

                    AllForms.Add(EditorForm);
                    // Runs after Show, so the position already reflects the form's real size and
                    // location.
                    FixFormLocation();
                }
                else
                    Close();
            }
            catch (Exception ex)
            {
                Base.StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Searches only the page currently shown in the page view; returns null if there is no
        /// designer control, no page or no match.
        /// </summary>
        private StiComponent FindComponent(StiComponent component)
        {
            if (component == null)
                return null;

            var page = (this.Designer?.DesignerControl as StiDesignerControl)?.PageView?.GetCurrentPageView()?.Page;

            if (page == null)
                return null;

            var compList = page.GetComponents().ToList();

            var foundComponent = compList.FirstOrDefault(c => c.Name == component.Name && c.ClientRectangle == component.ClientRectangle);

            return foundComponent;
        }

        /// <summary>
        /// Keeps the form at least I4 inside the left and top edges of the screen that contains its
        /// top-left corner. If the form is shorter than the primary working area, it is also lifted
        /// so its bottom does not pass that area's bottom. For example, with a bottom of 1040 and a
        /// height of 300, a form ending at 1100 gets Top 740.
        /// </summary>
        private static void FixFormLocation()
        {
            var screen = GetScreen(EditorForm.Left, EditorForm.Top);

            if (EditorForm.Left - screen.Bounds.Left < Base.StiScaleUI.I4)
                EditorForm.Left = screen.Bounds.Left + Base.StiScaleUI.I4;

            if (EditorForm.Top - screen.Bounds.Top < Base.StiScaleUI.I4)
                EditorForm.Top = screen.Bounds.Top + Base.StiScaleUI.I4;

            if (EditorForm.Height < Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (EditorForm.Bottom > Screen.PrimaryScreen.WorkingArea.Bottom)
                    EditorForm.Top = Screen.PrimaryScreen.WorkingArea.Bottom - EditorForm.Height;
            }
        }

        /// <summary>
        /// Falls back to the primary screen when no screen bounds contain the point.
        /// </summary>
        private static Screen GetScreen(int x, int y)
        {
            foreach (Screen scr in Screen.AllScreens)
                if (scr.Bounds.Contains(x, y)) return scr;

            return Screen.PrimaryScreen;
        }


        /// <summary>
        /// True only when the left edge is strictly right of the screen's left bound and Left plus
        /// width is strictly less than its right bound. For example, on a screen spanning 0 to
        /// 1920, Left 1700 with width 300 gives 2000, so the result is false.
        /// </summary>
        private static bool IsGoodHorizonalFormLocation(Size formSize)
        {
            var screen = GetScreen(EditorForm.Left, EditorForm.Top);

            if (EditorForm.Left > screen.Bounds.Left)
                return (EditorForm.Left + formSize.Width < screen.Bounds.Right);

            else
                return false;
        }

        /// <summary>
        /// Chooses the left or right anchor using the same side rule that DesignComponent passes to
        /// SetFormPosition.
        /// </summary>
        public static Point GetScreenPosition(StiComponent component, Size formSize)
        {
            if (StiInplaceEditor.IsLeftLocation(component))
            {
                return GetScreenLeftPosition(component, formSize);
            }
            else
            {
                return GetScreenRightPosition(component);
            }
        }

        /// <summary>
        /// Anchors at the component's top-left corner plus its scaled margins, moved left by the
        /// button margin. It is converted to screen coordinates through the page view when there is
        /// one. Subtracting the form width puts the form's right edge at the anchor.
        /// </summary>
        private static Point GetScreenLeftPosition(StiComponent component, Size formSize)
        {
            var designer = component?.Report?.Designer?.DesignerControl as StiDesignerControl;

            var mrg = component as Report.Dashboard.IStiMargin;
            int marginLeft = Base.StiScaleUI.XXI(mrg?.Margin.Left ?? 0);
            int marginTop = Base.StiScaleUI.YYI(mrg?.Margin.Top ?? 0);

            var rect = component.GetDisplayRectangle();
            var rectTire = new Base.Drawing.RectangleD(rect.X + marginLeft, rect.Y + marginTop, 0, 0);
            var rx = StiConvert.RectangleToScreen(designer, rectTire);

            rx.X -= Base.StiScaleUI.XXI(StiInplaceEditor.ButtonMargin);

            var view = designer.PageView.GetCurrentPageView()?.View;
            Point alignmentLocation = view != null ? view.RectangleToScreen(rx).Location : designer.RectangleToScreen(rx).Location;

            alignmentLocation.X -= formSize.Width;

            return alignmentLocation;
        }

        /// <summary>
        /// Anchors at the component's right edge and top margin, moved right by half the button
        /// margin, so the form's left edge starts there.
        /// </summary>
        private static Point GetScreenRightPosition(StiComponent component)
        {
            var designer = component?.Report?.Designer?.DesignerControl as StiDesignerControl;

            var mrg = component as Report.Dashboard.IStiMargin;
            int marginTop = Base.StiScaleUI.YYI(mrg?.Margin.Top ?? 0);

            var rect = component.GetDisplayRectangle();
            var rectTire = new Base.Drawing.RectangleD(rect.Right, rect.Y + marginTop, 0, 0);
            var rx = StiConvert.RectangleToScreen(designer, rectTire);

            rx.X += Base.StiScaleUI.XXI(StiInplaceEditor.ButtonMargin / 2);

            var view = designer.PageView.GetCurrentPageView()?.View;
            if (view != null)
                return view.RectangleToScreen(rx).Location;
            else
                return designer.RectangleToScreen(rx).Location;
        }

        /// <summary>
        /// The left placement falls back to this method's right branch. The right branch tries
        /// right, then left, and finally aligns the form's right edge with the right of the primary
        /// working area at the right anchor's height.
        /// </summary>
        private void SetFormPosition(Point posLeft, Point posRight, Size formSize, bool isLeft)
        {
            if (isLeft)
            {
                EditorForm.Location = new Point(posLeft.X + Base.StiScaleUI.I2, posLeft.Y + Base.StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize)) return;

                SetFormPosition(posLeft, posRight, formSize, false);
            }
            else
            {
                EditorForm.Location = new Point(posRight.X - Base.StiScaleUI.I2, posRight.Y + Base.StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize)) return;

                EditorForm.Location = new Point(posLeft.X + Base.StiScaleUI.I2, posLeft.Y + Base.StiScaleUI.I2);
                if (IsGoodHorizonalFormLocation(formSize)) return;

                EditorForm.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - formSize.Width, posRight.Y + Base.StiScaleUI.I2);
            }
        }

        /// <summary>
        /// Subclasses can return true to center the editor on screen and skip anchoring it to the
        /// component.
        /// </summary>
        public virtual bool IsAllowCenterWindow(object component)
        {
            return false;
        }

        /// <summary>
        /// May return null, in which case DesignComponent closes all editors instead of showing
        /// one.
        /// </summary>
        protected abstract StiInplaceEditorForm CreateEditorForm(object component);
        #endregion

        public StiInplaceDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
    #endregion

    #region StiInplaceEvents

    public static class StiInplaceEvents
    {
        public static event EventHandler Changed;

        /// <summary>
        /// The component is passed as the event sender, with empty arguments.
        /// </summary>
        public static void InvokeChanged(Stimulsoft.Report.Components.StiComponent component)
        {
            Changed?.Invoke(component, EventArgs.Empty);
        }
    }
    #endregion

}
