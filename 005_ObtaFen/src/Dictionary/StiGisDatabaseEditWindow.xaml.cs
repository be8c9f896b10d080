/*
 * Edits one GIS data connection for a report: its name, alias, the path to WKT or GeoJSON data, a
 * separator and the data type. The constructor takes the designer control, an optional report and
 * the original name, which is null when creating a new entry. When the window loads it builds a
 * gallery of the report's GIS resources, and clicking one writes a resource link into the path
 * box. The browse button fills the path and can generate a name, and move-to-resource embeds the
 * chosen file as a report resource. The path box text ties these together: it drives gallery
 * preselection and whether the move button is enabled.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;

#endregion Using

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiGisDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiGisDatabaseEditWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Null means a new entry (see IsEditMode); otherwise the name being edited, which the
        /// uniqueness checks let the entry keep.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Source of the GIS resources listed in the gallery, target of new resources, and the
        /// scope for name uniqueness checks.
        /// </summary>
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Set on any key press in the name box, so a later file pick no longer replaces a name the
        /// user typed.
        /// </summary>
        private bool isNameChanged = false;
        /// <summary>
        /// Records, when the name box gains focus, whether the alias still mirrors the name, so
        /// that leaving the box can carry the edit over.
        /// </summary>
        private bool isEqualNameAlias = false;

        #endregion

        #region Properties

        public string Separator
        {
            get
            {
                return textBoxSeparator.Text;
            }
            set
            {
                textBoxSeparator.Text = value;
            }
        }

        public StiGisDataType DataType
        {
            get
            {
                // Index 0 reads as Wkt; every other index, including -1 when nothing is selected,
                // reads as GeoJson.
                return comboBoxDataType.SelectedIndex != 0 ? StiGisDataType.GeoJson : StiGisDataType.Wkt;
            }
            set
            {
                // Any value other than Wkt selects index 1, matching the two items Localize adds
                // in that order.
                comboBoxDataType.SelectedIndex = value != StiGisDataType.Wkt ? 1 : 0;
            }
        }

        #endregion

        #region Methods

        public StiGisDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();

            // In the XAML designer the constructor stops here, leaving report and name fields
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            // Falls back to the designer's report when no report is passed.
            this.report = report != null ? report : designerControl.Report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            Localize();

            // The move-to-resource button is recomputed only when the path text changes, including
            // changes made in code such as after browsing or picking a resource.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }

        public void Localize()
        {
            // Ampersand characters are stripped from the localized button captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathGisData").Replace(":", "");
            this.labelSeparator.Text = Loc.GetCleaned("Export", "Separator").Replace(":", "");
            this.labelDataType.Text = Loc.GetCleaned("PropertyMain", "DataType").Replace(":", "");

            // Item order matters: WKT must be index 0 and GeoJson index 1 for the DataType
            // property to map correctly.
            this.comboBoxDataType.Items.Add("WKT");
            this.comboBoxDataType.Items.Add("GeoJson");

            // The sample path follows whatever DataType reads right now;
            // ComboBoxDataType_SelectionChanged keeps it in step later.
            this.labelSchemaPath.Text = this.DataType == StiGisDataType.Wkt ? "c:\\file.wkt" : "c:\\file.json";
            // Inlines are cleared before adding so a repeated Localize call does not stack a
            // second Run.
            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));
            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
        }

        /// <summary>
        /// Shows the resources group only when at least one GIS resource exists, then fills the
        /// wrap panel with one toggle button per resource.
        /// </summary>
        private void BuildGallery()
        {
            var resources = this.GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            // Button creation is queued on the dispatcher, so it runs after the Loaded handler
            // that calls this method has returned.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The resource name parsed from the current path is compared with each resource
                // name to preselect the matching tile when editing.
                var resourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);

                foreach (var resource in resources)
                {
                    // If building one tile throws, that tile is skipped and the remaining ones are
                    // still added.
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage(), resource);
                        button.IsChecked = resourceName == resource.Name;
                        button.Click += Gallery_Click;
                        // A double-click first toggles the tile, which fills the path through
                        // Gallery_Click, and then runs the OK handler to confirm in one gesture.
                        button.MouseDoubleClick += ButtonOK_Click;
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
        /// Returns a new Image on every call because a WPF element can have only one visual parent,
        /// so each tile needs its own.
        /// </summary>
        private Image GetImage()
        {
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceGis(StiImageSize.Large));
            image.Margin = new Thickness(2);
            return image;
        }

        /// <summary>
        /// Makes the toggle buttons behave as a single choice: every other tile is unchecked, and
        /// the path changes only if the clicked tile ends up checked, so unchecking a tile leaves
        /// the path as it was.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelResources.Children.Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton it)
            {
                if (it.IsChecked.GetValueOrDefault())
                {
                    if (it.Tag is StiResource resource)
                    {
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an 80 by 80 tile with the image in a star row filling the top and the name in an
        /// auto row below, trimmed with an ellipsis; the tag carries the StiResource that
        /// Gallery_Click reads.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var container = new Grid();

            // rows
            container.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            container.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            // text
            var textBlock = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            // Only the text gets a row; the image stays in the default row 0.
            textBlock.SetValue(Grid.RowProperty, 1);

            // adding items
            container.Children.Add(textBlock);
            container.Children.Add(image);

            var button = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = container,
                Width = 80,
                Height = 80,
                Tag = tag
            };

            return button;
        }

        /// <summary>
        /// Only GIS resources that actually have content are listed; empty entries get no tile.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Gis && v.Content != null).ToList();
        }

        /// <summary>
        /// A non-null original name means an existing connection is being edited.
        /// </summary>
        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var isEnabled = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Shows the separator only for WKT and clears a path whose extension belongs to the other
        /// format; lowercasing first means "C:\A.JSON" is also cleared when switching to WKT.
        /// </summary>
        private void ComboBoxDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataType == StiGisDataType.Wkt)
            {
                this.labelSeparator.Visibility = Visibility.Visible;
                this.textBoxSeparator.Visibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && this.textBoxPathData.Text.ToLowerInvariant().EndsWith(".json"))
                    this.textBoxPathData.Text = string.Empty;
            }
            else
            {
                this.labelSeparator.Visibility = Visibility.Collapsed;
                this.textBoxSeparator.Visibility = Visibility.Collapsed;
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && this.textBoxPathData.Text.ToLowerInvariant().EndsWith(".wkt"))
                    this.textBoxPathData.Text = string.Empty;
            }

            this.labelSchemaPath.Text = this.DataType == StiGisDataType.Wkt ? "c:\\file.wkt" : "c:\\file.json";
        }

        #endregion

        #region Handlers

        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        /// <summary>
        /// Validates the name in the same way as OK, then embeds the file at the path as a new
        /// report resource, replaces the path with its resource link, marks the report modified and
        /// closes the dialog with a true result.
        /// </summary>
        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }

            // A name equal to the original name passes, so editing without renaming is not
            // reported as a duplicate.
            if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }

            try
            {
                if (this.textBoxName.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    if (designerControl != null && designerControl.Report != null)
                        designerControl.Report.IsModified = true;

                    this.DialogResult = true;
                    return;
                }

                // The resource name comes from the file name without its extension, passed through
                // Unicode normalization and made unique within the report.
                var name = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                var resType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());

                // An extension with no known resource type returns silently and leaves the dialog
                // open.
                if (!resType.HasValue) return;

                var canMove = true;

                // For a file larger than the configured maximum the user is asked; answering No
                // refocuses the path and keeps the dialog open, while Yes continues.
                if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var res = StiMessageBox.Show(this,
                        StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"),
                        StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                    if (res == MessageBoxResult.No)
                    {
                        this.textBoxPathData.Focus();
                        canMove = false;
                    }
                }

                if (canMove)
                {
                    // The same generated name serves as both name and alias, and the whole file is
                    // read into memory as the resource content.
                    var resource = new StiResource(name, name, resType.Value, File.ReadAllBytes(this.textBoxPathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.textBoxPathData.Text = $"resource://{name}";
                    if (designerControl != null && designerControl.Report != null)
                        designerControl.Report.IsModified = true;

                    this.DialogResult = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escape closes without setting DialogResult, so a modal ShowDialog returns false.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing ensures the gallery is built only once even if Loaded is raised again.
            this.Loaded -= This_Loaded;

            BuildGallery();
            this.textBoxName.Focus();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rejects a name that is empty after trimming, or one that already exists unless it equals
        /// the original; each error is shown in the error text and focus returns to the name box.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Visible;

            if (designerControl != null && designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // Setting DialogResult on a modal window closes it, and ShowDialog returns true.
            this.DialogResult = true;
        }

        /// <summary>
        /// The file filter follows the current DataType; an existing file path preselects its
        /// folder and file name, while a resource link is skipped because it is not a file system
        /// path.
        /// </summary>
        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                if (this.DataType == StiGisDataType.Wkt)
                {
                    dialog.DefaultExt = "wkt";
                    dialog.Filter = "Wkt files|*.wkt";
                }
                else
                {
                    dialog.DefaultExt = "json";
                    dialog.Filter = "GeoJSON files|*.json;*.geojson";
                }

                dialog.RestoreDirectory = true;

                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.textBoxPathData.Text);
                    dialog.FileName = Path.GetFileName(this.textBoxPathData.Text);
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var fileName = Path.GetFileNameWithoutExtension(dialog.FileName).Normalize();

                    // A name is generated only for a new entry whose name box was never typed in;
                    // picking "Europe.wkt" builds a unique connection name from "Europe".
                    if (!this.isNameChanged && !IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(report, fileName);

                    // After every successful pick the alias is overwritten with the name, whether
                    // or not the name itself changed.
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = dialog.FileName;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        /// <summary>
        /// The alias follows the name only if the two were equal when editing began, so a custom
        /// alias is kept.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }

        #endregion
    }
}
