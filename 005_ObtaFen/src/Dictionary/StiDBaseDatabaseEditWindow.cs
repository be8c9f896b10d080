/*
 * Drives a WPF dialog that defines a DBF connection by name, alias, path and code page, and can
 * embed the data in the report as resources. The constructor stores the report and original name,
 * localizes the labels and fills the code page list. Loading the window builds a gallery of
 * embedded DBF resources; picking one writes a resource link into the path box. OK only validates
 * the name, while "Move to resource" validates the same way and then either converts every DBF in
 * a folder into an XML and XSD resource pair, exposed through XmlDatabase, or embeds a single file
 * and rewrites the path as a resource link.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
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
#endregion

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDBaseDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Null when the dialog creates a new connection and the current name when editing one;
        /// IsEditMode and both name-uniqueness checks depend on this.
        /// </summary>
        private string originalName;
        private StiReport report;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Set by any key press in a text box and never reset, so a folder pick stops generating a
        /// connection name once the user has typed.
        /// </summary>
        private bool isNameChanged = false;
        /// <summary>
        /// Snapshot taken when the name box gains focus, telling LostFocus whether the alias should
        /// keep following the name.
        /// </summary>
        private bool isEqualNameAlias = false;
        #endregion

        #region Properties
        /// <summary>
        /// Filled only by the folder branch of the move-to-resource handler, with resource links to
        /// the generated XML data and XSD schema.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; }
        #endregion

        #region Methods
        public StiDBaseDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();

            // In the designer surface, runtime setup is skipped so the window can render without a
            // report.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            // When no report is passed, the designer's current report is used for name checks and
            // resources.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.Localize();

            // The names list is shown while the CodePage property reads codes by the same index,
            // so the two arrays are treated as parallel.
            this.comboBoxCodePage.ItemsSource = StiCsvHelper.CodePageNames;
            this.comboBoxCodePage.SelectedIndex = 0;

            // Keeps the "Move to resource" button's enabled state in step with every edit of the
            // path.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;
        }

        /// <summary>
        /// Maps the selected combo position to a code page number and back; the getter indexes the
        /// code array directly.
        /// </summary>
        public int CodePage
        {
            get
            {
                return StiCsvHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex];
            }
            set
            {
                for (int index = 0; index < StiCsvHelper.CodePageCodes.Length; index++)
                {
                    if (StiCsvHelper.CodePageCodes[index] == value)
                    {
                        this.comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }
                // If the value is not in the list, the selection is left as it was; only an empty
                // selection falls back to the first code page. Example: value missing and index 3
                // selected, index stays 3.
                if (this.comboBoxCodePage.SelectedIndex == -1) this.comboBoxCodePage.SelectedIndex = 0;
            }
        }

        #endregion

        #region Methods.Localization
        public void Localize()
        {
            // Removing "&" drops the accelerator marker from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            // Colons are stripped from these localized labels, while the schema labels below add
            // their own colon.
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");

            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace(":", "");

            this.groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            // Clearing the inlines first means calling Localize again replaces the text instead of
            // appending a second run.
            this.labelSchemaGuidFileName.Inlines.Clear();
            this.labelSchemaGuidFileName.Inlines.Add(new Run(Loc.GetMain("File") + ":"));

            this.labelSchemaGuidFolderName.Inlines.Clear();
            this.labelSchemaGuidFolderName.Inlines.Add(new Run(Loc.Get("Cloud", "RibbonButtonFolder") + ":"));

            this.labelSchemaGuidWebName.Inlines.Clear();
            this.labelSchemaGuidWebName.Inlines.Add(new Run(Loc.Get("FormColorBoxPopup", "Web") + ":"));
        }
        #endregion

        #region Methods.Helpers
        private void BuildGallery()
        {
            var resources = this.GetResources();

            // Visibility is set right away, but the buttons are queued on the dispatcher and
            // appear after the current layout work.
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The resource already linked in the path box is found so its button can start
                // checked.
                var resourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(this.textBoxPathData.Text);

                foreach (var resource in resources)
                {
                    // A resource whose button cannot be built is skipped, so the rest of the
                    // gallery still appears.
                    try
                    {
                        var button = this.CreateGalleryButton(resource.Name, StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceDbf(StiImageSize.Large)), resource);
                        button.IsChecked = resourceName == resource.Name;

                        button.Click += ButtonGallery_Click;
                        // A double-click first toggles the button, which fills the path, and then
                        // runs the OK handler to accept the choice.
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

        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            // The image is added without a row and so sits in the star-sized first row; the name
            // text takes the auto-sized second row.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlock = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            textBlock.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(textBlock);
            grid.Children.Add(image);

            var toggleButton = new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };
            return toggleButton;
        }

        private List<StiResource> GetResources()
        {
            // Only DBF resources that actually hold content are offered in the gallery.
            return this.report.Dictionary.Resources
                .ToList()
                .Where(v => v.Type == StiResourceType.Dbf && v.Content != null)
                .ToList();
        }

        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            // The button is disabled for an empty path and for a path that is already a resource
            // link.
            var isEnabled = this.textBoxPathData.Text.Length > 0 && !this.textBoxPathData.Text.StartsWith("resource://");
            this.buttonMoveToResource.IsEnabled = isEnabled;
        }
        #endregion

        #region Handlers
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            // Validation mirrors the OK handler: a blank name and a name used by another
            // connection both stop the move; keeping the original name while editing is allowed.
            e.Handled = true;

            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }

            if (this.textBoxName.Text != this.originalName && (StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text)))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }

            try
            {
                #region Folder
                // A path not ending in ".dbf" (compared case-insensitively) is treated as a folder
                // and every DBF in it is loaded.
                if (!this.textBoxPathData.Text.ToLowerInvariant().EndsWith(".dbf"))
                {
                    var list = StiUniversalDataLoader.LoadMutiple(this.report, this.textBoxPathData.Text, "*.dbf");
                    if (list != null)
                    {
                        DataSet ds = null;
                        foreach (var data in list)
                        {
                            try
                            {
                                // Each file is parsed with the chosen code page; files that fail
                                // or give no table are skipped, and the DataSet is created only
                                // once a table parses.
                                var table = StiDBaseHelper.GetTable(data.Array, this.CodePage, null);
                                if (table != null)
                                {
                                    if (ds == null) ds = new DataSet { EnforceConstraints = true };

                                    table.TableName = data.Name;

                                    ds.Tables.Add(table);
                                }
                            }
                            catch
                            {
                            }
                        }

                        // When no table parsed, nothing is embedded and no XmlDatabase is set, yet
                        // the dialog still closes with a true result.
                        if (ds != null)
                        {
                            // Resource names come from the last path segment plus "Xml" and "Xsd";
                            // for a folder "C:\Data\Sales" the bases are "SalesXml" and "SalesXsd"
                            // before CreateResourceName processes them.
                            var name = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xml");
                            var schemaName = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize() + "Xsd");

                            StiResource resource;
                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXml(stream);
                                stream.Flush();

                                // Declining the size prompt returns before either resource is
                                // added, and so does declining the schema prompt below, because
                                // both are added only after both streams pass.
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var dialogResult = StiMessageBox.Show(this,
                                        StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                                    if (dialogResult == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                resource = new StiResource(name, name, StiResourceType.Xml, stream.ToArray());
                            }

                            StiResource schemaResource;
                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXmlSchema(stream);
                                stream.Flush();

                                if (stream.Length >  StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var dialogResult = StiMessageBox.Show(this,
                                        StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                                    if (dialogResult == MessageBoxResult.No)
                                    {
                                        this.textBoxPathData.Focus();
                                        return;
                                    }
                                }

                                schemaResource = new StiResource(schemaName, schemaName, StiResourceType.Xsd, stream.ToArray());
                            }

                            ds.Dispose();

                            this.report.Dictionary.Resources.Add(resource);
                            this.report.Dictionary.Resources.Add(schemaResource);

                            // The new connection points at the embedded pair through resource
                            // links instead of the original folder.
                            this.XmlDatabase = new StiXmlDatabase
                            {
                                Name = this.textBoxName.Text,
                                Alias = this.textBoxAlias.Text,
                                PathData = "resource://" + name,
                                PathSchema = "resource://" + schemaName
                            };
                        }
                    }
                }
                #endregion

                #region File
                else
                {
                    // Paths that are already resource links are left untouched, and the dialog
                    // closes without embedding anything.
                    if (!this.textBoxPathData.Text.ToLowerInvariant().StartsWith("resource://"))
                    {
                        if (this.textBoxPathData.Text.ToLowerInvariant().EndsWith(".dbf"))
                        {
                            // In this case, move the source to the resource

                            var name = StiNameCreation.CreateResourceName(this.report, Path.GetFileNameWithoutExtension(this.textBoxPathData.Text).Normalize());
                            var resourceType = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(this.textBoxPathData.Text).ToLowerInvariant());
                            // An extension with no matching resource type ends the handler with
                            // the dialog still open.
                            if (resourceType == null) return;

                            var fileLength = new FileInfo(this.textBoxPathData.Text).Length;
                            // As in the folder branch, answering "Yes" for an oversized file embeds
                            // it all the same.
                            if (fileLength > StiOptions.Engine.ReportResources.MaximumSize)
                            {
                                var dialogResult = StiMessageBox.Show(this,
                                    StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                                if (dialogResult == MessageBoxResult.No)
                                {
                                    this.textBoxPathData.Focus();
                                    return;
                                }
                            }
                            {
                                var resource = new StiResource(name, name, resourceType.Value, File.ReadAllBytes(this.textBoxPathData.Text));
                                this.report.Dictionary.Resources.Add(resource);

                                // The path box now holds a link to the embedded copy; XmlDatabase
                                // is not set in this branch.
                                this.textBoxPathData.Text = "resource://" + name;
                            }
                        }
                    }
                }
                #endregion

                // Marks the designer's report as modified so the added resources or connection
                // count as unsaved changes.
                if (this.designerControl != null && this.designerControl.Report != null)
                    this.designerControl.Report.IsModified = true;

                // Any exception during loading, writing or reading the file is swallowed, leaving
                // the dialog open with no message.
                this.DialogResult = true;
            }
            catch
            {
            }
        }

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
            // Unsubscribing makes the gallery build only on the first load.
            this.Loaded -= This_Loaded;
            this.BuildGallery();
            this.textBoxName.Focus();
        }

        private void ButtonGallery_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking every other toggle makes the gallery behave like a single-choice group.
            this.wrapPanelResources.Children.Cast<Control>()
                .Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton button)
            {
                // Unchecking a button leaves the path text as it was; only a checked button writes
                // a resource link.
                if (button.IsChecked == true)
                {
                    if (button.Tag is StiResource resource)
                        this.textBoxPathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the move-to-resource checks, but the duplicate-name error here does not move
            // focus back to the name box.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;

                return;
            }

            // OK only validates and closes; reading the fields back into a connection is left to
            // the caller.
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            this.DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Folder dialog
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The browser opens at the parent directory of the current path unless the path is
                // empty or a resource link.
                if (!string.IsNullOrEmpty(this.textBoxPathData.Text) && !this.textBoxPathData.Text.StartsWith("resource://"))
                    dialog.SelectedPath = Path.GetDirectoryName(this.textBoxPathData.Text);

                var result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // The picked folder's last segment seeds the name, for example "C:\Data\Sales"
                    // gives "Sales" before CreateConnectionName processes it.
                    var resourceName = Path.GetFileNameWithoutExtension(dialog.SelectedPath).Normalize();

                    // A name is generated only for a new connection whose name the user has not
                    // typed.
                    if (!this.isNameChanged && !this.IsEditMode())
                    {
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(this.report, resourceName);
                    }

                    // The alias is always reset to match the name after a folder is picked.
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = dialog.SelectedPath;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Alias and name being equal on entry means the alias is treated as following the
            // name.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias is copied only when it matched the name before editing, so a custom alias
            // survives.
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, including navigation keys, counts as a change and blocks later automatic
            // naming.
            this.isNameChanged = true;
        }
        #endregion
    }
}
