using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Print;
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report;
using System.Linq;
using System.Windows.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Base;
using ObtaFen.Images;
using System.Windows.Documents;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudGisDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudGisDatabaseEditWindow : Stimulsoft.Report.Wpf.ControlsV2.StiWindow
    {
        #region IPriviVelEditForm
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

        /// <summary>
        /// Only index 0 reads as WKT, so any other index, including -1 with nothing selected, reads
        /// as GeoJSON. The setter writes 0 for WKT and 1 for any other value.
        /// </summary>
        public StiGisDataType DataType
        {
            get
            {
                if (comboBoxDataType.SelectedIndex != 0)
                    return StiGisDataType.GeoJson;

                return StiGisDataType.Wkt;
            }
            set
            {
                comboBoxDataType.SelectedIndex = value == StiGisDataType.Wkt ? 0 : 1;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The combo box items are added here rather than in markup, so the DataType indices 0 and
        /// 1 only mean WKT and GeoJSON once this has run. The constructor calls it before any other
        /// code uses DataType.
        /// </summary>
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathGisData").Replace(":", "");
            this.labelSeparator.Text = Loc.GetCleaned("Export", "Separator").Replace(":", "");

            this.labelDataType.Text = Loc.GetCleaned("PropertyMain", "DataType").Replace(":", "");

            this.comboBoxDataType.Items.Add("WKT");
            this.comboBoxDataType.Items.Add("GeoJson");

            // The sample path follows whatever index the combo box holds just after its two items
            // are added. ComboBoxDataType_SelectionChanged updates the same label when the type
            // changes.
            this.labelSchemaPath.Text = this.DataType == StiGisDataType.Wkt ? "c:\\file.wkt" : "c:\\file.json";

            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));
            
            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");
        }
        #endregion

        #region Methods
        /// <summary>
        /// The resource list and the group's visibility are worked out at once, but the buttons are
        /// created later through the dispatcher. The current path is therefore read only when that
        /// queued work runs, not when this method is called.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                var fileName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);
                foreach (var resource in resources)
                {
                    // A resource whose button fails to build is skipped without any message, and
                    // the rest of the gallery is still built.
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage(), resource);
                        button.IsChecked = fileName == resource.Name;
                        button.Click += Gallery_Click;
                        // Double-clicking a resource runs the same validation and close as
                        // pressing OK.
                        button.MouseDoubleClick += ButtonOK_Click;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";

                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        private System.Windows.Controls.Image GetImage()
        {
            var image = StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Resource32.ResourceGis());
            image.Margin = new Thickness(2);
            return image;
        }

        /// <summary>
        /// Makes the gallery act like a group of radio buttons by unchecking every other toggle
        /// button first. The path is rewritten only when the clicked button ends up checked.
        /// Unchecking the current button leaves the path as it was.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            this.wrapPanelResources.Children.Cast<Control>().Where(c => c is GalleryToggleButton && c != sender).Cast<GalleryToggleButton>().ToList().ForEach(c => c.IsChecked = false);

            var button = sender as GalleryToggleButton;
            if (button != null)
            {
                if (button.IsChecked == true)
                {
                    StiResource resource = button.Tag as StiResource;
                    if (resource != null)
                    {
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        private GalleryToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var button = new GalleryToggleButton
            {
                Margin = new Thickness(4, 0, 0, 4), 
                Icon = image, Text = name, 
                Tag = tag
            };

            return button;
        }

        /// <summary>
        /// Keeps only resources of the GIS type that have content, so an empty resource never shows
        /// in the gallery.
        /// </summary>
        private List<StiResource> GetResources()
        {
            return this.report.Dictionary.Resources.ToList().Where(r => r.Type == StiResourceType.Gis && r.Content != null).ToList();
        }

        /// <summary>
        /// A non-null original name means an existing connection is being edited.
        /// ButtonPathData_Click then stops replacing the name with a generated one.
        /// </summary>
        private bool IsEditMode()
        {
            return originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var isEnabled = this.textBoxPathData.Text.Length > 0 && 
                !this.textBoxPathData.Text.StartsWithInvariant("resource://");

            this.buttonMoveToResource.IsEnabled = isEnabled;
        }

        #endregion

        #region Handlers
        #region Window
        /// <summary>
        /// The separator is only used for WKT, so it is hidden for GeoJSON. The path is cleared
        /// when its extension belongs to the other type. The check is case-insensitive, so
        /// "Roads.JSON" is cleared when switching to WKT.
        /// </summary>
        private void ComboBoxDataType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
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

        private void TextBoxPathData_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        /// <summary>
        /// Turns a local file into a report resource and points the path at it. A new resource is
        /// added on every successful run.
        /// </summary>
        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            #region Validating
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Check for duplicate name only if it is changed
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            #endregion

            try
            {
                // This branch tests the name box, not the path box. It only marks the report as
                // modified and closes, without adding a resource.
                if (this.textBoxName.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    if (designerControl != null && designerControl.Report != null)
                        designerControl.Report.IsModified = true;

                    DialogResult = true;
                }
                else
                {
                    // The key starts from the file name without its extension. CreateResourceName
                    // then makes it unique in the report, so "C:\Maps\Roads.wkt" gives a key based
                    // on "Roads". An extension with no matching resource type ends the handler
                    // with no message.
                    var key = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                    var type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                    if (!type.HasValue) return;

                    var move = true;
                    // FileInfo.Length throws for a file that does not exist. The catch below then
                    // swallows it, so the click does nothing visible.
                    if (new FileInfo(this.textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                    {
                        var result = Stimulsoft.Report.Wpf.StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        // Answering No keeps the dialog open with focus on the path box. Answering
                        // Yes embeds the file even though it is over the configured maximum size.
                        if (result == MessageBoxResult.No)
                        {
                            this.textBoxPathData.Focus();
                            move = false;
                        }
                    }

                    if (move)
                    {
                        var resource = new StiResource(key, key, type.Value, File.ReadAllBytes(this.textBoxPathData.Text));
                        this.report.Dictionary.Resources.Add(resource);

                        // The path now points at the embedded copy instead of the disk file.
                        this.textBoxPathData.Text = "resource://" + key;

                        if (designerControl != null && designerControl.Report != null)
                            designerControl.Report.IsModified = true;

                        DialogResult = true;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region TextBox
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// The handler removes itself, so the gallery is built only once even if Loaded fires
        /// again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= new RoutedEventHandler(This_Loaded);
            BuildGallery();
            this.textBoxName.Focus();
        }
        #endregion

        #region Button
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Uses the same name rules as ButtonMoveToResource_Click but builds its messages from the
        /// localized format strings directly. Setting DialogResult to true closes the window and
        /// gives its caller a true result.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            #region Validating
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Check for duplicate name only if it is changed
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }            
            #endregion
            
            this.error.Visibility = Visibility.Visible;

            if (designerControl != null && designerControl.Report != null)
                designerControl.Report.IsModified = true;

            DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The filter follows the current data type. GeoJSON accepts both ".json" and
            // ".geojson" files.
            using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                if (this.DataType == StiGisDataType.Wkt)
                {
                    openFileDialog.DefaultExt = "wkt";
                    openFileDialog.Filter = "Wkt files|*.wkt";
                }
                else
                {
                    openFileDialog.DefaultExt = "json";
                    openFileDialog.Filter = "GeoJSON files|*.json;*.geojson";
                }

                openFileDialog.RestoreDirectory = true;

                // A resource link is not a file path, so the dialog opens in its default folder in
                // that case. Otherwise it opens in the current file's folder with that file
                // preselected.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(this.textBoxPathData.Text);
                    openFileDialog.FileName = Path.GetFileName(this.textBoxPathData.Text);
                }

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var name = Path.GetFileNameWithoutExtension(openFileDialog.FileName).Normalize();
                    // A name is generated from the file only while the user has not typed in a
                    // text box wired to TextBox_KeyDown and no existing connection is being
                    // edited. The alias is then always set to match the name.
                    if (!this.isNameChanged && !IsEditMode())
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(report, name);

                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Records whether the alias still equals the name, so the alias can follow a rename. For
        /// example, with both set to "Roads", changing the name to "Rivers" also changes the alias
        /// on leaving the box. An alias of "Road map" stays as it is.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// Any key press routed here counts as a manual edit. After that, choosing a file no longer
        /// overwrites the name.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
        #endregion
        #endregion

        /// <summary>
        /// The report argument is used when given, otherwise the designer's report. A null original
        /// name means a new connection is being created.
        /// </summary>
        public StiCloudGisDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            InitializeComponent();

            // In the visual designer, the setup below is skipped, so no report or localized text
            // is needed there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) 
                return;

            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            HelpUrl = "user-manual/data_data_dictionary_connection.htm";

            Localize();

            // This is subscribed after Localize, so the Move to Resource button is first refreshed
            // when the path text changes.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }

        #region Fields
        /// <summary>
        /// Receives new resources and is searched for name clashes and GIS resources.
        /// </summary>
        StiReport report;
        /// <summary>
        /// May be null. Each IsModified update checks it first.
        /// </summary>
        StiDesignerControl designerControl;
        /// <summary>
        /// Set by any key press in TextBox_KeyDown and never reset in this window.
        /// </summary>
        private bool isNameChanged = false;
        private bool isEqualNameAlias = false;
        /// <summary>
        /// Null when creating a connection. The duplicate-name checks compare the current name
        /// against it.
        /// </summary>
        private string originalName;
        #endregion
    }
}
