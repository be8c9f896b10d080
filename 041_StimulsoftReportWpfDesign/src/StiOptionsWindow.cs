/*
 * Presents the report designer's options dialog. It reads designer settings, global StiOptions,
 * the SMTP configuration and the live UI theme into its controls, and writes them back only when
 * OK is pressed. The constructor fills the combo boxes through Localize before Build selects their
 * indexes, so each combo's item order is the index mapping that both Build and ButtonOK_Click rely
 * on. Appearance and accent changes are applied to the running theme at once as a preview, and
 * Cancel restores the snapshot taken at construction, while the isInit and lockCustomColor flags
 * keep control events raised by the code's own assignments from applying the theme again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.SaveLoad;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiOptionsWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Set to true only as the last step of the constructor; until then ButtonAccentColor_Click
        /// returns at once, so accent buttons preselected from the current theme do not cause a
        /// theme change while the window is being built.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// The designer whose Info object the Design, Grid, Quick Info and Saving pages edit; OK
        /// writes into its Info and then refreshes it and saves its parameters.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// Toolbox visibility as read from settings by Build; OK compares the checkbox against it
        /// and rebuilds the toolbox only when it changed.
        /// </summary>
        private bool defaultShowToolbox;
        /// <summary>
        /// Same role as defaultShowToolbox, for the Insert tab setting.
        /// </summary>
        private bool defaultShowInsertTab;
        /// <summary>
        /// Theme appearance captured at construction, before any live preview; Cancel re-applies
        /// it.
        /// </summary>
        private StiThemeAppearance lastAppearance;
        /// <summary>
        /// Accent color captured together with lastAppearance and restored by Cancel.
        /// </summary>
        private StiThemeAccentColor lastAccentColor;
        /// <summary>
        /// Raised while the code assigns the custom color picker itself, so the resulting change
        /// event neither validates nor applies the theme; ButtonAccentColor_Click also exits while
        /// it is set.
        /// </summary>
        private bool lockCustomColor;
        #endregion

        #region Handlers
        /// <summary>
        /// Enter closes the dialog directly: nothing from the pages is written, and theme changes
        /// already previewed stay applied because the Cancel restore is not run.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marking the key handled makes handlers later on the event route ignore the same
                // Enter press.
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Writes the pages back in turn: settings-file values, global StiOptions, the designer's
        /// Info and the SMTP config; the designer is refreshed only after the window is closed and
        /// all of them are set.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The toolbox is rebuilt only if either visibility choice differs from what Build
            // loaded, so no rebuild happens when neither box was touched.
            if (this.defaultShowToolbox != this.checkBoxShowToolbox.IsChecked.GetValueOrDefault() ||
                this.defaultShowInsertTab != this.checkBoxShowInsertTab.IsChecked.GetValueOrDefault())
            {
                // Settings are loaded before the two values are set and saved before the toolbox
                // is rebuilt.
                StiSettings.Load();
                StiSettings.Set("CloudDesigner", "ShowStandardToolbox", this.checkBoxShowToolbox.IsChecked.GetValueOrDefault());
                StiSettings.Set("CloudDesigner", "ShowInsertTab", this.checkBoxShowInsertTab.IsChecked.GetValueOrDefault());
                StiSettings.Save();

                this.designerControl.InvokeBuidingToolbox();
            }

            // The cloud flag and the start screen choice share one load/save cycle, which ends
            // with the save after the start screen is set.
            StiSettings.Load();
            StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", this.checkBoxRequestChanges.IsChecked.GetValueOrDefault());

            StiOptions.Designer.StoreUserNameInReportAuthor = this.checkBoxStoreUserNameInReportAuthor.IsChecked.GetValueOrDefault();

            // Indexes follow the order in which Localize adds the items: Allow,
            // ForceInterpretation, Ask, Deny. With no selection (-1) the current CompilationAccess
            // is kept.
            switch (this.comboBoxCompilationAccess.SelectedIndex)
            {
                case 0:
                    StiOptions.Designer.CompilationAccess = StiCompilationAccess.Allow;
                    break;

                case 1:
                    StiOptions.Designer.CompilationAccess = StiCompilationAccess.ForceInterpretation;
                    break;

                case 2:
                    StiOptions.Designer.CompilationAccess = StiCompilationAccess.Ask;
                    break;

                case 3:
                    StiOptions.Designer.CompilationAccess = StiCompilationAccess.Deny;
                    break;
            }

            // Index 0 stores "Welcome"; any other index, including -1, stores "BlankReport". Build
            // reads this key back and maps unknown strings to index 1.
            if (this.comboBoxStartScreenMode.SelectedIndex == 0)
                StiSettings.Set("DesignerWpf", "StartScreen", "Welcome");
            else
                StiSettings.Set("DesignerWpf", "StartScreen", "BlankReport");

            StiSettings.Save();

            // Item order from Localize is Auto, Blocks, Code; an index outside 0 to 2 leaves
            // DefaultScriptMode as it was.
            switch (this.comboBoxDefaultScriptMode.SelectedIndex)
            {
                case 0:
                    StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode = StiDefaultScriptMode.Auto;
                    break;
                case 1:
                    StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode = StiDefaultScriptMode.Blocks;
                    break;
                case 2:
                    StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode = StiDefaultScriptMode.Code;
                    break;
            }

            // Index 0 is the Simple item, so only it turns the simple editor on; Advanced or no
            // selection sets it to false.
            StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault = this.comboBoxChartEditor.SelectedIndex == 0;
            StiSettings.Save();

            // Index 1 is the Advanced item. Example: the helper reports false and the user picks
            // Advanced, so allowOldEditor is true, the two differ and the toolbox is rebuilt
            // before the option is stored.
            bool allowOldEditor = this.comboBoxGaugeEditorMode.SelectedIndex == 1;
            if (StiGaugeV2InitHelper.AllowOldEditor != allowOldEditor)
            {
                this.designerControl.InvokeBuidingToolbox();
            }
            StiOptions.Designer.Editors.GaugeEditor.AllowOldEditor = allowOldEditor;
            StiSettings.Save();

            // Index 0 maps to LoadGenerateMerge; index 1 and no selection both map to
            // AlwaysGenerateNew.
            StiOptions.Designer.NewReport.DictionaryBehavior = this.comboBoxNewReportDictionaryBehavior.SelectedIndex == 0
                ? StiNewReportDictionaryBehavior.LoadGenerateMerge
                : StiNewReportDictionaryBehavior.AlwaysGenerateNew;

            // Checkbox states go straight into the designer Info; a null (indeterminate) state
            // counts as false through GetValueOrDefault.
            this.designerControl.Info.AlignToGrid = this.cbAlignToGrid.IsChecked.GetValueOrDefault();
            this.designerControl.Info.ShowGrid = this.cbShowGrid.IsChecked.GetValueOrDefault();
            this.designerControl.Info.ShowHeaders = this.cbShowHeaders.IsChecked.GetValueOrDefault();
            this.designerControl.Info.ShowOrder = this.cbShowOrder.IsChecked.GetValueOrDefault();
            this.designerControl.Info.ShowRulers = this.cbShowRulers.IsChecked.GetValueOrDefault();
            this.designerControl.Info.RunDesignerAfterInsert = this.cbRunDesignerAfterInsert.IsChecked.GetValueOrDefault();
            this.designerControl.Info.UseLastFormat = this.cbUseLastFormat.IsChecked.GetValueOrDefault();
            this.designerControl.Info.GenerateLocalizedName = this.checkBoxGenerateLocalizedName.IsChecked.GetValueOrDefault();
            this.designerControl.Info.AutoSaveReportToReportClass = this.cbAutoSaveReport.IsChecked.GetValueOrDefault();
            this.designerControl.Info.ShowDimensionLines = this.checkBoxShowDimensionLines.IsChecked.GetValueOrDefault();

            // Only the Lines button is tested, so if neither radio is checked the mode becomes
            // Dots.
            if (this.rbGridLines.IsChecked.GetValueOrDefault())
                this.designerControl.Info.GridMode = StiGridMode.Lines;
            else
                this.designerControl.Info.GridMode = StiGridMode.Dots;

            // Each checked radio overwrites QuickInfoType in turn, so with several checked the
            // last one in this list wins, and with none checked the previous value stays.
            if (this.rbQuickInfoNone.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.None;
            if (this.rbQuickInfoShowComponentsNames.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
            if (this.rbQuickInfoShowContent.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.ShowContent;
            if (this.rbQuickInfoShowFields.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.ShowFields;
            if (this.rbQuickInfoShowFieldsOnly.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
            if (this.rbQuickInfoShowEvents.IsChecked.GetValueOrDefault()) this.designerControl.Info.QuickInfoType = StiQuickInfoType.ShowEvents;

            this.designerControl.Info.QuickInfoOverlay = this.cbShowQuickInfoOverlay.IsChecked.GetValueOrDefault();

            // Parsing uses the current culture, the same one ToString uses in Build, so shown
            // values read back unchanged; text that fails to parse leaves that unit's grid size as
            // it was, and each successful parse updates only its own unit.
            if (double.TryParse(this.ebCentimetres.Text, out var value)) this.designerControl.Info.GridSizeCentimetres = value;
            if (double.TryParse(this.ebMillimeters.Text, out value)) this.designerControl.Info.GridSizeMillimeters = value;
            if (double.TryParse(this.ebInch.Text, out value)) this.designerControl.Info.GridSizeInch = value;
            if (double.TryParse(this.ebHundredthsOfInch.Text, out value)) this.designerControl.Info.GridSizeHundredthsOfInch = value;
            if (double.TryParse(this.ebPixels.Text, out value)) this.designerControl.Info.GridSizePixels = value;

            // Localize filled this combo from AutoSaveIntervals in order, so the row index is the
            // array index: if the list held 5, 10 and 15, the third row (index 2) would store 15.
            // With no selection the previous interval is kept.
            if (this.comboBoxAutoSaveTime.SelectedIndex >= 0)
                this.designerControl.Info.AutoSaveInterval = StiOptions.Designer.AutoSaveIntervals[this.comboBoxAutoSaveTime.SelectedIndex];
            this.designerControl.Info.EnableAutoSaveMode = this.checkBoxEnableAutoSave.IsChecked.GetValueOrDefault();

            // The format list is fetched again and indexed by position, so it has to come back in
            // the order Localize used for the combo; the bounds check keeps an out-of-range index
            // from throwing.
            var formats = StiReportSaveFormatHelper.GetAvailableDefaultFormats();
            if (this.comboBoxDefaultSaveFormat.SelectedIndex >= 0 && this.comboBoxDefaultSaveFormat.SelectedIndex < formats.Count)
                this.designerControl.Info.DefaultSaveFormat = formats[this.comboBoxDefaultSaveFormat.SelectedIndex].Id;

            // The Scheduler page fields are copied one by one into the shared SMTP config object
            // and then saved through TrySave, even when that page is hidden.
            var smtpConfig = StiSmtpConfig.Get();
            smtpConfig.SenderEmail = this.textBoxSchedulerSenderEmail.Text;
            smtpConfig.Host = this.textBoxSchedulerHost.Text;
            // The port control's Value is cast to int before it is stored.
            smtpConfig.Port = (int)this.textBoxSchedulerPort.Value;
            smtpConfig.UserName = this.textBoxSchedulerUserName.Text;
            smtpConfig.Password = this.textBoxSchedulerPassword.Text;
            smtpConfig.EnableSsl = this.checkBoxSchedulerEnableSSL.IsChecked.GetValueOrDefault();
            smtpConfig.TrySave();

            // The window closes first; the designer then redraws with the new Info, saves its
            // parameters and re-applies its auto-save mode.
            Close();
            designerControl.Refresh();
            designerControl.SaveDesignerParam();
            designerControl.SetAutoSaveMode();
        }

        /// <summary>
        /// Only the theme needs undoing, because appearance and accent choices were previewed live;
        /// nothing else was written, so the other controls are simply discarded with the window.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ApplyNewTheme(this.lastAppearance, this.lastAccentColor, true);
            Close();
        }

        /// <summary>
        /// After a Yes answer only the controls are reset, not the stored settings; they take
        /// effect only if OK follows.
        /// </summary>
        private void ButtonRestoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            if (StiMessageBox.Show(this, StiLocalization.Get("Questions", "qnRestoreDefault"), StiOptions.Designer.GetDesignerTitle(),
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Index 1 is Light; together with the Blue accent this is the theme selection the
                // Gui page is reset to.
                this.comboBoxAppearence.SelectedIndex = 1;
                this.buttonAccentColorBlue.IsChecked = true;

                // A fresh StiDesignerInfo for the current report supplies default designer values,
                // while the SMTP fields, settings-file values and global options are reloaded from
                // their current state rather than reset.
                Build(new StiDesignerInfo(this.designerControl.Report), StiSmtpConfig.Get());
            }
        }

        /// <summary>
        /// Reads the appearance combo and all accent buttons rather than the sender, then applies
        /// the resulting theme at once as a preview.
        /// </summary>
        private void ButtonAccentColor_Click(object sender, RoutedEventArgs e)
        {
            // Ignored during construction and while the custom color is being assigned by code.
            if (!isInit || this.lockCustomColor) return;

            // Fallbacks used when no appearance index or no accent button matches.
            var appearance = StiThemeAppearance.Light;
            var accentColor = StiThemeAccentColor.Blue;

            // Mapping matches the combo order: 0 Auto, 1 Light, 2 LightGray, 3 Dark.
            switch (this.comboBoxAppearence.SelectedIndex)
            {
                case 0: appearance = StiThemeAppearance.Auto; break;
                case 1: appearance = StiThemeAppearance.Light; break;
                case 2: appearance = StiThemeAppearance.LightGray; break;
                case 3: appearance = StiThemeAppearance.Dark; break;
            }

            // Buttons are tested in a fixed order and the first checked one wins; with none
            // checked the accent stays Blue.
            if (this.buttonAccentColorAuto.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Auto;
            else if (this.buttonAccentColorCustom.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Custom;
            else if (this.buttonAccentColorBlue.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Blue;
            else if (this.buttonAccentColorViolet.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Violet;
            else if (this.buttonAccentColorCarmine.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Carmine;
            else if (this.buttonAccentColorTeal.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Teal;
            else if (this.buttonAccentColorGreen.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Green;
            else if (this.buttonAccentColorOrange.IsChecked.GetValueOrDefault()) accentColor = StiThemeAccentColor.Orange;

            // The custom color label and picker are shown only while Custom is the chosen accent.
            if (accentColor == StiThemeAccentColor.Custom)
            {
                this.labelCustomAccentColor.Visibility = Visibility.Visible;
                this.colorBoxCustomAccentColor.Visibility = Visibility.Visible;
            }
            else
            {
                this.labelCustomAccentColor.Visibility = Visibility.Collapsed;
                this.colorBoxCustomAccentColor.Visibility = Visibility.Collapsed;
            }

            // Only the Custom accent passes the picker's color, converted to a GDI color for the
            // theme call.
            if (accentColor == StiThemeAccentColor.Custom)
                StiUXTheme.ApplyNewTheme(appearance, accentColor, this.colorBoxCustomAccentColor.SelectedColor.ToGdiColor(), true);
            else
                StiUXTheme.ApplyNewTheme(appearance, accentColor, true);
        }

        /// <summary>
        /// Runs when the custom color picker changes: a color the theme refuses is reverted, an
        /// accepted one recolors the Custom button and is previewed at once.
        /// </summary>
        private void ColorBoxCustomAccentColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.lockCustomColor) return;

            // When the theme refuses the color, the picker is set back to the theme's current
            // custom color under lockCustomColor, so that assignment's own change event returns at
            // the first check instead of running this logic again.
            if (!StiUXTheme.AllowCustomAccentColor(this.colorBoxCustomAccentColor.SelectedColor.ToGdiColor()))
            {
                this.lockCustomColor = true;
                this.colorBoxCustomAccentColor.SelectedColor = StiUXTheme.CustomAccentColor.ToWpfColor();
                this.lockCustomColor = false;
                return;
            }

            // The button shows the chosen color, and its selected state uses a version darkened by
            // 0.2.
            this.buttonAccentColorCustom.Foreground = this.colorBoxCustomAccentColor.SelectedColor.ToWpfSolidColorBrush();
            this.buttonAccentColorCustom.SelectedBrush = StiColorUtils.ChangeDarkness(this.colorBoxCustomAccentColor.SelectedColor.ToGdiColor(), 0.2f).ToWpfSolidColorBrush();

            // Uses the appearance already applied to the theme rather than the combo, and forces
            // the Custom accent.
            StiUXTheme.ApplyNewTheme(StiUXTheme.Appearance, StiThemeAccentColor.Custom, this.colorBoxCustomAccentColor.SelectedColor.ToGdiColor(), true);
        }

        /// <summary>
        /// Keeps at least one of Toolbox and Insert tab checked. Example: Insert tab is off and the
        /// user unchecks Toolbox, so Insert tab is checked again.
        /// </summary>
        private void CheckBoxShowToolbox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var showToolbox = this.checkBoxShowToolbox.IsChecked.GetValueOrDefault();
            var showInsertTab = this.checkBoxShowInsertTab.IsChecked.GetValueOrDefault();

            if (showToolbox == false && showInsertTab == false)
                this.checkBoxShowInsertTab.IsChecked = true;
        }

        /// <summary>
        /// Mirror of the toolbox handler: unchecking the Insert tab while Toolbox is off re-checks
        /// Toolbox.
        /// </summary>
        private void CheckBoxShowInsertTab_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var showToolbox = this.checkBoxShowToolbox.IsChecked.GetValueOrDefault();
            var showInsertTab = this.checkBoxShowInsertTab.IsChecked.GetValueOrDefault();

            if (showToolbox == false && showInsertTab == false)
                this.checkBoxShowToolbox.IsChecked = true;
        }

        /// <summary>
        /// Previews the chosen appearance with the accent color currently in effect; unlike the
        /// accent handler it does not check isInit. An index outside 0 to 3 falls back to Light.
        /// </summary>
        private void ComboBoxAppearence_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var appearance = StiThemeAppearance.Light;
            switch (this.comboBoxAppearence.SelectedIndex)
            {
                case 0: appearance = StiThemeAppearance.Auto; break;
                case 1: appearance = StiThemeAppearance.Light; break;
                case 2: appearance = StiThemeAppearance.LightGray; break;
                case 3: appearance = StiThemeAppearance.Dark; break;
            }

            StiUXTheme.ApplyNewTheme(appearance, StiUXTheme.AccentColor, true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the localized texts and fills the combo boxes whose item order Build and
        /// ButtonOK_Click use as index mappings, so it has to run before Build.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormOptions", "title");
            this.labelSchedulerSenderEmail.Text = StiLocalization.Get("Scheduler", "SenderEmail");
            this.labelSchedulerHost.Text = StiLocalization.Get("Scheduler", "Host");
            this.labelSchedulerPort.Text = StiLocalization.Get("Cloud", "Port");
            // The shared user name and password strings carry a colon that is removed for these
            // labels.
            this.labelSchedulerUserName.Text = StiLocalization.Get("Cloud", "labelUserName").Replace(":", "");
            this.labelSchedulerPassword.Text = StiLocalization.Get("Cloud", "labelPassword").Replace(":", "");
            this.checkBoxSchedulerEnableSSL.Content = StiLocalization.Get("Scheduler", "EnableSSL").Replace(":", "");

            this.checkBoxStoreUserNameInReportAuthor.Content = StiLocalization.Get("Report", "StoreUserFirstLastNameInReportAuthor");
            this.labelCompilationAccess.Text = StiLocalization.Get("Report", "CompilationAccess");

            this.pageSchedulerLabel.Text = StiLocalization.Get("Scheduler", "Scheduler");

            this.labelChartEditor.Text = StiLocalization.Get("Chart", "ChartEditorForm");
            this.labelScriptMode.Text = StiLocalization.Get("FormOptions", "DefaultScriptMode");
            // Item order here is Auto, Blocks, Code and has to match the switches in Build and
            // ButtonOK_Click.
            this.comboBoxDefaultScriptMode.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            this.comboBoxDefaultScriptMode.Items.Add(StiLocalization.Get("PropertyMain", "Blocks"));
            this.comboBoxDefaultScriptMode.Items.Add(StiLocalization.Get("FormDesigner", "Code"));

            this.labelGaugeEditorMode.Text = StiLocalization.Get("Gauge", "GaugeEditorForm");
            // Simple is index 0 and Advanced index 1; ButtonOK_Click treats index 1 as allowing
            // the old gauge editor.
            this.comboBoxGaugeEditorMode.Items.Add(StiLocalization.Get("PropertyMain", "Simple"));
            this.comboBoxGaugeEditorMode.Items.Add(StiLocalization.Get("PropertyMain", "Advanced"));

            // A null localized string becomes empty, so the label text is never null.
            this.labelStartScreenMode.Text = StiLocalization.Get("FormOptions", "StartScreen") ?? "";
            // Welcome is index 0 and BlankReport index 1, the mapping used when the StartScreen
            // setting is read and written.
            this.comboBoxStartScreenMode.Items.Add(StiLocalization.Get("FormOptions", "Welcome"));
            this.comboBoxStartScreenMode.Items.Add(StiLocalization.Get("FormOptions", "BlankReport"));

            this.gbGridViewOptions.Header = StiLocalization.Get("Toolbars", "ToolbarViewOptions");
            // Removing "&" drops the access key marker that these shared strings carry.
            this.pageDesignLabel.Text = StiLocalization.Get("Buttons", "Design").Replace("&", "");
            this.pageGridLabel.Text = StiLocalization.Get("FormOptions", "Grid").Replace("&", "");
            this.pageMainLabel.Text = StiLocalization.Get("FormOptions", "Main");
            this.pageQuickInfoLabel.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo").Replace("&", string.Empty);
            this.pageSavingLabel.Text = StiLocalization.Get("DesignerFx", "Saving");
            this.buttonRestoreDefaults.Content = StiLocalization.Get("Buttons", "RestoreDefaults").Replace("&", string.Empty);
            // OK and Cancel turn "&" into "_", the WPF access key marker, so they keep their
            // keyboard shortcut.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.labelNewReportDictionaryBehavior.Text = StiLocalization.Get("Wizards", "title");
            // Merge is index 0 and New index 1, matching the DictionaryBehavior mapping; trailing
            // ellipses are removed.
            this.comboBoxNewReportDictionaryBehavior.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge").Replace("...", ""));
            this.comboBoxNewReportDictionaryBehavior.Items.Add(StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew").Replace("...", ""));
            this.lbCentimetres.Text = StiLocalization.Get("Report", "LabelCentimeters").Replace(":", "");
            this.lbHundredthsOfInch.Text = StiLocalization.Get("Report", "LabelHundredthsOfInch").Replace(":", "");
            this.lbInch.Text = StiLocalization.Get("Report", "LabelInches").Replace(":", "");
            this.lbMillimeters.Text = StiLocalization.Get("Report", "LabelMillimeters").Replace(":", "");
            this.lbPixels.Text = StiLocalization.Get("Report", "LabelPixels").Replace(":", "");
            this.rbQuickInfoNone.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
            this.rbQuickInfoShowComponentsNames.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames");
            this.rbQuickInfoShowContent.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent");
            this.rbQuickInfoShowFields.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields");
            this.rbQuickInfoShowFieldsOnly.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly");
            this.rbQuickInfoShowEvents.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents");
            this.cbShowQuickInfoOverlay.Content = StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay");
            this.gbGridSize.Header = StiLocalization.Get("FormOptions", "GridSize");
            this.checkBoxShowDimensionLines.Content = StiLocalization.Get("FormOptions", "ShowDimensionLines");
            this.checkBoxRequestChanges.Content = StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            this.cbAlignToGrid.Content = StiLocalization.Get("MainMenu", "menuViewAlignToGrid");
            this.cbShowGrid.Content = StiLocalization.Get("MainMenu", "menuViewShowGrid");
            this.cbShowHeaders.Content = StiLocalization.Get("MainMenu", "menuViewShowHeaders");
            this.cbShowOrder.Content = StiLocalization.Get("MainMenu", "menuViewShowOrder");
            this.cbShowRulers.Content = StiLocalization.Get("MainMenu", "menuViewShowRulers");
            this.checkBoxShowToolbox.Content = StiLocalization.Get("MainMenu", "menuViewShowToolbox");
            this.checkBoxShowInsertTab.Content = StiLocalization.Get("MainMenu", "menuViewShowInsertTab");
            this.cbRunDesignerAfterInsert.Content = StiLocalization.Get("FormOptions", "EditAfterInsert");
            this.cbUseLastFormat.Content = StiLocalization.Get("FormOptions", "UseLastFormat");
            this.checkBoxGenerateLocalizedName.Content = StiLocalization.Get("FormOptions", "GenerateLocalizedName");
            this.cbAutoSaveReport.Content = StiLocalization.Get("FormOptions", "AutoSaveReportToReportClass");
            this.rbGridLines.Content = StiLocalization.Get("FormOptions", "GridLines");
            this.rbGridDots.Content = StiLocalization.Get("FormOptions", "GridDots");
            this.checkBoxEnableAutoSave.Content = StiLocalization.Get("FormOptions", "EnableAutoSaveMode");
            this.labelSaveReportEvery.Text = StiLocalization.Get("FormOptions", "SaveReportEvery").Replace(":", "");

            // Cleared before refilling; each row formats the localized Minutes pattern with one
            // interval, keeping the rows in AutoSaveIntervals order.
            this.comboBoxAutoSaveTime.Items.Clear();
            foreach (var minutes in Report.StiOptions.Designer.AutoSaveIntervals)
            {
                this.comboBoxAutoSaveTime.Items.Add(string.Format(StiLocalization.Get("FormOptions", "Minutes"), minutes));
            }

            this.labelDefaultSaveFormat.Text = StiLocalization.Get("FormOptions", "DefaultSaveFormat");
            // Rows are added in the order GetAvailableDefaultFormats returns, which ButtonOK_Click
            // and Build rely on when matching indexes to formats.
            this.comboBoxDefaultSaveFormat.Items.Clear();
            foreach (var format in StiReportSaveFormatHelper.GetAvailableDefaultFormats())
            {
                this.comboBoxDefaultSaveFormat.Items.Add(format.Description);
            }

            this.gbAutoSaveOptions.Header = StiLocalization.Get("FormOptions", "groupAutoSaveOptions");
            this.gbAutoSaveOthers.Header = StiLocalization.Get("FormDesigner", "Others");
            this.gbGridDrawingOptions.Header = StiLocalization.Get("FormOptions", "groupGridDrawingOptions");
            this.gbGridOptions.Header = StiLocalization.Get("FormOptions", "groupGridOptions");
            this.gbGridSize.Header = StiLocalization.Get("FormOptions", "groupGridSize");
            this.gbMainOptions.Header = StiLocalization.Get("FormOptions", "groupMainOptions");
            this.gbOptionsOfQuickInfo.Header = StiLocalization.Get("FormOptions", "groupOptionsOfQuickInfo");

            this.labelAccentColor.Text = StiLocalization.Get("Gui", "AccentColor");
            this.labelAppearance.Text = StiLocalization.Get("PropertyCategory", "AppearanceCategory");

            // The Auto and named-color tooltips are built through StiToolTipHelper and placed
            // below the button; the Custom tooltip is a plain string.
            this.buttonAccentColorAuto.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("PropertyEnum", "StiThemeAppearanceAuto"), PlacementMode.Bottom);
            this.buttonAccentColorCustom.ToolTip = StiLocalization.Get("FormColorBoxPopup", "Custom");
            // Named accent colors use fixed English text rather than localized strings.
            this.buttonAccentColorBlue.ToolTip = StiToolTipHelper.Get("Blue", PlacementMode.Bottom);
            this.buttonAccentColorCarmine.ToolTip = StiToolTipHelper.Get("Carmine", PlacementMode.Bottom);
            this.buttonAccentColorGreen.ToolTip = StiToolTipHelper.Get("Green", PlacementMode.Bottom);
            this.buttonAccentColorOrange.ToolTip = StiToolTipHelper.Get("Orange", PlacementMode.Bottom);
            this.buttonAccentColorTeal.ToolTip = StiToolTipHelper.Get("Teal", PlacementMode.Bottom);
            this.buttonAccentColorViolet.ToolTip = StiToolTipHelper.Get("Violet", PlacementMode.Bottom);
            this.labelCustomAccentColor.Text = StiLocalization.Get("FormColorBoxPopup", "Color");
            this.itemThemeAuto.Content = StiLocalization.Get("PropertyEnum", "StiThemeAppearanceAuto");
            this.itemThemeLight.Content = StiLocalization.Get("PropertyEnum", "StiThemeAppearanceLight");
            this.itemThemeLightGray.Content = StiLocalization.Get("PropertyEnum", "StiThemeAppearanceLightGray");
            this.itemThemeDark.Content = StiLocalization.Get("PropertyEnum", "StiThemeAppearanceDark");

            // BeginInit and EndInit bracket the item additions; Simple is index 0 and Advanced
            // index 1, as read by ButtonOK_Click and Build.
            this.comboBoxChartEditor.BeginInit();
            this.comboBoxChartEditor.Items.Add(StiLocalization.Get("PropertyMain", "Simple"));
            this.comboBoxChartEditor.Items.Add(StiLocalization.Get("PropertyMain", "Advanced"));
            this.comboBoxChartEditor.EndInit();

            // Four items in the order Allow, ForceInterpretation, Ask, Deny, each with a help
            // tooltip placed to the right; this order is the index mapping in Build and
            // ButtonOK_Click.
            this.comboBoxCompilationAccess.BeginInit();
            this.comboBoxCompilationAccess.Items.Add(new StiComboBoxItem
            {
                Content = Loc.GetEnum("StiCompilationAccessAllow"),
                ToolTip = StiToolTipHelper.Get(Loc.Get("HelpDesigner", "CompilationAccessAllow"), 0d, PlacementMode.Right, 10, 300)
            });
            this.comboBoxCompilationAccess.Items.Add(new StiComboBoxItem
            {
                Content = Loc.GetEnum("StiCompilationAccessForceInterpretation"),
                ToolTip = StiToolTipHelper.Get(Loc.Get("HelpDesigner", "CompilationAccessForceInterpretation"), 0d, PlacementMode.Right, 10, 300)
            });
            this.comboBoxCompilationAccess.Items.Add(new StiComboBoxItem
            {
                Content = Loc.GetEnum("StiCompilationAccessAsk"),
                ToolTip = StiToolTipHelper.Get(Loc.Get("HelpDesigner", "CompilationAccessAsk"), 0d, PlacementMode.Right, 10, 300)
            });
            this.comboBoxCompilationAccess.Items.Add(new StiComboBoxItem
            {
                Content = Loc.GetEnum("StiCompilationAccessDeny"),
                ToolTip = StiToolTipHelper.Get(Loc.Get("HelpDesigner", "CompilationAccessDeny"), 0d, PlacementMode.Right, 10, 300)
            });
            this.comboBoxCompilationAccess.EndInit();
        }

        /// <summary>
        /// Assigns the page tab icons, and the normal and selected multicolor image brushes used as
        /// button foregrounds.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Actions.Design(), this.pageMainImage);
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Tasks.DesignerOptionMain(), this.pageDesignImage);
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Tasks.DesignerOptionGrid(), this.pageGridImage);
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Tasks.DesignerOptionQuickInfo(), this.pageQuickInfoImage);
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Tasks.DesignerOptionAutoSave(), this.pageSavingImage);
            StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Tasks.DesignerOptionsGui(), this.pageGuiImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Monthly(), this.pageSchedulerImage);

            this.buttonForegroundAutoBrush.ImageSource = StiControlsWpfImages.Actions.Multicolor().ToBitmapImage();
            this.buttonSelectedForegroundAutoBrush.ImageSource = StiControlsWpfImages.Actions.SelectedMulticolor().ToBitmapImage();
        }

        /// <summary>
        /// Copies stored values into the controls; called by the constructor with the designer's
        /// Info and by Restore defaults with a fresh StiDesignerInfo. It changes controls only and
        /// writes nothing back.
        /// </summary>
        private void Build(StiDesignerInfo info, StiSmtpConfig smtpConfig)
        {
            // The cloud-save option appears only when StiAccountSettings has a current account.
            this.checkBoxRequestChanges.Visibility = StiAccountSettings.CurrentAccount != null ? Visibility.Visible : Visibility.Collapsed;
            StiSettings.Load();
            // Missing keys default to true for request changes, toolbox and Insert tab.
            this.checkBoxRequestChanges.IsChecked = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);

            this.checkBoxShowToolbox.IsChecked = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            // The stored value is also kept in a field so ButtonOK_Click can tell whether the user
            // changed it.
            this.defaultShowToolbox = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);

            this.comboBoxChartEditor.SelectedIndex = Report.StiOptions.Designer.Editors.ChartEditor.SimpleEditorByDefault ? 0 : 1;
            // Old-editor mode shows as Advanced (index 1), otherwise Simple.
            this.comboBoxGaugeEditorMode.SelectedIndex = StiGaugeV2InitHelper.AllowOldEditor == true ? 1 : 0;

            this.checkBoxStoreUserNameInReportAuthor.IsChecked = StiOptions.Designer.StoreUserNameInReportAuthor;

            // A mode not listed here leaves the combo selection unchanged.
            switch (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode)
            {
                case StiDefaultScriptMode.Auto:
                    this.comboBoxDefaultScriptMode.SelectedIndex = 0;
                    break;
                case StiDefaultScriptMode.Blocks:
                    this.comboBoxDefaultScriptMode.SelectedIndex = 1;
                    break;
                case StiDefaultScriptMode.Code:
                    this.comboBoxDefaultScriptMode.SelectedIndex = 2;
                    break;
            }

            switch (StiOptions.Designer.CompilationAccess)
            {
                case StiCompilationAccess.Allow:
                    this.comboBoxCompilationAccess.SelectedIndex = 0;
                    break;

                case StiCompilationAccess.ForceInterpretation:
                    this.comboBoxCompilationAccess.SelectedIndex = 1;
                    break;

                case StiCompilationAccess.Ask:
                    this.comboBoxCompilationAccess.SelectedIndex = 2;
                    break;

                case StiCompilationAccess.Deny:
                    this.comboBoxCompilationAccess.SelectedIndex = 3;
                    break;
            }

            // Null SMTP strings are shown as empty text.
            this.textBoxSchedulerSenderEmail.Text = smtpConfig.SenderEmail ?? string.Empty;
            this.textBoxSchedulerHost.Text = smtpConfig.Host ?? string.Empty;
            this.textBoxSchedulerPort.Value = smtpConfig.Port;
            this.textBoxSchedulerUserName.Text = smtpConfig.UserName ?? string.Empty;
            this.textBoxSchedulerPassword.Text = smtpConfig.Password ?? string.Empty;
            this.checkBoxSchedulerEnableSSL.IsChecked = smtpConfig.EnableSsl;

            // A missing key reads as "Welcome"; any value other than the two known strings shows
            // BlankReport.
            var screenMode = StiSettings.GetStr("DesignerWpf", "StartScreen", "Welcome");
            switch (screenMode)
            {
                case "Welcome":
                    this.comboBoxStartScreenMode.SelectedIndex = 0;
                    break;

                case "BlankReport":
                    this.comboBoxStartScreenMode.SelectedIndex = 1;
                    break;

                default:
                    this.comboBoxStartScreenMode.SelectedIndex = 1;
                    break;
            }

            switch (StiOptions.Designer.NewReport.DictionaryBehavior)
            {
                case StiNewReportDictionaryBehavior.LoadGenerateMerge:
                    this.comboBoxNewReportDictionaryBehavior.SelectedIndex = 0;
                    break;

                case StiNewReportDictionaryBehavior.AlwaysGenerateNew:
                    this.comboBoxNewReportDictionaryBehavior.SelectedIndex = 1;
                    break;
            }

            // As with the toolbox, the stored Insert tab state is remembered for the change check
            // in ButtonOK_Click.
            this.checkBoxShowInsertTab.IsChecked = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);
            this.defaultShowInsertTab = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);

            this.cbAlignToGrid.IsChecked = info.AlignToGrid;
            this.cbShowGrid.IsChecked = info.ShowGrid;
            this.cbShowHeaders.IsChecked = info.ShowHeaders;
            this.cbShowOrder.IsChecked = info.ShowOrder;
            this.cbShowRulers.IsChecked = info.ShowRulers;
            this.cbRunDesignerAfterInsert.IsChecked = info.RunDesignerAfterInsert;
            this.cbUseLastFormat.IsChecked = info.UseLastFormat;
            this.checkBoxGenerateLocalizedName.IsChecked = info.GenerateLocalizedName;
            this.cbAutoSaveReport.IsChecked = info.AutoSaveReportToReportClass;
            this.checkBoxShowDimensionLines.IsChecked = info.ShowDimensionLines;

            // Grid sizes are written with the current culture, the same culture TryParse uses when
            // OK reads them back.
            this.ebCentimetres.Text = info.GridSizeCentimetres.ToString();
            this.ebMillimeters.Text = info.GridSizeMillimeters.ToString();
            this.ebInch.Text = info.GridSizeInch.ToString();
            this.ebHundredthsOfInch.Text = info.GridSizeHundredthsOfInch.ToString();
            this.ebPixels.Text = info.GridSizePixels.ToString();

            // Exactly one grid radio is checked when GridMode is Lines or Dots.
            this.rbGridLines.IsChecked = info.GridMode == StiGridMode.Lines;
            this.rbGridDots.IsChecked = info.GridMode == StiGridMode.Dots;

            // Each radio is set from a comparison, so at most one is checked for any QuickInfoType
            // value.
            this.rbQuickInfoNone.IsChecked = info.QuickInfoType == StiQuickInfoType.None;
            this.rbQuickInfoShowComponentsNames.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
            this.rbQuickInfoShowContent.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowContent;
            this.rbQuickInfoShowFields.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowFields;
            this.rbQuickInfoShowFieldsOnly.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;
            this.rbQuickInfoShowEvents.IsChecked = info.QuickInfoType == StiQuickInfoType.ShowEvents;
            this.cbShowQuickInfoOverlay.IsChecked = info.QuickInfoOverlay;

            this.checkBoxEnableAutoSave.IsChecked = info.EnableAutoSaveMode;

            // Finds the position of the report's current auto-save interval in AutoSaveIntervals,
            // the same order used for the combo rows; if no entry matches, the selection is left
            // as it was.
            var index = 0;
            foreach (var autoSaveInterval in Report.StiOptions.Designer.AutoSaveIntervals)
            {
                if (autoSaveInterval == this.designerControl.Report.Info.AutoSaveInterval)
                {
                    this.comboBoxAutoSaveTime.SelectedIndex = index;
                    break;
                }
                index++;
            }

            // An unknown DefaultSaveFormat id falls back to the first available format.
            var formatIndex = StiReportSaveFormatHelper.GetAvailableDefaultFormats().FindIndex(format => format.Id == info.DefaultSaveFormat);
            if (formatIndex == -1) formatIndex = 0;
            this.comboBoxDefaultSaveFormat.SelectedIndex = formatIndex;

            // lockCustomColor stays set while the picker and Custom button are seeded from the
            // theme's custom color, so the picker's change event neither validates nor applies a
            // theme during Build.
            this.lockCustomColor = true;
            this.colorBoxCustomAccentColor.SelectedColor = StiUXTheme.CustomAccentColor.ToWpfColor();
            this.buttonAccentColorCustom.Foreground = StiUXTheme.CustomAccentColor.ToWpfBrush();
            this.buttonAccentColorCustom.SelectedBrush = StiColorUtils.ChangeDarkness(StiUXTheme.CustomAccentColor, 0.2f).ToWpfBrush();
            this.lockCustomColor = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the designer control whose Info and report the dialog edits. Order matters: theme
        /// controls are preselected first, the theme is snapshotted for Cancel, Localize fills the
        /// combos before Build selects in them, and isInit is raised last.
        /// </summary>
        public StiOptionsWindow(StiWpfDesignerControl designerControl)
        {
            InitializeComponent();
            // In the XAML designer only the generated layout is built and no runtime state is
            // read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.HelpUrl = StiHelpProvider.Designer.Options;
            this.Name = StiWindowHelper.GetName(this);

            this.designerControl = designerControl;

            // Mirrors the appearance combo order: 0 Auto, 1 Light, 2 LightGray, 3 Dark.
            switch (StiUXTheme.Appearance)
            {
                case StiThemeAppearance.Auto:
                    this.comboBoxAppearence.SelectedIndex = 0;
                    break;

                case StiThemeAppearance.Light:
                    this.comboBoxAppearence.SelectedIndex = 1;
                    break;

                case StiThemeAppearance.LightGray:
                    this.comboBoxAppearence.SelectedIndex = 2;
                    break;

                case StiThemeAppearance.Dark:
                    this.comboBoxAppearence.SelectedIndex = 3;
                    break;
            }

            // Checks the button for the current accent; any value not listed falls back to Blue.
            switch (StiUXTheme.AccentColor)
            {
                case StiThemeAccentColor.Auto:
                    this.buttonAccentColorAuto.IsChecked = true;
                    break;

                case StiThemeAccentColor.Custom:
                    this.buttonAccentColorCustom.IsChecked = true;
                    break;

                case StiThemeAccentColor.Blue:
                    this.buttonAccentColorBlue.IsChecked = true;
                    break;

                case StiThemeAccentColor.Carmine:
                    this.buttonAccentColorCarmine.IsChecked = true;
                    break;

                case StiThemeAccentColor.Green:
                    this.buttonAccentColorGreen.IsChecked = true;
                    break;

                case StiThemeAccentColor.Orange:
                    this.buttonAccentColorOrange.IsChecked = true;
                    break;

                case StiThemeAccentColor.Teal:
                    this.buttonAccentColorTeal.IsChecked = true;
                    break;

                case StiThemeAccentColor.Violet:
                    this.buttonAccentColorViolet.IsChecked = true;
                    break;

                default:
                    this.buttonAccentColorBlue.IsChecked = true;
                    break;
            }

            // Custom color controls appear only when the current accent is Custom, matching
            // ButtonAccentColor_Click.
            if (StiUXTheme.AccentColor == StiThemeAccentColor.Custom)
            {
                this.labelCustomAccentColor.Visibility = Visibility.Visible;
                this.colorBoxCustomAccentColor.Visibility = Visibility.Visible;
            }
            else
            {
                this.labelCustomAccentColor.Visibility = Visibility.Collapsed;
                this.colorBoxCustomAccentColor.Visibility = Visibility.Collapsed;
            }

            // Snapshot of the live theme taken before any preview, used by Cancel.
            this.lastAppearance = StiUXTheme.Appearance;
            this.lastAccentColor = StiUXTheme.AccentColor;

            Localize();
            DoScaling();

            // The Scheduler page is hidden when no task scheduler settings exist.
            this.pageScheduler.Visibility = StiTaskSchedulerSettings.Current == null ? Visibility.Collapsed : Visibility.Visible;

            // Seeds every page from the designer's own Info and the current SMTP config, then
            // opens on the first tab.
            Build(designerControl.Info, StiSmtpConfig.Get());
            this.tabControl.SelectedIndex = 0;

            // Without a current account the start screen choice is hidden, though ButtonOK_Click
            // still writes the StartScreen setting from its selection.
            if (StiAccountSettings.CurrentAccount == null)
            {
                this.labelStartScreenMode.Visibility = Visibility.Collapsed;
                this.comboBoxStartScreenMode.Visibility = Visibility.Collapsed;
            }

            // From here on, accent button events apply the theme.
            this.isInit = true;
        }
        #endregion
    }
}
