/*
 * Shows a dialog for editing a report component's interaction settings across four tab pages:
 * drill-down, drill-down parameters, sort and common. The constructor keeps a clone of the
 * component's interaction as a backup, then builds each page's control only the first time its tab
 * is selected. After the window loads, a 500 ms timer refreshes a marker on each tab header,
 * reading from the page's control if it exists and from the interaction object otherwise. OK
 * records an undo point, marks the report modified and has every created control save. Cancel
 * assigns the backup clone back to the component.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using ObtaFen.Helpers;
using Stimulsoft.Report.CrossTab;
#endregion

namespace ObtaFen.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Enums
        /// <summary>
        /// Tells the window which tab to open on and, for the values that map to the common page,
        /// which field to focus. It is passed to the constructor and read by SelectTabPage.
        /// </summary>
        public enum StartTab
        {
            PageCollapsed,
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
        private StiDesignerControl designer;
        private StiComponent comp;
        /// <summary>
        /// Clone taken in the constructor before any page control receives the interaction; Cancel
        /// assigns it back to the component.
        /// </summary>
        private StiInteraction interactionStore;
        /// <summary>
        /// The component's live interaction object, shared by every page control, so all pages edit
        /// the same instance.
        /// </summary>
        private StiInteraction interaction;
        /// <summary>
        /// This field and crossHeaderInteraction are the same object as interaction, cast with
        /// 'as'. Each is null when the interaction is not that subtype, and the collapsing and
        /// selection checks rely on that.
        /// </summary>
        private StiBandInteraction bandInteraction;
        private StiCrossHeaderInteraction crossHeaderInteraction;

        /// <summary>
        /// Each page control stays null until its tab is first selected. Null means the page was
        /// never opened, so the marker checks read the interaction object instead.
        /// </summary>
        private StiInteractionDrilldownControl drillDownControl;
        private StiInteractionDrilldownParametersControl drillDownParametersControl;
        private StiInteractionSortControl sortControl;
        private StiInteractionMainControl commonControl;

        /// <summary>
        /// Created in This_Loaded and stopped in Window_Closed.
        /// </summary>
        private DispatcherTimer timerMarker;
        #endregion

        /// <summary>
        /// As with the other Is...NotEmpty properties, the page control's current on-screen state
        /// wins over the stored interaction. An indeterminate checkbox (IsChecked null) counts as
        /// false.
        /// </summary>
        private bool IsCrossHeaderCollapsingNotEmpty
        {
            get
            {
                return commonControl != null
                    ? commonControl.CrossHeaderCollapsingEnabledCheckBox.IsChecked ?? false
                    : crossHeaderInteraction != null && crossHeaderInteraction.CollapsingEnabled;
            }
        }

        private bool IsCollapsingNotEmpty
        {
            get
            {
                return commonControl != null
                    ? commonControl.CollapsingEnabledCheckBox.IsChecked ?? false
                    : bandInteraction != null && bandInteraction.CollapsingEnabled;
            }
        }

        private bool IsDrillDownNotEmpty
        {
            get
            {
                return drillDownControl != null
                    ? drillDownControl.IsNotEmpty
                    : interaction.DrillDownEnabled;
            }
        }

        /// <summary>
        /// Used only when the parameters page was never opened. It is true if any of the ten
        /// parameters has a non-blank name or expression; a parameter with an empty name but
        /// expression "x" is enough.
        /// </summary>
        private bool IsDrillDownParametersNotEmpty
        {
            get
            {
                if (drillDownParametersControl != null) return drillDownParametersControl.IsNotEmpty;

                return !string.IsNullOrWhiteSpace(interaction.DrillDownParameter1.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter2.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter3.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter4.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter5.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter6.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter7.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter8.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter9.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter10.Name) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter1.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter2.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter3.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter4.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter5.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter6.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter7.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter8.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter9.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(interaction.DrillDownParameter10.Expression.Value);
            }
        }

        private bool IsSelectionNotEmpty
        {
            get
            {
                return commonControl != null
                    ? commonControl.SelectionEnabledCheckBox.IsChecked ?? false
                    : bandInteraction != null && bandInteraction.SelectionEnabled;
            }
        }

        /// <summary>
        /// Without a control, both conditions must hold: a non-blank sorting column and sorting
        /// enabled. A column set while SortingEnabled is false shows no marker.
        /// </summary>
        private bool IsSortingColumnNotEmpty
        {
            get
            {
                return sortControl != null
                    ? sortControl.IsNotEmpty
                    : !string.IsNullOrWhiteSpace(interaction.SortingColumn) && interaction.SortingEnabled;
            }
        }

        /// <summary>
        /// These four use IsNullOrEmpty rather than IsNullOrWhiteSpace, so text made only of spaces
        /// still counts as set.
        /// </summary>
        private bool IsBookmarkNotEmpty => !string.IsNullOrEmpty(commonControl != null ? commonControl.BookmarkTextBox.Text : interaction.Bookmark.Value);
        private bool IsHyperlinkNotEmpty => !string.IsNullOrEmpty(commonControl != null ? commonControl.HyperlinkTextBox.Text : interaction.Hyperlink.Value);
        private bool IsToolTipNotEmpty => !string.IsNullOrEmpty(commonControl != null ? commonControl.ToolTipTextBox.Text : interaction.ToolTip.Value);
        private bool IsTagNotEmpty => !string.IsNullOrEmpty(commonControl != null ? commonControl.TagTextBox.Text : interaction.Tag.Value);

        /// <summary>
        /// Set to true only by ButtonOK_Click. Cancel, Escape and closing the window leave it
        /// false.
        /// </summary>
        public bool DialogResultValue { get; private set; }

        #region Methods
        
        /// <summary>
        /// Replace strips '&amp;' access-key markers from the localized button texts. Page controls
        /// are localized only if they were already created, which is why the null-conditional calls
        /// are used.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("PropertyMain", "Interaction");
            this.pageDrillDownLabel.Text = StiLocalization.Get("PropertyMain", "DrillDown");
            this.pageDrillDownParametersLabel.Text = StiLocalization.Get("PropertyMain", "DrillDownParameters");
            this.pageSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageCommonLabel.Text = StiLocalization.Get("PropertyCategory", "CommonCategory");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.drillDownControl?.Localize();
            this.drillDownParametersControl?.Localize();
            this.sortControl?.Localize();
            this.commonControl?.Localize();
        }

        /// <summary>
        /// Loads the 24x24 images for the four tab headers.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.InteractionCommon(StiImageSize.Size24x24), this.pageCommonImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.InteractionDrillDown(StiImageSize.Size24x24), this.pageDrillDownImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.InteractionDrillDownParameters(StiImageSize.Size24x24), this.pageDrillDownParametersImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.InteractionSort(StiImageSize.Size24x24), this.pageSortImage);
        }

        /// <summary>
        /// Runs the selection once on the dispatcher, 200 ms after the call, after the constructor
        /// has returned. The timer stops itself on its first tick. The common-page cases
        /// dereference commonControl, so that control must already exist when the tick fires.
        /// </summary>
        private void SelectTabPage(StartTab pageState)
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();

                switch (pageState)
                {
                    case StartTab.PageBookmark:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.BookmarkTextBox.Focus();
                        break;

                    case StartTab.PageCollapsed:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.CollapsingExpressionTextBox.Focus();
                        break;

                    case StartTab.PageCrossHeaderCollapsed:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.CrossHeaderCollapsingEnabledCheckBox.Focus();
                        break;

                    case StartTab.PageDrilldown:
                        // The drill-down, parameters and sort pages are selected only when
                        // visible. Otherwise the currently selected tab stays.
                        if (this.pageDrillDown.Visibility == System.Windows.Visibility.Visible)
                            this.tabControl.SelectedItem = this.pageDrillDown;
                        break;

                    case StartTab.PageDrilldownParameters:
                        if (this.pageDrillDownParameters.Visibility == System.Windows.Visibility.Visible)
                            this.tabControl.SelectedItem = this.pageDrillDownParameters;
                        break;

                    case StartTab.PageHyperlink:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.HyperlinkTextBox.Focus();
                        break;

                    case StartTab.PageSelection:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.CollapsingEnabledCheckBox.Focus();
                        break;

                    case StartTab.PageSort:
                        if (this.pageSort.Visibility == System.Windows.Visibility.Visible)
                            this.tabControl.SelectedItem = this.pageSort;
                        break;

                    case StartTab.PageTag:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.TagTextBox.Focus();
                        break;

                    case StartTab.PageTooltip:
                        this.tabControl.SelectedItem = this.pageCommon;
                        this.commonControl.ToolTipTextBox.Focus();
                        break;
                }
            };

            timer.Start();
        }

        #endregion

		public StiInteractionEditorWindow(StiDesignerControl designer, StiComponent comp, StartTab pageState = StartTab.PageBookmark)
		{
			InitializeComponent();

			// In the XAML designer, construction stops here, with no component data loaded.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.designer = designer;
			this.comp = comp;

            this.interaction = comp.Interaction;
            this.bandInteraction = this.interaction as StiBandInteraction;
            this.crossHeaderInteraction = this.interaction as StiCrossHeaderInteraction;
            // Cloned before any page control is built on the interaction, so Cancel can restore
            // the state from before the dialog opened.
            this.interactionStore = (StiInteraction)this.interaction.Clone();

			this.DoScaling();
			this.Localize();
			// Called directly to build the control for the tab that is initially selected, because
			// no selection change has happened yet.
			this.TabControl_SelectionChanged(null, null);
            this.SelectTabPage(pageState);
            // The marker timer starts only once the window has loaded.
            this.Loaded += this.This_Loaded;
		}

		#region Handlers
        /// <summary>
        /// Each branch creates its page's control once. Later selections reuse it, so unsaved edits
        /// survive switching tabs. The constructor also calls this with null arguments.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tabControl.SelectedItem == this.pageDrillDown)
            {
                if (this.drillDownControl == null)
                {
                    this.drillDownControl = new StiInteractionDrilldownControl(this.designer, this.interaction);
                    this.pageDrillDown.Content = this.drillDownControl;
                    // A double-click in the drill-down gallery behaves like pressing OK.
                    this.drillDownControl.GalleryDoubleClick += (a, b) => this.ButtonOK_Click(null, null);
                    this.drillDownControl.listBoxPanels.Focus();
                }
            }

            else if (this.tabControl.SelectedItem == this.pageDrillDownParameters)
            {
                if (this.drillDownParametersControl == null)
                {
                    this.drillDownParametersControl = new StiInteractionDrilldownParametersControl(this.designer, this.comp, this.interaction);
                    this.pageDrillDownParameters.Content = this.drillDownParametersControl;
                    this.drillDownParametersControl.listBoxParameters.Focus();
                }
            }

            else if (this.tabControl.SelectedItem == this.pageSort)
            {
                if (this.sortControl == null)
                {
                    this.sortControl = new StiInteractionSortControl(this.comp, this.interaction);
                    this.pageSort.Content = this.sortControl;
                    this.sortControl.treeViewDataColumn.Focus();
                }
            }

            else if (this.tabControl.SelectedItem == this.pageCommon)
            {
                if (this.commonControl == null)
                {
                    this.commonControl = new StiInteractionMainControl(this.designer, this.comp, this.interaction);
                    this.pageCommon.Content = this.commonControl;
                    this.commonControl.HyperlinkTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Every 500 ms, marks each tab whose settings are not empty. The common tab is marked if
        /// any of its seven settings is set.
        /// </summary>
        private void TimerMarker_Tick(object sender, EventArgs e)
        {
            this.pageDrillDown.ShowMarker = this.IsDrillDownNotEmpty;
            this.pageDrillDownParameters.ShowMarker = this.IsDrillDownParametersNotEmpty;
            this.pageSort.ShowMarker = this.IsSortingColumnNotEmpty;

            this.pageCommon.ShowMarker = this.IsHyperlinkNotEmpty || this.IsBookmarkNotEmpty || this.IsToolTipNotEmpty || this.IsTagNotEmpty ||
                this.IsCollapsingNotEmpty || this.IsSelectionNotEmpty || this.IsCrossHeaderCollapsingNotEmpty;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The undo point is recorded before the page controls write their values. The report
            // is then flagged as modified.
            this.comp.Report.Designer.UndoRedoSave("Interaction");
            this.comp.Report.IsModified = true;

            // Only controls that were created save anything. Pages never opened leave the
            // interaction's values unchanged.
            if (this.drillDownControl != null) this.drillDownControl.Save();
            if (this.drillDownParametersControl != null) this.drillDownParametersControl.Save();
            if (this.sortControl != null) this.sortControl.Save();
            if (this.commonControl != null) this.commonControl.WriteInteraction();

            this.DialogResultValue = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the component's interaction with the clone taken in the constructor. Any
            // changes the page controls made to the live object are dropped with it.
            // DialogResultValue stays false.
            this.comp.Interaction = this.interactionStore;
            this.Close();
        }

        void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the marker timer is created only once.
            this.Loaded -= this.This_Loaded;

            this.timerMarker = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(500) };
            this.timerMarker.Tick += this.TimerMarker_Tick;
            this.timerMarker.Start();
		}

        /// <summary>
        /// Escape only closes the window. Unlike Cancel, it does not assign interactionStore back,
        /// and DialogResultValue stays false.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Stops the marker timer so it no longer ticks against the closed window. timerMarker
            // is assigned in This_Loaded.
            this.timerMarker.Stop();
        }
        #endregion
    }
}
