/*
 * Builds the viewer's whole visual tree in code: a root grid holding the main toolbar, a report
 * tab strip, the content area with bookmarks tree, splitter and zoomable canvas, a find bar and a
 * bottom bar for paging and zoom. Each named element is stored in an internal field and registered
 * in one NameScope, which is attached to the control and completed only at the end of
 * InitializeComponent. Click, selection, key and pointer handlers are wired as each element is
 * created. Three styles keyed on the classes tb1, tgb1 and mi1 give toolbar buttons and menus a
 * transparent background and 11pt text.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Events;
using Avalonia.Interactivity;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using System.Text.RegularExpressions;
using Stimulsoft.Base.Localization;
using Avalonia.Media;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Services;
using System.IO;
using Avalonia.Media.Immutable;
using Avalonia.Controls.Shapes;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Platform;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Styling;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region Controls
        /// <summary>
        /// Rows "Auto,Auto,*,Auto,28" hold, in order, the main toolbar, report tabs, content, find
        /// bar and bottom bar.
        /// </summary>
        internal Grid rootGrid;

        internal Border mainToolBar;
        internal Button buttonPrint;
        internal Image imagePrint;
        internal TextBlock buttonPrintLabel;
        internal Button buttonOpen;
        internal Image imageOpen;
        internal TextBlock buttonOpenLabel;
        /// <summary>
        /// A Menu with one MenuItem whose header shows the icon, label and arrow; its items drop
        /// down from that header.
        /// </summary>
        internal Menu buttonSave;
        internal MenuItem buttonSaveItems;
        internal Image imageSave;
        internal TextBlock buttonSaveLabel;
        internal global::Avalonia.Controls.Shapes.Path dropDownArrowSave;
        internal MenuItem tbSaveDocumentFile;
        /// <summary>
        /// Created hidden.
        /// </summary>
        internal Menu menuSendEMail;
        internal MenuItem menuSendEMailItems;
        internal Image imageSendEMail;
        internal global::Avalonia.Controls.Shapes.Path dropDownArrowSendEMail;
        internal MenuItem tbSendEMailDocumentFile;
        internal Rectangle separatorPages;
        internal Button buttonPageNew;
        internal Button buttonPageDelete;
        internal Rectangle separatorPanels;
        internal ToggleButton buttonBookmarksSwitch;
        internal ToggleButton buttonParametersSwitch;
        internal Rectangle separatorToolFind;
        internal ToggleButton buttonToolFindSwitch;
        internal ToggleButton buttonToolEditorSwitch;
        internal Button buttonToolSignatureSwitch;
        internal Rectangle separatorClose;
        internal Button buttonClose;

        /// <summary>
        /// Created hidden; its grid gives the tab strip the star column 0 and the close button the
        /// Auto column 1.
        /// </summary>
        internal Border stackPanelReports;
        internal Button buttonCloseReport;
        internal TabControl tabStripReports;

        /// <summary>
        /// Columns are the bookmarks pane (200px, kept within 150–400), a 5px splitter, then the
        /// page view.
        /// </summary>
        internal Grid panelContent;
        internal Border panelBookmarks;
        internal TreeView treeViewBookmarks;
        internal GridSplitter splitterBookmarks;
        internal Border panelDialogs;
        internal ScrollViewer scrollViewerView;
        /// <summary>
        /// Hosts the rendered pages; its context menu offers six fixed zoom levels from 200% to
        /// 25%.
        /// </summary>
        internal Canvas view;
        internal MenuItem menuItemZoom200;
        internal MenuItem menuItemZoom150;
        internal MenuItem menuItemZoom100;
        internal MenuItem menuItemZoom75;
        internal MenuItem menuItemZoom50;
        internal MenuItem menuItemZoom25;

        /// <summary>
        /// Created hidden in row 3.
        /// </summary>
        internal Border findToolBar;
        internal Button buttonFindClose;
        internal TextBlock labelFindWhat;
        internal TextBox textBoxFind;
        internal Button buttonFindNext;
        internal Image imageFindNext;
        internal TextBlock labelFindNext;
        internal Button buttonFindPrevious;
        internal Rectangle separatorFind;
        internal ToggleButton buttonFindMatchCaseSwitch;
        internal ToggleButton buttonFindMatchWholeWordSwitch;
        internal ProgressBar progressBarFind;

        internal Grid bottomToolBar;
        internal StackPanel pageControlToolBar;
        internal Button buttonPageFirst;
        internal Button buttonPagePrevious;
        internal Button buttonPageGoTo;
        internal TextBlock buttonPageGoToLabel;
        internal Button buttonPageNext;
        internal Button buttonPageLast;
        internal Grid viewModeToolBar;
        internal ToggleButton buttonViewModeSinglePage;
        internal ToggleButton buttonViewModeContinuous;
        internal TextBlock labelZoom;
        /// <summary>
        /// Ranges 20 to 200 starting at 100; it sits inside a 150-wide canvas with a -11 top
        /// margin.
        /// </summary>
        internal Slider sliderZoom;

        /// <summary>
        /// Spans rows 0–3 from row 0, covering everything but the bottom bar; added last, so it
        /// draws above the other children.
        /// </summary>
        internal Grid progressContainer;
        #endregion

        #region Layout
        private void InitializeComponent()
        {
            var nameScope = new NameScope();

            T Named<T>(T element, string name) where T : StyledElement
            {
                element.Name = name;
                nameScope.Register(name, element);
                return element;
            }

            Styles.Add(new Style(x => x.OfType<Button>().Class("tb1"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, Brushes.Transparent),
                    new Setter(TemplatedControl.FontSizeProperty, 11d)
                }
            });
            Styles.Add(new Style(x => x.OfType<ToggleButton>().Class("tgb1"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, Brushes.Transparent),
                    new Setter(TemplatedControl.FontSizeProperty, 11d)
                }
            });
            Styles.Add(new Style(x => x.OfType<Menu>().Class("mi1"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, Brushes.Transparent),
                    new Setter(TemplatedControl.FontSizeProperty, 11d),
                    new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(3))
                }
            });

            rootGrid = Named(new Grid { RowDefinitions = new RowDefinitions("Auto,Auto,*,Auto,28") }, "rootGrid");
            Content = rootGrid;

            #region Main toolbar
            var mainToolBarPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(8, 0, 0, 0)
            };
            mainToolBar = Named(new Border
            {
                Height = 35,
                BorderThickness = new Thickness(0, 0, 0, 1),
                Child = mainToolBarPanel
            }, "mainToolBar");
            rootGrid.Children.Add(mainToolBar);

            imagePrint = Named(new Image(), "imagePrint");
            buttonPrintLabel = Named(new TextBlock
            {
                Margin = new Thickness(6, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Print"
            }, "buttonPrintLabel");
            buttonPrint = Named(new Button
            {
                Classes = { "tb1" },
                Height = 26,
                Padding = new Thickness(8, 0, 8, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children = { imagePrint, buttonPrintLabel }
                }
            }, "buttonPrint");
            buttonPrint.Click += ButtonPrint_Click;
            mainToolBarPanel.Children.Add(buttonPrint);

            imageOpen = Named(new Image(), "imageOpen");
            buttonOpenLabel = Named(new TextBlock
            {
                Margin = new Thickness(6, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Open"
            }, "buttonOpenLabel");
            buttonOpen = Named(new Button
            {
                Classes = { "tb1" },
                Height = 26,
                Padding = new Thickness(8, 0, 8, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children = { imageOpen, buttonOpenLabel }
                }
            }, "buttonOpen");
            buttonOpen.Click += ButtonOpen_Click;
            mainToolBarPanel.Children.Add(buttonOpen);

            imageSave = Named(new Image(), "imageSave");
            buttonSaveLabel = Named(new TextBlock
            {
                Margin = new Thickness(6, 0, 6, 0),
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Save"
            }, "buttonSaveLabel");
            dropDownArrowSave = Named(new global::Avalonia.Controls.Shapes.Path
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Stretch = Stretch.None,
                IsHitTestVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
                StrokeThickness = 1,
                Margin = new Thickness(0, -2, 0, 0),
                Data = Geometry.Parse("M1,1 L4,4 L7,1")
            }, "dropDownArrowSave");
            tbSaveDocumentFile = Named(new MenuItem
            {
                FontSize = 11,
                Header = "Document File"
            }, "tbSaveDocumentFile");
            tbSaveDocumentFile.Click += ButtonSaveDocumentFile_Click;
            buttonSaveItems = Named(new MenuItem
            {
                Classes = { "mi1" },
                Header = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children = { imageSave, buttonSaveLabel, dropDownArrowSave }
                }
            }, "buttonSaveItems");
            buttonSaveItems.SubmenuOpened += ButtonSaveItems_SubmenuOpened;
            buttonSaveItems.Items.Add(tbSaveDocumentFile);
            buttonSave = Named(new Menu { Height = 26 }, "buttonSave");
            buttonSave.Items.Add(buttonSaveItems);
            mainToolBarPanel.Children.Add(buttonSave);

            imageSendEMail = Named(new Image(), "imageSendEMail");
            dropDownArrowSendEMail = Named(new global::Avalonia.Controls.Shapes.Path
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Stretch = Stretch.None,
                IsHitTestVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
                StrokeThickness = 1,
                Margin = new Thickness(6, -2, 0, 0),
                Data = Geometry.Parse("M1,1 L4,4 L7,1")
            }, "dropDownArrowSendEMail");
            tbSendEMailDocumentFile = Named(new MenuItem
            {
                FontSize = 11,
                Header = "Document File"
            }, "tbSendEMailDocumentFile");
            menuSendEMailItems = Named(new MenuItem
            {
                Classes = { "mi1" },
                Header = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Children = { imageSendEMail, dropDownArrowSendEMail }
                }
            }, "menuSendEMailItems");
            menuSendEMailItems.Items.Add(tbSendEMailDocumentFile);
            menuSendEMail = Named(new Menu { Height = 26, IsVisible = false }, "menuSendEMail");
            menuSendEMail.Items.Add(menuSendEMailItems);
            mainToolBarPanel.Children.Add(menuSendEMail);

            separatorPages = Named(new Rectangle { Width = 1, Margin = new Thickness(1, 4, 1, 4) }, "separatorPages");
            mainToolBarPanel.Children.Add(separatorPages);

            buttonPageNew = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonPageNew");
            buttonPageNew.Click += ButtonPageNew_Click;
            mainToolBarPanel.Children.Add(buttonPageNew);

            buttonPageDelete = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonPageDelete");
            buttonPageDelete.Click += ButtonPageDelete_Click;
            mainToolBarPanel.Children.Add(buttonPageDelete);

            separatorPanels = Named(new Rectangle { Width = 1, Margin = new Thickness(1, 4, 1, 4) }, "separatorPanels");
            mainToolBarPanel.Children.Add(separatorPanels);

            buttonBookmarksSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonBookmarksSwitch");
            buttonBookmarksSwitch.Click += ButtonBookmarksSwitch_Click;
            mainToolBarPanel.Children.Add(buttonBookmarksSwitch);

            buttonParametersSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonParametersSwitch");
            buttonParametersSwitch.Click += ButtonParametersSwitch_Click;
            mainToolBarPanel.Children.Add(buttonParametersSwitch);

            separatorToolFind = Named(new Rectangle { Width = 1, Margin = new Thickness(1, 4, 1, 4) }, "separatorToolFind");
            mainToolBarPanel.Children.Add(separatorToolFind);

            buttonToolFindSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonToolFindSwitch");
            buttonToolFindSwitch.Click += ButtonToolFindSwitch_Click;
            mainToolBarPanel.Children.Add(buttonToolFindSwitch);

            buttonToolEditorSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonToolEditorSwitch");
            buttonToolEditorSwitch.Click += ButtonToolEditorSwitch_Click;
            mainToolBarPanel.Children.Add(buttonToolEditorSwitch);

            buttonToolSignatureSwitch = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonToolSignatureSwitch");
            buttonToolSignatureSwitch.Click += ButtonToolSignatureSwitch_Click;
            mainToolBarPanel.Children.Add(buttonToolSignatureSwitch);

            separatorClose = Named(new Rectangle { Width = 1, Margin = new Thickness(1, 4, 1, 4) }, "separatorClose");
            mainToolBarPanel.Children.Add(separatorClose);

            buttonClose = Named(new Button
            {
                Classes = { "tb1" },
                Height = 26,
                Margin = new Thickness(2, 0, 0, 0)
            }, "buttonClose");
            buttonClose.Click += ButtonClose_Click;
            mainToolBarPanel.Children.Add(buttonClose);
            #endregion

            #region Reports tabs
            buttonCloseReport = Named(new Button
            {
                Classes = { "tb1" },
                Focusable = false,
                Width = 26,
                Height = 26,
                Margin = new Thickness(6, 0, 12, 0)
            }, "buttonCloseReport");
            Grid.SetColumn(buttonCloseReport, 1);
            buttonCloseReport.Click += ButtonCloseReport_Click;

            tabStripReports = Named(new TabControl(), "tabStripReports");
            tabStripReports.SelectionChanged += TabStripReports_SelectionChanged;

            stackPanelReports = Named(new Border
            {
                BorderThickness = new Thickness(0, 0, 0, 1),
                IsVisible = false,
                Child = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitions("*,Auto"),
                    Children = { buttonCloseReport, tabStripReports }
                }
            }, "stackPanelReports");
            Grid.SetRow(stackPanelReports, 1);
            rootGrid.Children.Add(stackPanelReports);
            #endregion

            #region Content
            panelContent = Named(new Grid(), "panelContent");
            Grid.SetRow(panelContent, 2);
            panelContent.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(200, GridUnitType.Pixel),
                MinWidth = 150,
                MaxWidth = 400
            });
            panelContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Pixel) });
            panelContent.ColumnDefinitions.Add(new ColumnDefinition());
            rootGrid.Children.Add(panelContent);

            treeViewBookmarks = Named(new TreeView
            {
                BorderThickness = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ItemTemplate = new TreeDataTemplate
                {
                    ItemsSource = new Binding("Items"),
                    Content = new Func<IServiceProvider, object>(_ => new TemplateResult<Control>(
                        new TextBlock { [!TextBlock.TextProperty] = new Binding("Text") }, new NameScope()))
                }
            }, "treeViewBookmarks");
            treeViewBookmarks.SelectionChanged += TreeViewBookmarks_SelectionChanged;
            treeViewBookmarks.KeyDown += TreeViewBookmarks_KeyDown;

            panelBookmarks = Named(new Border
            {
                BorderThickness = new Thickness(0, 0, 2, 0),
                Child = treeViewBookmarks
            }, "panelBookmarks");
            panelContent.Children.Add(panelBookmarks);

            splitterBookmarks = Named(new GridSplitter
            {
                Background = Brushes.Transparent,
                ResizeDirection = GridResizeDirection.Columns,
                ResizeBehavior = GridResizeBehavior.PreviousAndNext
            }, "splitterBookmarks");
            Grid.SetColumn(splitterBookmarks, 1);
            panelContent.Children.Add(splitterBookmarks);

            var dockPanelView = new DockPanel { LastChildFill = true };
            Grid.SetColumn(dockPanelView, 2);
            panelContent.Children.Add(dockPanelView);

            panelDialogs = Named(new Border
            {
                Padding = new Thickness(6),
                IsVisible = false
            }, "panelDialogs");
            DockPanel.SetDock(panelDialogs, Dock.Top);
            dockPanelView.Children.Add(panelDialogs);

            view = Named(new Canvas
            {
                Background = Brushes.Transparent,
                RenderTransformOrigin = new RelativePoint(0.5, 0, RelativeUnit.Absolute),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top
            }, "view");
            view.PointerMoved += View_PointerMoved;
            view.PointerPressed += View_PointerPressed;
            view.PointerReleased += View_PointerReleased;
            view.PointerExited += View_PointerExited;
            view.PointerWheelChanged += View_PointerWheelChanged;

            menuItemZoom200 = Named(new MenuItem { Header = "200%" }, "menuItemZoom200");
            menuItemZoom200.Click += MenuItemZoom200_Click;
            menuItemZoom150 = Named(new MenuItem { Header = "150%" }, "menuItemZoom150");
            menuItemZoom150.Click += MenuItemZoom150_Click;
            menuItemZoom100 = Named(new MenuItem { Header = "100%" }, "menuItemZoom100");
            menuItemZoom100.Click += MenuItemZoom100_Click;
            menuItemZoom75 = Named(new MenuItem { Header = "75%" }, "menuItemZoom75");
            menuItemZoom75.Click += MenuItemZoom75_Click;
            menuItemZoom50 = Named(new MenuItem { Header = "50%" }, "menuItemZoom50");
            menuItemZoom50.Click += MenuItemZoom50_Click;
            menuItemZoom25 = Named(new MenuItem { Header = "25%" }, "menuItemZoom25");
            menuItemZoom25.Click += MenuItemZoom25_Click;

            var viewContextMenu = new ContextMenu();
            viewContextMenu.Items.Add(menuItemZoom200);
            viewContextMenu.Items.Add(menuItemZoom150);
            viewContextMenu.Items.Add(menuItemZoom100);
            viewContextMenu.Items.Add(menuItemZoom75);
            viewContextMenu.Items.Add(menuItemZoom50);
            viewContextMenu.Items.Add(menuItemZoom25);
            view.ContextMenu = viewContextMenu;

            scrollViewerView = Named(new ScrollViewer
            {
                VerticalContentAlignment = VerticalAlignment.Top,
                Content = view
            }, "scrollViewerView");
            dockPanelView.Children.Add(scrollViewerView);
            #endregion

            #region Find toolbar
            var findToolBarPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(4, 0, 0, 0)
            };
            findToolBar = Named(new Border
            {
                Height = 38,
                BorderThickness = new Thickness(0, 1, 0, 0),
                IsVisible = false,
                Child = findToolBarPanel
            }, "findToolBar");
            Grid.SetRow(findToolBar, 3);
            rootGrid.Children.Add(findToolBar);

            buttonFindClose = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 26
            }, "buttonFindClose");
            buttonFindClose.Click += ButtonFindClose_Click;
            findToolBarPanel.Children.Add(buttonFindClose);

            labelFindWhat = Named(new TextBlock
            {
                FontSize = 11,
                Margin = new Thickness(6, 0, 6, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Find What",
                IsHitTestVisible = false
            }, "labelFindWhat");
            findToolBarPanel.Children.Add(labelFindWhat);

            textBoxFind = Named(new TextBox
            {
                Width = 200,
                MinHeight = 30,
                Height = 30,
                FontSize = 12
            }, "textBoxFind");
            findToolBarPanel.Children.Add(textBoxFind);

            imageFindNext = Named(new Image(), "imageFindNext");
            labelFindNext = Named(new TextBlock
            {
                Margin = new Thickness(4, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Find Next"
            }, "labelFindNext");
            buttonFindNext = Named(new Button
            {
                Classes = { "tb1" },
                Height = 26,
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(8, 0, 8, 0),
                Content = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    IsHitTestVisible = false,
                    Children = { imageFindNext, labelFindNext }
                }
            }, "buttonFindNext");
            buttonFindNext.Click += ButtonFindNext_Click;
            findToolBarPanel.Children.Add(buttonFindNext);

            buttonFindPrevious = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 26
            }, "buttonFindPrevious");
            buttonFindPrevious.Click += ButtonFindPrevious_Click;
            findToolBarPanel.Children.Add(buttonFindPrevious);

            separatorFind = Named(new Rectangle
            {
                Width = 1,
                Height = 26,
                Margin = new Thickness(4, 0, 4, 0),
                IsHitTestVisible = false
            }, "separatorFind");
            findToolBarPanel.Children.Add(separatorFind);

            buttonFindMatchCaseSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Height = 26,
                Padding = new Thickness(8, 0, 8, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "Match Case"
            }, "buttonFindMatchCaseSwitch");
            findToolBarPanel.Children.Add(buttonFindMatchCaseSwitch);

            buttonFindMatchWholeWordSwitch = Named(new ToggleButton
            {
                Classes = { "tgb1" },
                Height = 26,
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(8, 0, 8, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "Match Whole Word"
            }, "buttonFindMatchWholeWordSwitch");
            findToolBarPanel.Children.Add(buttonFindMatchWholeWordSwitch);

            progressBarFind = Named(new ProgressBar
            {
                Width = 150,
                Margin = new Thickness(12, 4, 4, 4),
                IsVisible = false
            }, "progressBarFind");
            findToolBarPanel.Children.Add(progressBarFind);
            #endregion

            #region Bottom toolbar
            bottomToolBar = Named(new Grid(), "bottomToolBar");
            Grid.SetRow(bottomToolBar, 4);
            rootGrid.Children.Add(bottomToolBar);

            pageControlToolBar = Named(new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left
            }, "pageControlToolBar");
            bottomToolBar.Children.Add(pageControlToolBar);

            buttonPageFirst = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 28,
                Margin = new Thickness(6, 0, 0, 0)
            }, "buttonPageFirst");
            buttonPageFirst.Click += ButtonPageFirst_Click;
            pageControlToolBar.Children.Add(buttonPageFirst);

            buttonPagePrevious = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 28
            }, "buttonPagePrevious");
            buttonPagePrevious.Click += ButtonPagePrevious_Click;
            pageControlToolBar.Children.Add(buttonPagePrevious);

            buttonPageGoToLabel = Named(new TextBlock { Text = "Page 1 of 1" }, "buttonPageGoToLabel");
            buttonPageGoTo = Named(new Button
            {
                Classes = { "tb1" },
                MinWidth = 85,
                Height = 28,
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(8, 0, 8, 0),
                Content = buttonPageGoToLabel
            }, "buttonPageGoTo");
            buttonPageGoTo.Click += ButtonPageGoTo_Click;
            pageControlToolBar.Children.Add(buttonPageGoTo);

            buttonPageNext = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 28
            }, "buttonPageNext");
            buttonPageNext.Click += ButtonPageNext_Click;
            pageControlToolBar.Children.Add(buttonPageNext);

            buttonPageLast = Named(new Button
            {
                Classes = { "tb1" },
                Width = 26,
                Height = 28
            }, "buttonPageLast");
            buttonPageLast.Click += ButtonPageLast_Click;
            pageControlToolBar.Children.Add(buttonPageLast);

            viewModeToolBar = Named(new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 0, 8, 0),
                ColumnDefinitions = new ColumnDefinitions("Auto,Auto,Auto,Auto")
            }, "viewModeToolBar");
            bottomToolBar.Children.Add(viewModeToolBar);

            buttonViewModeSinglePage = Named(new ToggleButton
            {
                Classes = { "tb1" },
                Width = 30,
                Height = 28,
                IsVisible = false
            }, "buttonViewModeSinglePage");
            viewModeToolBar.Children.Add(buttonViewModeSinglePage);

            buttonViewModeContinuous = Named(new ToggleButton
            {
                Classes = { "tb1" },
                Width = 30,
                Height = 28,
                IsVisible = false
            }, "buttonViewModeContinuous");
            Grid.SetColumn(buttonViewModeContinuous, 1);
            viewModeToolBar.Children.Add(buttonViewModeContinuous);

            labelZoom = Named(new TextBlock
            {
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(8, 0, 8, 0),
                Text = "100%"
            }, "labelZoom");
            Grid.SetColumn(labelZoom, 2);
            viewModeToolBar.Children.Add(labelZoom);

            sliderZoom = Named(new Slider
            {
                Width = 150,
                Margin = new Thickness(0, -11, 0, 0),
                Minimum = 20,
                Maximum = 200,
                Value = 100,
                SmallChange = 1,
                LargeChange = 10
            }, "sliderZoom");
            var sliderZoomCanvas = new Canvas
            {
                Width = 150,
                Children = { sliderZoom }
            };
            Grid.SetColumn(sliderZoomCanvas, 3);
            viewModeToolBar.Children.Add(sliderZoomCanvas);
            #endregion

            progressContainer = Named(new Grid(), "progressContainer");
            Grid.SetRowSpan(progressContainer, 4);
            rootGrid.Children.Add(progressContainer);

            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }
        #endregion
    }
}
