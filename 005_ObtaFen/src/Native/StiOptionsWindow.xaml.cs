/*
 * Shows the report designer's settings (main options, grid, quick info, auto-save) and the Office
 * 2013 colour scheme and style in a secondary window, and writes them back when OK is pressed. The
 * constructor fills the combo boxes, selects the stored theme, copies designer.Report.Info into
 * the controls, localizes captions, and finally locks the designer's panels; OnClosed hands the
 * saved lock state back to Unlock. Changing scheme or style redraws a preview image. On OK, the
 * values go back into the report info and a changed theme is reloaded in merged resources or
 * announced as needing a restart; then the window closes and the designer refreshes and saves its
 * parameters.
 */
namespace ObtaFen.Native
{
    #region Using

    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Wpf;
    using System.Linq;
using Stimulsoft.Report.Wpf.ControlsV2;

    #endregion

    /// <summary>
    /// Interaction logic for StiOptionsWindow.xaml
    /// </summary>
    public partial class StiOptionsWindow : CloudMainWindow
    {
        #region Fields
        /// <summary>
        /// Set by the constructor and used by every handler and by OnClosed; in design mode the
        /// constructor returns before assigning it.
        /// </summary>
        StiDesignerControl designer = null;
        /// <summary>
        /// The state returned by designer.Lock at the end of the constructor; OnClosed passes it
        /// back to Unlock so the panels return to how they were.
        /// </summary>
        StiPanelsState windowState;
        #endregion
     
        #region Properties
        public override bool IsSecondaryWindow
        {
            get
            {
                // Fixed at true for every instance of this window.
                return true;
            }
        }
        #endregion

        #region Methods.Override
        protected override void OnClosed()
        {
            // Releases the lock taken as the constructor's last step, using the state captured
            // there.
            this.designer.Unlock(windowState, false);
        }
        #endregion

        #region Methods
        public StiOptionsWindow(StiDesignerControl designer)
        {
            this.InitializeComponent();
            // On the XAML design surface, setup stops after InitializeComponent: no theme, no
            // designer, no data and no panel lock.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/reports_designer_ribbon_mode_2013_main_menu_dialog_options.htm";

            StiThemesHelper.LoadTheme(this);
            this.Name = StiWindowHelper.GetName(this);

            this.designer = designer;

            // The item order is the index mapping used everywhere else: 0 White, 1 Light Gray, 2
            // Dark Gray, 3 Very Dark Gray. The same indices appear in the switch below, in
            // UpdateGUISample and in buttonOkClick. These display strings are not localized.
            this.comboBoxColorScheme.Items.Add("White");
            this.comboBoxColorScheme.Items.Add("Light Gray");
            this.comboBoxColorScheme.Items.Add("Dark Gray");
            this.comboBoxColorScheme.Items.Add("Very Dark Gray");

            // The position of each style is converted straight to and from StiOffice2013ThemeStyle
            // by casting, and UpdateGUISample uses the same order. For example, "Teal" at index 3
            // corresponds to enum value 3.
            this.comboBoxStyle.ItemsSource = new string[] { 
                "Blue",
                "Violet",
                "Carmine",
                "Teal",
                "Green",
                "Orange",
                "Purple"
            };

            StiOffice2013Theme themeColorScheme;
            StiOffice2013ThemeStyle themeStyle;

            // Reads the scheme and style that are currently stored, which are the values the
            // combos start from.
            StiThemesHelper.GetOffice2013ThemeInfo(out themeColorScheme, out themeStyle);

            // A scheme that is not one of the four cases leaves the combo unselected at -1.
            switch (themeColorScheme)
            {
                case StiOffice2013Theme.White:
                    this.comboBoxColorScheme.SelectedIndex = 0;
                    break;

                case StiOffice2013Theme.LightGray:
                    this.comboBoxColorScheme.SelectedIndex = 1;
                    break;

                case StiOffice2013Theme.DarkGray:
                    this.comboBoxColorScheme.SelectedIndex = 2;
                    break;

                case StiOffice2013Theme.VeryDarkGray:
                    this.comboBoxColorScheme.SelectedIndex = 3;
                    break;
            }

            // The enum value becomes the list index directly.
            this.comboBoxStyle.SelectedIndex = (int)themeStyle;

            // Shows the preview for the starting selection.
            UpdateGUISample();

            // Fills the controls from the designer's live info object.
            this.Build(designer.Report.Info);
            // Localize clears and refills comboBoxAutoSaveTime. It must run before the interval is
            // selected below, because clearing the items would discard any selection made earlier.
            Localize();

            this.checkBoxEnableAutoSave.IsChecked = designer.Report.Info.EnableAutoSaveMode;
            // Looks up the current AutoSaveInterval in AutoSaveIntervals, the same list and order
            // Localize used for the labels. If nothing matches, the combo stays at -1 and OK keeps
            // the old interval. If the value appears twice, the later position wins.
            int index = 0;
            foreach (int interval in StiOptions.Designer.AutoSaveIntervals)
            {
                if (interval == designer.Report.Info.AutoSaveInterval)
                {
                    this.comboBoxAutoSaveTime.SelectedIndex = index;
                }
                index++;
            }
            // A null check state counts as unchecked, so the interval combo is disabled in that
            // case.
            this.comboBoxAutoSaveTime.IsEnabled = this.checkBoxEnableAutoSave.IsChecked.GetValueOrDefault();

            this.tabControl.SelectedIndex = 0;

            if (!StiOptions.Designer.ShowSelectTypeOfGuiOption)
            {
                this.tabItemGui.Visibility = Visibility.Collapsed;
            }

            // The lock is taken only after every earlier step has succeeded; the returned state is
            // kept for OnClosed.
            this.windowState = this.designer.Lock(false, false, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties, false);
        }

        /// <summary>
        /// Sets every caption from the localization tables. For OK and Cancel, "&amp;" becomes "_",
        /// which WPF treats as the access-key marker. Other captions have "&amp;" removed entirely.
        /// gbGridSize.Header is assigned twice, and the later "groupGridSize" text is the one
        /// shown.
        /// </summary>
        public override void Localize()
        {
            this.pageTitle.Header = StiLocalization.Get("FormOptions", "title");
            this.tabItemMainLabel.Text = StiLocalization.Get("FormOptions", "Main");
            this.tabItemGridLabel.Text = StiLocalization.Get("FormOptions", "Grid");
            this.tabItemQuickInfoLabel.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo").Replace("&", string.Empty);
            this.tabItemAutoSaveLabel.Text = StiLocalization.Get("FormOptions", "AutoSave");

            this.btRestoreDefaults.Content = StiLocalization.Get("Buttons", "RestoreDefaults").Replace("&", string.Empty);
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.lbCentimetres.Text = StiLocalization.Get("Report", "LabelCentimeters");
            this.lbHundredthsOfInch.Text = StiLocalization.Get("Report", "LabelHundredthsOfInch");
            this.lbInch.Text = StiLocalization.Get("Report", "LabelInches");
            this.lbMillimeters.Text = StiLocalization.Get("Report", "LabelMillimeters");
            this.lbPixels.Text = StiLocalization.Get("Report", "LabelPixels");

            this.rbQuickInfoNone.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
            this.rbQuickInfoShowComponentsNames.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames");
            this.rbQuickInfoShowContent.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent");
            this.rbQuickInfoShowFields.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields");
            this.rbQuickInfoShowFieldsOnly.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly");
            this.rbQuickInfoShowEvents.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents");
            this.cbShowQuickInfoOverlay.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay");
            this.gbGridSize.Header = StiLocalization.Get("FormOptions", "GridSize");

            this.cbAlignToGrid.Content = StiLocalization.Get("MainMenu", "menuViewAlignToGrid");
            this.cbShowGrid.Content = StiLocalization.Get("MainMenu", "menuViewShowGrid");
            this.cbShowHeaders.Content = StiLocalization.Get("MainMenu", "menuViewShowHeaders");
            this.cbShowOrder.Content = StiLocalization.Get("MainMenu", "menuViewShowOrder");
            this.cbShowRulers.Content = StiLocalization.Get("MainMenu", "menuViewShowRulers");

            this.cbRunDesignerAfterInsert.Content = StiLocalization.Get("FormOptions", "EditAfterInsert");
            this.cbUseLastFormat.Content = StiLocalization.Get("FormOptions", "UseLastFormat");
            this.cbAutoSaveReport.Content = StiLocalization.Get("FormOptions", "AutoSaveReportToReportClass");
            this.checkBoxShowDimensionLines.Content = StiLocalization.Get("FormOptions", "ShowDimensionLines");
            this.checkBoxGenerateLocalizedName.Content = StiLocalization.Get("FormOptions", "GenerateLocalizedName");

            this.rbGridLines.Content = StiLocalization.Get("FormOptions", "GridLines");
            this.rbGridDots.Content = StiLocalization.Get("FormOptions", "GridDots");

            this.checkBoxEnableAutoSave.Content = StiLocalization.Get("FormOptions", "EnableAutoSaveMode");
            this.labelSaveReportEvery.Text = StiLocalization.Get("FormOptions", "SaveReportEvery");
            // Clearing first keeps repeated calls from duplicating entries. Each label comes from
            // the localized "Minutes" format with the interval substituted, one entry per
            // AutoSaveIntervals element in the same order.
            this.comboBoxAutoSaveTime.Items.Clear();

            foreach (int interval in StiOptions.Designer.AutoSaveIntervals)
            {
                comboBoxAutoSaveTime.Items.Add(string.Format(StiLocalization.Get("FormOptions", "Minutes"), interval));
            }

            this.gbAutoSaveOptions.Header = StiLocalization.Get("FormOptions", "groupAutoSaveOptions");
            this.gbGridDrawingOptions.Header = StiLocalization.Get("FormOptions", "groupGridDrawingOptions");
            this.gbGridOptions.Header = StiLocalization.Get("FormOptions", "groupGridOptions");
            this.gbGridSize.Header = StiLocalization.Get("FormOptions", "groupGridSize");
            this.gbMainOptions.Header = StiLocalization.Get("FormOptions", "groupMainOptions");
            this.gbOptionsOfQuickInfo.Header = StiLocalization.Get("FormOptions", "groupOptionsOfQuickInfo");
            this.groupBoxColorScheme.Header = StiLocalization.Get("FormOptions", "groupColorScheme");
            this.labelColorScheme.Text = StiLocalization.Get("FormOptions", "labelColorScheme");
            this.labelStyle.Text = StiLocalization.Get("FormStyleDesigner", "Style");
        }

        /// <summary>
        /// Builds the preview path from style, then scheme. For example, style 3 with scheme 2
        /// gives
        /// "/ObtaFen;component/Images/Native/Gui/Office2013TealDarkGray.png", a
        /// resource in that assembly.
        /// </summary>
        void UpdateGUISample()
        {
            // Clears the old image before the new path is built.
            this.imageGUISample.Source = null;

            string imageResourceName = null;

            // With no style selected, the name stays null. C# concatenates null as empty, so an
            // unselected style with scheme 0 gives
            // "/ObtaFen;component/Images/Native/Gui/White.png".
            switch (this.comboBoxStyle.SelectedIndex)
            {
                case 0:
                    imageResourceName = "Office2013Blue";
                    break;

                case 1:
                    imageResourceName = "Office2013Violet";
                    break;

                case 2:
                    imageResourceName = "Office2013Carmine";
                    break;

                case 3:
                    imageResourceName = "Office2013Teal";
                    break;

                case 4:
                    imageResourceName = "Office2013Green";
                    break;

                case 5:
                    imageResourceName = "Office2013Orange";
                    break;

                case 6:
                    imageResourceName = "Office2013Purple";
                    break;
            }

            switch (this.comboBoxColorScheme.SelectedIndex)
            {
                case 0:
                    imageResourceName += "White";
                    break;

                case 1:
                    imageResourceName += "LightGray";
                    break;

                case 2:
                    imageResourceName += "DarkGray";
                    break;

                case 3:
                    imageResourceName += "VeryDarkGray";
                    break;
            }

            imageResourceName += ".png";
            // Uses the WPF "/Assembly;component/path" form for a resource embedded in the ObtaFen
            // assembly.
            imageResourceName = "/ObtaFen;component/Images/Native/Gui/" + imageResourceName;

            this.imageGUISample.Source = new BitmapImage(new Uri(imageResourceName, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Copies an info object into the controls. The constructor passes the live info, and
        /// Restore Defaults passes a fresh StiDesignerInfo. The theme combos and auto-save controls
        /// are not touched here, so Restore Defaults leaves them unchanged.
        /// </summary>
        private void Build(StiDesignerInfo info)
        {
            this.cbAlignToGrid.IsChecked = info.AlignToGrid;
            this.cbShowGrid.IsChecked = info.ShowGrid;
            this.cbShowHeaders.IsChecked = info.ShowHeaders;
            this.cbShowOrder.IsChecked = info.ShowOrder;
            this.cbShowRulers.IsChecked = info.ShowRulers;

            this.cbRunDesignerAfterInsert.IsChecked = info.RunDesignerAfterInsert;
            this.cbUseLastFormat.IsChecked = info.UseLastFormat;
            this.cbAutoSaveReport.IsChecked = info.AutoSaveReportToReportClass;
            this.checkBoxShowDimensionLines.IsChecked = info.ShowDimensionLines;
            this.checkBoxGenerateLocalizedName.IsChecked = info.GenerateLocalizedName;

            // Values are formatted with the current culture. buttonOkClick parses them with
            // double.TryParse, which also uses the current culture, so the text round-trips.
            this.ebCentimetres.Text = info.GridSizeCentimetres.ToString();
            this.ebMillimeters.Text = info.GridSizeMillimeters.ToString();
            this.ebInch.Text = info.GridSizeInch.ToString();
            this.ebHundredthsOfInch.Text = info.GridSizeHundredthsOfInch.ToString();
            this.ebPixels.Text = info.GridSizePixels.ToString();

            // If GridMode is neither Lines nor Dots, both buttons stay unchecked, and OK will then
            // write Dots.
            this.rbGridLines.IsChecked = (info.GridMode == StiGridMode.Lines);
            this.rbGridDots.IsChecked = (info.GridMode == StiGridMode.Dots);

            // At most one quick-info button is checked, the one matching the stored type.
            this.rbQuickInfoNone.IsChecked = info.QuickInfoType == StiQuickInfoType.None;
            this.rbQuickInfoShowComponentsNames.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
            this.rbQuickInfoShowContent.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowContent;
            this.rbQuickInfoShowFields.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowFields;
            this.rbQuickInfoShowFieldsOnly.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;
            this.rbQuickInfoShowEvents.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowEvents;
            this.cbShowQuickInfoOverlay.IsChecked = info.QuickInfoOverlay;
        }

        private void comboBoxStyleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateGUISample();
        }

        private void comboBoxColorSchemeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateGUISample();
        }

        /// <summary>
        /// Copies the controls into designer.Report.Info, applies any theme change, then closes the
        /// window and updates the designer.
        /// </summary>
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            designer.Report.Info.AlignToGrid = this.cbAlignToGrid.IsChecked.GetValueOrDefault();
            designer.Report.Info.ShowGrid = this.cbShowGrid.IsChecked.GetValueOrDefault();
            designer.Report.Info.ShowHeaders = this.cbShowHeaders.IsChecked.GetValueOrDefault();
            designer.Report.Info.ShowOrder = this.cbShowOrder.IsChecked.GetValueOrDefault();
            designer.Report.Info.ShowRulers = this.cbShowRulers.IsChecked.GetValueOrDefault();

            designer.Report.Info.RunDesignerAfterInsert = this.cbRunDesignerAfterInsert.IsChecked.GetValueOrDefault();
            designer.Report.Info.UseLastFormat = this.cbUseLastFormat.IsChecked.GetValueOrDefault();
            designer.Report.Info.AutoSaveReportToReportClass = this.cbAutoSaveReport.IsChecked.GetValueOrDefault();
            designer.Report.Info.ShowDimensionLines = this.checkBoxShowDimensionLines.IsChecked.GetValueOrDefault();
            designer.Report.Info.GenerateLocalizedName = this.checkBoxGenerateLocalizedName.IsChecked.GetValueOrDefault();

            // Any state other than "Lines checked", including neither button checked, stores Dots.
            if (this.rbGridLines.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.GridMode = StiGridMode.Lines;
            }
            else
            {
                designer.Report.Info.GridMode = StiGridMode.Dots;
            }

            // These are independent checks, not an else chain. If no button is checked,
            // QuickInfoType keeps its previous value. If several were checked, the last one tested
            // wins.
            if (this.rbQuickInfoNone.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.None;
            }
            if (this.rbQuickInfoShowComponentsNames.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
            }
            if (this.rbQuickInfoShowContent.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
            }
            if (this.rbQuickInfoShowFields.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
            }
            if (this.rbQuickInfoShowFieldsOnly.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
            }
            if (this.rbQuickInfoShowEvents.IsChecked.GetValueOrDefault())
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
            }

            designer.Report.Info.QuickInfoOverlay = this.cbShowQuickInfoOverlay.IsChecked.GetValueOrDefault();

            // Text that does not parse leaves that grid size unchanged. No range check is applied,
            // so zero or negative numbers are stored as entered.
            double check;
            if (double.TryParse(this.ebCentimetres.Text, out check))
            {
                designer.Report.Info.GridSizeCentimetres = check;
            }

            if (double.TryParse(this.ebMillimeters.Text, out check))
            {
                designer.Report.Info.GridSizeMillimeters = check;
            }

            if (double.TryParse(this.ebInch.Text, out check))
            {
                designer.Report.Info.GridSizeInch = check;
            }

            if (double.TryParse(this.ebHundredthsOfInch.Text, out check))
            {
                designer.Report.Info.GridSizeHundredthsOfInch = check;
            }

            if (double.TryParse(this.ebPixels.Text, out check))
            {
                designer.Report.Info.GridSizePixels = check;
            }

            // An index of -1 (no selection) keeps the existing interval. Otherwise the index maps
            // back into AutoSaveIntervals, the list that built the items.
            if (this.comboBoxAutoSaveTime.SelectedIndex >= 0)
                designer.Report.Info.AutoSaveInterval = StiOptions.Designer.AutoSaveIntervals[this.comboBoxAutoSaveTime.SelectedIndex];
            designer.Report.Info.EnableAutoSaveMode = this.checkBoxEnableAutoSave.IsChecked.GetValueOrDefault();

            // White is the fallback when no scheme is selected (-1).
            StiOffice2013Theme theme = StiOffice2013Theme.White;
            var style = (StiOffice2013ThemeStyle)this.comboBoxStyle.SelectedIndex;
            // Read before the theme info is changed and written back to CurrentTheme if the theme
            // changed.
            string currentTheme = StiOptions.Wpf.Themes.Office2013Theme;
            switch (this.comboBoxColorScheme.SelectedIndex)
            {
                case 0:
                    theme = StiOffice2013Theme.White;
                    break;

                case 1:
                    theme = StiOffice2013Theme.LightGray;
                    break;

                case 2:
                    theme = StiOffice2013Theme.DarkGray;
                    break;

                case 3:
                    theme = StiOffice2013Theme.VeryDarkGray;
                    break;
            }

            bool changed = false;
            StiOffice2013Theme themeColorScheme;
            StiOffice2013ThemeStyle themeStyle;
            StiThemesHelper.GetOffice2013ThemeInfo(out themeColorScheme, out themeStyle);
            // The theme is reloaded only when the scheme or style differs from what is stored, so
            // leaving both as they were skips the reload.
            if (theme != themeColorScheme || style != themeStyle)
            {
                changed = true;
            }

            if (changed)
			{
                StiOptions.Wpf.CurrentTheme = currentTheme;
                // The new scheme and style are stored before either LoadTheme call below runs.
                StiThemesHelper.SetOffice2013ThemeInfo(theme, style);
                bool restarted = false;

                // First looks in the application-wide merged dictionaries for the one tagged
                // "Office2013Theme". Removing it and reloading restyles the whole application in
                // place.
                var rdApp = Application.Current.Resources.MergedDictionaries.FirstOrDefault(rd => rd is StiThemesHelper.StiResourceDictionary && ((StiThemesHelper.StiResourceDictionary)rd).Tag == "Office2013Theme");
                if (rdApp != null)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(rdApp);
                    // Cleared before LoadTheme in both branches.
                    StiThemesHelper.SkipLoadingThemeForControls = false;
                    StiThemesHelper.LoadTheme(Application.Current);
                    restarted = true;
                }
                else
                {
                    // Without an application-level theme dictionary, falls back to the window that
                    // hosts the designer.
                    var window = StiWindowHelper.FindWindow(designer);
                    if (window != null)
                    {
                        var rdWindow = window.Resources.MergedDictionaries.FirstOrDefault(rd => rd is StiThemesHelper.StiResourceDictionary && ((StiThemesHelper.StiResourceDictionary)rd).Tag == "Office2013Theme");
                        if (rdWindow != null)
                        {
                            window.Resources.MergedDictionaries.Remove(rdWindow);
                            StiThemesHelper.SkipLoadingThemeForControls = false;
                            StiThemesHelper.LoadTheme(window);
                            restarted = true;
                        }
                    }
                }

                // When neither place held a tagged dictionary, the new theme is stored but not
                // applied, and the user is asked to restart the designer.
                if (!restarted)
                    StiMessageBox.Show(StiWindowHelper.FindWindow(designer), StiLocalization.Get("Report", "RestartDesigner"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // The window closes first, and OnClosed releases the panel lock before the designer is
            // refreshed and its parameters saved.
            this.Close();
            
            designer.Refresh();
            designer.SaveDesignerParam();
            // Applies the auto-save mode and interval written above.
            designer.SetAutoSaveMode();
        }

        private void checkBoxEnableAutoSaveChecked(object sender, RoutedEventArgs e)
        {
            // Uses the same rule as the constructor: the interval combo is enabled only when
            // auto-save is checked, and null counts as false.
            this.comboBoxAutoSaveTime.IsEnabled = this.checkBoxEnableAutoSave.IsChecked.GetValueOrDefault();
        }

        private void btRestoreDefaultsClick(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer resets the controls. Nothing is written to the report until OK is
            // pressed, so Cancel still discards the defaults.
            if (StiMessageBox.Show(StiWindowHelper.FindWindow(designer), StiLocalization.Get("Questions", "qnRestoreDefault"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Build(new StiDesignerInfo(designer.Report));
            }
        }
        #endregion
    }
}
