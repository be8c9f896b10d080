/*
 * Three modal WPF dialogs for recent and cloud files, plus two holder classes that pair a
 * recent-file or recent-folder group with its list box items and with the files or folders it
 * contains. The rename dialog checks a new name against the sibling items of the current level and
 * sets DialogResult only when the name is valid, changed and not already taken. The two replace
 * dialogs ask whether to overwrite an existing file or save under a different name. The cloud
 * variant can also list several matching files and collect a change description. Callers read the
 * public properties after ShowDialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf.ControlsV2;
using FontFamily = System.Windows.Media.FontFamily;
using UserControl = System.Windows.Controls.UserControl;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;

namespace ObtaFen.Ribbon.Ribbon22
{
	/// <summary>
	/// Holds one recent group, its header list item, and the files and list items that belong to
	/// it.
	/// </summary>
	public sealed class StiRecentFileGroup
	{
		public StiRecentGroup Group { get; set; }

		public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

		public List<StiRecentFile> Files { get; set; } = new List<StiRecentFile>();

		public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();
	}

	/// <summary>
	/// Folder counterpart of StiRecentFileGroup; ToString uses Group, so Group must be set before
	/// the object is displayed or converted to text.
	/// </summary>
	public sealed class StiRecentFolderGroup
	{
		public StiRecentGroup Group { get; set; }
		
		public Ribbon22RecentDocumentGroupListBoxItem GroupItem { get; set; }

		public override string ToString()
		{
			return this.Group.ToString();
		}

		public List<StiRecentFolder> Folders { get; set; } = new List<StiRecentFolder>();
		
		public List<Ribbon22RecentDocumentListBoxItem> Items { get; set; } = new List<Ribbon22RecentDocumentListBoxItem>();
	}

	public partial class StiRenameWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// currentLevel supplies the sibling Folders and Files lists for the duplicate check;
		/// currentItem is the entry being renamed.
		/// </summary>
		private StiRecentFileStructureLevel currentLevel = null;
		private StiRecentFileStructureItem currentItem = null;
		#endregion

		#region Properties
		/// <summary>
		/// Returns the text box content exactly as typed, without trimming; read it only after the
		/// dialog returns true.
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
			this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
			// Prefills the box with the current name, so the constructor must assign currentItem
			// before calling Localize.
			this.textBoxName.Text = this.currentItem.Name;
			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
		}
		#endregion

		#region Events
		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// The handler detaches itself, so focusing and selecting the name happens only on the
			// first load.
			this.Loaded -= new RoutedEventHandler(this.This_Loaded);
			this.textBoxName.Focus();
			this.textBoxName.SelectAll();
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}


		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			// An empty name, or one containing any character that is invalid in a file name, shows
			// the error and keeps the window open.
			if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
			{
				this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
				this.errorControl.Visibility = Visibility.Visible;
				return;
			}

			// Comparisons are case-insensitive. For example, renaming "Sales" to "sales" closes
			// the window without setting DialogResult, so ShowDialog returns false and the caller
			// sees no rename.
			var nameLower = this.textBoxName.Text.ToLowerInvariant();
			if (nameLower == this.currentItem.Name.ToLowerInvariant())
			{
				this.Close();
				return;
			}

			// Duplicates are checked only among items of the same kind, so a folder may share a
			// name with a file. The item itself is excluded from the check, and a null sibling
			// list skips it.
			if (this.currentItem.IsFolder)
			{
				if (this.currentLevel.Folders != null)
				{
					var checkItem = this.currentLevel.Folders.FirstOrDefault(x => x != this.currentItem && x.Name.ToLowerInvariant() == nameLower);
					if (checkItem != null)
					{
						this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                        this.errorControl.Visibility = Visibility.Visible;
						return;
					}
				}
			}
			else
			{
				if (this.currentLevel.Files != null)
				{
					var checkItem = this.currentLevel.Files.FirstOrDefault(x => x != this.currentItem && x.Name.ToLowerInvariant() == nameLower);
					if (checkItem != null)
					{
						this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
						this.errorControl.Visibility = Visibility.Visible;
						return;
					}
				}
			}

			// Setting DialogResult closes the window and makes ShowDialog return true.
			this.DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close();
		}
		#endregion

		/// <summary>
		/// currentLevel and currentItem are stored before Localize runs, because Localize reads
		/// currentItem.Name.
		/// </summary>
		public StiRenameWindow(StiRecentFileStructureLevel currentLevel, StiRecentFileStructureItem currentItem)
		{
			this.InitializeComponent();

			this.currentLevel = currentLevel;
			this.currentItem = currentItem;

			this.Localize();

			this.Loaded += new RoutedEventHandler(this.This_Loaded);
		}
	}

	public partial class StiReplaceCloudFileWindow : StiWindow
	{
		#region Fields
		private string fileName;
		private List<IStiRecentCloudFileStructureItem> list;
		#endregion

		#region Properties
		/// <summary>
		/// Set only by the OK button; it stays false if the dialog is cancelled.
		/// </summary>
		public bool IsReplaceExistsFile { get; private set; }

		/// <summary>
		/// Never returns null; an empty box yields string.Empty.
		/// </summary>
		public string DescriptionText
		{
			get
			{
				if (!string.IsNullOrEmpty(this.textBoxDescription.Text))
					return this.textBoxDescription.Text;
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// With one candidate, the list box is never filled, so that single item is returned
		/// directly. Otherwise the Tag of the selected list item is used. BuildFiles selects index
		/// 0, so a selection exists at first.
		/// </summary>
		public StiRecentCloudFileStructureItem CurrentFile
		{
			get
            {
			    if (this.list.Count == 1)
			        return (StiRecentCloudFileStructureItem)this.list[0];

                else
                    return (this.listBoxFiles.SelectedItem as Ribbon22FileStructureListBoxItem).Tag as StiRecentCloudFileStructureItem;
			}
		}
		#endregion

		#region Methods
		private void Localize()
		{
			this.Title = StiLocalization.Get("FormDesigner", "title");

			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

			this.labelFiles.Text = StiLocalization.Get("Permissions", "ItemFiles");
			this.labelDescription.Text = Loc.GetCleaned("Cloud", "TextDescriptionChanges");

			// The localized "already exists" message is formatted with the file name passed to the
			// constructor.
			this.labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), this.fileName);
			this.radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
			this.radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
		}


		/// <summary>
		/// Called only when the list holds more than one file. Each entry is added in list order,
		/// and the first entry is preselected.
		/// </summary>
		private void BuildFiles()
		{
            foreach (var item in this.list)
            {
                var fileItem = CreateFileItem((StiRecentCloudFileStructureItem)item);
                this.listBoxFiles.Items.Add(fileItem);
            }

            this.listBoxFiles.SelectedIndex = 0;
        }

        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file)
        {
            // The displayed text drops the extension, while the tooltip shows the full name. The
            // date uses the current culture's short date and time formats.
            var item = new Ribbon22FileStructureListBoxItem()
            {
                Tag = file,
                Text = System.IO.Path.GetFileNameWithoutExtension(file.Name),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.ReportFile()),
                DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString(),
				ToolTip = new StiToolTip()
				{
					Placement = PlacementMode.MousePoint,
					Content = new TextBlock()
					{
						FontSize = 11,
						Text = file.Name,
						TextWrapping = TextWrapping.Wrap,
						MaxWidth = 350,
						Margin = new Thickness(2)
					}
				}
			};

            return item;
        }
        #endregion

        #region Events
        private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			// IsChecked is a nullable bool, so an indeterminate state counts as "save with a
			// different name".
			this.IsReplaceExistsFile = this.radioButtonReplaceExistingFile.IsChecked == true;
			this.DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close();
		}

		private void RadioButtonReplaceExistingFile_Checked(object sender, RoutedEventArgs e)
		{
            // The file list is shown only when there is a choice to make. For example, three files
            // give a visible list and a width of 540; one file collapses the list and keeps the
            // width at 340.
            this.listBoxFiles.Visibility = this.list.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            this.textBoxDescription.Visibility = Visibility.Visible;
			this.labelFiles.Visibility = Visibility.Visible;
			this.labelDescription.Visibility = Visibility.Visible;

            this.Width = this.list.Count > 1 ? 540 : 340;
        }

		private void RadioButtonSaveChanges_Checked(object sender, RoutedEventArgs e)
		{
            // Saving under a different name needs no target file or description, so all related
            // controls are hidden and the width returns to 340.
            this.listBoxFiles.Visibility = Visibility.Collapsed;
            this.textBoxDescription.Visibility = Visibility.Collapsed;
			this.labelFiles.Visibility = Visibility.Collapsed;
			this.labelDescription.Visibility = Visibility.Collapsed;

			this.Width = 340;
        }
        #endregion

        public StiReplaceCloudFileWindow(string fileName, List<IStiRecentCloudFileStructureItem> list)
		{
			this.InitializeComponent();

			this.fileName = fileName;
            this.list = list;
			// The list is built before the replace option is checked, so any Checked handling
			// already finds the filled list box.
			if (list.Count > 1) this.BuildFiles();
			this.radioButtonReplaceExistingFile.IsChecked = true;

            // Localize runs after fileName is stored, because the title text is formatted from it.
            this.Localize();
		}
	}

	public partial class StiReplaceFileWindow : StiWindow
	{
		#region Fields
		private string fileName;
		#endregion

		#region Properties
		public bool IsReplaceExistsFile { get; private set; }
		#endregion

		#region Methods
		private void Localize()
		{
			this.Title = StiLocalization.Get("FormDesigner", "title");

			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

			this.labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), this.fileName);
			this.labelTitle1.Text = StiLocalization.Get("RecentFiles", "DoYouWantTo");
			this.radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
			this.radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
		}
		#endregion

		#region Events
		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			// As in the cloud dialog, anything other than a checked replace option means "save
			// with a different name".
			this.IsReplaceExistsFile = this.radioButtonReplaceExistingFile.IsChecked == true;
			this.DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close();
		}
		#endregion

		public StiReplaceFileWindow(string fileName)
		{
			this.InitializeComponent();

			// fileName must be assigned before Localize, which formats it into the title.
			this.fileName = fileName;

            this.Localize();
		}
	}
}
