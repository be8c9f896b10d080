/*
 * Edits a dBase (DBF) connection for a report. It collects a name, an alias, a data path and a
 * code page, and lists the report's DBF resources as toggle buttons; choosing one writes a
 * resource hyperlink into the path box. The OK button and a double-click on a gallery button run
 * the same name checks before the window closes with a true result. The move-to-resource action
 * copies local data into the report's resources: a single .dbf file becomes one resource, while
 * any other path is loaded with a *.dbf pattern and stored as paired XML and XSD resources
 * described by XmlDatabase. Focus, key and text-changed handlers keep the name, alias and path
 * fields in step.
 */
#region Using directives
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;
using FontFamily = System.Windows.Media.FontFamily;
using Application = System.Windows.Application;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Helpers;
using System.Data;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Forms;
using Stimulsoft.Controls.Wpf.Helpers;
using Newtonsoft.Json.Bson;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Control = System.Windows.Controls.Control;
using StiWindow = Stimulsoft.Controls.Wpf.ControlsV3.StiWindow;
using StiToggleButton = Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton;
using ErrorProviderHelper = Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiDBaseDatabaseEditWindow.xaml
    /// </summary>
    public partial class StiDBaseDatabaseEditWindow : StiWindow
    {
        #region Properties

        /// <summary>
        /// Name of the connection being edited, or null when a new one is being created. IsEditMode
        /// reads it, and the duplicate-name checks skip a name equal to it, so keeping the same
        /// name is not reported as taken.
        /// </summary>
        private string originalName;

        /// <summary>
        /// Set only when move-to-resource converts a set of DBF files into XML and XSD resources;
        /// in every other path it stays null.
        /// </summary>
        public StiXmlDatabase XmlDatabase
        {
            get;
            private set;
        }

        /// <summary>
        /// Name text captured when the name box gains focus, so that TextBoxName_LostFocus can tell
        /// whether the alias still mirrored the old name.
        /// </summary>
        private string oldValue = null;

        private StiReport report = null;

        /// <summary>
        /// Set by any key press routed to TextBox_KeyDown; once true, choosing a folder no longer
        /// overwrites the name with a generated one.
        /// </summary>
        private bool isNameChanged = false;

        #endregion

        public StiDBaseDatabaseEditWindow(StiReport report, string originalName)
        {
            InitializeComponent();

            // In the designer, only the XAML is built; the report, localization and code-page list
            // are not set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.report = report;
            this.originalName = originalName;

            HelpUrl = Help.StiHelpProvider.Designer.DictionaryConnection;

            Name = StiWindowHelper.GetName(this);

            tbName.Focus();

            Localize();

            // Selecting index 0 here keeps the CodePage getter from indexing row -1 before the
            // user picks anything.
            comboBoxCodePage.ItemsSource = StiDBaseHelper.CodePageNames;
            comboBoxCodePage.SelectedIndex = 0;
            // Subscribed last, so the move-to-resource button state is first computed when the
            // path text next changes.
            bePathData.TextChanged += OnPathDataTextChanged;
        }

        /// <summary>
        /// Maps the combo box selection to a code page number. CodePageCodes is a two-dimensional
        /// table whose rows follow the combo items and whose column 1 holds the number passed to
        /// StiDBaseHelper.GetTable.
        /// </summary>
        public int CodePage
        {
            get
            {
                return StiDBaseHelper.CodePageCodes[comboBoxCodePage.SelectedIndex, 1];
            }
            set
            {
                // Linear search for the first row whose code equals the value. If none matches,
                // the previous selection is kept, and it falls back to the first row only when
                // nothing was selected.
                for (int index = 0; index < StiDBaseHelper.CodePageCodes.GetLength(0); index++)
                {
                    if (StiDBaseHelper.CodePageCodes[index, 1] == value)
                    {
                        comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }

                if (comboBoxCodePage.SelectedIndex == -1) comboBoxCodePage.SelectedIndex = 0;
            }
        }

        #region Methods

        public void Localize()
        {
            labelName.Text = StiLocalization.Get("Report", "LabelName");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData");
            labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            // Localized captions mark access keys with '&'; WPF uses '_' for the access key, so
            // the marker is swapped.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");
        }

        private void BuildGallery()
        {
            var resources = GetResources();
            // The group's visibility is set at once, while the buttons are created later through
            // the dispatcher; an empty resource list hides the group entirely.
            groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The button whose resource name matches the current path hyperlink starts
                // checked, so reopening the dialog shows the selected resource.
                var selectedResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(bePathData.Text);
                foreach (StiResource resource in resources)
                {
                    try
                    {
                        var button = CreateGalleryButton(resource.Name, GetImage("Dbf"), resource);
                        button.IsChecked = selectedResourceName == resource.Name;
                        button.Click += Gallery_Click;
                        // A double-click runs the OK handler's validation and can close the dialog
                        // with the clicked resource already in the path.
                        button.MouseDoubleClick += buttonOkClick;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";

                        wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {; }
                }
            }));
        }

        private Image GetImage(string textType)
        {
            // Looks up the image by the name "Resource" plus the type, e.g. "Dbf" gives
            // "ResourceDbf".
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName("Resource" + textType));
            image.Margin = new Thickness(2);
            return image;
        }

        private void Gallery_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks every other toggle button so at most one resource stays selected.
            wrapPanelResources.Children.Cast<Control>().Where(c => c is StiToggleButton && c != sender).Cast<StiToggleButton>().ToList().ForEach(c => c.IsChecked = false);

            var btn = sender as StiToggleButton;
            // Clicking a checked button unchecks it; in that case the path text is left as it was.
            if (btn != null && btn.IsChecked == true)
            {
                var resource = btn.Tag as StiResource;
                if (resource != null) 
                    bePathData.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            }
        }

        /// <summary>
        /// Builds an 80×80 toggle button: the image fills the star-sized top row and the name sits
        /// in the auto-sized bottom row, trimmed with an ellipsis. The tag carries the resource so
        /// Gallery_Click can read it back.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlock = new TextBlock {FontSize = 11};
            textBlock.Margin = new Thickness(2, 4, 2, 0);
            textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            textBlock.Text = name;
            textBlock.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(textBlock);
            grid.Children.Add(image);
           
            var button = new StiToggleButton();
            button.Margin = new Thickness(0, 0, 6, 0);
            button.Content = grid;
            button.Width = 80;
            button.Height = 80;
            button.Tag = tag;

            return button;
        }

        private List<StiResource> GetResources()
        {
            // Only resources of DBF type that have content are offered in the gallery.
            return report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Dbf && v.Content != null).ToList();
        }

        private bool IsEditMode()
        {
            return originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            var isJson = bePathData.Text.Length > 0 && !bePathData.Text.StartsWithInvariant("resource://");
            buttonMoveToResource.IsEnabled = isJson;
        }

        private void OnPathDataTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void OnMoveToResourceClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Same name checks as buttonOkClick, so no resource is added under a missing or
            // duplicate connection name.
            if (tbName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                error.Visibility = Visibility.Visible;
                tbName.Focus();
                return;
            }

            if (tbName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                var error = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(tbName, this, error);
                return;
            }

            try
            {
                // Any path not ending in .dbf is loaded through StiUniversalDataLoader with a
                // *.dbf pattern. Each result is converted to a table with the selected code page
                // and named after its source. For example, a path ending in "Sales" gives resource
                // names built from "SalesXml" and "SalesXsd".
                if (!bePathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                {
                    var list = StiUniversalDataLoader.LoadMutiple(report, bePathData.Text, "*.dbf");
                    if (list != null)
                    {
                        DataSet ds = null;
                        foreach (var data in list)
                        {
                            try
                            {
                                var dt = StiDBaseHelper.GetTable(data.Array, CodePage);
                                // Items that give no table or throw are skipped. The DataSet is
                                // created only for the first good table, so if none load, ds stays
                                // null, no resources are added, and the dialog still closes.
                                if (dt == null) continue;
                                if (ds == null) ds = new DataSet { EnforceConstraints = true };

                                dt.TableName = data.Name;
                                ds.Tables.Add(dt);
                            }
                            catch { ; }
                        }

                        if (ds != null)
                        {
                            var xmlName = StiNameCreation.CreateResourceName(report, (Path.GetFileNameWithoutExtension(bePathData.Text).Normalize() + "Xml"));
                            var xsdName = StiNameCreation.CreateResourceName(report, (Path.GetFileNameWithoutExtension(bePathData.Text).Normalize() + "Xsd"));

                            StiResource xmlResource = null;
                            StiResource xsdResource = null;

                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXml(stream);
                                stream.Flush();
                                // Answering No leaves before any resource is added, and the dialog
                                // stays open with focus on the path box.
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result1 = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result1 == MessageBoxResult.No)
                                    {
                                        bePathData.Focus();
                                        return;
                                    }
                                }

                                xmlResource = new StiResource(xmlName, xmlName, StiResourceType.Xml, stream.ToArray());
                            }

                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXmlSchema(stream);
                                stream.Flush();
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var result1 = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (result1 == MessageBoxResult.No)
                                    {
                                        bePathData.Focus();
                                        return;
                                    }
                                }

                                xsdResource = new StiResource(xsdName, xsdName, StiResourceType.Xsd, stream.ToArray());
                            }

                            ds.Dispose();

                            // Both resources are added only after both size checks passed, so a
                            // refusal at the schema step does not leave an orphaned XML resource.
                            report.Dictionary.Resources.Add(xmlResource);
                            report.Dictionary.Resources.Add(xsdResource);

                            this.XmlDatabase = new StiXmlDatabase
                            {
                                Name = this.tbName.Text,
                                Alias = this.tbAlias.Text,
                                PathData = "resource://" + xmlName,
                                PathSchema = "resource://" + xsdName
                            };
                        }
                    }
                }
                else
                {
                    if (!bePathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") 
                        && bePathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                    {
                        // Single-file branch. For example, "C:\Data\orders.dbf" gives a resource
                        // name built from "orders" and a type from ".dbf". If no type is found,
                        // the method returns and the dialog stays open.
                        var resourceName = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(bePathData.Text).Normalize());
                        var type = Stimulsoft.Report.Helpers.StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(bePathData.Text).ToLowerInvariant());
                        if (type == null) return;

                        bool ok = true;
                        if (new FileInfo(bePathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var result = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                            // Refusing the oversized file skips the copy, but the dialog still
                            // closes with a true result and the original file path.
                            if (result == MessageBoxResult.No) ok = false;
                        }

                        if (ok)
                        {
                            var resource = new StiResource(resourceName, resourceName, type.Value, File.ReadAllBytes(bePathData.Text));
                            report.Dictionary.Resources.Add(resource);
                            // Pointing the path at the new resource also disables the move button
                            // through the TextChanged handler.
                            bePathData.Text = "resource://" + resourceName;
                        }
                    }
                }

                DialogResult = true;
            }
            catch
            {; }
        }

        #endregion

        #region Events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BuildGallery();
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            oldValue = tbName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only when it still equalled the name at focus time, so a
            // custom alias is preserved.
            if (oldValue == tbAlias.Text)
            {
                tbAlias.Text = tbName.Text;
            }
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            if (tbName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                error.Visibility = Visibility.Visible;
                tbName.Focus();
                return;
            }

            // A name equal to originalName is allowed, so an edited connection can keep its own
            // name.
            if (tbName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, tbName.Text))
            {
                var error = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "Name"));
                ErrorProviderHelper.ShowError(tbName, this, error);
                return;
            }

            DialogResult = true;
        }

        private void OnPathDataClick(object sender, RoutedEventArgs e)
        {
            // A folder is picked rather than a file. The current path's directory seeds the dialog
            // unless the path is empty or a resource hyperlink.
            using (var openFolderDialog = new FolderBrowserDialog())
            {
                if (string.IsNullOrEmpty(bePathData.Text) == false && !bePathData.Text.StartsWithInvariant("resource://"))
                {
                    openFolderDialog.SelectedPath = Path.GetDirectoryName(bePathData.Text);
                }

                if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The folder's last segment becomes the suggested name. For example,
                    // "C:\Data\Sales" gives "Sales", passed through CreateConnectionName, unless
                    // the user already typed a name or an existing connection is being edited. The
                    // alias is then set to the name in every case.
                    string file = Path.GetFileNameWithoutExtension(openFolderDialog.SelectedPath).Normalize();
                    if (!isNameChanged && !IsEditMode()) tbName.Text = StiNameCreation.CreateConnectionName(report, file);
                    tbAlias.Text = tbName.Text;
                    bePathData.Text = openFolderDialog.SelectedPath;
                }
            }
        }

        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            // When the lost-focus event comes from the name box, the alias is overwritten with the
            // name regardless of the comparison in TextBoxName_LostFocus.
            if (e.OriginalSource == tbName)
            {
                tbAlias.Text = tbName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            isNameChanged = true;
        }

        #endregion
    }
}
