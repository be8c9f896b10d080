using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Helpers;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiGisDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Name passed in by the caller. Null means a new source is being created (see IsEditMode).
        /// Otherwise it lets the unchanged name pass the uniqueness check.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Name text captured when the name box gets focus. On LostFocus it decides whether the
        /// alias still mirrors the name.
        /// </summary>
        private string oldValue;
        private StiReport report;
        /// <summary>
        /// Set by any key press in a box using TextBox_KeyDown. Once true, browsing for a file no
        /// longer overwrites the name with a generated one.
        /// </summary>
        private bool isNameChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Raw separator text. Its box is visible only while the data type is WKT.
        /// </summary>
        public string Separator
        {
            get { return this.textBoxSeparator.Text; }
            set { this.textBoxSeparator.Text = value; }
        }

        /// <summary>
        /// Index 0 maps to Wkt and any other index, including -1 when nothing is selected, maps to
        /// GeoJson. The setter applies the inverse mapping.
        /// </summary>
        public StiGisDataType DataType
        {
            get { return this.comboBoxDataType.SelectedIndex == 0 ? StiGisDataType.Wkt : StiGisDataType.GeoJson; }
            set { this.comboBoxDataType.SelectedIndex = (value == StiGisDataType.Wkt) ? 0 : 1; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The combo items are added here in the order WKT, GeoJson, which is the order the
        /// DataType index mapping depends on. The constructor calls this once.
        /// </summary>
        public void Localize()
        {
            labelName.Text = StiLocalization.Get("Report", "LabelName");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathGisData");
            labelSeparator.Text = Loc.GetCleaned("Export", "Separator");
            labelDataType.Text = Loc.GetCleaned("PropertyMain", "DataType");
            this.comboBoxDataType.Items.Add("WKT");
            this.comboBoxDataType.Items.Add("GeoJson");

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            // Replaces the '&' mnemonic marker in localized text with '_', which WPF uses for
            // access keys.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
        }

        public StiGisDatabaseEditWindow(StiReport report, string originalName)
        {
            this.InitializeComponent();

            // Inside the XAML designer no report is available, so construction stops once the
            // controls exist.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.report = report;
            this.originalName = originalName;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            Name = StiWindowHelper.GetName(this);

            //Set Focus
            this.tbName.Focus();

            Localize();

            // Keeps the enabled state of "Move to resource" in step with every edit of the path.
            bePathData.TextChanged += OnPathDataTextChanged;
        }

        /// <summary>
        /// Hides the resources group when the report has no usable GIS resources. The buttons are
        /// created in a dispatcher callback, so they appear after the current work finishes. The
        /// button whose resource name matches the name parsed from the current path starts checked.
        /// A resource whose button throws while being built is skipped, and the rest are still
        /// added.
        /// </summary>
        private void BuildGallery()
        {
            var resources = GetResources();
            groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                var resourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.bePathData.Text);
                foreach (var resource in resources)
                {
                    try
                    {
                        var btn = CreateGalleryButton(resource.Name, GetImage("GIS"), resource);
                        btn.IsChecked = resourceName == resource.Name;
                        btn.Click += Gallery_Click;
                        // A double-click runs the same validation as OK. The clicks before it have
                        // already put the resource link into the path.
                        btn.MouseDoubleClick += ButtonOk_Click;
                        btn.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";
                        wrapPanelResources.Children.Add(btn);
                    }
                    catch
                    {
                    }
                }
            }));
        }

        /// <summary>
        /// Looks up the image "Resource" plus the given text, for example "GIS" gives
        /// "ResourceGIS", at medium size, and adds a 2-pixel margin.
        /// </summary>
        private Image GetImage(string textType)
        {
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName($"Resource{textType}", StiImageSize.Medium));
            image.Margin = new System.Windows.Thickness(2);

            return image;
        }

        /// <summary>
        /// Makes the toggle buttons act as a single-choice group by unchecking every button except
        /// the clicked one. If the clicked button ends up unchecked, the path is left unchanged.
        /// </summary>
        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            wrapPanelResources.Children
                .Cast<Control>()
                .Where(c => c is StiToggleButton && c != (UIElement)sender)
                .Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => { c.IsChecked = false; });

            if (sender is StiToggleButton btn && btn.IsChecked == true && btn.Tag is StiResource resource)
            {
                bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            }
        }

        /// <summary>
        /// Builds an 80x80 toggle with the image in the star-sized top row and the name, trimmed
        /// with an ellipsis, in the auto-sized bottom row. The tag carries the resource that
        /// Gallery_Click reads.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, System.Windows.Controls.Image image, object tag)
        {
            var grid = new Grid();

            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlock = new TextBlock { Text = name, FontSize = 11, Margin = new System.Windows.Thickness(2, 4, 2, 0), TextTrimming = TextTrimming.CharacterEllipsis };
            textBlock.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(textBlock);

            // No row is set, so the image goes into row 0 above the text.
            grid.Children.Add(image);

            var btn = new StiToggleButton()
            {
                Margin = new System.Windows.Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };

            return btn;
        }

        private List<StiResource> GetResources()
        {
            // Only resources of GIS type that have content are offered.
            return this.report.Dictionary.Resources.ToList().Where(v => (v.Type == StiResourceType.Gis) && (v.Content != null)).ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var enabled = this.bePathData.Text.Length > 0 && !this.bePathData.Text.StartsWithInvariant("resource://");
            this.buttonMoveToResource.IsEnabled = enabled;
        }

        /// <summary>
        /// Shows the separator only for WKT. It clears the path when its extension belongs to the
        /// other type, so "map.json" is cleared on switching to WKT. Other paths, including
        /// resource links, are kept.
        /// </summary>
        void ComboBoxDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (this.DataType == StiGisDataType.Wkt)
            {
                labelSeparator.Visibility = Visibility.Visible;
                textBoxSeparator.Visibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(bePathData.Text) && this.bePathData.Text.ToLowerInvariant().EndsWith(".json"))
                {
                    this.bePathData.Text = string.Empty;
                }
            }
            else
            {
                labelSeparator.Visibility = Visibility.Collapsed;
                textBoxSeparator.Visibility = Visibility.Collapsed;
                if (!string.IsNullOrEmpty(bePathData.Text) && this.bePathData.Text.ToLowerInvariant().EndsWith(".wkt"))
                {
                    this.bePathData.Text = string.Empty;
                }
            }
        }

        void OnPathDataTextChanged(object sender, TextChangedEventArgs e)
        {
            this.UpdateMoveToResourceState();
        }

        #endregion

        #region Handlers
        /// <summary>
        /// Runs the same name checks as OK. A path that is already a resource link just closes the
        /// dialog. Otherwise the file becomes a new report resource. An extension with no known
        /// resource type, or any exception, leaves the dialog open with nothing added.
        /// </summary>
        void OnMoveToResourceClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            // Keeping the original name passes, so an existing source can be saved without
            // renaming it.
            if ((this.tbName.Text != this.originalName) && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                ErrorProviderHelper.ShowError(this.tbName, this, Helpers.StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }
            try
            {
                if (this.bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://"))
                {
                    this.DialogResult = true;
                    return;
                }

                // The resource name comes from the file name without its extension. It is
                // Unicode-normalized and made unique within the report.
                var resourceName = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.bePathData.Text).Normalize());
                var resType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.bePathData.Text).ToLowerInvariant());
                if (resType == null)
                {
                    return;
                }
                bool readFile = true;
                var fileInfo = new FileInfo(this.bePathData.Text);
                // For a file larger than the configured maximum, the user is asked first.
                // Answering No cancels the move and the dialog stays open.
                if (fileInfo.Length > StiOptions.Engine.ReportResources.MaximumSize)
                {
                    var message = StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded");

                    var dr = Stimulsoft.Controls.Wpf.StiMessageBox.Show(this, message, StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Warning);

                    if (dr == MessageBoxResult.No)
                    {
                        readFile = false;
                    }
                }

                if (readFile)
                {
                    // The whole file is read into memory, and the generated name serves as both
                    // the resource's name and its alias.
                    var resource = new StiResource(resourceName, resourceName, resType.Value, File.ReadAllBytes(this.bePathData.Text));
                    this.report.Dictionary.Resources.Add(resource);
                    this.bePathData.Text = "resource://" + resourceName;
                    this.DialogResult = true;
                }
            }
            catch
            {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BuildGallery();
        }

        /// <summary>
        /// Remembers the name as it was before editing, for the comparison made on LostFocus.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        /// <summary>
        /// The alias follows the new name only if it equalled the old one, so a custom alias
        /// survives. For example, with name "Map" and alias "Map", editing the name to "World"
        /// makes the alias "World", but an alias of "Countries" stays as it is.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.oldValue == this.tbAlias.Text)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            if ((this.tbName.Text != this.originalName) && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                ErrorProviderHelper.ShowError(this.tbName, this, Helpers.StiFieldChecker.NameExists(this.tbName.Text));
                return;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// The file filter follows the data type. A current file path, but not a resource link,
        /// seeds the starting folder and file. After a pick, a name is generated from the file name
        /// only for a new source whose name the user has not typed. The alias is then set to the
        /// name.
        /// </summary>
        private void OnPathDataClick(object sender, RoutedEventArgs e)
        {
            using (var ofd = new System.Windows.Forms.OpenFileDialog())
            {
                if (this.DataType == StiGisDataType.Wkt)
                {
                    ofd.DefaultExt = "wkt";
                    ofd.Filter = "Wkt files|*.wkt";
                }
                else
                {
                    ofd.DefaultExt = "json";
                    ofd.Filter = "GeoJSON files|*.json";
                }
                ofd.RestoreDirectory = true;

                if (!string.IsNullOrEmpty(this.bePathData.Text) && !this.bePathData.Text.StartsWithInvariant("resource://"))
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(this.bePathData.Text);
                    ofd.FileName = Path.GetFileName(this.bePathData.Text);
                }

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var name = Path.GetFileNameWithoutExtension(ofd.FileName).Normalize();

                    if (!this.isNameChanged && !IsEditMode())
                    {
                        this.tbName.Text = StiNameCreation.CreateConnectionName(this.report, name);
                    }

                    tbAlias.Text = this.tbName.Text;
                    this.bePathData.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// When the name box is where focus was lost, the alias is copied from the name whatever
        /// its previous value.
        /// </summary>
        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        /// <summary>
        /// Any key press marks the name as edited by the user, which stops OnPathDataClick from
        /// generating one.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
        #endregion
    }
}
