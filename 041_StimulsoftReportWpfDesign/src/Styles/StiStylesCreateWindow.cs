using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    public class StiStylesCreateWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow, System.Windows.Markup.IComponentConnector
    {
        private StiStyleDesigner styleDesigner;
        private StiReport report;
        private bool isInit;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabel labelCollectionName;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxCollectionName;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabel labelColor;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiColorButton colorBox;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabel labelNestedLevel;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox comboBoxNestedLevel;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabel labelNestedFactor;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox comboBoxNestedFactor;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxBorders;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxRemoveExistingStyles;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxGroupHeader;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxGroupFooter;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxHeader;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxData;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxFooter;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxReportTitle;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxReportSummary;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxPageHeader;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBoxPageFooter;
        internal StiStyleViewReportControl viewReportControl;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton btOk;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton btCancel;
        private bool _contentLoaded;

        public StiStylesCreateWindow(StiStyleDesigner styleDesigner, StiReport report)
        {
            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Report.CreatingCollectionOfStyles;
            this.styleDesigner = styleDesigner;
            this.report = report;
            this.Localize();
            this.textBoxCollectionName.Text = this.GetNewCollectionName();
            this.comboBoxNestedLevel.SelectedIndex = 0;
            this.comboBoxNestedFactor.SelectedIndex = 2;
            for (int index = 1; index <= 10; ++index)
            {
                Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem comboBoxItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem { Content = (object)index.ToString() };
                this.comboBoxNestedLevel.Items.Add((object)comboBoxItem);
            }
            StiSettings.Load();
            this.checkBoxRemoveExistingStyles.IsChecked = new bool?(StiSettings.GetBool(this.Name, "RemoveExistingStyles", true));
            this.checkBoxBorders.IsChecked = new bool?(StiSettings.GetBool(this.Name, "ShowBorders", true));
            this.comboBoxNestedLevel.SelectedIndex = StiSettings.GetInt(this.Name, "NestedLevel", 0, false);
            this.comboBoxNestedFactor.SelectedIndex = StiSettings.GetInt(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex, false);
            this.colorBox.SelectedColor = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor(StiSettings.GetColor(this.Name, "SelectedColor", Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor)));
            this.checkBoxReportTitle.IsChecked = new bool?(StiSettings.GetBool(this.Name, "ReportTitle", true));
            this.checkBoxReportSummary.IsChecked = new bool?(StiSettings.GetBool(this.Name, "ReportSummary", true));
            this.checkBoxPageHeader.IsChecked = new bool?(StiSettings.GetBool(this.Name, "PageHeader", true));
            this.checkBoxPageFooter.IsChecked = new bool?(StiSettings.GetBool(this.Name, "PageFooter", true));
            this.checkBoxGroupHeader.IsChecked = new bool?(StiSettings.GetBool(this.Name, "GroupHeader", true));
            this.checkBoxGroupFooter.IsChecked = new bool?(StiSettings.GetBool(this.Name, "GroupFooter", true));
            this.checkBoxHeader.IsChecked = new bool?(StiSettings.GetBool(this.Name, "Header", true));
            this.checkBoxData.IsChecked = new bool?(StiSettings.GetBool(this.Name, "Data", true));
            this.checkBoxFooter.IsChecked = new bool?(StiSettings.GetBool(this.Name, "Footer", true));
            this.isInit = true;
            this.RefreshViewReportControl();
        }

        public List<StiBaseStyle> Styles { get; private set; }

        private void Localize()
        {
            this.btOk.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Buttons", "Ok"));
            this.btCancel.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Buttons", "Cancel"));
            this.labelColor.Text = StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelColor"));
            this.labelNestedLevel.Text = StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelNestedLevel"));
            this.labelCollectionName.Text = StiHint.CreateHint(Base.Localization.StiLocalization.Get("Report", "LabelCollectionName"));
            this.labelNestedFactor.Text = Base.Localization.StiLocalization.Get("Report", "LabelFactorLevel");
            this.Title = StiHint.CreateHint(Base.Localization.StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));
            this.checkBoxRemoveExistingStyles.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles"));
            this.checkBoxBorders.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("PropertyMain", "Borders"));
            this.checkBoxReportTitle.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiReportTitleBand"));
            this.checkBoxReportSummary.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiReportSummaryBand"));
            this.checkBoxPageHeader.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiPageHeaderBand"));
            this.checkBoxPageFooter.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiPageFooterBand"));
            this.checkBoxGroupHeader.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiGroupHeaderBand"));
            this.checkBoxGroupFooter.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiGroupFooterBand"));
            this.checkBoxHeader.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiHeaderBand"));
            this.checkBoxData.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiDataBand"));
            this.checkBoxFooter.Content = (object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("Components", "StiFooterBand"));
            this.comboBoxNestedFactor.Items.Add((object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh")));
            this.comboBoxNestedFactor.Items.Add((object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal")));
            this.comboBoxNestedFactor.Items.Add((object)StiHint.CreateHint(Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorLow")));
        }

        private string GetNewCollectionName()
        {
            string str1 = Base.Localization.StiLocalization.Get("Report", "Collection");
            int num = 1;
            while (true)
            {
                string str2 = str1 + num.ToString();
                if (!this.styleDesigner.HashStyles.ContainsKey(str2))
                    return str2;
                ++num;
            }
        }

        private void RefreshViewReportControl()
        {
            if (!this.isInit)
                return;

            this.viewReportControl.BaseColor = this.colorBox.SelectedColor;
            this.viewReportControl.MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1;
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
                this.viewReportControl.NestedFactor = StiNestedFactor.High;
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
                this.viewReportControl.NestedFactor = StiNestedFactor.Normal;
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
                this.viewReportControl.NestedFactor = StiNestedFactor.Low;
            this.viewReportControl.Borders = this.checkBoxBorders.IsChecked.Value;
            this.viewReportControl.GroupHeader = this.checkBoxGroupHeader.IsChecked.Value;
            this.viewReportControl.GroupFooter = this.checkBoxGroupFooter.IsChecked.Value;
            this.viewReportControl.Header = this.checkBoxHeader.IsChecked.Value;
            this.viewReportControl.Data = this.checkBoxData.IsChecked.Value;
            this.viewReportControl.Footer = this.checkBoxFooter.IsChecked.Value;
            this.viewReportControl.ReportTitle = this.checkBoxReportTitle.IsChecked.Value;
            this.viewReportControl.ReportSummary = this.checkBoxReportSummary.IsChecked.Value;
            this.viewReportControl.PageHeader = this.checkBoxPageHeader.IsChecked.Value;
            this.viewReportControl.PageFooter = this.checkBoxPageFooter.IsChecked.Value;
            this.viewReportControl.InvalidateVisual();
        }

        private void btOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.checkBoxRemoveExistingStyles.IsChecked.GetValueOrDefault())
                this.report.Styles.Clear();
            System.Windows.Media.Color selectedColor = this.colorBox.SelectedColor;
            StiStylesCreator stiStylesCreator = new StiStylesCreator(this.styleDesigner.HashAllStyles)
            {
                ShowBorders = this.checkBoxBorders.IsChecked.Value,
                MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1
            };
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
                stiStylesCreator.NestedFactor = StiNestedFactor.High;
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
                stiStylesCreator.NestedFactor = StiNestedFactor.Normal;
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == Base.Localization.StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
                stiStylesCreator.NestedFactor = StiNestedFactor.Low;
            stiStylesCreator.ShowReportTitles = this.checkBoxReportTitle.IsChecked.Value;
            stiStylesCreator.ShowReportSummaries = this.checkBoxReportSummary.IsChecked.Value;
            stiStylesCreator.ShowPageHeaders = this.checkBoxPageHeader.IsChecked.Value;
            stiStylesCreator.ShowPageFooters = this.checkBoxPageFooter.IsChecked.Value;
            stiStylesCreator.ShowGroupHeaders = this.checkBoxGroupHeader.IsChecked.Value;
            stiStylesCreator.ShowGroupFooters = this.checkBoxGroupFooter.IsChecked.Value;
            stiStylesCreator.ShowHeaders = this.checkBoxHeader.IsChecked.Value;
            stiStylesCreator.ShowDatas = this.checkBoxData.IsChecked.Value;
            stiStylesCreator.ShowFooters = this.checkBoxFooter.IsChecked.Value;
            this.Styles = stiStylesCreator.CreateStyles(this.textBoxCollectionName.Text, Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.WpfColorToColor(selectedColor));
            this.DialogResult = new bool?(true);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "RemoveExistingStyles", (object)this.checkBoxRemoveExistingStyles.IsChecked.Value);
            StiSettings.Set(this.Name, "ShowBorders", (object)this.checkBoxBorders.IsChecked.Value);
            StiSettings.Set(this.Name, "NestedLevel", this.comboBoxNestedLevel.SelectedIndex, false);
            StiSettings.Set(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex, false);
            StiSettings.Set(this.Name, "SelectedColor", (object)Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor));
            StiSettings.Set(this.Name, "ReportTitle", (object)this.checkBoxReportTitle.IsChecked.Value);
            StiSettings.Set(this.Name, "ReportSummary", (object)this.checkBoxReportSummary.IsChecked.Value);
            StiSettings.Set(this.Name, "PageHeader", (object)this.checkBoxPageHeader.IsChecked.Value);
            StiSettings.Set(this.Name, "PageFooter", (object)this.checkBoxPageFooter.IsChecked.Value);
            StiSettings.Set(this.Name, "GroupHeader", (object)this.checkBoxGroupHeader.IsChecked.Value);
            StiSettings.Set(this.Name, "GroupFooter", (object)this.checkBoxGroupFooter.IsChecked.Value);
            StiSettings.Set(this.Name, "Header", (object)this.checkBoxHeader.IsChecked.Value);
            StiSettings.Set(this.Name, "Data", (object)this.checkBoxData.IsChecked.Value);
            StiSettings.Set(this.Name, "Footer", (object)this.checkBoxFooter.IsChecked.Value);
            StiSettings.Save();
        }

        private void colorBox_SelectedBrushChanged(object sender, System.Windows.RoutedEventArgs e) => this.RefreshViewReportControl();

        private void checkBox_Click(object sender, System.Windows.RoutedEventArgs e) => this.RefreshViewReportControl();

        private void comboBoxNestedFactor_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) => this.RefreshViewReportControl();

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
                return;
            this._contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/Stimulsoft.Report.WpfDesign;component/styles/stistylescreatewindow.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent((object)this, resourceLocator);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) => System.Delegate.CreateDelegate(delegateType, (object)this, handler);

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((StiStylesCreateWindow)target).Closed += this.Window_Closed;
                    break;
                case 2:
                    this.labelCollectionName = (Stimulsoft.Controls.Wpf.ControlsV3.StiLabel)target;
                    break;
                case 3:
                    this.textBoxCollectionName = (Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox)target;
                    break;
                case 4:
                    this.labelColor = (Stimulsoft.Controls.Wpf.ControlsV3.StiLabel)target;
                    break;
                case 5:
                    this.colorBox = (Stimulsoft.Controls.Wpf.ControlsV3.StiColorButton)target;
                    this.colorBox.SelectedColorChanged += this.colorBox_SelectedBrushChanged;
                    break;
                case 6:
                    this.labelNestedLevel = (Stimulsoft.Controls.Wpf.ControlsV3.StiLabel)target;
                    break;
                case 7:
                    this.comboBoxNestedLevel = (Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)target;
                    break;
                case 8:
                    this.labelNestedFactor = (Stimulsoft.Controls.Wpf.ControlsV3.StiLabel)target;
                    break;
                case 9:
                    this.comboBoxNestedFactor = (Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)target;
                    this.comboBoxNestedFactor.SelectionChanged += this.comboBoxNestedFactor_SelectionChanged;
                    break;
                case 10:
                    this.checkBoxBorders = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxBorders.Click += this.checkBox_Click;
                    break;
                case 11:
                    this.checkBoxRemoveExistingStyles = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxRemoveExistingStyles.Click += this.checkBox_Click;
                    break;
                case 12:
                    this.checkBoxGroupHeader = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxGroupHeader.Click += this.checkBox_Click;
                    break;
                case 13:
                    this.checkBoxGroupFooter = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxGroupFooter.Click += this.checkBox_Click;
                    break;
                case 14:
                    this.checkBoxHeader = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxHeader.Click += this.checkBox_Click;
                    break;
                case 15:
                    this.checkBoxData = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxData.Click += this.checkBox_Click;
                    break;
                case 16:
                    this.checkBoxFooter = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxFooter.Click += this.checkBox_Click;
                    break;
                case 17:
                    this.checkBoxReportTitle = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxReportTitle.Click += this.checkBox_Click;
                    break;
                case 18:
                    this.checkBoxReportSummary = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxReportSummary.Click += this.checkBox_Click;
                    break;
                case 19:
                    this.checkBoxPageHeader = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxPageHeader.Click += this.checkBox_Click;
                    break;
                case 20:
                    this.checkBoxPageFooter = (Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)target;
                    this.checkBoxPageFooter.Click += this.checkBox_Click;
                    break;
                case 21:
                    this.viewReportControl = (StiStyleViewReportControl)target;
                    break;
                case 22:
                    this.btOk = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton)target;
                    this.btOk.Click += this.btOk_Click;
                    break;
                case 23:
                    this.btCancel = (Stimulsoft.Controls.Wpf.ControlsV3.StiButton)target;
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }
    }
}
