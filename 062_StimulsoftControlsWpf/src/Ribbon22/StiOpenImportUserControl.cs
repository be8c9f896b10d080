/*
 * Panel listing report import sources supplied by the menu control and sending a click on one to
 * the matching menu-control method. Items are filled once, on first load, from GetImportData, each
 * carrying its import type in Tag. A mouse-up inside the selected item reads that tag and calls
 * one of eleven process methods, one per enum value handled in the switch. DoScaling reassigns
 * every item's large import icon, and Localize has no text to set.
 */
namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiOpenImportUserControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiOpenImportUserControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Source of the import list and target of every import action.
        /// </summary>
        private Base.Wpf.SaveLoad.IStiRibbonMenuControl menuControl;
        #endregion

        #region IStiRibbonSaveUserControl
        public void Localize()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does scaling according to a scaled size.
        /// </summary>
        public void DoScaling()
        {
            // Changes icon for each list box item
            foreach (ControlsV3.Ribbon22ImportListBoxItem item in this.listBoxImports.Items)
            {
                // Every item shares the same large import icon, so each one gets a freshly built
                // image regardless of its type.
                item.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Images.StiControlsWpfImages.Ribbon22.Import(Base.StiImageSize.Large));
            }
        }

        private void Fill()
        {
            // Each entry's Text becomes the item label and its Tag is carried over unchanged, so
            // the click handler can later read it as an import type.
            var importData = this.menuControl.GetImportData();
            foreach (var it in importData)
            {
                var item = new ControlsV3.Ribbon22ImportListBoxItem()
                {
                    Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Images.StiControlsWpfImages.Ribbon22.Import(Base.StiImageSize.Large)),
                    Text = it.Text,
                    Tag = it.Tag
                };
                // Items are only appended, so calling Fill twice would duplicate the list;
                // This_Loaded guards against that.
                this.listBoxImports.Items.Add(item);
            }
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Detaching first means a later Loaded, for example after the control is reattached,
            // does not fill the list again.
            this.Loaded -= this.This_Loaded;
            this.Fill();
        }

        private void ListBoxImports_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = this.listBoxImports.SelectedItem as ControlsV3.Ribbon22ImportListBoxItem;
            if (item == null)
                return;

            // Using as with a nullable type gives null for any Tag that is not an import type
            // value, so such items are ignored.
            var importType = item.Tag as Base.Wpf.SaveLoad.StiRibbon22ImportType?;
            if (importType == null)
                return;

            // The position is relative to the item, so the check passes only when the button is
            // released over the selected item itself and not elsewhere in the list.
            if (new System.Windows.Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)) == true)
            {
                // Values with no case fall through and do nothing; each listed case hands the
                // whole import to the menu control.
                switch (importType.Value)
                {
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.ActiveReports:
                        this.menuControl.ProcessActiveReports();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.ComponentOneReports:
                        this.menuControl.ProcessComponentOne();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.CrystalReports:
                        this.menuControl.ProcessCrystalReports();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.DevExpressXtraReports:
                        this.menuControl.ProcessDevExpress();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.ListAndLabelReports:
                        this.menuControl.ProcessListAndLabel();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.FastReports:
                        this.menuControl.ProcessFastReport();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.MicrosoftReportingServices:
                        this.menuControl.ProcessMicrosoftReportingServices();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.ReportSharpShooter:
                        this.menuControl.ProcessReportSharpShooter();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.RichTextRTF:
                        this.menuControl.ProcessRichTextRTF();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.TelerikReporting:
                        this.menuControl.ProcessTelerikReporting();
                        break;
                    case Base.Wpf.SaveLoad.StiRibbon22ImportType.VisualFoxPro:
                        this.menuControl.ProcessVisualFoxPro();
                        break;
                }
            }
        }
        #endregion

        public StiOpenImportUserControl(Base.Wpf.SaveLoad.IStiRibbonMenuControl menuControl)
        {
            this.InitializeComponent();
            // Stored before This_Loaded runs, since Fill needs it to fetch the import data.
            this.menuControl = menuControl;

            this.Localize();

            // Filling is deferred to the first Loaded event rather than done in the constructor.
            this.Loaded += this.This_Loaded;
        }
    }
}
