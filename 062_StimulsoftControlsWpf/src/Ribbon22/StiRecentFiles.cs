/*
 * Defines the building blocks of the ribbon's recent-files menu: holders that pair a recent group
 * with its files or folders and the list box items built for them, a static relay for account
 * changes, and four modal windows. The rename window checks a new name against the other entries
 * of the same structure level. The two replace windows let the user choose between overwriting an
 * existing file and saving under a different name; the cloud one can also pick the target among
 * several matches and collect a change description. The description window stores whether to ask
 * for change descriptions on later cloud saves, using settings held by the ribbon menu control.
 * Each window sets DialogResult to true only in its OK handler, so callers should read its public
 * properties only after ShowDialog returns true.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    #region StiRecentFileGroup

    /// <summary>
    /// Holds one recent group together with its files and the list box items built for them. Both
    /// lists start empty rather than null, so callers can add to them at once.
    /// </summary>
    public sealed class StiRecentFileGroup
    {
        #region Properties

        public StiRecentGroup Group { get; set; }

        public List<StiRecentFile> Files { get; set; } = new List<StiRecentFile>();

        public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

        public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();
        #endregion
    }

    #endregion

    #region StiRecentFolderGroup

    /// <summary>
    /// Folder counterpart of StiRecentFileGroup, with the same pairing of a group, its entries and
    /// their list box items.
    /// </summary>
    public sealed class StiRecentFolderGroup
    {
        #region Properties

        public StiRecentGroup Group { get; set; }

        public List<StiRecentFolder> Folders { get; set; } = new List<StiRecentFolder>();

        public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

        public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();

        #endregion

        #region Methods.override

        public override string ToString()
        {
            // Delegates to Group, so this throws a NullReferenceException if Group was never set.
            return Group.ToString();
        }
        #endregion
    }

    #endregion

    #region StiRecentMenuHelper

    public static class StiRecentMenuHelper
    {
        #region Events

        /// <summary>
        /// Raised with a null sender and null event arguments, so handlers must not rely on either.
        /// </summary>
        public static event System.EventHandler AccountChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Internal, so only code in this assembly can raise the event; nothing happens when no
        /// handler is subscribed.
        /// </summary>
        internal static void InvokeAccountChanged()
        {
            AccountChanged?.Invoke(null, null);
        }
        #endregion
    }

    #endregion

    #region Rename window

    [DesignTimeVisible(false)]
    public partial class StiRenameWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// The level whose folders or files are searched for name clashes; currentItem is the entry
        /// being renamed and is left out of that search.
        /// </summary>
        StiRecentFileStructureLevel currentLevel;
        StiRecentFileStructureItem currentItem;

        #endregion

        #region Properties
        /// <summary>
        /// Returns the raw text box contents; it is only validated when ShowDialog has returned
        /// true.
        /// </summary>
        public string ItemName
        {
            get
            {
                return this.textBoxName.Text;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Buttons", "Rename");

            this.labelName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            // Prefills the box with the current name; the Loaded handler then selects all of it,
            // so typing replaces the old name.
            this.textBoxName.Text = this.currentItem.Name;

            // Strips every ampersand from the localized captions before they are shown on the
            // buttons.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribes first, so focusing and selecting happen only once even if Loaded fires
            // again.
            this.Loaded -= This_Loaded;

            this.textBoxName.Focus();
            this.textBoxName.SelectAll();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Escape closes the window without setting DialogResult, so the caller treats it like
        /// Cancel.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // OK stays disabled during validation; every failing branch enables it again before
            // returning, while the success path leaves it disabled as the window closes.
            this.buttonOK.IsEnabled = false;

            // Rejects an empty name or one containing any character that is invalid in file names,
            // such as "a/b". Files get the folder-name message too.
            if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                this.errorControl.Visibility = System.Windows.Visibility.Visible;
                this.buttonOK.IsEnabled = true;
                return;
            }

            // Comparisons are case-insensitive through invariant lowercasing. Renaming "Report" to
            // "REPORT" counts as unchanged, so the window closes without DialogResult true and the
            // caller sees no rename.
            var nameLower = this.textBoxName.Text.ToLowerInvariant();
            if (nameLower == this.currentItem.Name.ToLowerInvariant())
            {
                this.Close();
                return;
            }

            // Folders are checked only against folders and files only against files, so a file may
            // share a name with a folder on the same level.
            if (currentItem.IsFolder)
            {
                #region Foldres
                if (this.currentLevel.Folders != null)
                {
                    // The item being renamed is excluded by reference. A null Folders list skips
                    // the check entirely.
                    var exists = this.currentLevel.Folders.FirstOrDefault(x => x != currentItem && x.Name.ToLowerInvariant() == nameLower);
                    if (exists != null)
                    {
                        this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                        this.errorControl.Visibility = System.Windows.Visibility.Visible;
                        this.buttonOK.IsEnabled = true;
                        return;
                    }
                }
                #endregion
            }
            else
            {
                #region Files
                if (this.currentLevel.Files != null)
                {
                    // Same clash check for files: a null Files list skips it, and the item itself
                    // is excluded by reference.
                    var exists = this.currentLevel.Files.FirstOrDefault(x => x != currentItem && x.Name.ToLowerInvariant() == nameLower);
                    if (exists != null)
                    {
                        this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                        this.errorControl.Visibility = System.Windows.Visibility.Visible;
                        this.buttonOK.IsEnabled = true;
                        return;
                    }
                }
                #endregion
            }

            // Setting DialogResult closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Constructors
        public StiRenameWindow(StiRecentFileStructureLevel currentLevel, StiRecentFileStructureItem currentItem)
        {
            this.InitializeComponent();

            this.currentLevel = currentLevel;
            this.currentItem = currentItem;

            Localize();

            this.Loaded += This_Loaded;
        }
        #endregion
    }

    #endregion

    #region StiReplaceFileWindow

    [DesignTimeVisible(false)]
    public partial class StiReplaceFileWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// The existing file's name, formatted into the localized "already exists" message.
        /// </summary>
        private string fileName;

        #endregion

        #region Properties
        /// <summary>
        /// True only when OK is pressed with the replace option checked. Cancel and Escape leave it
        /// false, so callers must also check DialogResult to tell saving under a new name from
        /// cancelling.
        /// </summary>
        public bool IsReplaceExistsFile { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), this.fileName);
            this.labelTitle1.Text = StiLocalization.Get("RecentFiles", "DoYouWantTo");

            this.radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
            this.radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
        }
        #endregion

        #region Handlers

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            // IsChecked is a nullable bool, so the comparison with true treats null as false.
            this.IsReplaceExistsFile = this.radioButtonReplaceExistingFile.IsChecked == true;
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Constructors
        public StiReplaceFileWindow(string fileName)
        {
            InitializeComponent();

            this.fileName = fileName;

            Localize();
        }
        #endregion
    }

    #endregion

    #region StiReplaceCloudFileWindow

    [DesignTimeVisible(false)]
    public partial class StiReplaceCloudFileWindow : StiWindow
    {
        #region Fields

        private string fileName;
        /// <summary>
        /// The matching cloud files. Every entry is cast to StiRecentCloudFileStructureItem, so
        /// this is required of each one.
        /// </summary>
        private List<IStiRecentCloudFileStructureItem> list;

        #endregion

        #region Properties

        public bool IsReplaceExistsFile { get; private set; }

        /// <summary>
        /// Yields an empty string instead of null when nothing was typed.
        /// </summary>
        public string DescriptionText
        {
            get
            {
                if (!string.IsNullOrEmpty(this.textBoxDescription.Text))
                    return this.textBoxDescription.Text;

                return string.Empty;
            }
        }

        /// <summary>
        /// With exactly one candidate it is returned directly, because no list box is filled. With
        /// several, the selected row's Tag is returned; BuildFiles selects the first row, so a
        /// selection exists by default.
        /// </summary>
        public StiRecentCloudFileStructureItem CurrentFile
        {
            get
            {
                if (this.list.Count == 1)
                    return (StiRecentCloudFileStructureItem)list[0];

                return ((Ribbon22FileStructureListBoxItem)this.listBoxFiles.SelectedItem).Tag as StiRecentCloudFileStructureItem;
            }
        }

        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelFiles.Text = StiLocalization.Get("Permissions", "ItemFiles");
            this.labelDescription.Text = Base.Localization.Loc.GetCleaned("Cloud", "TextDescriptionChanges");

            this.labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), this.fileName);

            this.radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
            this.radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
        }

        /// <summary>
        /// Called only when there are several candidates; it selects the first row so that
        /// CurrentFile has a value even if the user picks nothing.
        /// </summary>
        private void BuildFiles()
        {
            foreach (var item in list)
            {
                var fileItem = CreateFileItem((StiRecentCloudFileStructureItem)item);
                this.listBoxFiles.Items.Add(fileItem);
            }

            this.listBoxFiles.SelectedIndex = 0;
        }

        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file)
        {
            // Shows the name without its extension, for example "Sales.mrt" shows as "Sales"; the
            // full name appears in the tooltip below.
            var lib = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = System.IO.Path.GetFileNameWithoutExtension(file.Name),
                Icon = Images.StiControlsWpfImages.ToImage(Images.StiControlsWpfImages.Files.ReportFile()),
            };

            // Date and time are formatted with the current culture's short formats.
            lib.DateModified = $"{file.DateModified.ToShortDateString()} {file.DateModified.ToShortTimeString()}";

            lib.ToolTip = new StiToolTip
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                Content = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11,
                    Text = file.Name,
                    TextWrapping = System.Windows.TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new System.Windows.Thickness(2)
                }
            };

            return lib;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Escape closes without DialogResult true, so IsReplaceExistsFile stays false and the
        /// caller treats it as a cancel.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            this.IsReplaceExistsFile = this.radioButtonReplaceExistingFile.IsChecked == true;
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void RadioButtonReplaceExistingFile_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The file list appears only when there are several candidates, and the window widens
            // to 540 to fit it. A single candidate keeps the width at 340 and shows the
            // description box.
            this.listBoxFiles.Visibility = list.Count > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.textBoxDescription.Visibility = System.Windows.Visibility.Visible;
            this.labelFiles.Visibility = System.Windows.Visibility.Visible;
            this.labelDescription.Visibility = System.Windows.Visibility.Visible;

            this.Width = list.Count > 1 ? 540 : 340;
        }

        /// <summary>
        /// Saving under a different name needs no target or description, so those controls are
        /// hidden and the width returns to 340.
        /// </summary>
        private void RadioButtonSaveChanges_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.listBoxFiles.Visibility = System.Windows.Visibility.Collapsed;
            this.textBoxDescription.Visibility = System.Windows.Visibility.Collapsed;
            this.labelFiles.Visibility = System.Windows.Visibility.Collapsed;
            this.labelDescription.Visibility = System.Windows.Visibility.Collapsed;

            this.Width = 340;
        }
        #endregion

        #region Constructors
        public StiReplaceCloudFileWindow(string fileName, List<IStiRecentCloudFileStructureItem> list)
        {
            InitializeComponent();

            this.fileName = fileName;
            this.list = list;

            if (list.Count > 1)
                BuildFiles();

            // Starts with replacing selected, so pressing OK without a change reports
            // IsReplaceExistsFile as true.
            this.radioButtonReplaceExistingFile.IsChecked = true;

            Localize();
        }
        #endregion
    }

    #endregion

    #region StiRequestChangesSavingCloudWindow

    [DesignTimeVisible(false)]
    public partial class StiRequestChangesSavingCloudWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Both the source and the store of the "ask for change description when saving to cloud"
        /// setting.
        /// </summary>
        private IStiRibbonMenuControl ribbonMenuControl;
        #endregion

        #region Properties

        public string DescriptionText
        {
            get
            {
                if (!string.IsNullOrEmpty(this.textBoxDescription.Text))
                    return this.textBoxDescription.Text;

                return string.Empty;
            }
        }

        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Description");

            this.labelAskChanges.Text = StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            this.labelDescription.Text = Base.Localization.Loc.GetCleaned("Cloud", "TextDescriptionChanges");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        #endregion

        #region Handlers

        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // The setting is written only on OK, so Cancel or Escape leaves the stored value
            // unchanged.
            this.ribbonMenuControl.SetSettingsBool("Cloud", "RequestChangesWhenSavingToCloud", this.checkBoxAskChanges.IsChecked == true);
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Puts focus in the description box, so the user can start typing at once.
            this.textBoxDescription.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void TextBlockAskChanges_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the label toggles the check box. An indeterminate (null) state stays null;
            // otherwise the value flips.
            this.checkBoxAskChanges.IsChecked = this.checkBoxAskChanges.IsChecked == null ? (bool?)null : !this.checkBoxAskChanges.IsChecked;
        }
        #endregion

        #region Constructors

        public StiRequestChangesSavingCloudWindow(IStiRibbonMenuControl ribbonMenuControl)
        {
            InitializeComponent();

            this.ribbonMenuControl = ribbonMenuControl;

            // Removes the window icon.
            Icon = null;

            Localize();

            // Passes true as the fallback, so the check box starts checked when no stored value is
            // returned.
            checkBoxAskChanges.IsChecked = ribbonMenuControl.GetSettingsBool("Cloud", "RequestChangesWhenSavingToCloud", true);
        }
        #endregion
    }
    #endregion
}
