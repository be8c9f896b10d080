/*
 * Hosts a tabbed editor for one report component's interaction settings, where each page's editor
 * control is created only when its tab is first selected. The constructor locks the designer's
 * panels and keeps the returned state. It also picks which type-specific pages are visible from
 * the runtime type of the interaction. The closed handler saves the window size and unlocks the
 * designer with the kept state. OK calls Save on every page control that was created and then
 * closes through the ResDialogResult setter. Cancel and Escape close without saving, so edits on
 * visited pages are dropped.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using Size = System.Drawing.Size;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.CrossTab;

namespace ObtaFen.Editors.Interaction
{
    public sealed partial class StiCloudInteractionEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// State returned by the designer's Lock call in the constructor; it is handed back to
        /// Unlock when the window closes, so it must not be replaced while the window is open.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Copy of windowState made in the constructor, with the panels tab index set to 1 and the
        /// ribbon tab control turned off.
        /// </summary>
        private StiPanelsState internalWindowState;
        /// <summary>
        /// Tab to select once the window has loaded; it is cast to int and used as an index into
        /// tabControl.Items, so the enum order must match the tab order.
        /// </summary>
        private StiCloudInteractionEditorWindowPageState pageState = StiCloudInteractionEditorWindowPageState.PageCollapsed;
        private StiDesignerControl designerControl = null;
        private StiInteraction interaction = null;
        /// <summary>
        /// The same object as interaction, cast to a band interaction; it is null for other types
        /// and then the Collapsed and Selection pages stay hidden.
        /// </summary>
        private StiBandInteraction bandInteraction = null;
        /// <summary>
        /// The same object as interaction, cast to a cross-header interaction; when it is not null,
        /// the Cross Collapsed page is shown and selected.
        /// </summary>
        private StiCrossHeaderInteraction crossInteraction = null;
        /// <summary>
        /// The page controls stay null until their tab is first selected; Localize and
        /// buttonOKClick skip null ones, so only pages that were opened are localized or saved.
        /// </summary>
        private StiInteractionCrossCollapsingControl crossCollapsingControl;
        private StiInteractionCollapsingControl collapsingControl;
        private StiInteractionDrilldownControl drilldownControl;
        private StiInteractionDrilldownParametersControl drilldownParametersControl;
        private StiInteractionSortControl sortControl;
        private StiInteractionBookmarkControl bookmarkControl;
        private StiInteractionHyperlinkControl hyperlinkControl;
        private StiInteractionTagControl tagControl;
        private StiInteractionToolTipControl toolTipControl;
        private StiInteractionSelectionControl selectionControl;
        #endregion

        #region Properties
        private bool resDialogResult = false;
        /// <summary>
        /// Setting this property also closes the window; buttonOKClick sets it to true after saving
        /// the pages.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                // The value is stored before Close, so anything reacting to the close already sees
                // the result.
                this.resDialogResult = value;
                this.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Updates the window and tab texts, then localizes only the page controls that already
        /// exist.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Interaction");
            this.pageCollapsedLabel.Text = StiLocalization.Get("PropertyMain", "Collapsed");
            this.pageCrossCollapsedLabel.Text = StiLocalization.Get("PropertyMain", "Collapsed");
            this.pageDrilldownLabel.Text = StiLocalization.Get("PropertyMain", "DrillDown");
            this.pageDrilldownParametersLabel.Text = StiLocalization.Get("PropertyMain", "DrillDownParameters");
            this.pageSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageSelectionLabel.Text = StiLocalization.Get("PropertyMain", "Selection");
            this.pageBookmarkLabel.Text = StiLocalization.Get("PropertyMain", "Bookmark");
            this.pageHyperlinkLabel.Text = StiLocalization.Get("PropertyMain", "Hyperlink");
            this.pageTagLabel.Text = StiLocalization.Get("PropertyMain", "Tag");
            this.pageTooltipLabel.Text = StiLocalization.Get("PropertyMain", "ToolTip");
            // Any ampersand in the localized button text is removed before it is shown as button
            // content.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            if (this.collapsingControl != null)
                this.collapsingControl.Localize();

            if (this.crossCollapsingControl != null)
                this.crossCollapsingControl.Localize();

            if (this.drilldownControl != null)
                this.drilldownControl.Localize();

            if (this.drilldownParametersControl != null)
                this.drilldownParametersControl.Localize();

            if (this.sortControl != null)
                this.sortControl.Localize();

            if (this.bookmarkControl != null)
                this.bookmarkControl.Localize();

            if (this.hyperlinkControl != null)
                this.hyperlinkControl.Localize();

            if (this.tagControl != null)
                this.tagControl.Localize();

            if (this.toolTipControl != null)
                this.toolTipControl.Localize();

            if (this.selectionControl != null)
                this.selectionControl.Localize();
        }

        #region Handlers
        /// <summary>
        /// pageState is optional; when it is null, the tab chosen below from the interaction type
        /// stays selected.
        /// </summary>
        public StiCloudInteractionEditorWindow(
            StiDesignerControl designerControl, 
            StiInteraction interaction, 
            StiCloudInteractionEditorWindowPageState? pageState = null)
        {
            this.InitializeComponent();

            // In the XAML designer the constructor stops here, so designerControl and interaction
            // remain null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window size and position; 640 by 500 is the size used when
            // nothing was saved.
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(this, new Size(640, 500), false, true);

            this.designerControl = designerControl;
            this.interaction = interaction;

            // The requested tab is selected later in OnWindowLoaded, which overrides the default
            // choice made below.
            if (pageState != null)
            {
                this.pageState = (StiCloudInteractionEditorWindowPageState)pageState;
                this.Loaded += this.OnWindowLoaded;
            }

            this.bandInteraction = interaction as StiBandInteraction;
            this.crossInteraction = interaction as StiCrossHeaderInteraction;

            // Locks the designer panels while the editor is open; OnWndClosed undoes this with the
            // returned state.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
            this.internalWindowState = new StiPanelsState(this.windowState);
            this.internalWindowState.TabControlPanelsSelectedIndex = 1;
            this.internalWindowState.RibbonTabControlInabled = false;

            // All three type-specific pages start hidden, and then at most one branch below
            // reveals the ones that fit the interaction.
            this.pageCrossCollapsed.Visibility = Visibility.Collapsed;
            this.pageCollapsed.Visibility = Visibility.Collapsed;
            this.pageSelection.Visibility = Visibility.Collapsed;

            // A cross-header interaction shows and selects Cross Collapsed. A plain interaction
            // selects Drill-down. A band interaction shows Collapsed and Selection and makes the
            // window 690 high.
            if (crossInteraction != null)
            {
                this.pageCrossCollapsed.Visibility = Visibility.Visible;
                this.pageCrossCollapsed.IsSelected = true;
            }
            else if (this.bandInteraction == null)
            {
                this.pageDrilldown.IsSelected = true;
            }
            else
            {
                this.pageCollapsed.Visibility = Visibility.Visible;
                this.pageSelection.Visibility = Visibility.Visible;

                this.Height = 690;
            }

            this.Localize();
        }

        /// <summary>
        /// Removes itself first, so the requested tab is selected only on the first Loaded event.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;

            ((CloudVerticalTabItem)this.tabControl.Items[(int)this.pageState]).IsSelected = true;
        }

        private void OnWndClosed(object sender, EventArgs e)
        {
            // Stores the window size for the next open, with 650 by 500 as the fallback size.
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(this, new Size(650, 500), false);
            this.designerControl.Unlock(this.windowState);
        }

        private void OnWndKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape closes the window like Cancel, without calling Save on any page.
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// SelectionChanged is a routed event, so selection changes in list boxes inside a page
        /// also arrive here; the null checks mean a page control is built only once.
        /// </summary>
        private void tabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            bool selectFindReplace = false;

            if (this.pageCollapsed.IsSelected)
            {
                // The visibility check stops a hidden page from getting a control built with a
                // null bandInteraction.
                if ((this.pageCollapsed.Visibility == Visibility.Visible) && (this.collapsingControl == null))
                {
                    this.collapsingControl = new StiInteractionCollapsingControl(this.designerControl, this.bandInteraction);
                    this.pageCollapsed.Content = this.collapsingControl;
                    this.collapsingControl.textBoxExpression.Focus();
                }
            }
            else if (this.pageCrossCollapsed.IsSelected)
            {
                if ((this.pageCrossCollapsed.Visibility == Visibility.Visible) && (this.crossCollapsingControl == null))
                {
                    this.crossCollapsingControl = new StiInteractionCrossCollapsingControl(this.designerControl, crossInteraction);
                    this.pageCrossCollapsed.Content = this.crossCollapsingControl;
                }
            }
            else if (this.pageDrilldown.IsSelected)
            {
                if (this.drilldownControl == null)
                {
                    this.drilldownControl = new StiInteractionDrilldownControl(this.designerControl, this.interaction);
                    this.pageDrilldown.Content = this.drilldownControl;
                    this.drilldownControl.listBoxPanels.Focus();
                }
            }
            else if (this.pageDrilldownParameters.IsSelected)
            {
                if (this.drilldownParametersControl == null)
                {
                    // Drill-down parameters also get the component that owns the interaction.
                    this.drilldownParametersControl = new StiInteractionDrilldownParametersControl(this.designerControl, this.interaction.ParentComponent, this.interaction);
                    this.pageDrilldownParameters.Content = this.drilldownParametersControl;
                    this.drilldownParametersControl.listBoxParameters.Focus();
                }
            }
            else if (this.pageSort.IsSelected)
            {
                if (this.sortControl == null)
                {
                    this.sortControl = new StiInteractionSortControl(this.interaction.ParentComponent, this.interaction);
                    this.pageSort.Content = this.sortControl;
                }
                // The Sort and Selection pages switch the designer to a full panel lock below.
                selectFindReplace = true;
            }
            else if (this.pageSelection.IsSelected)
            {
                if (this.selectionControl == null)
                {
                    this.selectionControl = new StiInteractionSelectionControl(this.designerControl, this.bandInteraction);
                    this.pageSelection.Content = this.selectionControl;
                }
                selectFindReplace = true;
            }
            else if (this.pageBookmark.IsSelected)
            {
                if (this.bookmarkControl == null)
                {
                    this.bookmarkControl = new StiInteractionBookmarkControl(this.designerControl, this.interaction);
                    this.pageBookmark.Content = this.bookmarkControl;
                    this.bookmarkControl.textBoxExpression.Focus();
                }
            }
            else if (this.pageHyperlink.IsSelected)
            {
                if (this.hyperlinkControl == null)
                {
                    this.hyperlinkControl = new StiInteractionHyperlinkControl(this.designerControl, this.interaction);
                    this.pageHyperlink.Content = this.hyperlinkControl;
                    this.hyperlinkControl.textBoxExpression.Focus();
                }
            }
            else if (this.pageTag.IsSelected)
            {
                if (this.tagControl == null)
                {
                    this.tagControl = new StiInteractionTagControl(this.designerControl, this.interaction);
                    this.pageTag.Content = this.tagControl;
                    this.tagControl.textBoxExpression.Focus();
                }
            }
            else if (this.pageTooltip.IsSelected)
            {
                if (this.toolTipControl == null)
                {
                    this.toolTipControl = new StiInteractionToolTipControl(this.designerControl, this.interaction);
                    this.pageTooltip.Content = this.toolTipControl;
                    this.toolTipControl.textBoxExpression.Focus();
                }
            }

            // Sort and Selection lock every designer panel. Every other page reapplies the
            // dictionary lock, so the dictionary tree can still feed expressions into it.
            if (selectFindReplace)
                this.designerControl.LockAll(true);
            else
                this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, true);
        }

        /// <summary>
        /// Marks the report as modified even if nothing was changed, saves each created page
        /// control in a fixed order, and then closes.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            if (this.collapsingControl != null)
                this.collapsingControl.Save();

            if (this.crossCollapsingControl != null)
                this.crossCollapsingControl.Save();

            if (this.drilldownControl != null)
                this.drilldownControl.Save();

            if (this.drilldownParametersControl != null)
                this.drilldownParametersControl.Save();

            if (this.sortControl != null)
                this.sortControl.Save();

            if (this.bookmarkControl != null)
                this.bookmarkControl.Save();

            if (this.hyperlinkControl != null)
                this.hyperlinkControl.Save();

            if (this.tagControl != null)
                this.tagControl.Save();

            if (this.toolTipControl != null)
                this.toolTipControl.Save();

            if (this.selectionControl != null)
                this.selectionControl.Save();

            // The setter closes the window, which runs the closed handler that unlocks the
            // designer.
            this.ResDialogResult = true;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes without saving; the created page controls and their edits are dropped.
            this.Close();
        }
        #endregion
        #endregion
    }
}
