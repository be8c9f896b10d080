using System;
using System.Windows;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the base class for all local designers.
/// </summary>
public abstract class StiWpfInplaceEditorWindow : Window
{
    #region Methods
    /// <summary>
    /// Applies the localization for this form.
    /// </summary>
    public virtual void Localize()
    {
    }

    /// <summary>
    /// Subscribing only after Load keeps windows that never load from staying on the global event.
    /// </summary>
    protected virtual void AttachEvents()
    {
        StiWpfInplaceEvents.Changed += OnGlobalElementChanged;
    }

    public virtual void DeactivateForm()
    {
        // Set so that the closed handler does not close the shared editor a second time while
        // Close(true) is already emptying the list.
        skipEditorDeactivation = true;
        Close();
    }

    public virtual void RefreshUiPanel()
    {
    }

    public virtual void CalculateWindowPosition()
    {
        // Only the bottom of the primary working area is checked; ActualHeight is compared but
        // Height is used to move the window.
        if (Top + ActualHeight > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom)
        {
            Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - Height;
        }
    }

    /// <summary>
    /// Calculates the height of this window.
    /// </summary>
    protected virtual void CalculateWindowHeight()
    {
    }
    #endregion

    #region Properties
    public bool AllowProcessEscapeKey { get; set; } = true;
    /// <summary>
    /// Size and position are loaded and saved only when this is true.
    /// </summary>
    public virtual bool AllowResize { get; } = true;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the value which is equal to true if action of form closing is active.
    /// </summary>
    protected bool IsFormClosed { get; set; }

    /// <summary>
    /// Gets or sets the value which delays the process of closing the window.
    /// </summary>
    public bool LockInplaceEditorClosing { get; set; }

    /// <summary>
    /// Gets or sets the value indicating whether to refresh the form.
    /// </summary>
    public bool LockRefresh { get; set; }

    /// <summary>
    /// Gets or sets the value which lock refresh the controls condition.
    /// </summary>
    public bool LockConditionRefresh { get; set; }

    public virtual bool IsAnyPresent { get; }
    #endregion

    #region Events
    private bool skipEditorDeactivation;

    private void This_Loaded(object sender, RoutedEventArgs e)
    {
        // Unhooked so a second Loaded event does not subscribe twice.
        this.Loaded -= This_Loaded;
        AttachEvents();
        RefreshUiPanel();

        if (AllowResize)
            StiWindowHelper.LoadStateWindow(this);
    }

    private void This_Closed(object sender, EventArgs e)
    {
        // The static theme event holds the window, so unsubscribing here lets a closed window be
        // collected.
        StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
        if (AllowResize)
            StiWindowHelper.SaveStateWindow(this);

        StiWpfInplaceEvents.Changed -= OnGlobalElementChanged;

        // A window closed by the user, for example with Escape, also ends the editor session, but
        // leaves the other windows open.
        if (!skipEditorDeactivation && !LockInplaceEditorClosing)
        {
            StiWpfInplaceDesigner.ApplyStyle = null;
            StiWpfInplaceDesigner.Close(false);
        }
    }

    private void This_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == System.Windows.Input.Key.Escape)
        {
            // Handled is set so that Escape does not reach controls inside the window.
            e.Handled = true;
            Close();
        }
    }

    private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
    {
        Background = StiWpfV3ThemeHelper.Resources.GetWindowBrush();
    }

    protected static object FormClosingObject = new();
    #endregion

    public StiWpfInplaceEditorWindow()
    {
        StiWpfV3ThemeHelper.InitTheme(this);

        Loaded += This_Loaded;
        Closed += This_Closed;
        Topmost = true;
        // Checked inside the constructor, so turning the property off later has no effect.
        if (AllowProcessEscapeKey)
            PreviewKeyDown += This_PreviewKeyDown;

        StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
        // Called once now so the background matches the current theme before the first change.
        StiUXTheme_ThemeChanged(null, null);
    }

    protected virtual void OnGlobalElementChanged(object sender, EventArgs e)
    {
    }
}
