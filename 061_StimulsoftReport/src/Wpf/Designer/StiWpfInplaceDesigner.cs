/*
 * Runs in-place component editors for the report designer. StiWpfInplaceDesigner keeps static
 * state shared by every designer instance: the active editor window, the list of open editor
 * windows, the component being edited and an optional style callback. DesignComponent toggles
 * editors. Asking again for the component being edited closes its editor. Asking for another
 * component closes the current editor and looks that component up again on the current page.
 * Otherwise CreateEditorForm builds a window, which is placed left or right of the component,
 * shown, registered and clamped. Each editor window stays topmost and closes on Escape. It listens
 * to StiWpfInplaceEvents while loaded. On a normal close it clears the shared state through
 * Close(false).
 */
using System.Linq;

namespace Stimulsoft.Report.Wpf.Designer
{
  [System.ComponentModel.DesignTimeVisible(false)]
  public sealed class StiWpfInplaceMenuButton : System.Windows.Controls.Button, Interfaces.IStiWpfDynamicControl
  {
    #region Methods
    /// <summary>
    /// The dynamic theme loads first. Only on Windows 11 does the button also get a scaled border
    /// and a corner radius of 2. On other systems the radius keeps its default of zero.
    /// </summary>
    public StiWpfInplaceMenuButton()
    {
      LoadDynamicTheme();

      if (Base.Helpers.StiOSVersion.IsWindows11())
      {
        this.BorderThickness = new System.Windows.Thickness(Base.StiScale.ScaleThickness);

        this.SetValue(
          StiWpfInplaceMenuButton.CornerRadiusProperty,
          new System.Windows.CornerRadius(2));
      }
    }
    #endregion

    #region Properties
    public static readonly System.Windows.DependencyProperty CornerRadiusProperty =
      System.Windows.DependencyProperty.Register(
      "CornerRadius",
      typeof(System.Windows.CornerRadius),
      typeof(StiWpfInplaceMenuButton),
      new System.Windows.PropertyMetadata(new System.Windows.CornerRadius()));

    /// <summary>
    /// Passed to the dynamic theme helper to choose which theme entry this control loads.
    /// </summary>
    public StiWpfDynamicControlIdent ThemeIdent
    {
      get
      {
        return StiWpfDynamicControlIdent.StiWpfInplaceMenuButton;
      }
    }
    #endregion

    #region Methods.Helpers
    private void LoadDynamicTheme()
    {
      Helpers.StiWpfDynamicThemeHelper.Load(this.ThemeIdent);
    }
    #endregion
  }
}

namespace Stimulsoft.Report.Wpf.Designer
{
  public abstract class StiWpfInplaceToolWindow : StiWpfInplaceEditorWindow
  {
    #region Methods
    protected StiWpfInplaceToolWindow() :
      base()
    {
    }
    #endregion
  }
}
namespace Stimulsoft.Report.Wpf.Designer
{
  [System.ComponentModel.DesignTimeVisible(false)]
  public sealed class StiWpfInplaceTextBox : System.Windows.Controls.TextBox, Interfaces.IStiWpfDynamicControl
  {
    #region Methods
    /// <summary>
    /// Same setup as the menu button but without a corner radius: the theme loads first, and the
    /// border is scaled only on Windows 11.
    /// </summary>
    public StiWpfInplaceTextBox()
    {
      LoadDynamicTheme();

      if (Base.Helpers.StiOSVersion.IsWindows11())
      {
        this.BorderThickness = new System.Windows.Thickness(Base.StiScale.ScaleThickness);
      }
    }
    #endregion

    #region Properties
    public StiWpfDynamicControlIdent ThemeIdent
    {
      get
      {
        return StiWpfDynamicControlIdent.StiWpfInplaceTextBox;
      }
    }
    #endregion

    #region Methods
    private void LoadDynamicTheme()
    {
      Helpers.StiWpfDynamicThemeHelper.Load(this.ThemeIdent);
    }
    #endregion
  }
}
namespace Stimulsoft.Report.Wpf.Designer
{
  /// <summary>
  /// Base for editor windows. The constructor wires the Loaded, Closed and Escape handlers. The
  /// first Loaded subscribes to global changes and restores the window state. Closed undoes the
  /// subscription, saves the state and, unless suppressed, clears the designer's editing state.
  /// </summary>
  public abstract class StiWpfInplaceEditorWindow : System.Windows.Window
  {
    #region Fields
    protected static object FormClosingObject = new object();
    /// <summary>
    /// Set by DeactivateForm so that the close it triggers leaves StiWpfInplaceDesigner's state
    /// alone in This_Closed.
    /// </summary>
    private bool skipEditorDeactivation;
    #endregion

    #region Properties
    /// <summary>
    /// Read only once, in this class's constructor, where the initializer has already made it true.
    /// Changing it later neither adds nor removes the Escape handler.
    /// </summary>
    public bool AllowProcessEscapeKey { get; set; } = true;

    /// <summary>
    /// When true, StiWindowHelper restores the window's state on load and saves it on close.
    /// Subclasses override the getter to opt out.
    /// </summary>
    public virtual bool AllowResize { get; } = true;
    #endregion

    #region Methods
    public StiWpfInplaceEditorWindow()
    {
      this.Loaded += new System.Windows.RoutedEventHandler(This_Loaded);
      this.Closed += new System.EventHandler(This_Closed);

      this.Topmost = true;

      if (this.AllowProcessEscapeKey)
      {
        this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.This_PreviewKeyDown);
      }
    }
    #endregion

    #region Properies
    protected bool IsFormClosed { get; set; }


    /// <summary>
    /// When true, closing this window does not reset the designer's editing state, the same effect
    /// DeactivateForm gets through its private flag.
    /// </summary>
    public bool LockInplaceEditorClosing { get; set; }

    public bool LockRefresh { get; set; }

    public bool LockConditionRefresh { get; set; }


    public virtual bool IsAnyPresent
    {
      get
      {
        return false;
      }
    }
    #endregion

    #region Methods
    public virtual void Localize()
    {
    }

    protected virtual void AttachEvents()
    {
      // Runs once from This_Loaded. This_Closed removes the same handler, so the subscription
      // lasts only while the window is open.
      StiWpfInplaceEvents.Changed += OnGlobalElementChanged;
    }

    /// <summary>
    /// StiWpfInplaceDesigner.Close calls this for each registered window. The flag stops the
    /// resulting Closed event from calling back into Close and clearing state that is already being
    /// torn down.
    /// </summary>
    public virtual void DeactivateForm()
    {
      this.skipEditorDeactivation = true;
      this.Close();
    }

    public virtual void RefreshUiPanel()
    {
    }

    /// <summary>
    /// Only the bottom edge of the primary screen's working area is checked. Example: Top 900,
    /// ActualHeight 300 and a working-area bottom of 1040 give 1200 &gt; 1040, so Top becomes 1040
    /// minus Height.
    /// </summary>
    public virtual void CalculateWindowPosition()
    {
      if (this.Top + this.ActualHeight > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom)
        this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - this.Height;
    }

    protected virtual void CalculateWindowHeight()
    {
    }
    #endregion

    #region Methods.Events
    /// <summary>
    /// Unsubscribing first makes the setup run at most once. Events are attached before
    /// RefreshUiPanel, and the saved window state is applied last.
    /// </summary>
    private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      this.Loaded -= new System.Windows.RoutedEventHandler(this.This_Loaded);

      this.AttachEvents();
      this.RefreshUiPanel();

      if (this.AllowResize)
      {
        StiWindowHelper.LoadStateWindow(this);
      }
    }

    /// <summary>
    /// Saving state and unsubscribing happen on every close. Only a close not routed through
    /// DeactivateForm and not locked drops ApplyStyle and clears the editing state. Close(false)
    /// leaves the other windows open.
    /// </summary>
    private void This_Closed(object sender, System.EventArgs e)
    {
      if (this.AllowResize)
      {
        StiWindowHelper.SaveStateWindow(this);
      }

      StiWpfInplaceEvents.Changed -= OnGlobalElementChanged;

      if (!this.skipEditorDeactivation && !this.LockInplaceEditorClosing)
      {
        StiWpfInplaceDesigner.ApplyStyle = null;
        StiWpfInplaceDesigner.Close(false);
      }
    }

    /// <summary>
    /// Handling Escape in the preview phase closes the window before any child control receives the
    /// key.
    /// </summary>
    private void This_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == System.Windows.Input.Key.Escape)
      {
        e.Handled = true;
        this.Close();
      }
    }

    protected virtual void OnGlobalElementChanged(object sender, System.EventArgs e)
    {
    }
    #endregion
  }
}
namespace Stimulsoft.Report.Wpf.Designer
{
  public static class StiWpfInplaceEvents
  {
    public static event System.EventHandler Changed;

    /// <summary>
    /// Raises Changed with the component as the sender. With no subscribers, nothing happens.
    /// </summary>
    public static void InvokeChanged(Components.StiComponent component)
    {
      if (Changed != null)
        Changed(component, System.EventArgs.Empty);
    }
  }
}
namespace Stimulsoft.Report.Wpf.Designer
{
  /// <summary>
  /// All state here is static, so every designer instance shares one active editor and one window
  /// list.
  /// </summary>
  public abstract class StiWpfInplaceDesigner : StiWpfComponentDesigner
  {
    #region Fields
    /// <summary>
    /// Serializes changes to EditableComponent and IsEditorActivated in Activate and Close.
    /// </summary>
    private static object lockObject = new object();
    #endregion

    #region Properties
    /// <summary>
    /// Forwards to StiInplaceEditor.IsEditorActivated, so both classes read and write the same
    /// flag.
    /// </summary>
    public static bool IsEditorActivated
    {
      get => Stimulsoft.Report.Design.StiInplaceEditor.IsEditorActivated;
      set => Stimulsoft.Report.Design.StiInplaceEditor.IsEditorActivated = value;
    }

    /// <summary>
    /// Run by InvokeStyleApplied. It is reset to null when an editor window closes normally.
    /// </summary>
    public static System.Action ApplyStyle { get; set; }

    public static Components.StiComponent EditableComponent { get; set; }

    public static Components.StiComponent OriginalComponent { get; set; }

    public static StiWpfInplaceEditorWindow EditorWindow { get; set; }

    /// <summary>
    /// Every window registered through AddEditor or DesignComponent. Close(true) empties it.
    /// </summary>
    public static System.Collections.Generic.List<StiWpfInplaceEditorWindow> AllWindows { get; set; } =
      new System.Collections.Generic.List<StiWpfInplaceEditorWindow>();
    #endregion

    #region Methods
    /// <summary>
    /// Registers a window that was created elsewhere. IsEditorActivated ends up true whether or not
    /// a component is given. Adding the same window twice adds it twice.
    /// </summary>
    public static void AddEditor(StiWpfInplaceEditorWindow window, Components.StiComponent comp = null)
    {
      EditorWindow = window;
      AllWindows.Add(window);

      if (comp != null)
        Activate(comp);

      IsEditorActivated = true;
    }

    public static void Activate(Components.StiComponent component)
    {
      lock (lockObject)
      {
        EditableComponent = component;
        IsEditorActivated = true;
      }
    }

    public static void Localize()
    {
      AllWindows.ForEach(f =>
      {
        f.Localize();
      });
    }

    /// <summary>
    /// Under the lock, this clears the activation flag and both component references. With
    /// closeAllDesigners, each pass takes the first window, activates its owner, deactivates the
    /// window and removes it, until the list is empty. Any exception raised inside is caught and
    /// ignored.
    /// </summary>
    public static void Close(bool closeAllDesigners = true)
    {
      lock (lockObject)
      {
        try
        {
          IsEditorActivated = false;
          EditableComponent = null;
          OriginalComponent = null;

          if (closeAllDesigners)
          {
            lock (AllWindows)
            {
              while (AllWindows.Count > 0)
              {
                var f = AllWindows.FirstOrDefault();
                

                // The owner is activated before the editor closes, so focus passes to it. Null
                // windows or owners are skipped, but a null entry is still removed.
                f?.Owner?.Activate();
                f?.DeactivateForm();
                AllWindows.Remove(f);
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

    /// <summary>
    /// Always returns OK, whether or not an editor window was opened.
    /// </summary>
    public override System.Windows.Forms.DialogResult Design(Components.StiComponent component)
    {
      DesignComponent(component);
      return System.Windows.Forms.DialogResult.OK;
    }

    public virtual void DesignComponent(object component)
    {
      // A second request for the component already being edited acts as a toggle: it only closes
      // the editor.
      if (IsEditorActivated && component == EditableComponent)
      {
        Close();
        return;
      }

      // Another editor is open. After closing it, the component is looked up again on the current
      // page. If no match is found, no editor opens.
      if (IsEditorActivated)
      {
        Close();

        component = this.FinComponent(component as Components.StiComponent);
        if (component == null) return;
      }

      var currentComponent = component as Components.StiComponent;

      // A null window from CreateEditorForm means nothing is shown, and the shared state is
      // cleared by Close in the else branch.
      EditorWindow = this.CreateEditorForm(component);
      if (EditorWindow != null)
      {
        Activate(currentComponent);

        if (this.IsAllowCenterWindow(component))
        {
          EditorWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }
        else
        {
          // Placement uses the size StiWindowHelper stored for this window, because the window has
          // not been laid out before Show.
          var size = StiWindowHelper.LoadSize(EditorWindow);

          if (currentComponent != null)
          {
            // Both candidate points are computed. The right point moves I2 further right, and both
            // points move up by I2, which SetFormPosition adds back to Top. Net result: Top equals
            // the computed Y, the left placement sits I2 right of its point and the right
            // placement sits 2×I2 right of its point.
            bool isLeft = Stimulsoft.Report.Design.StiInplaceEditor.IsLeftLocation(currentComponent);
            var posLeft = GetScreenLeftPosition(currentComponent, size);
            var posRight = GetScreenRightPosition(currentComponent);
            posRight.X += Base.StiScale.I2;
            posLeft.Y -= Base.StiScale.I2;
            posRight.Y -= Base.StiScale.I2;

            SetFormPosition(posLeft, posRight, size, isLeft);
          }
        }

        // Shown first, then registered for Close(true), then clamped by FixFormLocation away from
        // the left and top edges.
        EditorWindow.Show();

        AllWindows.Add(EditorWindow);

        FixFormLocation();
      }
      else
      {
        Close();
      }
    }

    /// <summary>
    /// Вычислит компонент
    /// </summary>
    private Components.StiComponent FinComponent(Components.StiComponent component)
    {
      var page = (Designer as IStiWpfDesignerControl)?.GetCurrentPageViewPage();
      if (page == null) return null;

      foreach (var c in page.GetComponents().ToList())
      {
        if (c.Name == component.Name && c.ClientRectangle == component.ClientRectangle)
          return c;
      }
      return null;
    }

    /// <summary>
    /// Keeps Left and Top at no less than StiScale.I4. The right and bottom edges are not checked
    /// here.
    /// </summary>
    private static void FixFormLocation()
    {
      if (EditorWindow.Left < Base.StiScale.I4)
        EditorWindow.Left = Base.StiScale.I4;
      if (EditorWindow.Top < Base.StiScale.I4)
        EditorWindow.Top = Base.StiScale.I4;
    }

    /// <summary>
    /// Returns the first screen whose bounds contain the point, or the primary screen if none does.
    /// </summary>
    private static System.Windows.Forms.Screen GetScreen(int x, int y)
    {
      foreach (System.Windows.Forms.Screen i in System.Windows.Forms.Screen.AllScreens)
        if (i.Bounds.Contains(x, y))
          return i;

      return System.Windows.Forms.Screen.PrimaryScreen;
    }

    /// <summary>
    /// True only when Left is positive and Left plus the width stays strictly inside the right
    /// bound of the screen holding the window's top-left corner. Example: Left 1700, width 300 and
    /// a screen right of 1920 give 2000, which is not below 1920, so the result is false.
    /// </summary>
    private static bool IsGoodHorizonalFormLocation(System.Windows.Size formSize)
    {
      var screen = GetScreen((int)EditorWindow.Left, (int)EditorWindow.Top);
      if (EditorWindow.Left > 0)
        return EditorWindow.Left + formSize.Width < screen.Bounds.Right;

      return false;
    }

    /// <summary>
    /// Picks the side the same way DesignComponent does, but without the I2 adjustments it applies.
    /// </summary>
    public static System.Drawing.Point GetScreenPosition(Components.StiComponent component, System.Windows.Size formSize)
    {
      if (Stimulsoft.Report.Design.StiInplaceEditor.IsLeftLocation(component))
        return GetScreenLeftPosition(component, formSize);
      else
        return GetScreenRightPosition(component);
    }


    /// <summary>
    /// Takes the component's display top-left, shifted by its IStiMargin margins (zero if it has
    /// none), and converts it with RectangleToScreen. It then moves left by the scaled ButtonMargin
    /// and by the form width, so the form's right edge ends ButtonMargin short of the component.
    /// </summary>
    private static System.Drawing.Point GetScreenLeftPosition(Components.StiComponent component, System.Windows.Size formSize)
    {
      var designer = component?.Report?.Designer?.DesignerControl as IStiWpfDesignerControl;

      var margin = component as Dashboard.IStiMargin;
      int marginLeft = Base.StiScale.XXI(margin?.Margin.Left ?? 0);
      int marginTop = Base.StiScale.YYI(margin?.Margin.Top ?? 0);

      var positionRect = component.GetDisplayRectangle();
      var position = RectangleToScreen(designer,
        new Base.Drawing.RectangleD(positionRect.X + marginLeft, positionRect.Y + marginTop, 0, 0));

      position.X -= Base.StiScale.XXI(Stimulsoft.Report.Design.StiInplaceEditor.ButtonMargin);

      var pos = position.Location;
      pos.X -= (int)formSize.Width;

      return pos;
    }

    /// <summary>
    /// Converts from the current page's units with Unit.ConvertToHInches. X and Y get the page's
    /// left and top margins added first, while width and height are converted as given. The int
    /// casts truncate fractions.
    /// </summary>
    public static System.Drawing.Rectangle RectangleToScreen(
      IStiWpfDesignerControl designer,
      Base.Drawing.RectangleD rectangle)
    {
      var size = designer.Report.GetCurrentPage().Unit;

      return new System.Drawing.Rectangle(
        XToScreen(designer, rectangle.X),
        YToScreen(designer, rectangle.Y),
        (int)size.ConvertToHInches(rectangle.Width),
        (int)size.ConvertToHInches(rectangle.Height));
    }

    public static int XToScreen(IStiWpfDesignerControl designer, double x)
    {
      var page = designer.Report.GetCurrentPage();
      return (int)page.Unit.ConvertToHInches(x + page.Margins.Left);
    }

    public static int YToScreen(IStiWpfDesignerControl designer, double y)
    {
      var page = designer.Report.GetCurrentPage();
      return (int)page.Unit.ConvertToHInches(y + page.Margins.Top);
    }


    /// <summary>
    /// Uses the component's right edge and top, shifted down by its IStiMargin top margin only. It
    /// then moves right by half the scaled ButtonMargin.
    /// </summary>
    private static System.Drawing.Point GetScreenRightPosition(Components.StiComponent component)
    {
      var designer = component?.Report?.Designer?.DesignerControl as IStiWpfDesignerControl;

      var margin = component as Dashboard.IStiMargin;
      int marginTop = Base.StiScale.YYI(margin?.Margin.Top ?? 0);

      var positionRect = component.GetDisplayRectangle();
      var position = RectangleToScreen(designer,
        new Base.Drawing.RectangleD(positionRect.Right, positionRect.Y + marginTop, 0, 0));

      position.X += Base.StiScale.XXI(Stimulsoft.Report.Design.StiInplaceEditor.ButtonMargin / 2);

      return position.Location;
    }

    /// <summary>
    /// Tries the requested side first. A failed left placement retries as right. A failed right
    /// placement falls back to left. If that also fails, the right edge is pinned to the primary
    /// working area's right at the right-side top. Example: requested left, left fails, and the
    /// recursive call tries right, then left again, then pins.
    /// </summary>
    private void SetFormPosition(System.Drawing.Point posLeft, System.Drawing.Point posRight, System.Windows.Size formSize, bool isLeft)
    {
      if (isLeft)
      {
        EditorWindow.Left = posLeft.X + Base.StiScale.I2;
        EditorWindow.Top = posLeft.Y + Base.StiScale.I2;

        if (!IsGoodHorizonalFormLocation(formSize))
          SetFormPosition(posLeft, posRight, formSize, false);
      }
      else
      {
        EditorWindow.Left = posRight.X + Base.StiScale.I2;
        EditorWindow.Top = posRight.Y + Base.StiScale.I2;

        if (!IsGoodHorizonalFormLocation(formSize))
        {
          EditorWindow.Left = posLeft.X + Base.StiScale.I2;
          EditorWindow.Top = posLeft.Y + Base.StiScale.I2;

          if (!IsGoodHorizonalFormLocation(formSize))
          {
            EditorWindow.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - formSize.Width;
            EditorWindow.Top = posRight.Y + Base.StiScale.I2;
          }
        }
      }
    }

    /// <summary>
    /// Subclasses return true to have the editor centered on screen instead of placed beside the
    /// component.
    /// </summary>
    public virtual bool IsAllowCenterWindow(object component)
    {
      return false;
    }

    /// <summary>
    /// Builds the editor window for the component. Returning null makes DesignComponent clear the
    /// editing state instead of showing a window.
    /// </summary>
    protected abstract StiWpfInplaceEditorWindow CreateEditorForm(object component);
    #endregion

    #region Constructors
    public StiWpfInplaceDesigner(Design.IStiDesignerBase designer) :
      base(designer)
    {
    }
    #endregion
  }
}
