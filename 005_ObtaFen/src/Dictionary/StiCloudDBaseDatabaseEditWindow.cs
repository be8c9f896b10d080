/*
 * A WPF dialog for creating or editing a dBase connection in a report dictionary: the user names
 * it, picks a folder or .dbf path and a code page, or picks an existing Dbf resource from a
 * gallery. The constructor stores the report, original name and designer, localizes the labels and
 * fills the code page list. When the window loads it builds the gallery, and clicking a gallery
 * button writes a resource link into the path box, which in turn enables or disables the
 * move-to-resource button. OK only checks the name and closes. Move-to-resource embeds the data as
 * report resources before closing, either as XML plus XSD built from every .dbf in a folder or as
 * one copied .dbf file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using CheckBox = System.Windows.Controls.CheckBox;
using Control = System.Windows.Controls.Control;
using ControlsV2 = Stimulsoft.Report.Wpf.ControlsV2;
using Image = System.Windows.Controls.Image;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using LinkLabel = System.Windows.Documents.Hyperlink;
using TextBox = System.Windows.Controls.TextBox;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudDBaseDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudDBaseDatabaseEditWindow
    {
        #region Private fields
        /// <summary>
        /// Null means a new connection is being created; otherwise it holds the edited name, which
        /// the duplicate-name checks skip so an unchanged name is not reported as taken.
        /// </summary>
        private string originalName = null;
        /// <summary>
        /// Source of the resources shown in the gallery and of the name-uniqueness checks; the
        /// constructor falls back to the designer's report when none is passed.
        /// </summary>
        private StiReport report = null;
        private StiDesignerControl designerControl = null;
        /// <summary>
        /// Set by any key press in a text box wired to TextBox_KeyDown; once true, choosing a
        /// folder no longer overwrites the name.
        /// </summary>
        private bool isNameChanged = false;
        /// <summary>
        /// Captured when the name box gains focus so the alias keeps following the name only while
        /// the two were equal.
        /// </summary>
        private bool isEqualNameAlias = false;
        #endregion

        #region Properties
        /// <summary>
        /// Assigned only by the folder branch of the move-to-resource handler; it stays null after
        /// OK or after embedding a single .dbf file.
        /// </summary>
        public StiXmlDatabase XmlDatabase { get; private set; } = null;

        /// <summary>
        /// Maps the combo selection to a code page through CodePageCodes, whose order matches
        /// CodePageNames bound in the constructor; the getter relies on a selection existing, which
        /// the constructor sets to the first entry.
        /// </summary>
        public int CodePage
        {
            get
            {
                return StiCsvHelper.CodePageCodes[comboBoxCodePage.SelectedIndex];
            }
            set
            {
                // Linear search where the first matching code wins; an unknown value leaves the
                // previous selection, and only an empty selection falls back to index 0.
                for (int index = 0; index < StiCsvHelper.CodePageCodes.Length; index++)
                {
                    if (StiCsvHelper.CodePageCodes[index] == value)
                    {
                        comboBoxCodePage.SelectedIndex = index;
                        break;
                    }
                }
                if (comboBoxCodePage.SelectedIndex == -1) comboBoxCodePage.SelectedIndex = 0;
            }
        }
        #endregion

        #region Methods.Localize
        public void Localize()
        {
            // The ampersand is removed from the localized captions so it is not shown as literal
            // text on the WPF buttons.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            buttonMoveToResource.Content = StiLocalization.Get("Buttons", "MoveToResource");

            // Colons are stripped here because the layout shows these labels without them.
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");
            labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace(":", "");

            groupResources.Header = StiLocalization.Get("PropertyMain", "Resources");

            // Inlines are cleared first so that calling Localize again replaces the hyperlink text
            // instead of appending to it.
            labelSchemaGuidFileName.Inlines.Clear();
            labelSchemaGuidFileName.Inlines.Add(new System.Windows.Documents.Run(Stimulsoft.Base.Localization.Loc.GetMain("File") + ":"));

            labelSchemaGuidFolderName.Inlines.Clear();
            labelSchemaGuidFolderName.Inlines.Add(new System.Windows.Documents.Run(Stimulsoft.Base.Localization.Loc.Get("Cloud", "RibbonButtonFolder") + ":"));

            labelSchemaGuidWebName.Inlines.Clear();
            labelSchemaGuidWebName.Inlines.Add(new System.Windows.Documents.Run(Stimulsoft.Base.Localization.Loc.Get("FormColorBoxPopup", "Web") + ":"));
        }
        #endregion

        #region Methods.Resources
        private void BuildGallery()
        {
            // The resource list is read synchronously so the group visibility is right at once,
            // while the buttons are added later through the dispatcher queue.
            var resources = this.GetResources();
            this.groupResources.Visibility = resources.Any() ? Visibility.Visible : Visibility.Collapsed;
            this.wrapPanelResources.Children.Clear();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The resource name parsed from the current path marks the matching button as
                // checked, so an existing resource link shows as selected.
                var hyperlink = StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxPathData.Text);
                foreach (var resource in resources)
                {
                    try
                    {
                        var button = this.CreateGalleryButton(resource.Name, StiDesignerWpfImages.Resource32.ResourceDbf().ToDesignerImage(), resource);
                        button.IsChecked = hyperlink == resource.Name;
                        button.Click += ButtonGallery_Click;
                        // Double-clicking a button acts as OK; its first click has already run
                        // ButtonGallery_Click and set the path.
                        button.MouseDoubleClick += ButtonOK_Click;
                        button.ToolTip = $"{StiLocalization.Get("PropertyMain", "Resource")}: {resource.Name}";

                        this.wrapPanelResources.Children.Add(button);
                    }
                    catch
                    {
                        continue;
                    }
                }
            }));
        }

        private ControlsV2.GalleryToggleButton CreateGalleryButton(string name, Image image, object tag)
        {
            var button = new ControlsV2.GalleryToggleButton
            {
                Margin = new Thickness(4, 0, 0, 4),
                Icon = image,
                Text = name,
                Tag = tag
            };

            return button;
        }

        private List<StiResource> GetResources()
        {
            // Only Dbf resources that actually carry content are offered.
            return report.Dictionary.Resources.ToList().Where(v => v.Type == StiResourceType.Dbf && v.Content != null).ToList();
        }
        #endregion

        #region Methods
        private bool IsEditMode()
        {
            return this.originalName != null;
        }

        private void UpdateMoveToResourceState()
        {
            // Enabled for a non-empty path that is not already a resource link; this test is
            // case-sensitive, unlike the lower-cased checks in the move handler.
            bool moveToResourceButtonState = textBoxPathData.Text.Length > 0 && !textBoxPathData.Text.StartsWithInvariant("resource://");

            buttonMoveToResource.IsEnabled = moveToResourceButtonState;
        }
        #endregion

        #region EventHandlers
        private void TextBoxPathData_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateMoveToResourceState();
        }

        private void ButtonMoveToResource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The same name rules as OK are checked before any resource is created, so a rejected
            // name leaves the dictionary untouched.
            if (textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();
                return;
            }

            if (textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, textBoxName.Text))
            {
                error.Text = StiFieldChecker.NameExists(textBoxName.Text);
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();
                return;
            }

            try
            {
                // A path not ending in .dbf is treated as a folder: every *.dbf found there is
                // parsed with the chosen code page, and files that fail or yield no table are
                // skipped.
                if (!textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                {
                    var listDBF = StiUniversalDataLoader.LoadMutiple(report, textBoxPathData.Text, "*.dbf");
                    if (listDBF != null)
                    {
                        DataSet ds = null;

                        foreach (var dbfData in listDBF)
                        {
                            try
                            {
                                DataTable dataTable = StiDBaseHelper.GetTable(dbfData.Array, CodePage, 0);
                                if (dataTable == null) continue;

                                // The DataSet is created lazily, so it stays null when no table
                                // loads; then no resources are added, yet the dialog still closes
                                // with a true result below.
                                if (ds == null)
                                {
                                    ds = new DataSet
                                    {
                                        EnforceConstraints = true
                                    };
                                }

                                // Each table takes its file's name, which keeps the tables apart
                                // in the combined XML.
                                dataTable.TableName = dbfData.Name;
                                ds.Tables.Add(dataTable);
                            }
                            catch
                            {
                                continue;
                            }
                        }

                        if (ds != null)
                        {
                            // Both names come from the last path segment plus a suffix and are
                            // made unique in the report; for example C:\data\sales gives salesXml
                            // and salesXsd.
                            var resourceNameData = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(textBoxPathData.Text).Normalize() + "Xml");
                            var resourceNameSchema = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(textBoxPathData.Text).Normalize() + "Xsd");

                            StiResource resourceData = null;
                            StiResource resourceSchema = null;

                            //XML
                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXml(stream);
                                stream.Flush();
                                // The size is checked after serializing; Yes keeps the oversized
                                // data, No returns before either resource is added, because both
                                // are added only after the XSD step.
                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var resultBox = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (resultBox == MessageBoxResult.No)
                                    {
                                        textBoxPathData.Focus();
                                        return;
                                    }
                                }
                                resourceData = new StiResource(resourceNameData, resourceNameData, StiResourceType.Xml, stream.ToArray());
                            }

                            //XSD
                            using (var stream = new MemoryStream())
                            {
                                ds.WriteXmlSchema(stream);
                                stream.Flush();

                                if (stream.Length > StiOptions.Engine.ReportResources.MaximumSize)
                                {
                                    var resultBox = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (resultBox == MessageBoxResult.No)
                                    {
                                        textBoxPathData.Focus();
                                        return;
                                    }
                                }
                                resourceSchema = new StiResource(resourceNameSchema, resourceNameSchema, StiResourceType.Xsd, stream.ToArray());
                            }

                            // The DataSet is released once both the XML and the schema have been
                            // written to byte arrays.
                            ds.Dispose();

                            report.Dictionary.Resources.Add(resourceData);
                            report.Dictionary.Resources.Add(resourceSchema);

                            XmlDatabase = new StiXmlDatabase
                            {
                                Name = textBoxName.Text,
                                Alias = textBoxAlias.Text,
                                PathData = "resource://" + resourceNameData,
                                PathSchema = "resource://" + resourceNameSchema
                            };
                        }
                    }
                }
                else
                {
                    if (!textBoxPathData.Text.ToLowerInvariant().StartsWithInvariant("resource://") && textBoxPathData.Text.ToLowerInvariant().EndsWithInvariant(".dbf"))
                    {
                        var nameOfNewResource = StiNameCreation.CreateResourceName(report, Path.GetFileNameWithoutExtension(textBoxPathData.Text).Normalize());
                        var typeResource = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(textBoxPathData.Text).ToLowerInvariant());
                        // An extension with no known resource type returns without closing the
                        // dialog.
                        if (typeResource == null) return;

                        // The size is taken from the file on disk before its bytes are read into
                        // memory.
                        if (new FileInfo(textBoxPathData.Text).Length > StiOptions.Engine.ReportResources.MaximumSize)
                        {
                            var resultBox = StiMessageBox.Show(this, StiLocalization.Get("Notices", "MessageMaximumFileSizeExceeded"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (resultBox == MessageBoxResult.No)
                            {
                                textBoxPathData.Focus();
                                return;
                            }
                        }

                        var resource = new StiResource(nameOfNewResource, nameOfNewResource, typeResource.Value, File.ReadAllBytes(textBoxPathData.Text));
                        report.Dictionary.Resources.Add(resource);
                        // The path is replaced by a link to the new resource, so the connection
                        // now uses the embedded copy.
                        textBoxPathData.Text = "resource://" + nameOfNewResource;
                    }
                }
                // Both branches end here; any exception thrown above is caught and ignored, and
                // the dialog then stays open without a message.
                if (designerControl != null && designerControl.Report != null) designerControl.Report.IsModified = true;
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
            // Unsubscribing makes the gallery build and initial focus happen only on the first
            // Loaded event.
            this.Loaded -= This_Loaded;
            this.BuildGallery();
            this.textBoxName.Focus();
        }

        private void ButtonGallery_Click(object sender, RoutedEventArgs e)
        {
            // The buttons act as a radio group: every other toggle is unchecked before the clicked
            // one is read.
            this.wrapPanelResources.Children.Cast<Control>()
                .Where(c => c is ControlsV2.GalleryToggleButton && c != sender)
                .Cast<ControlsV2.GalleryToggleButton>()
                .ToList()
                .ForEach(c => c.IsChecked = false);

            var button = sender as ControlsV2.GalleryToggleButton;
            // Only a click that leaves the button checked changes the path; unchecking it keeps
            // the current text.
            if (button != null && button.IsChecked.GetValueOrDefault())
            {
                var resource = button.Tag as StiResource;
                if (resource != null)
                {
                    // The link produced here is the form BuildGallery parses back to recheck the
                    // button.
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
            // Unlike the move handler, OK only validates the name and closes; it does not create
            // XmlDatabase or resources.
            if (textBoxName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();
                return;
            }

            if (textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, textBoxName.Text))
            {
                // A duplicate name shows the error without moving focus, while an empty name also
                // focuses the box.
                error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), textBoxName.Text);
                error.Visibility = Visibility.Visible;
                return;
            }

            error.Visibility = Visibility.Collapsed;

            if (designerControl != null && designerControl.Report != null) designerControl.Report.IsModified = true;
            this.DialogResult = true;
        }

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // The browser starts in the parent of the current path; for example C:\data\sales
                // opens at C:\data, while a resource link leaves the default folder.
                if (!string.IsNullOrEmpty(textBoxPathData.Text) && !textBoxPathData.Text.StartsWithInvariant("resource://"))
                {
                    fbd.SelectedPath = Path.GetDirectoryName(textBoxPathData.Text);
                }

                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // GetFileNameWithoutExtension takes the folder's last segment, so a folder
                    // named my.data yields my.
                    var normalizedName = Path.GetFileNameWithoutExtension(fbd.SelectedPath).Normalize();

                    // A name is generated only for a new connection the user has not typed into;
                    // the alias is then always set to the resulting name.
                    if (!this.isNameChanged && !this.IsEditMode())
                    {
                        this.textBoxName.Text = StiNameCreation.CreateConnectionName(report, normalizedName);
                    }
                    this.textBoxAlias.Text = this.textBoxName.Text;
                    this.textBoxPathData.Text = fbd.SelectedPath;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // If name and alias matched when editing began, the alias is updated to the new name
            // when focus leaves.
            if (this.isEqualNameAlias) this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.isNameChanged = true;
        }
        #endregion

        #region Constructors
        public StiCloudDBaseDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            InitializeComponent();
            // In the XAML designer only the markup is initialized, and all runtime setup is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // With no report passed, designerControl must be non-null, because its report is used
            // instead.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            HelpUrl = "user-manual/data_data_dictionary_connection.htm";

            Localize();

            comboBoxCodePage.ItemsSource = StiCsvHelper.CodePageNames;
            // The first code page is selected so the CodePage getter always has a valid index.
            comboBoxCodePage.SelectedIndex = 0;

            // The move-to-resource button state is updated only from later path changes, not at
            // construction.
            this.textBoxPathData.TextChanged += TextBoxPathData_TextChanged;

        }
        #endregion
    }
}
