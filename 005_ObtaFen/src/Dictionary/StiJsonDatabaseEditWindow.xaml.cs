using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiJsonDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiJsonDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Null means a new connection is being created. Otherwise it holds the edited connection's
        /// name, which lets an unchanged name pass the duplicate-name check.
        /// </summary>
        private string originalName;
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Set by any key press in a text box wired to TextBox_KeyDown. Once it is true, picking a
        /// file no longer replaces the name with one generated from the file name.
        /// </summary>
        private bool isNameChanged = false;
        /// <summary>
        /// Captured when the name box gains focus, so the alias follows a name edit only when both
        /// held the same text beforehand.
        /// </summary>
        private bool isEqualNameAlias = false;
        private NameValueCollection headers;
        #endregion

        #region Properties
        /// <summary>
        /// Combo index 1 maps to ChildToParent and any other index, including -1 when nothing is
        /// selected, maps to ParentToChild. This matches the order in which Localize adds the two
        /// items.
        /// </summary>
        public StiRelationDirection RelationDirection
        {
            get
            {
                if (this.comboBoxRelationDirection.SelectedIndex == 1)
                    return StiRelationDirection.ChildToParent;

                else
                    return StiRelationDirection.ParentToChild;
            }
            set
            {
                if (value == StiRelationDirection.ChildToParent)
                    this.comboBoxRelationDirection.SelectedIndex = 1;

                else
                    this.comboBoxRelationDirection.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets or sets a headers of the current request.
        /// </summary>
        public NameValueCollection Headers
        {
            get
            {
                return this.headers;
            }
            set
            {
                this.headers = value;
                // Assigning through the property keeps the header summary text in step with the
                // collection.
                this.UpdateStateHeadersText();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each call appends the two relation-direction items to the combo box again; the
        /// constructor makes the only call shown.
        /// </summary>
        public void Localize()
        {
            // The ampersand access-key markers are stripped from button captions, and the trailing
            // colon is stripped from the label texts.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathJsonData").Replace(":", "");

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            this.labelRelationDirection.Text = Loc.GetCleaned("FormDatabaseEdit", "RelationDirection");
            this.comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionParentToChild"));
            this.comboBoxRelationDirection.Items.Add(StiLocalization.Get("PropertyEnum", "RelationDirectionChildToParent"));

            // The inlines are cleared before a run is added, so the label holds exactly one run.
            this.labelGuidFileName.Inlines.Clear();
            this.labelGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));

            this.labelGuidWebName.Inlines.Clear();
            this.labelGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));
        }
        #endregion

        #region Methods.Gallery
        /// <summary>
        /// Group visibility is decided at once from the resource list, but the buttons are queued
        /// through the dispatcher and are created only after work already pending on the UI thread.
        /// The button whose resource name matches the link in the path box starts checked.
        /// </summary>
        private void BuildGallery()
        {
            var resources = this.GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var current = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);
                foreach (var resource in resources)
                {
                    // An exception while building one button is swallowed, so that resource is
                    // skipped and the remaining buttons are still added.
                    try
                    {
                        var button = this.CreateGalleryButton(resource.Name, this.GetImage(), resource);
                        button.IsChecked = current == resource.Name;
                        button.Click += this.Gallery_Click;
                        // A double-click raises Click first, which selects the resource, and then
                        // confirms the dialog through the OK handler.
                        button.MouseDoubleClick += this.ButtonOK_Click;
                        button.ToolTip = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "Resource"), resource.Name);

                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        /// <summary>
        /// A new Image is created for each button because a WPF element can have only one visual
        /// parent.
        /// </summary>
        private Image GetImage()
        {
            var image = StiControlsWpfImages.Dictionary.ResourceJson(StiImageSize.Large).ToImage();
            image.Margin = new Thickness(2);

            return image;
        }

        /// <summary>
        /// Makes the toggle buttons act like radio buttons: every other button is unchecked. If the
        /// clicked button is now checked, the path becomes that resource's link; unchecking it
        /// leaves the path as it was.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelResources.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton button && button.IsChecked == true && button.Tag is StiResource resource)
                this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
        }

        /// <summary>
        /// Builds an 80×80 toggle button. The image sits in the star-sized row 0 by default, and
        /// the name label, trimmed with an ellipsis, sits in the auto-sized row 1. The tag carries
        /// the resource for Gallery_Click.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var label = new TextBlock
            {
                Margin = new Thickness(2, 4, 2, 0),
                FontSize = 11,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            label.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(label);
            grid.Children.Add(image);

            var galleryButton = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };

            return galleryButton;
        }

        /// <summary>
        /// Only JSON resources with non-null content are offered, so an empty result collapses the
        /// whole resources group.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList()
                .Where(v => v.Type == StiResourceType.Json && v.Content != null).ToList();
        }
        #endregion

        #region Methods
        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            bool isNew = (this.textBoxPathData.Text.Length > 0) && !this.textBoxPathData.Text.StartsWithInvariant(@"resource://");
            this.buttonMoveToResource.IsEnabled = isNew;
        }

        private void UpdateStateHeadersText()
        {
            // No headers shows "[Not assigned]"-style text; one or more shows only a generic
            // "(Headers)" label, not the count.
            if (this.Headers.Count == 0)
                this.textBoxHeaders.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";

            else
                this.textBoxHeaders.Text = "(" + StiLocalization.Get("PropertyMain", "Headers") + ")";
        }
        #endregion

        #region Handlers
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // These name checks repeat the checks in ButtonOK_Click, so the dialog cannot close
            // with an empty or duplicate name.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            try
            {
                if (this.textBoxName.Text.ToLowerInvariant().StartsWithInvariant(@"resource://"))
                {
                    if ((this.designerControl != null) && (this.designerControl.Report != null))
                        this.designerControl.Report.IsModified = true;

                    this.DialogResult = true;
                    return;
                }

                // The resource name is based on the file name without its extension,
                // Unicode-normalized; for example C:\data\Orders.json gives "Orders".
                // CreateResourceName then adjusts it against the report's existing resources.
                var resourceName = StiNameCreation.CreateResourceName(
                    this.report,
                    Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());

                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());

                // An extension with no matching resource type ends the handler silently and keeps
                // the dialog open.
                if (resourceType == null)
                    return;

                var canBeMoved = true;
                // A file larger than the configured maximum asks for confirmation. Answering No
                // keeps the dialog open with focus on the path box, while Yes continues with the
                // move.
                if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(),
                        MessageBoxButton.YesNo, MessageBoxImage.Question, null);
                    if (result == MessageBoxResult.No)
                    {
                        this.textBoxPathData.Focus();
                        canBeMoved = false;
                    }
                }

                if (canBeMoved)
                {
                    // The whole file is read into memory and stored in the report. The path is
                    // then rewritten so that the connection points to the resource instead of the
                    // file.
                    var resource = new StiResource(resourceName, resourceName, (StiResourceType)resourceType, File.ReadAllBytes(this.textBoxPathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.textBoxPathData.Text = "resource://" + resourceName;

                    if ((this.designerControl != null) && (this.designerControl.Report != null))
                        this.designerControl.Report.IsModified = true;

                    this.DialogResult = true;
                }
            }
            catch
            {
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window without setting DialogResult, in the same way as Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so the gallery is built only on the first Loaded
            // event.
            this.Loaded -= this.This_Loaded;
            this.BuildGallery();
            this.textBoxName.Focus();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            #region Check Name
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // In edit mode, an unchanged name skips the existence check, so an existing connection
            // does not collide with itself.
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            #endregion

            this.error.Visibility = Visibility.Visible;

            if ((this.designerControl != null) && (this.designerControl.Report != null))
                this.designerControl.Report.IsModified = true;

            this.DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.DefaultExt = "JSON";
                openDialog.Filter = StiLocalization.Get("FileFilters", "JsonFiles");
                openDialog.RestoreDirectory = true;

                // The dialog starts in the folder and file of the current path only when that path
                // is a plain file path rather than a resource link.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant(@"resource://"))
                {
                    openDialog.InitialDirectory = Path.GetDirectoryName(this.textBoxPathData.Text);
                    openDialog.FileName = Path.GetFileName(this.textBoxPathData.Text);
                }
                if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var fileName = Path.GetFileNameWithoutExtension(openDialog.FileName).Normalize();

                    // A name is generated from the chosen file only for a new connection whose
                    // name the user has not typed. The alias is then always reset to match the
                    // name.
                    if (!this.isNameChanged && !this.IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(this.report, fileName);

                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = openDialog.FileName;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Together with LostFocus, this keeps the alias tracking the name only while the two
            // were equal when editing began.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key counts as a change, including keys such as Tab or arrow keys that do not
            // edit the text.
            this.isNameChanged = true;
        }

        private void ButtonHeaders_Click(object sender, RoutedEventArgs e)
        {
            // The header editor opens modally, owned by this window. Its result replaces the
            // current collection only when it is confirmed.
            var form = new StiHeadersEditWindow(this.Headers);
            form.Owner = this;

            if (form.ShowDialog() == true)
            {
                this.Headers = form.GetHeaders();
                this.UpdateStateHeadersText();
            }
        }
        #endregion

        #region Methods
        public StiJsonDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();

            // Inside the XAML designer, the constructor stops after InitializeComponent, so no
            // report or localization code runs there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            // When report is null, designerControl must be non-null, because its Report is used
            // instead.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.Localize();
            // The handler is attached after initialization, so the move button's enabled state is
            // first computed on the first later change to the path text.
            this.textBoxPathData.TextChanged += this.TextBoxPathData_TextChanged;
        }
        #endregion
    }
}
