/*
 * Lets the user edit the Interaction of one report component in a tabbed dialog, keeping a clone
 * of the interaction so Cancel can restore it. Each tab's editor control is built the first time
 * its tab is selected. Until then, that tab's state is read straight from the interaction object.
 * A 500 ms timer keeps the tab markers in step with whichever source is current. OK first records
 * an undo step, then asks each created control to write its values. The constructor defers the
 * choice of start tab through a one-shot timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Interaction
{
    /// <summary>
    /// Modal editor for StiComponent.Interaction; it works on the live interaction object and
    /// restores it from a clone when cancelled.
    /// </summary>
    public class StiInteractionEditorForm : StiForm
    {
        #region Enums
        /// <summary>
        /// Requested start location: the three drill-down and sort values pick their own tab, while
        /// every other value opens the Common tab with a particular field focused.
        /// </summary>
        public enum StartTab
        {
            PageCollapsed = 0,
            PageCrossHeaderCollapsed,
            PageDrilldown,
            PageDrilldownParameters,
            PageSort,
            PageSelection,
            PageBookmark,
            PageHyperlink,
            PageTag,
            PageTooltip
        }
        #endregion

        #region Fields
        /// <summary>
        /// Component whose Interaction is edited; also supplies the report for undo and the
        /// modified flag.
        /// </summary>
        StiComponent comp;
        /// <summary>
        /// Clone taken in the constructor; Cancel assigns it back to the component.
        /// </summary>
        StiInteraction interactionStore;
        /// <summary>
        /// The component's live interaction, passed to every tab control.
        /// </summary>
        StiInteraction interaction;
        /// <summary>
        /// Null unless the interaction is a StiBandInteraction; used only for the collapsing and
        /// selection markers before the Common tab exists.
        /// </summary>
        StiBandInteraction bandInteraction;
        /// <summary>
        /// Null unless the interaction is a StiCrossHeaderInteraction; used only for the
        /// cross-header collapsing marker before the Common tab exists.
        /// </summary>
        StiCrossHeaderInteraction crossHeaderInteraction;

        /// <summary>
        /// Tab controls stay null until their tab is first selected, and every save and marker
        /// check tests for null.
        /// </summary>
        private StiInteractionDrilldownControl drillDownControl;
        private StiInteractionDrilldownParametersControl drillDownParametersControl;
        private StiInteractionSortControl sortControl;
        private StiInteractionMainControl commonControl;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Methods.Events
        /// <summary>
        /// Also wired to the drill-down gallery's double-click, so picking an item there confirms
        /// the dialog the same way.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo step is recorded before the page controls write their values.
            comp.Report.Designer.UndoRedoSave("Interaction");
            comp.Report.IsModified = true;

            // Only controls whose tab was opened get a Save call; tabs never visited leave their
            // part of the interaction untouched.
            if (drillDownControl != null) drillDownControl.Save();
            if (drillDownParametersControl != null) drillDownParametersControl.Save();
            if (sortControl != null) sortControl.Save();
            if (commonControl != null) commonControl.WriteInteraction();

            // Setting DialogResult on a modal form closes it, so no explicit Close call is needed.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on the Cancel button, which is also the form's CancelButton, so Escape takes this
        /// path too.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            // Puts the clone back, so edits already made by the controls to the live interaction
            // are dropped from the component.
            comp.Interaction = interactionStore;
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Properies
        private Stimulsoft.Controls.StiButtonPanel footerPanel;
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageDrillDown;
        private Stimulsoft.Controls.StiTabPage pageDrillDownParameters;
        private Stimulsoft.Controls.StiTabPage pageSort;
        private Stimulsoft.Controls.StiTabPage pageCommon;
        private System.Windows.Forms.Timer timerMarker;
        private StiToolButton separatorButtons;

        /// <summary>
        /// Each Is*NotEmpty property prefers the live control state when its tab control exists and
        /// otherwise reads the saved interaction, so markers track unsaved edits.
        /// </summary>
        private bool IsCrossHeaderCollapsingNotEmpty
        {
            get
            {
                return commonControl != null ? this.commonControl.CrossHeaderCollapsingEnabledCheckBox.Checked : this.crossHeaderInteraction != null && this.crossHeaderInteraction.CollapsingEnabled;
            }
        }

        private bool IsCollapsingNotEmpty
        {
            get
            {
                return this.commonControl != null ? this.commonControl.CollapsingEnabledCheckBox.Checked : this.bandInteraction != null && this.bandInteraction.CollapsingEnabled;
            }
        }

        /// <summary>
        /// Falls back to DrillDownEnabled alone when the drill-down tab was never opened.
        /// </summary>
        private bool IsDrillDownNotEmpty
        {
            get
            {
                return this.drillDownControl != null ? this.drillDownControl.IsNotEmpty : this.interaction.DrillDownEnabled;
            }
        }

        private bool IsDrillDownParametersNotEmpty
        {
            get
            {
                // With no control yet, the tab counts as used if any of the ten parameters has a
                // name or expression that is not blank; a value made only of spaces counts as
                // blank here.
                return this.drillDownParametersControl != null ? this.drillDownParametersControl.IsNotEmpty :
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter1.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter2.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter3.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter4.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter5.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter6.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter7.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter8.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter9.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter10.Name) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter1.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter2.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter3.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter4.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter5.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter6.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter7.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter8.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter9.Expression.Value) ||
                        !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter10.Expression.Value);
            }
        }


        private bool IsSelectionNotEmpty
        {
            get
            {
                return this.commonControl != null ? this.commonControl.SelectionEnabledCheckBox.Checked :
                    this.bandInteraction != null && this.bandInteraction.SelectionEnabled;
            }
        }

        /// <summary>
        /// Without the sort control, both a non-blank SortingColumn and SortingEnabled are
        /// required; a column name with sorting disabled shows no marker.
        /// </summary>
        private bool IsSortingColumnNotEmpty
        {
            get
            {
                return this.sortControl != null ? this.sortControl.IsNotEmpty :
                    !string.IsNullOrWhiteSpace(interaction.SortingColumn) && interaction.SortingEnabled;
            }
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a bookmark of only spaces still counts as set, unlike the
        /// whitespace checks above.
        /// </summary>
        private bool IsBookmarkNotEmpty
        {
            get
            {
                return !string.IsNullOrEmpty(this.commonControl != null ? this.commonControl.BookmarkTextBox.Text :  this.interaction.Bookmark.Value);
            }
        }

        private bool IsHyperlinkNotEmpty
        {
            get
            {
                return !string.IsNullOrEmpty(this.commonControl != null ? this.commonControl.HyperlinkTextBox.Text : this.interaction.Hyperlink.Value);
            }
        }

        private bool IsToolTipNotEmpty
        {
            get
            {
                return !string.IsNullOrEmpty(this.commonControl != null ? this.commonControl.ToolTipTextBox.Text : this.interaction.ToolTip.Value);
            }
        }

        private bool IsTagNotEmpty
        {
            get
            {
                return !string.IsNullOrEmpty(this.commonControl != null ? this.commonControl.TagTextBox.Text : this.interaction.Tag.Value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Performs the necessary localization of the component.
        /// </summary>
        public void Localize()
        {
            Text = StiLocalization.Get("PropertyMain", "Interaction");
            // Tab captions change between LockRefresh and UnlockRefresh on the tab control.
            this.tabControl.LockRefresh();
            this.pageDrillDown.Text = StiLocalization.Get("PropertyMain", "DrillDown");
            this.pageDrillDownParameters.Text = StiLocalization.Get("PropertyMain", "DrillDownParameters");
            this.pageSort.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageCommon.Text = StiLocalization.Get("PropertyCategory", "CommonCategory");
            this.tabControl.UnlockRefresh();

            // Ampersands are stripped from the localized button texts, so no mnemonic marker is
            // left in them.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);


            // Null-conditional calls because only the tab controls created so far can be
            // localized.
            this.drillDownControl?.Localize();
            this.drillDownParametersControl?.Localize();
            this.sortControl?.Localize();
            this.commonControl?.Localize();
        }

        /// <summary>
        /// Applies the scaled tab header height and medium-size page icons.
        /// </summary>
        private void DoScaling()
        {
            this.tabControl.LockRefresh();
            this.tabControl.TabHeaderHeight = StiUX.EditorTabHeaderHeight;
            this.pageCommon.Image = StiReportDesignImages.Tasks.InteractionCommon(StiImageSize.Medium);
            this.pageDrillDown.Image = StiReportDesignImages.Tasks.InteractionDrillDown(StiImageSize.Medium);
            this.pageDrillDownParameters.Image = StiReportDesignImages.Tasks.InteractionDrillDownParameters(StiImageSize.Medium);
            this.pageSort.Image = StiReportDesignImages.Tasks.InteractionSort(StiImageSize.Medium);
            this.tabControl.UnlockRefresh();
        }

        #endregion

        #region Methods.Events
        /// <summary>
        /// Builds the control for the newly selected page on first visit, docks it, adds it to the
        /// page and focuses its main input; later visits reuse it.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedTab == this.pageDrillDown)
            {
                // The null check keeps a control from being created twice, which would stack a
                // second copy on the page and lose the first one's edits.
                if (this.drillDownControl == null)
                {
                    this.drillDownControl = new StiInteractionDrilldownControl(this.interaction);
                    this.drillDownControl.Dock = DockStyle.Fill;
                    // Double-clicking a gallery entry behaves like pressing OK.
                    this.drillDownControl.GalleryDoubleClick += this.This_OkClick;
                    this.pageDrillDown.Controls.Add(this.drillDownControl);
                    this.drillDownControl.listBoxPanels.Focus();
                }
            }
            else if (this.tabControl.SelectedTab == this.pageDrillDownParameters)
            {
                if (this.drillDownParametersControl == null)
                {
                    this.drillDownParametersControl = new StiInteractionDrilldownParametersControl(this.comp, this.interaction);
                    this.drillDownParametersControl.Dock = DockStyle.Fill;
                    this.pageDrillDownParameters.Controls.Add(this.drillDownParametersControl);
                    this.drillDownParametersControl.listBoxParameters.Focus();
                }
            }
            else if (this.tabControl.SelectedTab == this.pageSort)
            {
                if (this.sortControl == null)
                {
                    this.sortControl = new StiInteractionSortControl(this.comp, this.interaction);
                    this.sortControl.Dock = DockStyle.Fill;
                    this.pageSort.Controls.Add(this.sortControl);
                    this.sortControl.treeViewDataColumn.Focus();
                }
            }
            else if (this.tabControl.SelectedTab == this.pageCommon)
            {
                if (this.commonControl == null)
                {
                    this.commonControl = new StiInteractionMainControl(this.comp, this.interaction);
                    this.commonControl.Dock = DockStyle.Fill;
                    this.pageCommon.Controls.Add(this.commonControl);
                    this.commonControl.HyperlinkTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Runs every 500 ms while the form is open, recomputing each tab's marker from the
        /// properties above.
        /// </summary>
        private void TimerMarker_Tick(object sender, EventArgs e)
        {
            this.pageDrillDown.ShowMarker = IsDrillDownNotEmpty;
            this.pageDrillDownParameters.ShowMarker = IsDrillDownParametersNotEmpty;
            this.pageSort.ShowMarker = IsSortingColumnNotEmpty;
            // The Common tab shows a marker when any one of its seven settings is in use.
            this.pageCommon.ShowMarker = IsHyperlinkNotEmpty || IsBookmarkNotEmpty || IsToolTipNotEmpty || IsTagNotEmpty || IsCollapsingNotEmpty || IsSelectionNotEmpty || IsCrossHeaderCollapsingNotEmpty;
        }

        /// <summary>
        /// Stops marker updates once the form starts closing.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.timerMarker.Stop();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Interaction);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// The marker timer was created with the components container, so disposing that container
        /// disposes the timer too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the footer buttons docked to the right and the four pages docked to fill, with
        /// tab titles on the left. It starts the 500 ms marker timer enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageCommon = new Stimulsoft.Controls.StiTabPage();
            this.pageDrillDown = new Stimulsoft.Controls.StiTabPage();
            this.pageDrillDownParameters = new Stimulsoft.Controls.StiTabPage();
            this.pageSort = new Stimulsoft.Controls.StiTabPage();
            this.timerMarker = new System.Windows.Forms.Timer(this.components);
            this.footerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // footerPanel
            // 
            this.footerPanel.Controls.Add(this.btOk);
            this.footerPanel.Controls.Add(this.separatorButtons);
            this.footerPanel.Controls.Add(this.btCancel);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 788);
            this.footerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(1288, 100);
            this.footerPanel.TabIndex = 2;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(948, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            //
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1098, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(1114, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageCommon);
            this.tabControl.Controls.Add(this.pageDrillDown);
            this.tabControl.Controls.Add(this.pageDrillDownParameters);
            this.tabControl.Controls.Add(this.pageSort);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(6);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(1288, 788);
            this.tabControl.TabIndex = 3;
            this.tabControl.TitlePosition = Stimulsoft.Controls.StiTabControlTitlePosition.Left;
            // 
            // pageCommon
            // 
            this.pageCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCommon.Location = new System.Drawing.Point(309, 0);
            this.pageCommon.Margin = new System.Windows.Forms.Padding(6);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Size = new System.Drawing.Size(979, 788);
            this.pageCommon.TabIndex = 4;
            this.pageCommon.Text = "Common";
            // 
            // pageDrillDown
            // 
            this.pageDrillDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDrillDown.Location = new System.Drawing.Point(309, 0);
            this.pageDrillDown.Margin = new System.Windows.Forms.Padding(6);
            this.pageDrillDown.Name = "pageDrillDown";
            this.pageDrillDown.Size = new System.Drawing.Size(979, 788);
            this.pageDrillDown.TabIndex = 1;
            this.pageDrillDown.Text = "Drilldown";
            // 
            // pageDrillDownParameters
            // 
            this.pageDrillDownParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDrillDownParameters.Location = new System.Drawing.Point(309, 0);
            this.pageDrillDownParameters.Margin = new System.Windows.Forms.Padding(6);
            this.pageDrillDownParameters.Name = "pageDrillDownParameters";
            this.pageDrillDownParameters.Size = new System.Drawing.Size(979, 788);
            this.pageDrillDownParameters.TabIndex = 2;
            this.pageDrillDownParameters.Text = "Drilldown Parameters";
            // 
            // pageSort
            //
            this.pageSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSort.Location = new System.Drawing.Point(309, 0);
            this.pageSort.Margin = new System.Windows.Forms.Padding(0);
            this.pageSort.Name = "pageSort";
            this.pageSort.Size = new System.Drawing.Size(979, 788);
            this.pageSort.TabIndex = 3;
            this.pageSort.Text = "Sort";
            // 
            // timerMarker
            // 
            this.timerMarker.Enabled = true;
            this.timerMarker.Interval = 500;
            this.timerMarker.Tick += new System.EventHandler(this.TimerMarker_Tick);
            // 
            // StiInteractionEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1288, 888);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.footerPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiInteractionEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Interaction Editor";
            this.HelpButtonClicked += this.This_HelpButtonClicked;
            this.FormClosing += this.This_FormClosing;
            this.footerPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor

        /// <summary>
        /// Defaults to the Bookmark field on the Common tab when no start tab is given.
        /// </summary>
        public StiInteractionEditorForm(StiComponent comp, StartTab pageState = StartTab.PageBookmark)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();

            // In the designer the constructor stops after layout and never reads comp.
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.comp = comp;
            this.interaction = comp.Interaction;
            this.bandInteraction = this.interaction as StiBandInteraction;
            this.crossHeaderInteraction = this.interaction as StiCrossHeaderInteraction;
            // Cloned before any tab control exists, so the copy holds the interaction as it was
            // when the dialog opened.
            this.interactionStore = (StiInteraction)this.interaction.Clone();
            this.ShowIcon = false;

            Localize();
            // The handler is hooked after Localize, then called directly once to build the control
            // for whichever page is already selected, since no SelectedIndexChanged event fires
            // for it.
            this.tabControl.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;
            this.TabControl_SelectedIndexChanged(null, null);
            this.DoScaling();
            this.SelectTabPage(pageState);
        }

        /// <summary>
        /// Selecting a tab creates its control through SelectedIndexChanged, so the common-tab
        /// cases can focus fields on commonControl right after the selection.
        /// </summary>
        private void SelectTabPage(StartTab pageState)
        {
            // The switch runs on the UI thread through a one-shot 200 ms timer, so it happens
            // after the constructor has returned rather than during construction.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (a, b) =>
            {
                // Stopped and disposed on the first tick so the selection happens once.
                timer.Stop();
                timer.Dispose();

                switch (pageState)
                {
                    case StartTab.PageDrilldown:
                        // Drill-down, parameters and sort pages are selected only when not marked
                        // Invisible; otherwise the current tab stays.
                        if (!this.pageDrillDown.Invisible)
                            this.tabControl.SelectedTab = this.pageDrillDown;
                        break;

                    case StartTab.PageDrilldownParameters:
                        if (!this.pageDrillDownParameters.Invisible)
                            this.tabControl.SelectedTab = this.pageDrillDownParameters;
                        break;

                    case StartTab.PageSort:
                        if (!this.pageSort.Invisible)
                            this.tabControl.SelectedTab = this.pageSort;
                        break;

                    // Collapsing, cross-header, selection, bookmark, tag, hyperlink and tooltip
                    // all open the Common tab and differ only in which field gets focus.
                    case StartTab.PageCollapsed:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.CollapsingExpressionTextBox.Focus();
                        break;

                    case StartTab.PageCrossHeaderCollapsed:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.CrossHeaderCollapsingEnabledCheckBox.Focus();
                        break;

                    case StartTab.PageSelection:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.SelectionEnabledCheckBox.Focus();
                        break;

                    case StartTab.PageBookmark:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.BookmarkTextBox.Focus();
                        break;

                    case StartTab.PageTag:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.TagTextBox.Focus();
                        break;

                    case StartTab.PageHyperlink:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.HyperlinkTextBox.Focus();
                        break;

                    case StartTab.PageTooltip:
                        this.tabControl.SelectedTab = this.pageCommon;
                        this.commonControl.ToolTipTextBox.Focus();
                        break;
                }
            };
            // Starting the timer returns at once; the tab switch happens on its first tick.
            timer.Start();
        }
        #endregion
    }
}
