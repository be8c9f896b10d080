/*
 * Edits the drill-down settings of a report component's interaction: whether drill-down is on, the
 * target page, an external report file name and the drill-down mode. The constructor copies the
 * interaction's values into the controls, fills the page list and localizes the texts. This_Load
 * then builds a thumbnail gallery from cached reports stored in the report dictionary. Picking a
 * thumbnail writes a resource hyperlink into the file-name box, and Save writes every control
 * value back to the interaction. Double-clicking a thumbnail raises GalleryDoubleClick for the
 * host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public partial class StiInteractionDrilldownControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The edited object. The constructor, Localize, Build and the gallery code read it, and
        /// only Save writes to it.
        /// </summary>
        private StiInteraction interaction;
        /// <summary>
        /// Pages offered as drill-down targets, in the same order as the list entries that follow
        /// the NoSelection entry.
        /// </summary>
        private List<StiPage> datas;
        /// <summary>
        /// Makes Build run at most once, so the page list is not filled twice.
        /// </summary>
        private bool isBuildDrillDownPages;
        #endregion

        #region Events
        public event EventHandler GalleryDoubleClick;

        /// <summary>
        /// Raises the event with this control as sender and does nothing when nobody has
        /// subscribed.
        /// </summary>
        private void InvokeGalleryDoubleClick()
        {
            if (GalleryDoubleClick != null)
                GalleryDoubleClick(this, EventArgs.Empty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Scaled gap between gallery thumbnails and from the gallery edge.
        /// </summary>
        private int ItemGalleryStep => StiScaleUI.I4;

        private int ItemGallerySize => StiScaleUI.XXI(75);

        /// <summary>
        /// First entry of the page list, meaning no target page is chosen.
        /// </summary>
        internal string NoSelection => "[" + Loc.Get("Report", "NotAssigned") + "]";

        /// <summary>
        /// Reflects the unsaved checkbox state, not the interaction's stored flag.
        /// </summary>
        internal bool IsNotEmpty => checkBoxDrillDownEnabled.Checked;
        #endregion

        #region Methods
        public StiInteractionDrilldownControl(StiInteraction interaction)
        {
            InitializeComponent();

            // Under the forms designer the control stays unbound, because everything below
            // dereferences the interaction.
            if (DesignMode)
                return;

            this.interaction = interaction;

            DoScaling();
            // Values are copied before Localize runs, because Localize reads the interaction's
            // mode when the combo box has no selection yet.
            checkBoxDrillDownEnabled.Checked = this.interaction.DrillDownEnabled;
            textBoxDrillDownReportFileName.Text = this.interaction.DrillDownReport;

            Build();
            Localize();
        }

        public void Localize()
        {
            checkBoxDrillDownEnabled.Text = StiLocalization.Get("PropertyMain", "DrillDownEnabled");
            groupBoxDrillDownPage.Text = StiLocalization.Get("PropertyMain", "DrillDownPage");
            groupBoxDrillDownReport.Text = StiLocalization.Get("PropertyMain", "DrillDownReport");
            labelDrillDownReportFileName.Text = Loc.GetCleaned("Cloud", "labelFileName");
            labelDrillDownMode.Text = Loc.GetCleaned("PropertyMain", "DrillDownMode");
            groupGallery.Text = StiLocalization.Get("Report", "Gallery");

            // Items.Clear resets the selection, so the index is saved first and restored
            // afterwards. On the first call it is -1 and the interaction's mode is used. For
            // example, MultiPage casts to 1, the second item added below.
            int index = comboBoxDrillDownMode.SelectedIndex;
            comboBoxDrillDownMode.Items.Clear();
            comboBoxDrillDownMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiDrillDownModeSinglePage"));
            comboBoxDrillDownMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiDrillDownModeMultiPage"));
            if (index == -1) index = (int)interaction.DrillDownMode;
            comboBoxDrillDownMode.SelectedIndex = index;
        }

        public void Save()
        {
            interaction.DrillDownEnabled = checkBoxDrillDownEnabled.Checked;
            interaction.DrillDownReport = textBoxDrillDownReportFileName.Text;
            // The combo index is cast straight to the enum, so item order must match the enum
            // values.
            interaction.DrillDownMode = (StiDrillDownMode)comboBoxDrillDownMode.SelectedIndex;

            var report = interaction.ParentComponent.Report;
            // Looks the target page up by the name shown in the selected list entry.
            interaction.DrillDownPage = report.Pages[listBoxPanels.SelectedItem.ToString()];
        }

        internal void DoScaling()
        {
            textBoxDrillDownReportFileName.ButtonIconKind = StiButtonIconKind.OpenFile;
            comboBoxDrillDownMode.Width = textBoxDrillDownReportFileName.Width;
        }

        private void Build()
        {
            if (isBuildDrillDownPages)
                return;

            isBuildDrillDownPages = true;

            // Example: pages Page1 (the component's own page), Page2 and Page3, with DrillDownPage
            // set to Page3. The list becomes [NotAssigned], Page2, Page3 with SelectedIndex 2. The
            // component's own page is never offered.
            this.listBoxPanels.Items.Clear();
            this.listBoxPanels.Items.Add(NoSelection);
            listBoxPanels.SelectedIndex = 0;

            datas = new List<StiPage>();
            var report = interaction.ParentComponent.Report;
            foreach (StiPage page in report.Pages)
            {
                if (page != interaction.ParentComponent.Page)
                {
                    this.datas.Add(page);
                    this.listBoxPanels.Items.Add(page.Name);
                    if (page == interaction.DrillDownPage)
                    {
                        listBoxPanels.SelectedIndex = listBoxPanels.Items.Count - 1;
                    }
                }
            }
        }

        private void BuildGallery()
        {
            // Only cached templates or cached rendered reports that have content become
            // thumbnails.
            var resources = interaction.ParentComponent.Report.Dictionary.Resources.ToList()
                .Where(v => (v.Type == StiResourceType.CachedReport || v.Type == StiResourceType.CachedRenderedReport) && v.Content != null).ToList();

            // The gallery group is hidden when there is nothing to show.
            this.groupGallery.Visible = resources.Any();
            this.listGallery.Controls.Clear();

            // Thumbnails form a single row and y never changes. With an unscaled step of 4 and
            // size of 75, the buttons sit at x = 4, 83 and 162.
            int x = ItemGalleryStep;
            int y = ItemGalleryStep;

            // The resource named by the current hyperlink text gets its thumbnail pre-checked.
            var selectedResourceName = StiHyperlinkProcessor.GetResourceNameFromHyperlink(textBoxDrillDownReportFileName.Text);

            foreach (var resource in resources)
            {
                try
                {
                    var button = CreateGalleryButton(resource.Name, resource, x, y, ItemGallerySize);

                    if (selectedResourceName == resource.Name)
                    {
                        // Checked is set before CheckedChanged is subscribed, so the explicit call
                        // below is the only handler run for the pre-selection.
                        button.Checked = true;
                        ImageGallery_Click(button, EventArgs.Empty);
                    }

                    button.CheckedChanged += ImageGallery_Click;
                    button.DoubleClick += Button_DoubleClick;

                    // Invoke marshals the add to the UI thread and needs a created handle; the add
                    // is skipped once the control is gone.
                    Invoke(new MethodInvoker(() =>
                    {
                        if (IsFormDestructed()) return;

                        this.listGallery.Controls.Add(button);
                    }));

                    // A resource that fails is skipped without moving x, so no gap is left in the
                    // row.
                    x += ItemGallerySize + ItemGalleryStep;
                }
                catch
                {
                }
            }
        }

        private void Button_DoubleClick(object sender, EventArgs e)
        {
            InvokeGalleryDoubleClick();
        }

        private bool IsFormDestructed()
        {
            return IsDisposed || Disposing || !IsHandleCreated;
        }

        /// <summary>
        /// Builds a square button that carries the resource in Tag. The thumbnail comes from the
        /// first rendered page of a cached document, or from the first template page of a cached
        /// report. If loading fails, the button keeps no image.
        /// </summary>
        private StiImageButton CreateGalleryButton(string name, object tag, int x, int y, int thumbWidth)
        {
            var button = new StiImageButton
            {
                Left = x,
                Top = y,
                Width = thumbWidth,
                Height = thumbWidth,
                Text = name,
                Tag = tag
            };

            try
            {
                StiPage thumbnailPage;
                var resource = tag as StiResource;

                var srcRep = new StiReport();

                if (resource.Type == StiResourceType.CachedRenderedReport)
                {
                    srcRep.LoadDocument(resource.Content);
                    thumbnailPage = srcRep.RenderedPages[0];
                }
                else
                {
                    srcRep.Load(resource.Content);
                    thumbnailPage = srcRep.Pages[0];
                }

                button.Image = thumbnailPage.GetThumbnail(thumbWidth, thumbWidth);
            }
            catch { }

            return button;
        }

        #endregion

        #region Handlers
        private void textBoxDrillDownReportFileName_ButtonClick(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                // The initial folder is the designer option if set, otherwise the stored setting,
                // and it is used only if that directory exists.
                StiSettings.Load();
                var savePath = StiOptions.Designer.ReportSaveLoadPath;
                if (string.IsNullOrEmpty(savePath)) 
                    savePath = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);
                if (!string.IsNullOrEmpty(savePath) && System.IO.Directory.Exists(savePath)) dlg.InitialDirectory = savePath;
                dlg.Filter = StiSLService.GetReportFilters(StiSLActions.Open);
                dlg.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // An empty file name leaves the current text unchanged.
                    if (!string.IsNullOrEmpty(dlg.FileName)) this.textBoxDrillDownReportFileName.Text = dlg.FileName;
                }
            }
        }

        private void ImageGallery_Click(object sender, EventArgs e)
        {
            // Keeps the gallery single-select by unchecking every other thumbnail.
            this.listGallery.Controls.Cast<Control>().Where(c => c is StiImageButton && c != sender).Cast<StiImageButton>().ToList().ForEach(c => c.Checked = false);

            var thisButton = sender as StiImageButton;
            if (thisButton != null && thisButton.Checked)
            {
                var resource = thisButton.Tag as StiResource;
                if (resource != null)
                {
                    // Only checking a thumbnail sets the text; unchecking leaves it as it is.
                    this.textBoxDrillDownReportFileName.Text = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                }
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            // The gallery is built here and not in the constructor, because the Invoke calls in
            // BuildGallery need the window handle that exists by Load.
            BuildGallery();
        }
        #endregion
    }
}
