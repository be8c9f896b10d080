/*
 * A WPF panel edits the drill-down settings of a component's interaction: the on/off flag, a
 * target page of the same report, an external report file or embedded report resource, and single-
 * or multi-page mode. The constructor copies the interaction's values into the controls, then
 * Build fills the page list and Localize fills the mode combo box. The gallery of embedded report
 * resources is built on the first Loaded event handled by This_Loaded. Picking a gallery item
 * writes a resource hyperlink into the file name box, and double-clicking one raises
 * GalleryDoubleClick. The interaction itself changes only when Save copies the control values
 * back.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;
using Microsoft.Win32;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;

#endregion

namespace ObtaFen.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionDrilldownControl : UserControl
    {
        #region Fields

        private StiDesignerControl designerControl;

        /// <summary>
        /// Raised when a gallery button is double-clicked, with this control as sender and no extra
        /// data.
        /// </summary>
        public event EventHandler GalleryDoubleClick;

        private void InvokeGalleryDoubleClick()
        {
            GalleryDoubleClick?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The interaction being edited; it is read while the controls are filled and written only
        /// by Save.
        /// </summary>
        private StiInteraction interaction;

        /// <summary>
        /// Holds the pages listed after the placeholder entry in the same order, so list index i +
        /// 1 matches datas[i].
        /// </summary>
        private List<StiPage> datas;

        /// <summary>
        /// Set on the first Build call so later calls return at once and do not refill the list or
        /// reset the selection.
        /// </summary>
        private bool isBuildDrillDownPages;

        #endregion

        #region Properties

        /// <summary>
        /// Width and height in pixels of gallery thumbnails, leaving room inside the 80-pixel
        /// buttons.
        /// </summary>
        private int ItemGallerySize => 75;

        #endregion

        #region Properties

        /// <summary>
        /// Bracketed localized text used as the first page list entry to mean no drill-down page.
        /// </summary>
        internal string NoSelection => $"[{Loc.Get("Report", "NotAssigned")}]";

        #endregion

        #region Properties

        /// <summary>
        /// An indeterminate (null) checkbox state counts as unchecked here.
        /// </summary>
        internal bool IsNotEmpty => checkBoxDrillDownEnabled.IsChecked.GetValueOrDefault();

        #endregion

        #region Methods


        public StiInteractionDrilldownControl(StiDesignerControl designerControl, StiInteraction interaction)
        {
            InitializeComponent();
            // In the designer, construction stops here, so a null interaction is never
            // dereferenced.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.interaction = interaction;

            DoScaling();

            checkBoxDrillDownEnabled.IsChecked = this.interaction.DrillDownEnabled;
            textBoxDrillDownReportFileName.Text = this.interaction.DrillDownReport;
            Build();
            // Localize runs after the interaction is stored because, on first use, it takes the
            // combo selection from interaction.DrillDownMode.
            Localize();
        }

        #region Methods

        /// <summary>
        /// Can be called again to relabel; clearing the combo items resets SelectedIndex to -1, so
        /// the index is captured first and restored afterwards.
        /// </summary>
        public void Localize()
        {
            checkBoxDrillDownEnabled.Content = StiLocalization.Get("PropertyMain", "DrillDownEnabled");
            groupBoxDrillDownPage.Header = StiLocalization.Get("PropertyMain", "DrillDownPage");
            groupBoxDrillDownReport.Header = StiLocalization.Get("PropertyMain", "DrillDownReport");
            // Colons are stripped so the label text reads without a trailing colon.
            labelDrillDownReportFileName.Text = Loc.GetCleaned("Cloud", "labelFileName").Replace(":", "");
            labelDrillDownMode.Text = Loc.GetCleaned("PropertyMain", "DrillDownMode").Replace(":", "");

            groupGallery.Header = StiLocalization.Get("Report", "Gallery");

            var selectedComboIndex = comboBoxDrillDownMode.SelectedIndex;

            comboBoxDrillDownMode.Items.Clear();
            comboBoxDrillDownMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiDrillDownModeSinglePage"));
            comboBoxDrillDownMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiDrillDownModeMultiPage"));

            // Only on the first call is the index -1; the enum value is used as the index, so
            // SinglePage and MultiPage must keep the item order added above.
            if (selectedComboIndex == -1)
                selectedComboIndex = (int)interaction.DrillDownMode;

            comboBoxDrillDownMode.SelectedIndex = selectedComboIndex;
        }

        /// <summary>
        /// Copies the control values into the interaction; nothing is written before this is
        /// called.
        /// </summary>
        public void Save()
        {
            interaction.DrillDownEnabled = checkBoxDrillDownEnabled.IsChecked.GetValueOrDefault();
            interaction.DrillDownReport = textBoxDrillDownReportFileName.Text;
            // The combo index is cast straight back to the enum, mirroring Localize.
            interaction.DrillDownMode = (StiDrillDownMode)comboBoxDrillDownMode.SelectedIndex;

            var report = interaction.ParentComponent.Report;
            // The target page is found by the name shown in the list, so page names act as the key
            // between list and report.
            interaction.DrillDownPage = report.Pages[listBoxPanels.SelectedItem.ToString()];
        }

        #endregion
        #endregion

        #region Methods

        private void DoScaling()
        {
        }

        #endregion

        #region Methods

        private void Build()
        {
            // Runs once per control; the flag makes repeated calls no-ops.
            if (isBuildDrillDownPages) return;
            isBuildDrillDownPages = true;

            listBoxPanels.Items.Clear();
            listBoxPanels.Items.Add(NoSelection);
            listBoxPanels.SelectedIndex = 0;

            datas = new List<StiPage>();
            var report = interaction.ParentComponent.Report;
            foreach (StiPage page in report.Pages)
            {
                // The component's own page is left out. Example: pages Page1 (parent), Page2,
                // Page3 with DrillDownPage Page3 give items placeholder, Page2, Page3 and
                // SelectedIndex 2.
                if (page != interaction.ParentComponent.Page)
                {
                    datas.Add(page);
                    listBoxPanels.Items.Add(page.Name);

                    if (page == interaction.DrillDownPage)
                    {
                        listBoxPanels.SelectedIndex = listBoxPanels.Items.Count - 1;
                    }
                }
            }
        }

        #endregion

        #region Methods

        private void BuildGallery()
        {
            // Only Report and ReportSnapshot resources that carry content are offered; the gallery
            // group is hidden when there are none.
            var resources = interaction.ParentComponent.Report.Dictionary.Resources.ToList().Where(v => (
                (v.Type == StiResourceType.Report || v.Type == StiResourceType.ReportSnapshot) && v.Content != null)).ToList();
            groupGallery.Visibility = resources.Any().ToVisibility();

            listGallery.Children.Clear();

            // The resource name is read back from the current hyperlink text so the matching
            // button starts checked.
            var selectedResource = StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxDrillDownReportFileName.Text);

            foreach (var resource in resources)
            {
                // A resource that fails to become a button is skipped and the rest of the gallery
                // is still built.
                try
                {
                    var button = CreateGalleryButton(resource.Name, resource);
                    if (selectedResource == resource.Name)
                    {
                        button.IsChecked = true;
                        // The handler is called directly because Checked is not yet subscribed;
                        // this unchecks other buttons and rewrites the hyperlink text.
                        GalleryButton_CheckedChanged(button, null);
                    }

                    button.Checked += GalleryButton_CheckedChanged;
                    button.Unchecked += GalleryButton_CheckedChanged;
                    button.MouseDoubleClick += Button_MouseDoubleClick;

                    listGallery.Children.Add(button);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds an 80×80 toggle button whose Tag keeps the resource; a snapshot is thumbnailed
        /// from its first rendered page, a template from its first page.
        /// </summary>
        private StiToggleButton CreateGalleryButton(string name, object tag)
        {
            Image image = null;
            try
            {
                var resource = tag as StiResource;

                var report = StiReport.CreateNewReport();

                StiPage page;
                if (resource.Type == StiResourceType.ReportSnapshot)
                {
                    report.LoadDocument(resource.Content);
                    page = report.RenderedPages[0];
                }
                else
                {
                    report.Load(resource.Content);
                    page = report.Pages[0];
                }

                image = StiWpfControlsImageHelper.GetWpfImageFromImage(
                    page.GetThumbnail(ItemGallerySize, ItemGallerySize));

                image.Margin = new Thickness(0, 2, 0, 0);
            }
            catch
            {
            }

            var grid = new Grid();
            // Row 0 stretches for the thumbnail (which has no row set, so it lands in row 0) and
            // row 1 sizes to the name.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            var textBlock = new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(2, 4, 2, 2),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = name
            };
            textBlock.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(textBlock);

            if (image != null)
                grid.Children.Add(image);

            return new StiToggleButton
            {
                Margin = new Thickness(0, 0, 6, 0),
                Content = grid,
                Width = 80,
                Height = 80,
                Tag = tag
            };
        }

        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps the gallery from being rebuilt if the control is loaded again.
            Loaded -= This_Loaded;
            BuildGallery();
        }

        private void GalleryButton_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Makes the buttons act like a radio group by unchecking every other button; this also
            // fires for Unchecked, and then the text box is left unchanged.
            listGallery.Children.Cast<StiToggleButton>().Where(c => c != null && c != sender).ToList().ForEach(c => c.IsChecked = false);

            if (sender is StiToggleButton button)
            {
                if (button.IsChecked.GetValueOrDefault())
                {
                    if (button.Tag is StiResource resource)
                    {
                        textBoxDrillDownReportFileName.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    }
                }
            }
        }

        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            InvokeGalleryDoubleClick();
        }

        private void ButtonEditDrillDownReportFileName_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            StiSettings.Load();
            string reportSaveLoadPath = StiOptions.Designer.ReportSaveLoadPath;
            // The configured option is preferred; saved designer settings are the fallback, and
            // either path is used only if the folder exists.
            if (string.IsNullOrEmpty(reportSaveLoadPath)) reportSaveLoadPath = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);
            if (!string.IsNullOrEmpty(reportSaveLoadPath) && System.IO.Directory.Exists(reportSaveLoadPath))
            {
                openFileDialog.InitialDirectory = reportSaveLoadPath;
            }

            openFileDialog.Filter = StiSLService.GetReportFilters(StiSLActions.Load);
            openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // A chosen file replaces any resource hyperlink with the plain file path.
                    textBoxDrillDownReportFileName.Text = openFileDialog.FileName;
                }
            }
        }

        #endregion
    }
}
