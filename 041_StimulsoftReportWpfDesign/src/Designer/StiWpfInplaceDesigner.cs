using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf.Designer;
using DialogResult = System.Windows.Forms.DialogResult;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Screen = System.Windows.Forms.Screen;
using Size = System.Windows.Size;

namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the base class for creating WPF editors.
/// </summary>
public abstract class StiWpfInplaceDesigner : StiWpfComponentDesigner
{
    #region Methods
    /// <summary>
    /// Creates a new window for editing a component.
    /// </summary>
    /// <param name="component"></param>
    protected abstract StiWpfInplaceEditorWindow CreateEditorForm(object component);
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the value which indicates whether the inplace editor is activated.
    /// </summary>
    public static bool IsEditorActivated
    {
        get
        {
            // Backed by the shared StiInplaceEditor flag, so all inplace designers see one state.
            return StiInplaceEditor.IsEditorActivated;
        }
        set
        {
            StiInplaceEditor.IsEditorActivated = value;
        }
    }

    /// <summary>
    /// Gets or sets the method to call after application of the style change.
    /// </summary>
    public static Action ApplyStyle { get; set; }

    /// <summary>
    /// Gets or sets the component to be edited.
    /// </summary>
    public static StiComponent EditableComponent { get; set; }

    /// <summary>
    /// Gets or sets the original component.
    /// </summary>
    public static StiComponent OriginalComponent { get; set; }

    /// <summary>
    /// Gets or sets the window of the local editor.
    /// </summary>
    public static StiWpfInplaceEditorWindow EditorWindow { get; set; }

    /// <summary>
    /// Gets or sets the list of the windows created for the local editor.
    /// </summary>
    public static List<StiWpfInplaceEditorWindow> AllWindows { get; set; } = [];
    #endregion

    #region Fields
    private static object lockObject = new();
    #endregion

    #region Methods
    /// <summary>
    /// Adds the specified editor window to the editor list.
    /// </summary>
    /// <param name="window">The editor window to add.</param>
    /// <param name="comp">The component for which to activate the editor.</param>
    public static void AddEditor(StiWpfInplaceEditorWindow window, StiComponent comp = null)
    {
        EditorWindow = window;
        AllWindows.Add(window);

        if (comp != null)
            Activate(comp);

        // The editor counts as active even when no component is given.
        IsEditorActivated = true;
    }

    /// <summary>
    /// Activates the editor.
    /// </summary>
    /// <param name="component">The component for which to activate the editor.</param>
    public static void Activate(StiComponent component)
    {
        lock (lockObject)
        {
            EditableComponent = component;
            IsEditorActivated = true;
        }
    }

    /// <summary>
    /// Applies the localization for the local editor forms.
    /// </summary>
    public static void Localize()
    {
        // Every registered window is localized, not only the current one.
        AllWindows.ForEach(f => f.Localize());
    }

    /// <summary>
    /// Closes the local editor.
    /// </summary>
    /// <param name="closeAllDesigners">A value indicating whether all window designers should be closed. The default is true.</param>
    public static void Close(bool closeAllDesigners = true)
    {
        lock (lockObject)
        {
            try
            {
                // Resetting state comes first, so the editor counts as closed even if closing a
                // window throws; errors are swallowed.
                IsEditorActivated = false;
                EditableComponent = null;
                OriginalComponent = null;

                if (closeAllDesigners)
                {
                    lock (AllWindows)
                    {
                        // Each window is removed right after it is deactivated; deactivation skips
                        // the closed-window handler, which would otherwise close the editors
                        // again.
                        while (AllWindows.Count > 0)
                        {
                            var wnd = AllWindows.FirstOrDefault();
                            // The owner is activated before the window closes so that focus goes
                            // back to it.
                            wnd?.Owner?.Activate();
                            wnd?.DeactivateForm();
                            AllWindows.Remove(wnd);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Invokes the event for style change event.
    /// </summary>
    public static void InvokeStyleApplied()
    {
        ApplyStyle?.Invoke();
    }

    /// <summary>
    /// Opens the designer to edit the selected component.
    /// </summary>
    /// <param name="component">The component to edit.</param>
    public override DialogResult Design(StiComponent component)
    {
        DesignComponent(component);
        return DialogResult.OK;
    }

    /// <summary>
    /// Designs the specified component.
    /// </summary>
    public virtual void DesignComponent(object component)
    {
        // Designing the component that is already being edited acts as a toggle and closes its
        // editor.
        if (IsEditorActivated && component == EditableComponent)
        {
            Close();
            return;
        }

        if (IsEditorActivated)
        {
            Close();
            // After closing, the component is looked up again on the current page view by name and
            // rectangle; when no match is found nothing opens.
            component = FinComponent(component as StiComponent);
            if (component == null) return;
        }

        var editableComponent = component as StiComponent;

        EditorWindow = CreateEditorForm(component);
        if (EditorWindow != null)
        {
            Activate(editableComponent as StiComponent);

            if (IsAllowCenterWindow(component))
            {
                EditorWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                var formSize = StiWindowHelper.LoadSize(EditorWindow);

                if (editableComponent != null)
                {
                    var isLeft = StiInplaceEditor.IsLeftLocation(editableComponent);
                    var posLeft = GetScreenLeftPosition(editableComponent, formSize);
                    var posRight = GetScreenRightPosition(editableComponent);

                    // The right side gets an extra offset of I2, and both positions are raised by
                    // I2 against the offset added in SetFormPosition.
                    posRight.X += StiScaleUI.I2;
                    posLeft.Y -= StiScaleUI.I2;
                    posRight.Y -= StiScaleUI.I2;

                    SetFormPosition(posLeft, posRight, formSize, isLeft);
                }
            }

            EditorWindow.Show();
            AllWindows.Add(EditorWindow);
            // Runs after Show so that the loaded window state can still be pulled back onto the
            // screen.
            FixFormLocation();
        }
        else
        {
            // A null window from CreateEditorForm also closes any open editors.
            Close();
        }
    }

    private StiComponent FinComponent(StiComponent component)
    {
        var page = (Designer as IStiWpfDesignerControl)?.GetCurrentPageViewPage();
        if (page == null) return null;

        // Both name and rectangle must match.
        return page.GetComponents().ToList().FirstOrDefault(c => c.Name == component.Name && c.ClientRectangle == component.ClientRectangle);
    }

    private static void FixFormLocation()
    {
        // Keeps the window at least I4 from the left and top edges, for instance after placing it
        // to the left of a component near the edge.
        if (EditorWindow.Left < StiScaleUI.I4)
            EditorWindow.Left = StiScaleUI.I4;
        if (EditorWindow.Top < StiScaleUI.I4)
            EditorWindow.Top = StiScaleUI.I4;
    }

    private static Screen GetScreen(int x, int y)
    {
        var screens = Screen.AllScreens;
        foreach (var screen in screens)
        {
            if (screen.Bounds.Contains(x, y))
                return screen;
        }

        // A point that lies on no screen falls back to the primary screen.
        return Screen.PrimaryScreen;
    }

    private static bool IsGoodHorizonalFormLocation(Size formSize)
    {
        var screen = GetScreen((int)EditorWindow.Left, (int)EditorWindow.Top);
        // A left edge at zero or below always counts as a bad position.
        if (EditorWindow.Left > 0)
        {
            return EditorWindow.Left + formSize.Width < screen.Bounds.Right;
        }
        return false;
    }

    public static Point GetScreenPosition(StiComponent component, Size formSize)
    {
        if (StiInplaceEditor.IsLeftLocation(component))
            return GetScreenLeftPosition(component, formSize);
        else
            return GetScreenRightPosition(component);
    }

    private static Point GetScreenLeftPosition(StiComponent component, Size formSize)
    {
        var designer = component?.Report?.Designer?.DesignerControl as IStiWpfDesignerControl;
        var margin = component as IStiMargin;
        var marginX = StiScaleUI.XXI(margin?.Margin.Left ?? 0);
        var marginY = StiScaleUI.YYI(margin?.Margin.Top ?? 0);

        var rect = component.GetDisplayRectangle();
        var position = new RectangleD(rect.X + marginX, rect.Y + marginY, 0, 0);
        var point = RectangleToScreen(designer, position);

        // Show Designer on the left of the component
        point.X -= StiScaleUI.XXI(StiInplaceEditor.ButtonMargin);

        // Calculate editor form point
        var result = point.Location;
        // The window's right edge meets the component, so its left edge is the anchor X minus the
        // window width.
        result.X -= (int)formSize.Width;

        return result;
    }

    public static Rectangle RectangleToScreen(IStiWpfDesignerControl designer, RectangleD rectangle)
    {
        var unit = designer.Report.GetCurrentPage().Unit;

        // The width and height are only converted to hundredths of an inch; they are not offset by
        // page margins as X and Y are.
        return new Rectangle(
            XToScreen(designer, rectangle.X),
            YToScreen(designer, rectangle.Y),
            (int)unit.ConvertToHInches(rectangle.Width),
            (int)unit.ConvertToHInches(rectangle.Height));
    }

    public static int XToScreen(IStiWpfDesignerControl designer, double x)
    {
        var page = designer.Report.GetCurrentPage();
        // Page margins are added before conversion because component positions are measured from
        // inside the margins.
        return (int)page.Unit.ConvertToHInches(x + page.Margins.Left);
    }

    public static int YToScreen(IStiWpfDesignerControl designer, double y)
    {
        var page = designer.Report.GetCurrentPage();
        return (int)page.Unit.ConvertToHInches(y + page.Margins.Top);
    }

    private static Point GetScreenRightPosition(StiComponent component)
    {
        var designer = component?.Report?.Designer?.DesignerControl as IStiWpfDesignerControl;
        var margin = component as IStiMargin;
        var marginY = StiScaleUI.YYI(margin?.Margin.Top ?? 0);

        var rect = component.GetDisplayRectangle();
        var position = new RectangleD(rect.Right, rect.Y + marginY, 0, 0);
        var point = RectangleToScreen(designer, position);

        // Show Designer on the right of the component
        point.X += StiScaleUI.XXI(StiInplaceEditor.ButtonMargin / 2);

        return point.Location;
    }

    private void SetFormPosition(Point posLeft, Point posRight, Size formSize, bool isLeft)
    {
        if (isLeft)
        {
            EditorWindow.Left = posLeft.X + StiScaleUI.I2;
            EditorWindow.Top = posLeft.Y + StiScaleUI.I2;

            if (IsGoodHorizonalFormLocation(formSize))
                return;

            // When the left side does not fit, the right side is tried, and then the left side
            // again.
            SetFormPosition(posLeft, posRight, formSize, false);
        }
        else
        {
            EditorWindow.Left = posRight.X + StiScaleUI.I2;
            EditorWindow.Top = posRight.Y + StiScaleUI.I2;

            if (IsGoodHorizonalFormLocation(formSize))
                return;

            EditorWindow.Left = posLeft.X + StiScaleUI.I2;
            EditorWindow.Top = posLeft.Y + StiScaleUI.I2;

            if (IsGoodHorizonalFormLocation(formSize))
                return;

            // As a last resort the window is pinned to the right edge of the primary working area,
            // even on other screens.
            EditorWindow.Left = (Screen.PrimaryScreen.WorkingArea.Right - formSize.Width);
            EditorWindow.Top = posRight.Y + StiScaleUI.I2;
        }
    }

    public virtual bool IsAllowCenterWindow(object component)
    {
        return false;
    }
    #endregion

    #region Constructors
    public StiWpfInplaceDesigner(IStiDesignerBase designer)
        : base(designer)
    {
    }
    #endregion
}
