/*
 * Builds and drives the designer's bottom bar: a unit picker, a report checker button with its
 * popup, the selected component's name, the current tool's location text and a cloud save/load
 * indicator. Init creates these controls. Each is gated by both an instance property and a global
 * option, and goes either onto the designer's status bar or onto this service's own toolbar. The
 * designer's RefreshStatusBar event then feeds OnRefreshStatusBar, which pushes report, selection
 * and tool state into the controls. The checker popup is toggled by its button and locked briefly
 * after it closes, while account events show or hide the cloud progress items.
 */
using SColors = System.Windows.Media.Colors;

using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Units;
using StiPanel = Stimulsoft.Controls.Wpf.ControlsV3.StiPanel;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Every control field below stays null unless Init built it, which is why OnRefreshStatusBar
    /// tests each one before use.
    /// </summary>
    public class StiWpfStatusBarService : StiWpfToolbarService
    {
        #region Fields
        /// <summary>
        /// Unit picker button whose content is textBlockUnit plus an arrow; textBlockUnit is
        /// created in the same Init branch, so a non-null sbpUnit means textBlockUnit is also set.
        /// </summary>
        private StiStatusBarButton sbpUnit;
        /// <summary>
        /// Internal so other code in the assembly can reach the checker button; null when the
        /// checker is turned off.
        /// </summary>
        internal StiStatusBarButton sbpReportChecker;
        private TextBlock textBlockUnit;
        private TextBlock sbpComponent;
        private TextBlock sbpLocation;        
        private TextBlock textBlockCheckReport;
        /// <summary>
        /// The cloud label, progress ring and separator are always created and are shown or hidden
        /// together by the account save and open handlers.
        /// </summary>
        private TextBlock labelReportCloudProcess;
        private StiMenuItemSeparator separetorReportCloud;
        private ProgressWhiteControl progressReportCloud;
        /// <summary>
        /// One popup reused for every checker opening; its child is replaced each time it opens.
        /// </summary>
        private Popup popupReportChecker;
        private DispatcherTimer timerPopup;
        /// <summary>
        /// Set when the checker popup closes and cleared by timerPopup 200 ms later; while it is
        /// set, clicks on the checker button are ignored, so a close and a reopen cannot happen
        /// inside that window.
        /// </summary>
        private bool LockPopup = false;
        #endregion

        #region Properties.Service
        /// <summary>
        /// Localized service name; Position, DefaultDockLine and DefaultDock place this bar at the
        /// bottom on the first dock line.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("FormViewer", "StatusBar");

        public override int Position => 7;

        public override int DefaultDockLine => 0;

        public override Dock DefaultDock => Dock.Bottom;
        #endregion

        #region Properties
        /// <summary>
        /// Read only by Init: the unit button is built only when this and
        /// StiOptions.Designer.Toolbars.StatusBar.ShowUnits are both true, and changing it
        /// afterwards adds or removes nothing. It also decides whether separators go before the
        /// component name and the location.
        /// </summary>
        private bool showUnits = true;
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUnits
        {
            get
            {
                return this.showUnits;
            }
            set
            {
                this.showUnits = value;
            }
        }


        /// <summary>
        /// Like ShowUnits, read in Init; the location text is built only when this and the matching
        /// global option are true, and this flag also takes part in the separator test before the
        /// checker.
        /// </summary>
        private bool showLocation = true;
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowLocation
        {
            get
            {
                return this.showLocation;
            }
            set
            {
                this.showLocation = value;
            }
        }

        /// <summary>
        /// Read in Init for the component name text and for the separators placed before the
        /// checker and before the location.
        /// </summary>
        private bool showComponentName = true;
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowComponentName
        {
            get
            {
                return this.showComponentName;
            }
            set
            {
                this.showComponentName = value;
            }
        }

        /// <summary>
        /// Alias that reads and writes ShowReportChecker, so both names share one backing field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Please use ShowReportChecker property instead ShowMessages proeprty")]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowMessages
        {
            get
            {
                return ShowReportChecker;
            }
            set
            {
                ShowReportChecker = value;
            }
        }

        /// <summary>
        /// Read in Init; the checker button, its separator and the balloon handler are built only
        /// when this and the global checker option are both true.
        /// </summary>
        private bool showReportChecker = true;
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowReportChecker 
        {
            get
            {
                return this.showReportChecker;
            }
            set
            {
                this.showReportChecker = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a fresh context menu on every click with four unit choices, checking the one
        /// whose type matches Designer.Report.Unit, and opens it above the button.
        /// </summary>
        private void sbpUnit_Click(object sender, RoutedEventArgs e)
        {
            var menu = new StiContextMenu();

            // Sets the button's own foreground; the unit text keeps the white brush set explicitly
            // on textBlockUnit in Init.
            sbpUnit.Foreground = new SolidColorBrush(SColors.Black);            

            var tbCentimeters = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiCentimetersUnit,
                Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters")
            };
            tbCentimeters.Click += new RoutedEventHandler(tbCentimeters_Click);

            var tbHundredthsOfInch = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiHundredthsOfInchUnit,
                Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch")
            };
            tbHundredthsOfInch.Click += new RoutedEventHandler(tbHundredthsOfInch_Click);

            var tbInches = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiInchesUnit,
                Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches")
            };
            tbInches.Click += new RoutedEventHandler(tbInches_Click);

            var tbMillimeters = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiMillimetersUnit,
                Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters")
            };
            tbMillimeters.Click += new RoutedEventHandler(tbMillimeters_Click);

            menu.Items.Add(tbCentimeters);
            menu.Items.Add(tbHundredthsOfInch);
            menu.Items.Add(tbInches);
            menu.Items.Add(tbMillimeters);

            // Placement and target are set before IsOpen so the first display is already above the
            // button.
            menu.Placement = PlacementMode.Top;
            menu.PlacementTarget = sbpUnit;
            menu.IsOpen = true;
            menu.StaysOpen = false;
        }

        /// <summary>
        /// An undo snapshot is taken only when the unit really changes, so picking the current unit
        /// adds no undo step; the unit object is still replaced and the designer refreshed either
        /// way. InvokeSelectedObjectsChanged raises the selection change again so its listeners run
        /// with the new unit.
        /// </summary>
        private void tbCentimeters_Click(object sender, EventArgs e)
        {
            // The snapshot comes before the assignment, so undo returns to the previous unit.
            if (Designer.Report.ReportUnit != StiReportUnitType.Centimeters)
                Designer.UndoRedoSave("");

            Designer.Report.Unit = new StiCentimetersUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same sequence as tbCentimeters_Click, for hundredths of an inch.
        /// </summary>
        private void tbHundredthsOfInch_Click(object sender, EventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.HundredthsOfInch)
                Designer.UndoRedoSave("");

            Designer.Report.Unit = new StiHundredthsOfInchUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same sequence as tbCentimeters_Click, for inches.
        /// </summary>
        private void tbInches_Click(object sender, EventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.Inches)
                Designer.UndoRedoSave("");

            Designer.Report.Unit = new StiInchesUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same sequence as tbCentimeters_Click, for millimeters.
        /// </summary>
        private void tbMillimeters_Click(object sender, EventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.Millimeters)
                Designer.UndoRedoSave("");

            Designer.Report.Unit = new StiMillimetersUnit();            
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Handler for the designer's RefreshStatusBar event. With no report, every text is cleared
        /// and both buttons disabled; otherwise the unit text, selection name, tool location and
        /// button states are refreshed.
        /// </summary>
        private void OnRefreshStatusBar(object sender, EventArgs e)
        {
            if (this.Designer.Report == null)
            {
                if (this.sbpComponent != null)
                    this.sbpComponent.Text = string.Empty;

                if (this.sbpLocation != null)
                    this.sbpLocation.Text = string.Empty;

                // sbpUnit is the guard because textBlockUnit is created in the same Init branch.
                if (this.sbpUnit != null)
                    this.textBlockUnit.Text = string.Empty;

                if (this.sbpUnit != null)
                    this.sbpUnit.IsEnabled = false;

                if (this.sbpReportChecker != null)
                    this.sbpReportChecker.IsEnabled = false;

                return;
            }

            if (this.sbpUnit != null)
            {
                this.sbpUnit.IsEnabled = true;
                // Form pages always show the pixels text; other pages show their own Unit's text,
                // taken from the current page rather than the report.
                if (this.Report.GetCurrentPage() is IStiForm)
                    this.textBlockUnit.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypePixels");
                else
                    this.textBlockUnit.Text = this.Report.GetCurrentPage().Unit.ToString();
            }

            // When nothing is selected, or the selection is neither a report nor a component, the
            // previous name is kept rather than cleared.
            if (this.sbpComponent != null && this.Designer.SelectedObject != null)
            {
                object comp = this.Designer.SelectedObject;

                if (comp is StiReport)
                    this.sbpComponent.Text = ((StiReport)comp).ReportName;

                if (comp is StiComponent)
                    this.sbpComponent.Text = ((StiComponent)comp).Name;
            }

            if (this.sbpLocation != null)
            {
                // The active tool supplies the location text, so its content changes with the
                // current tool.
                this.sbpLocation.Text = this.Designer.CurrentTool.GetStatusBarInformation();
            }

            if (this.sbpReportChecker != null)
                this.sbpReportChecker.IsEnabled = true;
        }

        /// <summary>
        /// Toggles the checker popup. When opening, it is anchored above the designer's status bar
        /// if present, else above this toolbar, takes that bar's width and a height of 450, and
        /// gets a new check control. Clicks are ignored while LockPopup is set just after a close.
        /// </summary>
        internal void OnSbpReportChecker_Click(object sender, RoutedEventArgs e)
        {
            if (LockPopup) return;

            if (popupReportChecker.IsOpen)
            {
                popupReportChecker.IsOpen = false;
            }
            else
            {
                popupReportChecker.Placement = PlacementMode.Top;
                if (Designer.IsStatusBarPresent)
                {
                    popupReportChecker.PlacementTarget = Designer.statusBar;
                }
                else
                {
                    popupReportChecker.PlacementTarget = this.ToolBar;
                }
                popupReportChecker.VerticalOffset = -2;
                popupReportChecker.Height = 450;
                popupReportChecker.AllowsTransparency = true;
                popupReportChecker.PopupAnimation = PopupAnimation.None;

                // A new control per opening, so results never carry over from a previous run.
                var checkControl = new StiCheckStatusControl(Designer);

                popupReportChecker.Child = new StiPanel { Content = checkControl };

                if (Designer.IsStatusBarPresent)
                {
                    popupReportChecker.Width = Designer.statusBar.ActualWidth;
                }
                else
                {
                    popupReportChecker.Width = this.ToolBar.ActualWidth;
                }

                popupReportChecker.StaysOpen = false;                
                popupReportChecker.IsOpen = true;

                // BuildChecks runs on a tick 0.1 s later instead of inline, so the popup is opened
                // first and the checks run on a later dispatcher pass; the timer stops itself on
                // its first tick, so it fires once.
                var checkTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.1) };
                checkTimer.Tick += (a, b) =>
                {
                    checkTimer.Stop();
                    checkControl.BuildChecks(Designer.Report);
                };
                checkTimer.Start();                
            }
        }

        /// <summary>
        /// On leaving the button, a click anywhere outside the popup closes it again.
        /// </summary>
        private void sbpReportChecker_MouseLeave(object sender, MouseEventArgs e)
        {
            popupReportChecker.StaysOpen = false;
        }

        /// <summary>
        /// While the pointer is over the button the popup does not close on outside clicks, so a
        /// click on the button reaches the toggle, which closes it.
        /// </summary>
        private void sbpReportChecker_MouseEnter(object sender, MouseEventArgs e)
        {
            popupReportChecker.StaysOpen = true;
        }

        /// <summary>
        /// Does nothing if the checker button was not built. The ReportChecker string has '&amp;'
        /// and '...' removed, so '&amp;Checker...' would become 'Checker'; until this runs, the
        /// text set in Init comes from the menuCheckIssues key.
        /// </summary>
        public override void Localize()
        {
            if (this.textBlockCheckReport == null) return;

            this.textBlockCheckReport.Text = StiLocalization.Get("Report", "ReportChecker")
                .Replace("&", "")
                .Replace("...", "");
        }

        /// <summary>
        /// Same lookup with no designer, searching the global toolbar options.
        /// </summary>
        public new static StiWpfStatusBarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Without a designer, StiWpfDesignerOptions.Toolbars is searched by exact type, so a
        /// registered subclass is not found; with a designer, OfType also matches subclasses. Both
        /// paths return null when nothing matches.
        /// </summary>
        public new static StiWpfStatusBarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfStatusBarService)) as StiWpfStatusBarService;

            return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfStatusBarService>().FirstOrDefault();
        }

        /// <summary>
        /// Builds the bar in a fixed order: unit button, checker button, component name, location,
        /// then the cloud separator, label and progress ring. Each item goes onto
        /// designer.statusBar when the designer has one, otherwise onto the ToolBar from
        /// CreateToolbar, which therefore runs before any item is added.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            CreateToolbar();

            if (this.ShowUnits && StiOptions.Designer.Toolbars.StatusBar.ShowUnits)
            {
                this.sbpUnit = new StiStatusBarButton();
                this.sbpUnit.Margin = new Thickness(2);
                this.sbpUnit.Name = "sbpUnit";
                this.sbpUnit.Click += new RoutedEventHandler(sbpUnit_Click);
                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(this.sbpUnit);
                    }
                    else
                    {
                        ToolBar.Items.Add(this.sbpUnit);
                    }
                }

                // Starts with the pixels text until OnRefreshStatusBar writes the page's unit.
                this.textBlockUnit = new TextBlock
                {
                    Text = StiLocalization.Get("PropertyEnum", "StiReportUnitTypePixels"),
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = System.Windows.Media.Brushes.White,
                    Margin = new Thickness(4, 0, 4, 0)
                };

                var arrow = new DropDownArrowWhite
                {
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new RotateTransform { Angle = 180 },
                    Margin = new Thickness(4, 0, 0, 0)
                };

                var stack = new StackPanel
                {
                    Margin = new Thickness(4, 0, 4, 0),
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                stack.Children.Add(this.textBlockUnit);
                stack.Children.Add(arrow);

                this.sbpUnit.Content = stack;                
            }

            if (this.ShowReportChecker && StiOptions.Designer.Toolbars.StatusBar.ShowReportChecker)
            {
                this.sbpReportChecker = new StiStatusBarButton
                {
                    Padding = new Thickness(8, 0, 8, 0)
                };
                this.sbpReportChecker.Click += new RoutedEventHandler(OnSbpReportChecker_Click);
                this.sbpReportChecker.MouseEnter += sbpReportChecker_MouseEnter;
                this.sbpReportChecker.MouseLeave += sbpReportChecker_MouseLeave;

                this.textBlockCheckReport = new TextBlock
                {                    
                    Foreground = System.Windows.Media.Brushes.White,
                    Margin = new Thickness(8, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = StiLocalization.Get("MainMenu", "menuCheckIssues")
                };

                var stack = new StackPanel
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                stack.Children.Add(new DropDownRun { Background = System.Windows.Media.Brushes.White });
                stack.Children.Add(textBlockCheckReport);

                sbpReportChecker.Content = stack;

                // Only the instance properties are tested here, not the global options.
                if (this.ShowUnits || this.ShowComponentName || this.ShowLocation)
                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(new StiMenuItemSeparator());
                    }
                    else
                    {
                        ToolBar.Items.Add(new StiMenuItemSeparator());
                    }
                }

                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(this.sbpReportChecker);
                    }
                    else
                    {
                        ToolBar.Items.Add(this.sbpReportChecker);
                    }
                }

                // After a check run, a balloon pops above the checker button when the helper holds
                // any messages; its rows for errors, warnings, information and rendering messages
                // are each shown only when their count is above zero.
                designer.ShowingReportCheckerResults += (a, b) =>
                {
                    if (designer.checkHelper.IsMessagesPresent)
                    {
                        var popupInformation = new Popup
                        {
                            Placement = PlacementMode.Top,
                            AllowsTransparency = true,
                            PopupAnimation = PopupAnimation.Slide,
                            HorizontalOffset = 20,
                            VerticalOffset = 15,
                            PlacementTarget = sbpReportChecker
                        };
                        // Left click closes the balloon and opens the full checker popup;
                        // OnSbpReportChecker_Click does not read the null event args.
                        popupInformation.MouseLeftButtonDown += (sender, e) =>
                        {
                            e.Handled = true;
                            var popup = sender as Popup;
                            popup.IsOpen = false;
                            OnSbpReportChecker_Click(sbpReportChecker, null);
                        };
                        // Right click only dismisses the balloon.
                        popupInformation.MouseRightButtonDown += (sender, e) =>
                        {
                            e.Handled = true;
                            var popup = sender as Popup;
                            popup.IsOpen = false;
                        };

                        var content = new StiChecksBalloonUserControl();
                        popupInformation.Child = content;

                        if (designer.checkHelper.ErrorsCount > 0)
                        {
                            // InfoMessage is formatted with the count as argument 0 and the
                            // localized category name as argument 1; with 3 errors, the arguments
                            // are 3 and the Errors string.
                            content.textBlockErrors.Text = string.Format(
                                StiLocalization.Get("Report", "InfoMessage"),
                                designer.checkHelper.ErrorsCount,
                                StiLocalization.Get("Report", "Errors"));

                            content.panelErrors.Visibility = Visibility.Visible;
                        }
                        else content.panelErrors.Visibility = Visibility.Collapsed;

                        if (designer.checkHelper.WarningsCount > 0)
                        {
                            content.textBlockWarnings.Text = string.Format(
                                StiLocalization.Get("Report", "InfoMessage"),
                                designer.checkHelper.WarningsCount,
                                StiLocalization.Get("Report", "Warnings"));

                            content.panelWarnings.Visibility = Visibility.Visible;
                        }
                        else content.panelWarnings.Visibility = Visibility.Collapsed;

                        if (designer.checkHelper.InformationMessagesCount > 0)
                        {
                            content.textBlockInformationMessages.Text = string.Format(
                                StiLocalization.Get("Report", "InfoMessage"),
                                designer.checkHelper.InformationMessagesCount,
                                StiLocalization.Get("Report", "InformationMessages"));

                            content.panelInformationMessages.Visibility = Visibility.Visible;
                        }
                        else content.panelInformationMessages.Visibility = Visibility.Collapsed;

                        if (designer.checkHelper.ReportRenderingMessagesCount > 0)
                        {
                            content.textBlockReportRenderingMessages.Text = string.Format(
                                StiLocalization.Get("Report", "InfoMessage"),
                                designer.checkHelper.ReportRenderingMessagesCount,
                                StiLocalization.Get("Report", "ReportRenderingMessages"));

                            content.panelReportRenderingMessages.Visibility = Visibility.Visible;
                        }
                        else content.panelReportRenderingMessages.Visibility = Visibility.Collapsed;

                        popupInformation.IsOpen = true;

                        // A new Popup keeps StaysOpen true by default, so for the first 0.3 s it
                        // ignores outside clicks; the one-shot timer then sets StaysOpen false so
                        // the next click elsewhere closes it.
                        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.3) };
                        timer.Tick += (g, i) =>
                        {
                            timer.Stop();
                            popupInformation.StaysOpen = false;
                        };
                        timer.Start();
                    }
                };
            }

            if (this.ShowComponentName && StiOptions.Designer.Toolbars.StatusBar.ShowComponentName)
            {
                this.sbpComponent = new TextBlock
                {
                    MinWidth = 100,
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    Text = string.Empty,
                    Foreground = System.Windows.Media.Brushes.White
                };

                // A separator precedes the name only when the unit flag is set.
                if (this.ShowUnits)
                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(new StiMenuItemSeparator());
                    }
                    else
                    {
                        ToolBar.Items.Add(new StiMenuItemSeparator());
                    }
                }

                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(this.sbpComponent);
                    }
                    else
                    {
                        ToolBar.Items.Add(this.sbpComponent);
                    }
                }
            }

            if (this.ShowLocation && StiOptions.Designer.Toolbars.StatusBar.ShowLocation)
            {
                this.sbpLocation = new TextBlock
                {
                    Foreground = System.Windows.Media.Brushes.White,
                    VerticalAlignment = VerticalAlignment.Center,
                    MinWidth = 130,
                    TextAlignment = TextAlignment.Center,
                    Text = string.Empty
                };

                // A separator precedes the location when the unit or component flag is set.
                if (this.ShowUnits || this.ShowComponentName)
                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(new StiMenuItemSeparator());
                    }
                    else
                    {
                        ToolBar.Items.Add(new StiMenuItemSeparator());
                    }
                }

                {
                    if (designer.IsStatusBarPresent)
                    {
                        designer.statusBar.Items.Add(this.sbpLocation);
                    }
                    else
                    {
                        ToolBar.Items.Add(this.sbpLocation);
                    }
                }
            }

            // The cloud items are created whatever the options say and stay hidden until a save or
            // open starts.
            this.labelReportCloudProcess = new TextBlock
            {
                Foreground = System.Windows.Media.Brushes.White,
                VerticalAlignment = VerticalAlignment.Center,
                Visibility = Visibility.Collapsed,
                Margin = new Thickness(4, 0, 4, 0),
                Text = StiLocalization.Get("DesignerFx", "SavingReport")
            };
            // Subscribed only if an account exists when Init runs. Save events from both
            // GoogleDriveActions and Actions share one pair of handlers; the open lambdas read
            // progressReportCloud and separetorReportCloud only when they fire, after those fields
            // are assigned below.
            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportStart += Actions_SaveReportStart;
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportCompleted += Actions_SaveReportCompleted;
                StiAccountSettings.CurrentAccount.Actions.SaveReportStart += Actions_SaveReportStart;
                StiAccountSettings.CurrentAccount.Actions.SaveReportCompleted += Actions_SaveReportCompleted;

                // Open events switch the label to the loading text and run through the label's
                // Dispatcher with Invoke; the next save start switches it back.
                StiAccountSettings.CurrentAccount.Actions.OpenReportStart += (a, b) =>
                {
                    labelReportCloudProcess.Dispatcher.Invoke(() =>
                    {
                        labelReportCloudProcess.Text = StiLocalization.Get("DesignerFx", "LoadingReport");
                        this.labelReportCloudProcess.Visibility = Visibility.Visible;
                        this.progressReportCloud.Visibility = Visibility.Visible;
                        this.separetorReportCloud.Visibility = Visibility.Visible;
                    });
                };
                StiAccountSettings.CurrentAccount.Actions.OpenReportCompleted += (a, b) =>
                {
                    labelReportCloudProcess.Dispatcher.Invoke(() =>
                    {
                        this.labelReportCloudProcess.Visibility = Visibility.Collapsed;
                        this.progressReportCloud.Visibility = Visibility.Collapsed;
                        this.separetorReportCloud.Visibility = Visibility.Collapsed;
                    });
                };
            }
            this.progressReportCloud = new ProgressWhiteControl
            {
                IsActive = true,
                Visibility = Visibility.Collapsed                
            };
            this.separetorReportCloud = new StiMenuItemSeparator
            {
                Visibility = Visibility.Collapsed
            };
            {
                if (designer.IsStatusBarPresent)
                {
                    designer.statusBar.Items.Add(this.separetorReportCloud);
                    designer.statusBar.Items.Add(this.labelReportCloudProcess);
                    designer.statusBar.Items.Add(this.progressReportCloud);                    
                }
                else
                {
                    ToolBar.Items.Add(this.separetorReportCloud);
                    ToolBar.Items.Add(this.labelReportCloudProcess);
                    ToolBar.Items.Add(this.progressReportCloud);
                }
            }

            // Docks the own toolbar only when the designer shows toolbars.
            if (designer.IsToolBarsPresent)
            {
                AddToolbarToDockSite();
            }

            // From here on, every RefreshStatusBar event updates the controls built above.
            designer.RefreshStatusBar += new EventHandler(OnRefreshStatusBar);
            // The popup and lock timer are created last in Init, so the checker click handler
            // depends on Init having completed.
            this.popupReportChecker = new Popup();
            this.popupReportChecker.Closed += new EventHandler(popupReportChecker_Closed);

            // Length of the window during which LockPopup stays set after a close.
            this.timerPopup = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            this.timerPopup.Tick += new EventHandler(timerPopup_Tick);
        }

        /// <summary>
        /// Clears IsCloudSaving and hides the label, ring and separator together, as they were
        /// shown.
        /// </summary>
        private void Actions_SaveReportCompleted(object sender, EventArgs e)
        {
            this.Designer.IsCloudSaving = false;
            this.labelReportCloudProcess.Visibility = Visibility.Collapsed;
            this.progressReportCloud.Visibility = Visibility.Collapsed;
            this.separetorReportCloud.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets IsCloudSaving and shows the three cloud items with the saving text, replacing any
        /// loading text left from an open.
        /// </summary>
        private void Actions_SaveReportStart(object sender, EventArgs e)
        {
            this.Designer.IsCloudSaving = true;
            labelReportCloudProcess.Text = StiLocalization.Get("DesignerFx", "SavingReport");
            this.labelReportCloudProcess.Visibility = Visibility.Visible;
            this.progressReportCloud.Visibility = Visibility.Visible;
            this.separetorReportCloud.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Every close, whether by the toggle or by an outside click, starts the lock;
        /// timerPopup_Tick clears it.
        /// </summary>
        private void popupReportChecker_Closed(object sender, EventArgs e)
        {
            this.LockPopup = true;
            this.timerPopup.Start();
        }

        /// <summary>
        /// Stops itself on the first tick, so LockPopup is cleared once per close.
        /// </summary>
        private void timerPopup_Tick(object sender, EventArgs e)
        {
            this.timerPopup.Stop();
            this.LockPopup = false;
        }
        #endregion

        #region Methods.Dispose
        /// <summary>
        /// The control references are dropped and the account save handlers are detached. The
        /// other handlers subscribed in Init are not detached here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportStart -= Actions_SaveReportStart;
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportCompleted -= Actions_SaveReportCompleted;
                StiAccountSettings.CurrentAccount.Actions.SaveReportStart -= Actions_SaveReportStart;
                StiAccountSettings.CurrentAccount.Actions.SaveReportCompleted -= Actions_SaveReportCompleted;
            }

            // With these fields null, a later RefreshStatusBar call skips them, since
            // OnRefreshStatusBar tests each before use.
            this.sbpComponent = null;
            this.sbpLocation = null;
            this.sbpUnit = null;            
            this.sbpReportChecker = null;
        }
        #endregion
    }
}
