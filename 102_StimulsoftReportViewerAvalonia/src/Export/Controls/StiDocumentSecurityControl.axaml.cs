/*
 * An Avalonia user control that gathers PDF export security settings: user and owner passwords, an
 * encryption key length choice, and four permission checkboxes. The constructor loads the XAML
 * markup and binds its named elements to fields, then passes localized captions and help text to
 * each row, colors the labels from the current theme, fills the key length list and prefills the
 * passwords from StiOptions defaults. The order of calls matters, because Localize and DoTheming
 * read fields that only InitializeComponent assigns. The control fields are internal, so other
 * code in the assembly can reach the entered values.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiDocumentSecurityControl : UserControl
    {
        #region Methods
        public StiDocumentSecurityControl()
        {
            // This must run first; until it does, every control field is null and the next two
            // calls would fail.
            this.InitializeComponent();
            this.Localize();
            this.DoTheming();

            //Fill Items
            this.comboBoxEncryptionKeyLength.ItemsSource = new[] 
            { 
                "40 bit RC4 (Acrobat 3)", 
                "128 bit RC4 (Acrobat 5)", 
                "128 bit AES (Acrobat 7)", 
                "256 bit AES (Acrobat 9)",
                "256 bit AES (Acrobat X)" 
            };
            // Index 0 selects the first entry, 40 bit RC4, as the starting choice, since indexes
            // follow the order of the array above.
            this.comboBoxEncryptionKeyLength.SelectedIndex = 0;

            //Assign Values from Default
            if (!string.IsNullOrWhiteSpace(StiOptions.Export.Pdf.Security.DefaultUserPassword))
                this.textBoxUserPassword.Text = StiOptions.Export.Pdf.Security.DefaultUserPassword;

            // Null, empty or whitespace-only defaults are skipped, which leaves the box with
            // whatever text the markup gave it.
            if (!string.IsNullOrWhiteSpace(StiOptions.Export.Pdf.Security.DefaultOwnerPassword))
                this.textBoxOwnerPassword.Text = StiOptions.Export.Pdf.Security.DefaultOwnerPassword;
        }

        /// <summary>
        /// Fields stay null when the control has no name scope, and Find gives null for any name
        /// that is missing from the markup.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.panelUserPassword = nameScope.Find<StackPanel>("panelUserPassword");
                this.labelUserPassword = nameScope.Find<TextBlock>("labelUserPassword");
                this.labelUserPasswordImageInfo = nameScope.Find<Image>("labelUserPasswordImageInfo");
                this.textBoxUserPassword = nameScope.Find<TextBox>("textBoxUserPassword");
                this.panelOwnerPassword = nameScope.Find<StackPanel>("panelOwnerPassword");
                this.labelOwnerPassword = nameScope.Find<TextBlock>("labelOwnerPassword");
                this.labelOwnerPasswordImageInfo = nameScope.Find<Image>("labelOwnerPasswordImageInfo");
                this.textBoxOwnerPassword = nameScope.Find<TextBox>("textBoxOwnerPassword");
                this.panelEncryptionKeyLength = nameScope.Find<StackPanel>("panelEncryptionKeyLength");
                this.labelEncryptionKeyLength = nameScope.Find<TextBlock>("labelEncryptionKeyLength");
                this.labelEncryptionKeyLengthImageInfo = nameScope.Find<Image>("labelEncryptionKeyLengthImageInfo");
                this.comboBoxEncryptionKeyLength = nameScope.Find<ComboBox>("comboBoxEncryptionKeyLength");
                this.checkBoxAllowPrintDocument = nameScope.Find<CheckBox>("checkBoxAllowPrintDocument");
                this.checkBoxAllowModifyContents = nameScope.Find<CheckBox>("checkBoxAllowModifyContents");
                this.checkBoxAllowCopyTextAndGraphics = nameScope.Find<CheckBox>("checkBoxAllowCopyTextAndGraphics");
                this.checkBoxAllowAddOrModifyTextAnnotations = nameScope.Find<CheckBox>("checkBoxAllowAddOrModifyTextAnnotations");
            }
        }

        private void Localize()
        {
            // Each row's helper gets its panel, label and info image, a caption from the "Export"
            // group and help text from the "HelpViewer" group; the fifth argument is passed as
            // null.
            StiTextBlockInfoCreator.Do(this.panelUserPassword, 
                this.labelUserPassword, 
                this.labelUserPasswordImageInfo, 
                StiLocalization.Get("Export", "labelUserPassword"),
                null,
                StiLocalization.Get("HelpViewer", "UserPassword"));
            StiTextBlockInfoCreator.Do(this.panelOwnerPassword, 
                this.labelOwnerPassword, 
                this.labelOwnerPasswordImageInfo, 
                StiLocalization.Get("Export", "labelOwnerPassword"),
                null,
                StiLocalization.Get("HelpViewer", "OwnerPassword"));
            StiTextBlockInfoCreator.Do(this.panelEncryptionKeyLength, 
                this.labelEncryptionKeyLength, 
                this.labelEncryptionKeyLengthImageInfo,
                StiLocalization.Get("Export", "labelEncryptionKeyLength"),
                null,
                StiLocalization.Get("HelpViewer", "EncryptionKeyLength"));
            // Checkboxes take the same caption, null and help text pattern, with no separate panel
            // or image.
            StiCheckBoxInfoCreator.Do(this.checkBoxAllowPrintDocument, StiLocalization.Get("Export", "AllowPrintDocument"), null, StiLocalization.Get("HelpViewer", "AllowPrintDocument"));
            StiCheckBoxInfoCreator.Do(this.checkBoxAllowModifyContents, StiLocalization.Get("Export", "AllowModifyContents"), null, StiLocalization.Get("HelpViewer", "AllowModifyContents"));
            StiCheckBoxInfoCreator.Do(this.checkBoxAllowCopyTextAndGraphics, StiLocalization.Get("Export", "AllowCopyTextAndGraphics"), null, StiLocalization.Get("HelpViewer", "AllowCopyTextAndGraphics"));
            StiCheckBoxInfoCreator.Do(this.checkBoxAllowAddOrModifyTextAnnotations, StiLocalization.Get("Export", "AllowAddOrModifyTextAnnotations"), null, StiLocalization.Get("HelpViewer", "AllowAddOrModifyTextAnnotations"));
        }

        private void DoTheming()
        {
            // Only the three labels get the theme foreground; the checkboxes are not recolored
            // here.
            this.labelUserPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelOwnerPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelEncryptionKeyLength.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }
        #endregion

        #region Controls
        internal StackPanel panelUserPassword;
        internal TextBlock labelUserPassword;
        internal Image labelUserPasswordImageInfo;
        internal TextBox textBoxUserPassword;
        internal StackPanel panelOwnerPassword;
        internal TextBlock labelOwnerPassword;
        internal Image labelOwnerPasswordImageInfo;
        internal TextBox textBoxOwnerPassword;
        internal StackPanel panelEncryptionKeyLength;
        internal TextBlock labelEncryptionKeyLength;
        internal Image labelEncryptionKeyLengthImageInfo;
        internal ComboBox comboBoxEncryptionKeyLength;
        internal CheckBox checkBoxAllowPrintDocument;
        internal CheckBox checkBoxAllowModifyContents;
        internal CheckBox checkBoxAllowCopyTextAndGraphics;
        internal CheckBox checkBoxAllowAddOrModifyTextAnnotations;
        #endregion
    }
}
