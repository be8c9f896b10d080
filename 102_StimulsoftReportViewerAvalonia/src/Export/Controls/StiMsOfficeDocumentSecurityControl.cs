/*
 * Avalonia control that collects security settings for an Office-format export: an encryption
 * password, a restrict-editing mode and a protection password. The constructor loads the XAML and
 * binds named elements to fields. It then fills the combo box with three items whose Tag holds a
 * StiExcel2007RestrictEditing value, applies theme colours, and sets localized labels with info
 * images. RestrictEditing reads the selected item's Tag but writes by index, so the item order in
 * Build must match the indices in the setter. After each selection change, the protection password
 * box is enabled unless the mode is No.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Button = Avalonia.Controls.Button;
using UserControl = Avalonia.Controls.UserControl;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiMsOfficeDocumentSecurityControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Filled by name from the XAML in InitializeComponent, in three rows of panel, label, info
        /// image and input control.
        /// </summary>
        internal StackPanel panelEncryptionPassword;

        internal TextBlock labelEncryptionPassword;

        internal Image labelEncryptionPasswordImageInfo;

        internal TextBox textBoxEncryptionPassword;

        internal StackPanel panelRestrictEditing;

        internal TextBlock labelRestrictEditing;

        internal Image labelRestrictEditingImageInfo;

        internal ComboBox comboBoxRestrictEditing;

        internal StackPanel panelProtectionPassword;

        internal TextBlock labelProtectionPassword;

        internal Image labelProtectionPasswordImageInfo;

        internal TextBox textBoxProtectionPassword;
        #endregion

        #region Properties
        public StiExcel2007RestrictEditing RestrictEditing
        {
            // Needs a selected item, because a null SelectedItem would fail the cast chain; Build
            // selects index 2, so a fresh control returns Yes.
            get => (StiExcel2007RestrictEditing)((ComboBoxItem)comboBoxRestrictEditing.SelectedItem).Tag;

            set
            {
                // Indices 0, 1 and 2 mirror the order in which Build adds the items; any value not
                // listed leaves the selection unchanged.
                switch (value)
                {
                    case StiExcel2007RestrictEditing.No:
                        comboBoxRestrictEditing.SelectedIndex = 0;
                        break;

                    case StiExcel2007RestrictEditing.ExceptEditableFields:
                        comboBoxRestrictEditing.SelectedIndex = 1;
                        break;

                    case StiExcel2007RestrictEditing.Yes:
                        comboBoxRestrictEditing.SelectedIndex = 2;
                        break;
                }
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Each call hands one row's panel, label, info image, label text, null and help text
            // to the helper.
            StiTextBlockInfoCreator.Do(
                this.panelEncryptionPassword,
                this.labelEncryptionPassword,
                this.labelEncryptionPasswordImageInfo,
                StiLocalization.Get("ReportInfo", "EncryptWithPassword"),
                null,
                StiLocalization.Get("HelpViewer", "UserPassword"));

            StiTextBlockInfoCreator.Do(
                this.panelRestrictEditing, 
                this.labelRestrictEditing,
                this.labelRestrictEditingImageInfo,
                StiLocalization.Get("Export", "RestrictEditing"),
                null,
                StiLocalization.Get("HelpViewer", "RestrictEditing").Replace(":", ""));

            StiTextBlockInfoCreator.Do(
                this.panelProtectionPassword,
                this.labelProtectionPassword,
                this.labelProtectionPasswordImageInfo,
                StiLocalization.Get("Password", "StiSavePasswordForm"),
                null,
                "The password required to edit document pages.");
        }

        private void DoTheming()
        {
            // Colours are read from the current theme once, at construction.
            this.labelEncryptionPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelRestrictEditing.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelProtectionPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        private void Build()
        {
            // Any '&' characters are removed from the shared button captions before they are shown
            // as item text.
            this.comboBoxRestrictEditing.Items.Add(new ComboBoxItem
            {
                Content = StiLocalization.Get("Buttons", "No").Replace("&", ""),
                Tag = StiExcel2007RestrictEditing.No
            });

            this.comboBoxRestrictEditing.Items.Add(new ComboBoxItem
            {
                Content = StiLocalization.Get("Export", "ExceptEditableFields"),
                Tag = StiExcel2007RestrictEditing.ExceptEditableFields
            });

            this.comboBoxRestrictEditing.Items.Add(new ComboBoxItem
            {
                Content = StiLocalization.Get("Buttons", "Yes").Replace("&", ""),
                Tag = StiExcel2007RestrictEditing.Yes
            });

            // Yes is the default, and it is set before the SelectionChanged handler is attached,
            // so this selection does not run the handler.
            this.comboBoxRestrictEditing.SelectedIndex = 2;
        }
        #endregion

        #region Handlers
        private void ComboBoxRestrictEditing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // For example, choosing ExceptEditableFields (index 1) enables the box, and choosing
            // No (index 0) disables it.
            this.textBoxProtectionPassword.IsEnabled = this.RestrictEditing != StiExcel2007RestrictEditing.No;
        }
        #endregion

        #region Constructor
        public StiMsOfficeDocumentSecurityControl()
        {
            // Fields must be bound before Build, DoTheming and Localize use them, and the handler
            // is attached last so the default selection made in Build does not trigger it.
            this.InitializeComponent();
            this.Build();
            this.DoTheming();
            this.Localize();
            this.comboBoxRestrictEditing.SelectionChanged += this.ComboBoxRestrictEditing_SelectionChanged;
        }
        #endregion

        #region InitializeComponent()
        /// <summary>
        /// Resolves the name scope once and looks up each element inside the null check, so all
        /// fields stay null if no scope is found.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.panelEncryptionPassword = nameScope.Find<StackPanel>("panelEncryptionPassword");
                this.labelEncryptionPassword = nameScope.Find<TextBlock>("labelEncryptionPassword");
                this.labelEncryptionPasswordImageInfo = nameScope.Find<Image>("labelEncryptionPasswordImageInfo");
                this.textBoxEncryptionPassword = nameScope.Find<TextBox>("textBoxEncryptionPassword");
                this.panelRestrictEditing = nameScope.Find<StackPanel>("panelRestrictEditing");
                this.labelRestrictEditing = nameScope.Find<TextBlock>("labelRestrictEditing");
                this.labelRestrictEditingImageInfo = nameScope.Find<Image>("labelRestrictEditingImageInfo");
                this.comboBoxRestrictEditing = nameScope.Find<ComboBox>("comboBoxRestrictEditing");
                this.panelProtectionPassword = nameScope.Find<StackPanel>("panelProtectionPassword");
                this.labelProtectionPassword = nameScope.Find<TextBlock>("labelProtectionPassword");
                this.labelProtectionPasswordImageInfo = nameScope.Find<Image>("labelProtectionPasswordImageInfo");
                this.textBoxProtectionPassword = nameScope.Find<TextBox>("textBoxProtectionPassword");
            }
        }

        /// <summary>
        /// Public overload that can skip XAML loading when loadXaml is false, and calls
        /// FindNameScope again for each field; the constructor uses the parameterless version
        /// instead.
        /// </summary>
        [MemberNotNull(nameof(panelEncryptionPassword))]
        [MemberNotNull(nameof(labelEncryptionPassword))]
        [MemberNotNull(nameof(labelEncryptionPasswordImageInfo))]
        [MemberNotNull(nameof(textBoxEncryptionPassword))]
        [MemberNotNull(nameof(panelRestrictEditing))]
        [MemberNotNull(nameof(labelRestrictEditing))]
        [MemberNotNull(nameof(labelRestrictEditingImageInfo))]
        [MemberNotNull(nameof(comboBoxRestrictEditing))]
        [MemberNotNull(nameof(panelProtectionPassword))]
        [MemberNotNull(nameof(labelProtectionPassword))]
        [MemberNotNull(nameof(labelProtectionPasswordImageInfo))]
        [MemberNotNull(nameof(textBoxProtectionPassword))]
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.panelEncryptionPassword = this.FindNameScope()?.Find<StackPanel>(nameof(this.panelEncryptionPassword));
            this.labelEncryptionPassword = this.FindNameScope()?.Find<TextBlock>(nameof(this.labelEncryptionPassword));
            this.labelEncryptionPasswordImageInfo = this.FindNameScope()?.Find<Image>(nameof(this.labelEncryptionPasswordImageInfo));
            this.textBoxEncryptionPassword = this.FindNameScope()?.Find<TextBox>(nameof(this.textBoxEncryptionPassword));
            this.panelRestrictEditing = this.FindNameScope()?.Find<StackPanel>(nameof(this.panelRestrictEditing));
            this.labelRestrictEditing = this.FindNameScope()?.Find<TextBlock>(nameof(this.labelRestrictEditing));
            this.labelRestrictEditingImageInfo = this.FindNameScope()?.Find<Image>(nameof(this.labelRestrictEditingImageInfo));
            this.comboBoxRestrictEditing = this.FindNameScope()?.Find<ComboBox>(nameof(this.comboBoxRestrictEditing));
            this.panelProtectionPassword = this.FindNameScope()?.Find<StackPanel>(nameof(this.panelProtectionPassword));
            this.labelProtectionPassword = this.FindNameScope()?.Find<TextBlock>(nameof(this.labelProtectionPassword));
            this.labelProtectionPasswordImageInfo = this.FindNameScope()?.Find<Image>(nameof(this.labelProtectionPasswordImageInfo));
            this.textBoxProtectionPassword = this.FindNameScope()?.Find<TextBox>(nameof(this.textBoxProtectionPassword));
        }
        #endregion
    }
}
