using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's layout, built in code in its plainest form, with the names its callers
    /// use: the ribbon (a tab control with the designer and preview tabs), the page tabs above the page
    /// view, the side panels (dictionary, properties, report tree) and the status bar.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Fields.Layout
        internal StiRibbonWindowBorderV2 ribbonWindowBorder;
        internal Grid designerRootPanel;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonTabControl ribbonTabControl;
        internal TabItem tabItemDesigner;
        internal TabItem tabItemViewer;
        internal ToolBarTray toolBarTrayLeft;
        internal RibbonSmallButton quickButtonReportSave;
        internal Grid gridPagesNavigator;
        internal StiRibbonPageNavigatorV2 ribbonPagesNavigator;
        internal StackPanel panelPagesNavigator;
        internal ContentControl presenterPageView;
        internal ContentControl presenterPageCode;
        internal TabControl tabControlPanels;
        internal DockPanel panelFooter;
        #endregion

        partial void BuildLayout()
        {
            this.designerRootPanel = new Grid();
            // The ribbon's tab control holds the designer tab (page tabs, page view, panels) and the
            // preview tab; the status bar is below it.
            this.designerRootPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            this.designerRootPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            #region Ribbon
            this.quickButtonReportSave = new RibbonSmallButton
            {
                Width = 22,
                Height = 22,
                ToolTip = StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", string.Empty)
            };
            // Its click is the application menu's (StiCloudNativeRibbonMenu: InvokeReportSave).

            this.tabItemDesigner = new TabItem { Header = StiLocalization.Get("Report", "Designer") };
            this.tabItemViewer = new TabItem { Header = StiLocalization.Get("FormViewer", "title") };

            this.ribbonTabControl = new Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonTabControl();
            this.ribbonTabControl.Items.Add(this.tabItemDesigner);
            this.ribbonTabControl.Items.Add(this.tabItemViewer);

            var ribbonPanel = new DockPanel();
            DockPanel.SetDock(this.quickButtonReportSave, Dock.Left);
            ribbonPanel.Children.Add(this.quickButtonReportSave);
            ribbonPanel.Children.Add(this.ribbonTabControl);

            this.ribbonWindowBorder = new StiRibbonWindowBorderV2 { Content = ribbonPanel };
            Grid.SetRow(this.ribbonWindowBorder, 0);
            this.designerRootPanel.Children.Add(this.ribbonWindowBorder);
            #endregion

            #region Page tabs, page view, panels
            var mainGrid = new Grid();
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });

            this.toolBarTrayLeft = new ToolBarTray { Orientation = Orientation.Vertical };
            Grid.SetColumn(this.toolBarTrayLeft, 0);
            mainGrid.Children.Add(this.toolBarTrayLeft);

            var pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            this.panelPagesNavigator = new StackPanel { Orientation = Orientation.Horizontal };
            this.ribbonPagesNavigator = new StiRibbonPageNavigatorV2 { Content = this.panelPagesNavigator };
            this.gridPagesNavigator = new Grid();
            this.gridPagesNavigator.Children.Add(this.ribbonPagesNavigator);
            Grid.SetRow(this.gridPagesNavigator, 0);
            pageGrid.Children.Add(this.gridPagesNavigator);

            this.presenterPageView = new ContentControl();
            this.presenterPageCode = new ContentControl { Visibility = Visibility.Collapsed };
            Grid.SetRow(this.presenterPageView, 1);
            Grid.SetRow(this.presenterPageCode, 1);
            pageGrid.Children.Add(this.presenterPageView);
            pageGrid.Children.Add(this.presenterPageCode);

            Grid.SetColumn(pageGrid, 1);
            mainGrid.Children.Add(pageGrid);

            this.tabControlPanels = new TabControl { TabStripPlacement = Dock.Bottom };
            Grid.SetColumn(this.tabControlPanels, 2);
            mainGrid.Children.Add(this.tabControlPanels);

            this.tabItemDesigner.Content = mainGrid;
            #endregion

            #region Status bar
            this.panelFooter = new DockPanel { LastChildFill = false, MinHeight = 24, Background = Brushes.DimGray };
            Grid.SetRow(this.panelFooter, 1);
            this.designerRootPanel.Children.Add(this.panelFooter);
            #endregion

            this.Content = this.designerRootPanel;
        }

        #region Methods.Lock
        /// <summary>
        /// Locks the designer while a window edits a part of the report: the ribbon and the page view
        /// are disabled, only the given panels stay enabled and the given panel is selected. Returns
        /// the state that Unlock restores.
        /// </summary>
        public StiPanelsState Lock(bool showBlurEffect, bool lockPageView, StiLockPanelsState enabledPanels,
            StiLockSelectedPanel selectedPanel, bool showFormatsHtmlTags = false, bool lockRibbon = true)
        {
            var state = SaveState();
            state.ShowFormatsHtmlTags = showFormatsHtmlTags;

            if (lockRibbon) this.ribbonTabControl.IsEnabled = false;
            if (lockPageView) this.presenterPageView.IsEnabled = false;
            if (showBlurEffect) this.presenterPageView.Effect = new BlurEffect { Radius = 3 };

            foreach (var item in this.tabControlPanels.Items)
            {
                if (item is UIElement element)
                    element.IsEnabled = IsPanelEnabled(item, enabledPanels);
            }

            var selected = FindPanel(selectedPanel);
            if (selected != null) this.tabControlPanels.SelectedItem = selected;

            return state;
        }

        /// <summary>Locks the whole designer (ribbon, page view and panels).</summary>
        public StiPanelsState LockAll(bool showBlurEffect = false)
        {
            var state = SaveState();

            this.ribbonTabControl.IsEnabled = false;
            this.presenterPageView.IsEnabled = false;
            this.tabControlPanels.IsEnabled = false;
            if (showBlurEffect) this.presenterPageView.Effect = new BlurEffect { Radius = 3 };

            return state;
        }

        /// <summary>Gives back the state that Lock or LockAll kept.</summary>
        public void Unlock(StiPanelsState state, bool restoreSelection = true)
        {
            if (state == null) return;

            this.ribbonTabControl.IsEnabled = state.RibbonTabControlInabled;
            this.presenterPageView.IsEnabled = state.PageViewControlInabled;
            this.presenterPageView.Effect = null;
            this.tabControlPanels.IsEnabled = true;

            foreach (var item in this.tabControlPanels.Items)
            {
                if (item is UIElement element)
                    element.IsEnabled = true;
            }

            if (restoreSelection && state.ProperyGridSelectedObjects != null)
            {
                this.SelectedObjects = state.ProperyGridSelectedObjects;
                InvokeSelectedObjectsChanged();
            }
        }

        private StiPanelsState SaveState()
        {
            return new StiPanelsState
            {
                RibbonTabControlInabled = this.ribbonTabControl.IsEnabled,
                PageViewControlInabled = this.presenterPageView.IsEnabled,
                PropertiesEnabled = true,
                DictionaryEnabled = true,
                ReportTreeEnabled = true,
                BlurEffectVisibility = this.presenterPageView.Effect != null,
                ProperyGridSelectedObjects = this.SelectedObjects
            };
        }

        private static string GetPanelKind(object item)
        {
            var tag = (item as FrameworkElement)?.Tag;
            var name = tag?.GetType().Name ?? string.Empty;
            if (name.Contains("Properties")) return "Properties";
            if (name.Contains("Dictionary")) return "Dictionary";
            if (name.Contains("ReportTree")) return "ReportTree";
            return string.Empty;
        }

        private static bool IsPanelEnabled(object item, StiLockPanelsState enabledPanels)
        {
            var kind = GetPanelKind(item);
            switch (enabledPanels)
            {
                case StiLockPanelsState.Properties:
                    return kind == "Properties";
                case StiLockPanelsState.Dictionary:
                    return kind == "Dictionary";
                case StiLockPanelsState.ReportTree:
                    return kind == "ReportTree";
                default:
                    return kind == "Properties" || kind == "Dictionary";
            }
        }

        private object FindPanel(StiLockSelectedPanel selectedPanel)
        {
            if (selectedPanel == StiLockSelectedPanel.None) return null;
            foreach (var item in this.tabControlPanels.Items)
            {
                if (GetPanelKind(item) == selectedPanel.ToString()) return item;
            }
            return null;
        }
        #endregion
    }
}
