/*
 * Shows a subscription-limit notice whose title text depends on whether use is locked, with an
 * Upgrade button that opens the store address and an OK button. The constructor loads the layout,
 * sets the icon and image, applies theme brushes, fills in localized text and hooks the Closed
 * event. Escape, OK and Upgrade all close the window. Closing a locked notice shuts down a classic
 * desktop application.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer;

public partial class StiSeatLimitWindow : Window
{
    #region Fields
    private bool isLocked;
    private string storeUrl;
    #endregion

    #region Methods
    public StiSeatLimitWindow(bool isLocked, string storeUrl)
    {
        // This must run first, because the later setup steps use the controls it looks up by name.
        InitializeComponent();
        Icon = Helpers.StiWindowIconHelper.Get();

        this.isLocked = isLocked;
        this.storeUrl = storeUrl;

        Images.StiScaleImagesHelper.InitImage(Images.StiReportViewerImages.Trial.Expired(), imageMessage);

        DoTheming();
        Localize();

        // Any way of closing the window, including the title bar, reaches Window_Closed.
        Closed += Window_Closed;
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);

        var nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            textBlockTitle = nameScope.Find<TextBlock>("textBlockTitle");
            imageMessage = nameScope.Find<Image>("imageMessage");
            buttonUpgrade = nameScope.Find<Button>("buttonUpgrade");
            buttonOk = nameScope.Find<Button>("buttonOk");
        }
    }

    private void Localize()
    {
        Title = Base.Localization.StiLocalization.Get("Notices", "SubscriptionLimitTitle");
        // Ampersands are removed from the localized button captions.
        buttonUpgrade.Content = Base.Localization.StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");
        buttonOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
        // When locked, the exceeded message is shown; otherwise the warning message is shown.
        textBlockTitle.Text = isLocked ? Base.Localization.StiLocalization.Get("Notices", "SubscriptionLimitExceeded") : Base.Localization.StiLocalization.Get("Notices", "SubscriptionLimitWarning");
    }

    private void DoTheming()
    {
        Background = Avalonia.Theme.StiAvaloniaTheme.Current.WindowBrush;
        buttonUpgrade.Background = Avalonia.Theme.StiAvaloniaTheme.Current.AccentBrush;
        textBlockTitle.Foreground = Avalonia.Theme.StiAvaloniaTheme.Current.WindowLabelForeground;
    }

    private void InputElement_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;

            Close();
        }
    }

    private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Any failure to start the process is ignored, so the window still closes.
            Base.StiProcess.Start(storeUrl);
        }
        catch
        {
        }

        Close();
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        try
        {
            // Only a locked notice ends the application, and only under a classic desktop
            // lifetime; otherwise just the window closes.
            if (isLocked && Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.Shutdown();
            }
        }
        catch
        {
        }
    }
    #endregion
}
