/*
 * Handles the ribbon's menu interactions in the WPF report designer: the quick info display mode,
 * publishing, language selection, line spacing with preset and custom values, and relabeling of
 * ribbon captions. Most handlers update check marks on the menu items themselves and then hand the
 * real change to a StiActions call, passing this designer. Submenu-opened handlers rebuild check
 * marks from the report or the current selection, so what the menu shows comes from that state
 * rather than from earlier clicks. The custom line spacing box shares two flags,
 * lockLineSpacingCustom and lineSpacingCustomChanged, so that only typed edits, committed by
 * Return or focus loss, apply a value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;

namespace Stimulsoft.Report.WpfDesign;

public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl, IStiDesignerBase, IStiThemeCustom
{
    #region QuickInfoType
    /// <summary>
    /// Each show-mode handler clears all seven quick info mode items and checks only its own, so
    /// the items act as one radio group, then invokes the matching view option action.
    /// </summary>
    private void biQuickInfoShowAliases_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = true;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = false;
        StiActions.ViewOptions.InvokeQuickInfoShowAliases(this);
    }

    private void biQuickInfoShowContent_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = true;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = false;
        StiActions.ViewOptions.InvokeQuickInfoShowContent(this);
    }
        
    private void biQuickInfoShowFields_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = true;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = false;
        StiActions.ViewOptions.InvokeQuickInfoShowFields(this);
    }

    private void biQuickInfoShowFieldsOnly_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = true;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = false;
        StiActions.ViewOptions.InvokeQuickInfoShowFieldsOnly(this);
    }

    private void biQuickInfoShowEvents_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = false;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = true;
        StiActions.ViewOptions.InvokeQuickInfoShowEvents(this);
    }

    /// <summary>
    /// Overlay is an on/off toggle kept apart from the mode group; it is flipped locally so the
    /// menu shows the new state before the action runs.
    /// </summary>
    private void biQuickInfoOverlay_Click(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoOverlay).IsChecked = !((MenuItem)this.biQuickInfoOverlay).IsChecked;
        StiActions.ViewOptions.InvokeQuickInfoOverlay(this);
    }

    /// <summary>
    /// Resynchronises every check mark from Report.Info each time the submenu opens, so the menu
    /// matches the report even if the setting was changed elsewhere; at most one mode item ends up
    /// checked because QuickInfoType holds a single value.
    /// </summary>
    private void biQuickInfoMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
    {
        ((MenuItem)this.biQuickInfoNone).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.None;
        ((MenuItem)this.biQuickInfoShowComponentsNames).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
        ((MenuItem)this.biQuickInfoShowAliases).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowAliases;
        ((MenuItem)this.biQuickInfoShowContent).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowContent;
        ((MenuItem)this.biQuickInfoShowFields).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowFields;
        ((MenuItem)this.biQuickInfoShowFieldsOnly).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;
        ((MenuItem)this.biQuickInfoShowEvents).IsChecked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowEvents;
        ((MenuItem)this.biQuickInfoOverlay).IsChecked = this.Report.Info.QuickInfoOverlay;
    }
    #endregion

    #region Publish
    private void OnPublishClick(object sender, RoutedEventArgs e)
    {
        // When no account is signed in, the click does nothing and shows no message.
        if (StiAccountSettings.CurrentAccount != null)
        {
            StiActions.MainMenu.InvokePublish(this);
        }
    }
    #endregion

    #region Select Language
    private void biSelectLanguageMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
    {
        // The language list is rebuilt on every opening rather than once.
        this.BuildSelectLanguageMenuItem();
    }

    /// <summary>
    /// Works like a radio group: every StiMenuItem child of the language menu is unchecked, and
    /// only the clicked one is checked. Children of other types, such as separators, are skipped. A
    /// sender that is not a StiMenuItem leaves the menu unchanged and raises nothing.
    /// </summary>
    private void OnSelectedLanguageClick(object sender, RoutedEventArgs e)
    {
        if (sender is StiMenuItem item)
        {
            foreach (var childItem in this.biSelectLanguageMenuItem.Items)
            {
                if (childItem is StiMenuItem childMenuItem)
                {
                    childMenuItem.IsChecked = false;
                }
            }
            item.IsChecked = true;

            var args = new CustomerLocalizationChangedEventArgs();
            // The header's string form is passed on as the name of the chosen localization.
            args.SelectedLocalization = item.Header.ToString();

            this.OnCustomerLocalizationChanged(args);
        }
    }

    /// <summary>
    /// Unlike OnSelectedLanguageClick, this passes the item's Tag to the main menu service instead
    /// of raising the customer localization event.
    /// </summary>
    private void OnSelectLanguageClick(object sender, RoutedEventArgs e)
    {
        var item = sender as StiMenuItem;

        var service = StiWpfMainMenuService.GetService(this);
        // With no main menu service registered for this designer, the error is written to the log
        // and also shown to the user, and the localization is left unchanged.
        if (service == null)
        {
            var logMsg = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), nameof(StiWpfMainMenuService));
            StiLogService.Write(this.GetType(), logMsg);
            StiMessageBox.Show(logMsg);
            return;
        }

        // A Tag that is not a string reaches SetLocalization as null.
        service.SetLocalization(item!.Tag as string);
    }
    #endregion

    #region Event Handlers
    private void biAbout_Click(object sender, RoutedEventArgs e)
    {
        // The File application button's checked state is cleared before About is invoked.
        this.ribbonApplicationButton2010.IsChecked = false;
        StiActions.MainMenu.InvokeAbout(this);
    }

    private void ribbonApplicationButton2010SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The tab control's left padding follows the File button's width plus 2, so the tab
        // headers start to its right. For example, a button 60 wide gives a padding of 62.
        this.ribbonTabControl.Padding = new Thickness(e.NewSize.Width + 2, 0, 0, 0);
    }

    private void biLineSpacingMenuSubmenuOpened(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        // This ends with a value only when exactly one selected component is a StiText. A second
        // text component resets it to null even if its spacing is the same, and components that
        // are not text are ignored.
        float? lineSpacing = null;

        var components = this.SelectedComponentsOnPage;
        foreach (StiComponent comp in components)
        {
            if (comp is StiText textComp)
            {
                if (!lineSpacing.HasValue)
                {
                    lineSpacing = textComp.LineSpacing;
                }
                else
                {
                    lineSpacing = null;
                    break;
                }
            }
        }

        // All preset and custom checks are cleared first, so that at most one item is checked once
        // the match below is made.
        this.cmLineSpacing1.IsChecked = false;
        this.cmLineSpacing115.IsChecked = false;
        this.cmLineSpacing15.IsChecked = false;
        this.cmLineSpacing2.IsChecked = false;
        this.cmLineSpacing25.IsChecked = false;
        this.cmLineSpacing3.IsChecked = false;
        this.cmLineSpacingCustom.IsChecked = false; 

        StiMenuItem lineSpacingItem = null;

        if (lineSpacing != null)
        {
            // This is an exact float match against the six presets. For example, 1.5 selects
            // cmLineSpacing15, while 1.75 matches no case and falls through to the custom path.
            switch ((float)lineSpacing)
            {
                case 1:
                    lineSpacingItem = this.cmLineSpacing1;
                    break;

                case 1.15f:
                    lineSpacingItem = this.cmLineSpacing115;
                    break;

                case 1.5f:
                    lineSpacingItem = this.cmLineSpacing15;
                    break;

                case 2:
                    lineSpacingItem = this.cmLineSpacing2;
                    break;

                case 2.5f:
                    lineSpacingItem = this.cmLineSpacing25;
                    break;

                case 3:
                    lineSpacingItem = this.cmLineSpacing3;
                    break;
            }
        }

        // The custom path covers two cases: a value that matches no preset, and a selection with
        // no single text component. The custom item and its separator are shown and checked, and
        // the box is left empty when there is no value.
        if (lineSpacingItem == null)
        {
            this.cmLineSpacingCustom.Visibility = System.Windows.Visibility.Visible;
            this.separatorLineSpacingCustom.Visibility = System.Windows.Visibility.Visible;

            this.cmLineSpacingCustom.IsChecked = true;

            // The lock stops TextChanged from marking this programmatic fill as a user edit, which
            // would otherwise cause it to be applied on the next Return or focus loss.
            this.lockLineSpacingCustom = true;
            this.textBoxLineSpacingCustom.Text = lineSpacing == null ? string.Empty : lineSpacing.ToString();
            this.lockLineSpacingCustom = false;
        }
        else
        {
            this.cmLineSpacingCustom.Visibility = System.Windows.Visibility.Collapsed;
            this.separatorLineSpacingCustom.Visibility = System.Windows.Visibility.Collapsed;

            lineSpacingItem.IsChecked = true;
        }
    }

    /// <summary>
    /// Return commits only if the text was edited since it was last filled or committed. The flag
    /// is cleared before parsing, so text that fails to parse is not retried until the user edits
    /// again. Only text that parses as a float of at least 0 is applied, and it also closes the
    /// custom submenu. For example, "1.3" applies 1.3, while "-1" or "abc" are dropped without a
    /// message.
    /// </summary>
    private void TextBoxLineSpacingCustom_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            e.Handled = true;

            if (this.lineSpacingCustomChanged)
            {
                this.lineSpacingCustomChanged = false;

                var value = 0f;
                if (float.TryParse(this.textBoxLineSpacingCustom.Text, out value))
                {
                    if (value >= 0)
                    {
                        this.cmLineSpacingCustom.IsSubmenuOpen = false;
                        StiActions.ContentAlignment.InvokeLineSpacing(this, value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same commit rule as Return, triggered by focus loss instead. Because the first
    /// commit clears the flag, pressing Return and then leaving the box applies the value only
    /// once.
    /// </summary>
    private void TextBoxLineSpacingCustom_LostFocus(object sender, RoutedEventArgs e)
    {
        if (this.lineSpacingCustomChanged)
        {
            this.lineSpacingCustomChanged = false;

            var value = 0f;
            if (float.TryParse(this.textBoxLineSpacingCustom.Text, out value))
            {
                if (value >= 0)
                {
                    this.cmLineSpacingCustom.IsSubmenuOpen = false;
                    StiActions.ContentAlignment.InvokeLineSpacing(this, value);
                }
            }
        }
    }

    /// <summary>
    /// Any change that is not made under the lock counts as a user edit waiting to be committed.
    /// </summary>
    private void TextBoxLineSpacingCustom_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (this.lockLineSpacingCustom)
        {
            return;
        }

        this.lineSpacingCustomChanged = true;
    }

    /// <summary>
    /// Preset handlers mark the event handled and apply a fixed value. Their check marks are not
    /// set here; the next submenu opening recomputes them from the selection.
    /// </summary>
    private void CmLineSpacing1_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 1);
    }

    private void CmLineSpacing115_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 1.15f);
    }

    private void CmLineSpacing15_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 1.5f);
    }

    private void CmLineSpacing2_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 2);
    }

    private void CmLineSpacing25_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 2.5f);
    }

    private void CmLineSpacing3_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        StiActions.ContentAlignment.InvokeLineSpacing(this, 3);
    }
    #endregion

    #region Localize
    /// <summary>
    /// Reapplies every ribbon caption from StiLocalization. The per-bar helpers run first, then the
    /// tab and button texts and the tooltips. Placement and highlight services are relabeled only
    /// if they exist. Overflow sizes are refreshed after the new text is in place. The language
    /// selector's header shows the current culture name in upper case, so "en" would display as
    /// "EN".
    /// </summary>
    public void LocalizeRibbon()
    {
        this.LocalizeMainMenu();
        this.LocalizeBarClipboard();
        this.LocalizeBarFont();
        this.LocalizeBarAlignment();
        this.LocalizeBarBorders();
        this.LocalizeBarTextFormat();
        this.LocalizeBarStyles();
        this.LocalizeBarArrange();
        this.LocalizeBarPageSetup();
        this.LocalizeBarWatermarkText();
        this.LocalizeBarViewOptions();

        this.buttonSaveLabel.Text = StiLocalization.Get("A_WebViewer", "SaveReport");
        this.ribbonBarActions.Header = StiLocalization.Get("FormDictionaryDesigner", "Actions");
        this.ribbonApplicationButton2010.Content = StiLocalization.Get("PropertyMain", "File");
        this.ribbonTabHome.Header = StiLocalization.Get("Toolbars", "TabHome");
        this.ribbonTabLayout.Header = StiLocalization.Get("Toolbars", "TabLayout");
        this.ribbonTabPage.Header = StiLocalization.Get("Toolbars", "TabPage");

        this.LocalizeToolTip();

        if (this.placementComponentService != null)
        {
            this.placementComponentService.Localize();
        }

        if (this.highlightComponentService != null)
        {
            this.highlightComponentService.Localize();
        }

        this.ribbonTabControl.RefreshControlsOverflowSize();

        this.buttonPublish.Content = StiLocalization.Get("Buttons", "Publish");
        this.biSelectLanguageMenuItem.Header = StiLocalization.CultureName.ToUpperInvariant();
    }
    #endregion
}
