/*
 * Builds and runs the designer's footer status bar. It holds a units button that opens a menu to
 * switch the report unit, an optional report-checker button with per-category message counts,
 * labelComponentName, the current tool's status text, and a progress panel shown while a cloud
 * account saves or opens a report. Init must run first: it creates every control, adds the row to
 * Designer.panelFooter and subscribes to designer and account events. After that, RefreshStatusBar
 * updates the unit text, location text and enabled states, and the checker events rebuild or clear
 * the count panel. The single checker button can be moved into a viewer control and back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Serializing;
using ObtaFen.Images;
using ObtaFen.Native;
using ObtaFen.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Units;

namespace ObtaFen.Toolbars
{
    #region StiStatusBarService
    public sealed class StiStatusBarService : StiToolbarService
    {
        #region Fields.Units
        private StiStatusBarButton buttonUnits;
        private TextBlock textBlockUnit;        
        #endregion

        #region Fields.Checker
        /// <summary>
        /// Viewer that currently hosts buttonReportChecker; null while the button sits in
        /// panelReportChecker.
        /// </summary>
        private StiNativeViewerControl lastViewerControl;
        /// <summary>
        /// Created even when the checker option is off, so the status row keeps an empty grid
        /// between its separators.
        /// </summary>
        private Grid panelReportChecker;
        private StiStatusBarButton buttonReportChecker;
        private TextBlock textBlockCheckReport;
        #endregion

        #region Fields.StatusBar
        private StiLabelDefault labelLocation;
        /// <summary>
        /// Internal and never given text in this class; only created and placed here.
        /// </summary>
        internal StiLabelDefault labelComponentName;
        private StiLabelDefault labelReportSaving;
        private StackPanel panelCloudProgress;
        /// <summary>
        /// Holds icon and count pairs rebuilt by UpdateCheckHelperButton; starts collapsed.
        /// </summary>
        private StackPanel panelErrorInformation;
        #endregion

        #region Localization
        public override void Localize()
        {
            base.Localize();

            // Report is null when no report is loaded; the text shows the current page's unit, not
            // the report's.
            if (textBlockUnit != null && Report != null)
            {
                textBlockUnit.Text = Report.GetCurrentPage().Unit.ToString();
            }

            if (textBlockCheckReport != null)
            {
                textBlockCheckReport.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues");
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// Must run before any handler here, since every handler reads controls created in this
        /// method.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            #region Units
            textBlockUnit = new TextBlock
            {
                Foreground = Brushes.White,
                VerticalAlignment = VerticalAlignment.Center,
            };

            // Rotated 180 degrees about its centre, so it points up toward the menu that
            // ButtonUnit_Click opens above the button.
            var dropDown = new DropDownArrowWhite
            {
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new RotateTransform { Angle = 180 },
                Margin = new Thickness(4, 0, 0, 0)
            };

            // Not hit-test visible, so clicks on the text or arrow reach the button underneath.
            var panel = new StackPanel
            {
                Margin = new Thickness(4, 0, 4, 0),
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            panel.Children.Add(textBlockUnit);
            panel.Children.Add(dropDown);

            this.buttonUnits = new StiStatusBarButton
            {
                Content = panel
            };
            this.buttonUnits.Click += ButtonUnit_Click;
            #endregion

            #region Checker
            this.panelReportChecker = new Grid();

            // When this option is off, textBlockCheckReport, panelErrorInformation and
            // buttonReportChecker stay null and the checker events are not subscribed;
            // OnRefreshStatusBar null-checks buttonReportChecker for this reason.
            if (StiOptions.Designer.Toolbars.StatusBar.ShowReportChecker)
            {
                this.textBlockCheckReport = new TextBlock
                {
                    Foreground = Brushes.White,
                    Margin = new Thickness(8, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues")
                };

                this.panelErrorInformation = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new Thickness(4, 0, 0, 0),
                    Visibility = Visibility.Collapsed
                };

                var stackCheck = new StackPanel { Orientation = Orientation.Horizontal };
                stackCheck.Children.Add(new DropDownRun { Background = Brushes.White });
                stackCheck.Children.Add(this.textBlockCheckReport);
                stackCheck.Children.Add(this.panelErrorInformation);

                this.buttonReportChecker = new StiStatusBarButton
                {
                    Padding = new Thickness(8, 0, 8, 0),
                    Content = stackCheck
                };
                this.buttonReportChecker.Click += ButtonReportChecker_Click;
                this.panelReportChecker.Children.Add(this.buttonReportChecker);

                designer.ShowingReportCheckerResults += Designer_ShowingReportCheckerResults;
                designer.ClearingReportCheckerResults += Designer_ClearingReportCheckerResults;
            }
            #endregion

            #region StatusBar
            this.labelLocation = new StiLabelDefault
            {
                Foreground = Brushes.White,
                Margin = new Thickness(10, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                MinWidth = 130,
                MaxWidth = 250
            };

            this.labelComponentName = new StiLabelDefault
            {
                Foreground = Brushes.White,
                Margin = new Thickness(3, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Center,
                MinWidth = 75,
                MaxWidth = 200
            };

            this.labelReportSaving = new StiLabelDefault
            {
                Foreground = Brushes.White,
                Margin = new Thickness(10, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            // Handlers are attached only if an account exists when Init runs; an account set later
            // gets none from this class.
            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportStart += Actions_SaveReportStart;
                // The same pair of handlers serves both GoogleDriveActions and Actions, so a save
                // through either source drives the same progress panel.
                StiAccountSettings.CurrentAccount.Actions.SaveReportStart += Actions_SaveReportStart;

                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportCompleted += Actions_SaveReportCompleted;
                StiAccountSettings.CurrentAccount.Actions.SaveReportCompleted += Actions_SaveReportCompleted;

                // These lambdas use panelCloudProgress, which is assigned further down in Init;
                // they run only when the event fires after Init returns.
                StiAccountSettings.CurrentAccount.Actions.OpenReportStart += (a, b) =>
                {
                    if (this.labelReportSaving != null)
                    {
                        this.labelReportSaving.Text = Stimulsoft.Base.Localization.StiLocalization.Get("DesignerFx", "LoadingReport");
                    }
                    this.panelCloudProgress.Visibility = Visibility.Visible;
                };
                StiAccountSettings.CurrentAccount.Actions.OpenReportCompleted += (a, b) =>
                {
                    if (this.labelReportSaving != null)
                    {
                        this.labelReportSaving.Text = Stimulsoft.Base.Localization.StiLocalization.Get("DesignerFx", "LoadingReport");
                    }
                    this.panelCloudProgress.Visibility = Visibility.Collapsed;
                };
            }

            // Pairs labelReportSaving with an always-active progress bar; the whole panel is shown
            // or collapsed to reflect a cloud operation.
            this.panelCloudProgress = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Visibility = Visibility.Collapsed
            };

            var progressBar = new ProgressWithoutDelayControl
            {
                IsActive = true
            };

            this.panelCloudProgress.Children.Add(this.labelReportSaving);
            this.panelCloudProgress.Children.Add(progressBar);

            // Left to right: units button, separator, checker grid, separator, component name,
            // separator, location text, cloud progress.
            var panelStatusBar = new StackPanel
            {
                Margin = new Thickness(7, 0, 0, 0),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Orientation = Orientation.Horizontal
            };

            panelStatusBar.Children.Add(this.buttonUnits);
            panelStatusBar.Children.Add(new Rectangle
            {
                Width = StiWpfV3Helper.SeparatorLine,
                Fill = Brushes.White,
                Margin = new Thickness(0, 3, 0, 3)
            });
            panelStatusBar.Children.Add(this.panelReportChecker);
            panelStatusBar.Children.Add(new Rectangle
            {
                Width = StiWpfV3Helper.SeparatorLine,
                Fill = Brushes.White,
                Margin = new Thickness(0, 3, 0, 3)
            });
            panelStatusBar.Children.Add(this.labelComponentName);
            panelStatusBar.Children.Add(new Rectangle
            {
                Width = StiWpfV3Helper.SeparatorLine,
                Fill = Brushes.White,
                Margin = new Thickness(0, 3, 0, 3)
            });
            panelStatusBar.Children.Add(this.labelLocation);
            panelStatusBar.Children.Add(this.panelCloudProgress);

            this.Designer.panelFooter.Children.Add(panelStatusBar);
            // From here on, each RefreshStatusBar raised by the designer goes to
            // OnRefreshStatusBar.
            designer.RefreshStatusBar += OnRefreshStatusBar;
            #endregion
        }
        #endregion

        #region Methods.CloudProgress
        /// <summary>
        /// Clears Designer.IsCloudSaving, which Actions_SaveReportStart set, and hides the progress
        /// panel.
        /// </summary>
        private void Actions_SaveReportCompleted(object sender, EventArgs e)
        {
            this.Designer.IsCloudSaving = false;
            if (this.labelReportSaving != null)
            {
                this.labelReportSaving.Text = Stimulsoft.Base.Localization.StiLocalization.Get("DesignerFx", "SavingReport");
            }
            this.panelCloudProgress.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets Designer.IsCloudSaving for the length of the save; Actions_SaveReportCompleted
        /// clears it.
        /// </summary>
        private void Actions_SaveReportStart(object sender, EventArgs e)
        {
            this.Designer.IsCloudSaving = true;
            if (this.labelReportSaving != null)
            {
                this.labelReportSaving.Text = Stimulsoft.Base.Localization.StiLocalization.Get("DesignerFx", "SavingReport");
            }
            this.panelCloudProgress.Visibility = Visibility.Visible;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Detaches the four named save handlers from both action sources, but only if an account
        /// is still current; the open-report lambdas are not detached here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportStart -= Actions_SaveReportStart;
                StiAccountSettings.CurrentAccount.Actions.SaveReportStart -= Actions_SaveReportStart;

                StiAccountSettings.CurrentAccount.GoogleDriveActions.SaveReportCompleted -= Actions_SaveReportCompleted;
                StiAccountSettings.CurrentAccount.Actions.SaveReportCompleted -= Actions_SaveReportCompleted;
            }
            this.labelLocation = null;
            this.buttonUnits = null;
        }
        #endregion

        #region Methods.Checker
        /// <summary>
        /// Rebuilds the count panel from Designer.CheckHelper: for each of errors, warnings,
        /// information and rendering messages with a count above zero it adds an icon then a label.
        /// For example, 2 errors, 0 warnings, 1 information and 0 rendering messages give four
        /// children in order: error icon, "2", information icon, "1". It relies on
        /// panelErrorInformation, which Init creates only when ShowReportChecker is set.
        /// </summary>
        internal void UpdateCheckHelperButton()
        {
            // Clearing first keeps old pairs from piling up across repeated checker runs.
            this.panelErrorInformation.Children.Clear();

            #region Errors
            if (Designer.CheckHelper.ErrorsCount > 0)
            {
                var imageError = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Error());
                imageError.Margin = new Thickness(4, 0, 4, 0);
                this.panelErrorInformation.Children.Add(imageError);
                this.panelErrorInformation.Children.Add(new StiLabelDefault
                {
                    Text = Designer.CheckHelper.ErrorsCount.ToString(),
                    Foreground = Brushes.White
                });
            }
            #endregion

            #region Warnings
            if (Designer.CheckHelper.WarningsCount > 0)
            {
                var imageWarning = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Warning());
                imageWarning.Margin = new Thickness(4, 0, 4, 0);
                this.panelErrorInformation.Children.Add(imageWarning);
                this.panelErrorInformation.Children.Add(new StiLabelDefault
                {
                    Text = Designer.CheckHelper.WarningsCount.ToString(),
                    Foreground = Brushes.White
                });
            }
            #endregion

            #region Information
            if (Designer.CheckHelper.InformationMessagesCount > 0)
            {
                var imageInformation = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Information());
                imageInformation.Margin = new Thickness(4, 0, 4, 0);
                this.panelErrorInformation.Children.Add(imageInformation);
                this.panelErrorInformation.Children.Add(new StiLabelDefault
                {
                    Text = Designer.CheckHelper.InformationMessagesCount.ToString(),
                    Foreground = Brushes.White
                });
            }
            #endregion

            #region Report rendering messages
            if (Designer.CheckHelper.ReportRenderingMessagesCount > 0)
            {
                var imageRenderingMessage = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.RenderingMessage());
                imageRenderingMessage.Margin = new Thickness(4, 0, 4, 0);
                this.panelErrorInformation.Children.Add(imageRenderingMessage);
                this.panelErrorInformation.Children.Add(new StiLabelDefault()
                {
                    Text = Designer.CheckHelper.ReportRenderingMessagesCount.ToString(),
                    Foreground = Brushes.White
                });
            }
            #endregion

            // Visibility follows whether any pair was added, so a report with no messages shows
            // only the checker text.
            this.panelErrorInformation.Visibility = (this.panelErrorInformation.Children.Count > 0).ToVisibility();
        }

        /// <summary>
        /// Moves the one checker button into the viewer's presenter and records the viewer so
        /// RemoveReportCheckerButtonFromViewer can return it.
        /// </summary>
        internal void AddReportCheckerButtonInViewer(StiNativeViewerControl viewerControl)
        {
            this.lastViewerControl = viewerControl;
            viewerControl.panelRootReportChecker.Visibility = Visibility.Visible;
            // A WPF element can have only one parent, so the button must leave the grid before it
            // becomes the presenter's Content; the other order throws.
            this.panelReportChecker.Children.Remove(this.buttonReportChecker);
            viewerControl.presenterReportCheckerButton.Content = this.buttonReportChecker;
        }

        /// <summary>
        /// Returns the button to the status bar and hides the viewer's checker area; does nothing
        /// when no viewer holds the button.
        /// </summary>
        internal void RemoveReportCheckerButtonFromViewer()
        {
            if (this.lastViewerControl != null)
            {
                this.lastViewerControl.panelRootReportChecker.Visibility = Visibility.Collapsed;
                // Content is cleared first so the button is detached before it is added back to
                // the grid.
                this.lastViewerControl.presenterReportCheckerButton.Content = null;
                this.panelReportChecker.Children.Add(this.buttonReportChecker);
                this.lastViewerControl = null;
            }
        }
        #endregion

        #region Handler
        /// <summary>
        /// Marks the click handled so it does not route further, then runs the report checker for
        /// this designer.
        /// </summary>
        private void ButtonReportChecker_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Check.StiReportChecker.RunReportChecker(Designer);
        }
        #endregion

        #region Methods.Units

        /// <summary>
        /// Builds a new menu on every click. Each item is checked by a type test on
        /// Designer.Report.Unit; for example, with StiInchesUnit only the Inches item is checked.
        /// </summary>
        private void ButtonUnit_Click(object sender, RoutedEventArgs e)
        {
            var menu = new StiContextMenu();

            var miCentimeters = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiCentimetersUnit,
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters")
            };
            miCentimeters.Click += MenuItemCentimeters_Click;

            var miHundrethofInches = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiHundredthsOfInchUnit,
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch")
            };
            miHundrethofInches.Click += MenuItemHundredthsOfInch_Click;

            var miInches = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiInchesUnit,
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches")
            };
            miInches.Click += MenuItemInches_Click;

            var miMillimeters = new StiMenuItem
            {
                IsChecked = Designer.Report.Unit is StiMillimetersUnit,
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters")
            };
            miMillimeters.Click += MenuItemMillimeters_Click;

            menu.Items.Add(miCentimeters);
            menu.Items.Add(miHundrethofInches);
            menu.Items.Add(miInches);
            menu.Items.Add(miMillimeters);

            // Opens above buttonUnits, since the status bar sits at the bottom of the designer.
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            menu.PlacementTarget = this.buttonUnits;
            menu.IsOpen = true;
            menu.StaysOpen = false;
        }

        /// <summary>
        /// Saves an undo step only when the unit actually changes, so picking the current unit adds
        /// none; the unit is still replaced, the designer refreshed and selection listeners
        /// notified.
        /// </summary>
        private void MenuItemCentimeters_Click(object sender, RoutedEventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.Centimeters)
            {
                Designer.UndoRedoSave(string.Empty);
            }

            Designer.Report.Unit = new StiCentimetersUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same steps as MenuItemCentimeters_Click, for hundredths of an inch.
        /// </summary>
        private void MenuItemHundredthsOfInch_Click(object sender, RoutedEventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.HundredthsOfInch)
            {
                Designer.UndoRedoSave(string.Empty);
            }

            Designer.Report.Unit = new StiHundredthsOfInchUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same steps as MenuItemCentimeters_Click, for inches.
        /// </summary>
        private void MenuItemInches_Click(object sender, RoutedEventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.Inches)
            {
                Designer.UndoRedoSave(string.Empty);
            }

            Designer.Report.Unit = new StiInchesUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same steps as MenuItemCentimeters_Click, for millimetres.
        /// </summary>
        private void MenuItemMillimeters_Click(object sender, RoutedEventArgs e)
        {
            if (Designer.Report.ReportUnit != StiReportUnitType.Millimeters)
            {
                Designer.UndoRedoSave(string.Empty);
            }

            Designer.Report.Unit = new StiMillimetersUnit();
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }
        #endregion

        #region Methods.StatusBar
        /// <summary>
        /// With no report, clears the texts and disables both buttons, then stops early; otherwise
        /// it re-enables them and shows the current page's unit and the current tool's status text.
        /// </summary>
        private void OnRefreshStatusBar(object sender, EventArgs e)
        {
            if (Designer.Report == null)
            {
                this.labelLocation.Text = string.Empty;
                this.textBlockUnit.Text = string.Empty;
                this.buttonUnits.IsEnabled = false;
                // buttonReportChecker exists only when the checker option was on during Init.
                if (this.buttonReportChecker != null)
                {
                    this.buttonReportChecker.IsEnabled = false;
                }

                return;
            }
            
            this.buttonUnits.IsEnabled = true;
            this.textBlockUnit.Text = Report.GetCurrentPage().Unit.ToString();
            if (this.buttonReportChecker != null)
            {
                this.buttonReportChecker.IsEnabled = true;
            }
            this.labelLocation.Text = this.Designer.CurrentTool.GetStatusBarInformation();
        }
        #endregion

        #region Handlers.ReportCheker
        /// <summary>
        /// Raised by the designer after a checker run; redraws the counts.
        /// </summary>
        void Designer_ShowingReportCheckerResults(object sender, System.EventArgs e)
        {
            this.UpdateCheckHelperButton();
        }

        /// <summary>
        /// Empties and hides the counts without touching the checker text.
        /// </summary>
        void Designer_ClearingReportCheckerResults(object sender, System.EventArgs e)
        {
            this.panelErrorInformation.Children.Clear();
            this.panelErrorInformation.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
    #endregion

    #region StiToolbarService
    /// <summary>
    /// Common base of toolbar services; adds a culture-name field and a guarded dispose helper.
    /// </summary>
    public abstract class StiToolbarService : StiDesignerInitService
    {
        protected string loadedCultureName;

        /// <summary>
        /// Skips null and swallows any exception from Dispose, so one failing component does not
        /// stop the rest of a teardown.
        /// </summary>
        protected void DisposeComponent(System.ComponentModel.Component component)
        {
            try
            {
                if (component != null)
                {
                    component.Dispose();
                }
            }
            catch { }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
    #endregion
}
