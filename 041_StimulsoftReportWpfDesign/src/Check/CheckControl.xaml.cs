/*
 * Builds the report checker UI: rows that each show one StiCheck, and the window that hosts the
 * list of rows. A CheckControl row shows a number with a status label, the check's short and long
 * messages, and a preview tooltip that is rendered lazily. It also gets one button per action on
 * the check and, for checks that are neither errors nor rendering messages, a hide box. The hide
 * box writes the enabled state of the check's type to StiSettings and copies its state to every
 * sibling row of the same type. ChecksViewerWindow connects the toolbar counters to its status
 * control, rebuilds the check list when asked, and, when created without a report, offers to save
 * pending changes before opening another file or closing.
 */
namespace Stimulsoft.Report.WpfDesign.Check
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Controls;

	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Helper;
	using Stimulsoft.Report.Wpf;
	using PixelBitmap = System.Windows.Controls.Image;

	[ToolboxItem(false)]
	public partial class CheckControl : System.Windows.Controls.UserControl
	{
		#region Methods.Create

		/// <summary>
		/// Both outputs start as null and stay null when the check has no preview. Otherwise each
		/// image returned by CreatePreviewImage is converted separately, so either output can be
		/// null while the other is set.
		/// </summary>
		private void CreateImage(StiCheck check, out	 PixelBitmap pixelElement, out PixelBitmap pixelHighlightedElement)
		{
			pixelElement = null;
			pixelHighlightedElement = null;

			if (!check.PreviewVisible) return;
			
			System.Drawing.Image image;
			System.Drawing.Image highlitedImage;

			check.CreatePreviewImage(out image, out highlitedImage);

			if (image != null)
            {
                pixelElement = StiImageHelper.GetPixelBitmapFromImage(image);
            }

			if (highlitedImage != null)
            {
                pixelHighlightedElement = StiImageHelper.GetPixelBitmapFromImage(highlitedImage);
            }

        }

        #endregion

        #region Methods.Internal

        /// <summary>
        /// Replaces the whole label with the number and a dot, e.g. 4 becomes "4.".
        /// </summary>
        internal void SetCheckNumber(int number)
        {
            this.textBlockNumber.Text = number.ToString() + ".";
        }

        #endregion

        #region Fields
        
        /// <summary>
        /// The owning status control, which supplies the list of sibling rows for hide syncing and
        /// receives row removal and go-to-code notifications.
        /// </summary>
        private StiCheckStatusControl checksControl;

        #endregion

        #region Fields.CheckBox
        #region cbHide

        /// <summary>
        /// Created only by the constructor, and only for statuses other than Error and
        /// RenderMessage; for other rows it stays null.
        /// </summary>
        private System.Windows.Controls.CheckBox cbHide;

        /// <summary>
        /// Setting IsChecked on sibling rows raises their Checked or Unchecked events, which land
        /// here again. The shared Lock makes those nested calls return at once, so settings are
        /// saved once and the loop ends.
        /// </summary>
        private void cbHide_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (Lock) return;
            Lock = true;

            Type checkType = check.GetType();

            // The settings are reloaded, changed and saved in one step, so the stored value for
            // this check type always matches the new box state.
            StiSettings.Load();
            // The box means "hidden", so it is inverted: checked gives Enabled false. The same
            // inverted value is stored under the check type's name.
            check.Enabled = !cbHide.IsChecked.GetValueOrDefault();
            StiSettings.Set("CheckSettings", checkType.Name, !cbHide.IsChecked.GetValueOrDefault());
            StiSettings.Save();

            // Rows are matched by exact runtime type, so only checks of the same class follow this
            // box.
            foreach (CheckControl checkControl in checksControl.listBoxItems.Items)
            {
                if (checkControl.check.GetType() == checkType)
                {
                    checkControl.cbHide.IsChecked = this.cbHide.IsChecked;
                }
            }

            Lock = false;
        }

        #endregion

        /// <summary>
        /// The check shown by this row; sibling rows read it to compare check types.
        /// </summary>
        internal StiCheck check;
        /// <summary>
        /// Static, so one flag is shared by all rows and guards the hide cascade across the whole
        /// list.
        /// </summary>
        internal static bool Lock = false;

        #endregion

        #region Ctor

        /// <summary>
        /// The label starts as the number, a dot and a space, and the status word is appended after
        /// that, e.g. 2 with Warning gives "2. " followed by the localized warning text.
        /// </summary>
        public CheckControl(StiReport report, StiCheck check, int number, StiCheckStatusControl csControl)
        {
            this.InitializeComponent();

            this.check = check;
            this.checksControl = csControl;
            textBlockNumber.Text = number.ToString() + ". ";
            textBlockShortMessage.Text = check.ShortMessage;
            textBlockLongMessage.Text = check.LongMessage;
            // The preview grid exists only for checks that have a preview; its images are not
            // built here.
            gridView.Visibility = check.PreviewVisible ? Visibility.Visible : Visibility.Collapsed;
            if (check.PreviewVisible)
            {
                // The images are created the first time the tooltip opens. After that both grids
                // are non-empty, so later openings reuse them. A wait cursor is shown while the
                // preview renders.
                gridView.ToolTipOpening += new ToolTipEventHandler((sender, e) =>
                {
                    if ((gridViewImage.Children.Count == 0) && (gridViewHighlightedImage.Children.Count == 0))
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        PixelBitmap image, highlitedImage;

                        CreateImage(check, out image, out highlitedImage);
                        gridViewImage.Children.Clear();
                        if (image != null)
                        {
                            gridViewImage.Children.Add(image);
                        }
                        else
                        {
                            // Without a main image the whole preview area is hidden, even if a
                            // highlighted image exists.
                            gridView.Visibility = Visibility.Collapsed;
                        }
                        gridViewHighlightedImage.Children.Clear();
						if (highlitedImage != null)
						{
							gridViewHighlightedImage.Visibility = Visibility.Visible;
							gridViewHighlightedImage.Children.Add(highlitedImage);
						}
						else
						{
							gridViewHighlightedImage.Visibility = Visibility.Collapsed;
						}

						this.Cursor = null;
                    }                    
                } );
            }

            // The status chooses both the icon and the localized word appended to the number; any
            // other status adds neither.
            switch (check.Status)
            {                
                case StiCheckStatus.Error:
                    gridImageMessage.Children.Add(new Wpf.XamlImages.Checker.Error());
                    textBlockNumber.Text += StiLocalizationExt.Get("CheckGlobal", "Error");
                    break;

                case StiCheckStatus.Information:
                    gridImageMessage.Children.Add(new Wpf.XamlImages.Checker.Message());
                    textBlockNumber.Text += StiLocalizationExt.Get("CheckGlobal", "Information");
                    break;

                case StiCheckStatus.Warning:
                    gridImageMessage.Children.Add(new Wpf.XamlImages.Checker.Warning());
                    textBlockNumber.Text += StiLocalizationExt.Get("CheckGlobal", "Warning");
                    break;

                case StiCheckStatus.RenderMessage:
                    gridImageMessage.Children.Add(new Wpf.XamlImages.Checker.RenderMessage());
                    textBlockNumber.Text += StiLocalizationExt.Get("CheckGlobal", "RenderingMessage");
                    break;
            }

            // Each action gets its own button, and the action object is kept in the Tag of both
            // the button and its caption.
            foreach (StiAction action in check.Actions)
            {
                TextBlock textBlockAction = new TextBlock();
                textBlockAction.Text = action.Name;
                textBlockAction.ToolTip = action.Description;
                textBlockAction.Tag = action;
                textBlockAction.Margin = new Thickness(4, 2, 4, 2);
                textBlockAction.FontSize = 11;

                Button button = new Button();
                button.Tag = action;
                button.Margin = new Thickness(2);
                button.Content = textBlockAction;

                // A go-to-code action on a compilation error is not invoked. It moves the
                // designer's code editor to the error instead, and the row stays in the list.
                if (action is StiGoToCodeAction &&
                    check is StiCompilationErrorCheck)
                {
                    button.Click += new RoutedEventHandler((sender, e) =>
                    {
                        System.CodeDom.Compiler.CompilerError error = (check as StiCompilationErrorCheck).Error;
                        StiWpfDesignerControl designerControl = report.Designer as StiWpfDesignerControl;

                        // Nothing happens when the check carries no compiler error or the report's
                        // designer is not a WPF designer control.
                        if (error != null && designerControl != null)
                        {
                            // Without a config service the code tab counts as visible.
                            bool showCodeTab = true;
                            StiWpfDesignerConfigService configService = designerControl.Services.GetService(typeof(StiWpfDesignerConfigService)) as StiWpfDesignerConfigService;
                            if (configService != null)
                            {
                                showCodeTab = configService.CodeTabVisible;
                            }

                            // The code tab is selected only when it is not already current and the
                            // configuration allows it; Goto runs in either case.
                            if (designerControl.tabControlDesigner.SelectedIndex != designerControl.PageCodeIndex)
                            {
                                if (showCodeTab)
                                {
                                    designerControl.tabControlDesigner.SelectedIndex = designerControl.PageCodeIndex;
                                    (designerControl.tabControlDesigner.SelectedItem as UIElement).Focus();
                                }
                            }

                            designerControl.CodeEditor.Goto(error.Line - 1, error.Column - 1);
                            checksControl.InvokeGoToCode();
                        }
                    });
                }
                else
                {
                    // Any other action is run on the report with the check's element and element
                    // name, and the row is then removed from the list.
                    button.Click += new RoutedEventHandler((sender, e) =>
                    {
                        Button buttonSender = sender as Button;
                        StiAction actionAction = buttonSender.Tag as StiAction;
                        actionAction.Invoke(report, check.Element, check.ElementName);
                        checksControl.RemoveCheckControl(this, check);
                    });
                }
                stackPanelActions.Children.Add(button);
            }

            #region CheckBox
            // Errors and rendering messages get no hide box, so they cannot be disabled from a
            // row.
            if (check.Status != StiCheckStatus.Error && check.Status != StiCheckStatus.RenderMessage)
            {
                cbHide = new CheckBox();
                cbHide.Margin = new Thickness(4);
                cbHide.Content = StiLocalization.Get("PropertyEnum", "HotkeyPrefixHide");
                cbHide.ToolTip = StiLocalizationExt.Get("CheckActions", "Hide");
                cbHide.Checked += new RoutedEventHandler(cbHide_CheckedUnchecked);
                cbHide.Unchecked += new RoutedEventHandler(cbHide_CheckedUnchecked);
                stackPanelActions.Children.Add(cbHide);
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Представляет окно проверки отчета
    /// </summary>
    public partial class ChecksViewerWindow : Window
    {
        #region Fields
        /// <summary>
        /// Null when the window is opened standalone, until a file is loaded.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Set only after a successful open; it controls whether Save is enabled and the window
        /// title.
        /// </summary>
        private string fileName;
		private string safeFileName;
        /// <summary>
        /// True only when the window was created without a report; only then are the save prompts
        /// shown.
        /// </summary>
        private bool isReportChecker = false;
        #endregion

        #region Methods
        /// <summary>
        /// Локализация окна.
        /// </summary>
        private void Localize()
        {
            // CheckStates, which the constructor runs after this, replaces this title.
            this.Title = StiHint.CreateHint(StiLocalization.Get("Report", "ReportChecker"));
            this.textBlockSettings.Text = StiLocalization.Get("Export", "Settings");
            // Menu and button captions are stripped of the access-key ampersand and trailing
            // ellipsis.
            this.textBlockCheckTheReport.Text = StiLocalization.Get("MainMenu", "menuCheckIssues").Replace("&", "").Replace("...", "");
            this.textBlockReportOpen.Text = StiLocalization.Get("Buttons", "Open").Replace("&", "").Replace("...", "");
            this.textBlockReportSave.Text = StiLocalization.Get("Buttons", "Save").Replace("&", "").Replace("...", "");
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close").Replace("&", "").Replace("...", "");
        }

        /// <summary>
        /// Проверка состояния доступности элементов управления
        /// </summary>
        private void CheckStates()
        {
            // Check needs a report and Save needs a known file name. With a file the title becomes
            // e.g. "Sales.mrt - " followed by the checker title.
            buttonCheckTheReport.IsEnabled = report != null;
            buttonReportSave.IsEnabled = fileName != null;

            if (!string.IsNullOrEmpty(fileName))
            {
                this.Title = string.Format("{0} - {1}", System.IO.Path.GetFileName(fileName), StiLocalization.Get("Report", "ReportChecker"));
            }
            else
            {
                this.Title = StiLocalization.Get("Report", "ReportChecker");
            }
        }

        /// <summary>
        /// Makes the first Activated event the only one that builds checks, so refocusing the
        /// window does not rebuild the list.
        /// </summary>
        private bool firstActivateWindow = true;
        /// <summary>
        /// Построение списка проверок
        /// </summary>
        private void BuildChecks()
        {
            // The Check button is disabled while the list is rebuilt.
            buttonCheckTheReport.IsEnabled = false;
            checkStatusControl.BuildChecks(report);
            buttonCheckTheReport.IsEnabled = true;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Окно стало активно.
        /// </summary>
        private void Window_Activated(object sender, System.EventArgs e)
        {
            if (firstActivateWindow)
            {
                firstActivateWindow = false;
                if (report != null)
                {
                    // With a report passed in, open and save are turned off and the checks are
                    // built at once.
                    buttonReportOpen.IsEnabled = false;
                    buttonReportSave.IsEnabled = false;
                    BuildChecks();
                }
            }
        }

        /// <summary>
        /// Нажатие клавиши в окне.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Кнопка "Проверить отчет на ошибки".
        /// </summary>
        private void buttonCheckTheReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            checkStatusControl.textBlockCheckStatus.Text = StiLocalization.Get("FormDesigner", "CompilingReport");
            // DoEvents lets the status text paint before compilation blocks the UI thread.
            StiWpfApplication.DoEvents();
            try
            {
                // Compile exceptions are caught and ignored, so the check list is rebuilt even
                // when compilation fails.
                report.Compile();
            }
            catch
            {
            }
            BuildChecks();
        }

        /// <summary>
        /// Кнопка "Открыть отчет".
        /// </summary>
        private void buttonReportOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The save prompt appears only in standalone mode with unsaved changes. It saves to
            // the report's own file before another file is chosen.
            if (this.report != null && this.isReportChecker && this.checkStatusControl.IsChanges)
            {
                var dr = StiMessageBox.Show(this, string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), safeFileName), "ReportChecker", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                if (dr == MessageBoxResult.Yes)
                {
                    try
                    {
                        this.checkStatusControl.IsChanges = false;
                        this.report.Save(this.report.ReportFile);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }

            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = SaveLoad.StiSLService.GetReportFilters(SaveLoad.StiSLActions.Load);
            openFileDialog.Title = StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", "").Replace("...", "");
            openFileDialog.RestoreDirectory = true;
            // The dialog must return true and give a non-empty name. An existing report object is
            // reused for the load.
            if (openFileDialog.ShowDialog().GetValueOrDefault() && (openFileDialog.FileName != string.Empty))
            {
                this.checkStatusControl.IsChanges = false;
                if (report == null) report = new StiReport();
                try
                {
                    report.Load(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    // If the load fails, the error is shown and fileName, the title and the list
                    // stay as they were.
                    return;
                }
                fileName = openFileDialog.FileName;
                safeFileName = openFileDialog.SafeFileName;
                CheckStates();
                BuildChecks();
            }
        }

        /// <summary>
        /// Кнопка "Сохранить отчет".
        /// </summary>
        private void buttonReportSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.checkStatusControl.IsChanges = false;
                // Saves to the file that was last opened.
                report.Save(fileName);
                CheckStates();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Кнопка "Закрыть окно".
        /// </summary>
        private void buttonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Кнопка "Настройки".
        /// </summary>
        private void buttonSettings_Click(object sender, RoutedEventArgs e)
        {
            StiCheckSettingsWindow window = new StiCheckSettingsWindow();
            if (report != null && report.Designer != null)
            {
                // The settings window is owned by the designer's window when the report has a
                // designer.
                window.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
            }

            window.ShowDialog();
        }

        /// <summary>
        /// Закрытие окна.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (report != null && this.isReportChecker && this.checkStatusControl.IsChanges)
            {
                // Cancel keeps the window open and Yes saves to the report file. A failed save
                // shows the error, but the window still closes.
                var dr = StiMessageBox.Show(this, string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), safeFileName), "ReportChecker", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                if (dr == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (dr == MessageBoxResult.Yes)
                {
                    try
                    {
                        report.Save(report.ReportFile);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                }
            }
        }
        #endregion

        #region ChecksViewerWindow constructor
        /// <summary>
        /// Создает новый экземпляр класса ChecksViewerWindow.
        /// </summary>
        /// <param name="report">Отчет для проверки.</param>
        public ChecksViewerWindow(StiReport report)
        {
            // The theme is loaded before InitializeComponent so that the XAML content picks it up.
            StiThemesHelper.LoadTheme(this);
            InitializeComponent();
            this.report = report;

            // A null report switches the window to standalone checker mode.
            if (report == null)
            {
                isReportChecker = true;
            }

            Localize();

            // The toolbar error control starts collapsed. Its buttons and counters are handed to
            // the status control, which updates them when it builds checks.
            var error = new StiToolBarErrorUserControl();
            error.Visibility = System.Windows.Visibility.Collapsed;
            this.toolBarErrorPanel.Children.Add(error);
            this.checkStatusControl.ToolStripError = error;

            this.checkStatusControl.ButtonErrors = error.buttonErrors;
            this.checkStatusControl.ButtonMessages = error.buttonWarnings;
            this.checkStatusControl.ButtonInformations = error.buttonInformations;
            this.checkStatusControl.ButtonReportRenderingMessages = error.buttonReportRenderingMessages;
            this.checkStatusControl.TBCountErrors = error.tbCountErrors;
            this.checkStatusControl.TBCountWarning = error.tbCountWarning;
            this.checkStatusControl.TBCountInformation = error.tbCountInformation;
            this.checkStatusControl.TBCountReportRenderingMessage = error.tbCountReportRenderingMessage;

            // Sets the initial button states and title.
            CheckStates();
        }
        #endregion
    }
}
