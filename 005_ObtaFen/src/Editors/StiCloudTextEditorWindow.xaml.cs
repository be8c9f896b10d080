/*
 * Hosts a window for editing a report expression as text, with OK, Cancel and an optional switch
 * to the Blockly editor. The constructor stores its inputs and locks the designer's panels. The
 * Loaded handler then puts the initial text into the editor, and the Closed handler releases the
 * lock and saves the window's size and position. CodeEditorText converts between the stored
 * expression and the editor's text, unpacking on read and packing on write when a report is given
 * and packing is allowed. TextValue keeps the initial text unless OK is pressed.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Markup;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Editors
{
    public sealed partial class StiCloudTextEditorWindow : StiWindow, IComponentConnector
    {
        #region Fields
        /// <summary>
        /// Panel state returned by the designer lock; handed back to Unlock when the window closes.
        /// </summary>
        private StiPanelsState windowState = null;
        private StiDesignerControl designerControl = null;
        private StiReport report = null;
        private bool allowPackExpression = false;
        /// <summary>
        /// Initial text held only until the Loaded handler copies it into the editor and clears it.
        /// </summary>
        private string text = null;
        private StiCodeEditorMode editorMode;
        private bool resDialogResult = false;
        #endregion

        #region Properties
        /// <summary>
        /// Result for the caller: the initial text after loading, replaced by the edited text only
        /// on OK.
        /// </summary>
        public string TextValue { get; private set; } = string.Empty;

        private string CodeEditorText
        {
            get
            {
                // With no report or with packing disabled, the editor text is returned unchanged.
                if (report == null || !this.allowPackExpression) return expressionControl.Editor.Text;
                return StiExpressionPacker.UnPackExpression(expressionControl.Editor.Text, report, true);
            }
            set
            {
                // Mirrors the getter, so reading back a value written here goes through the
                // matching unpack.
                expressionControl.Editor.Text = report == null || !this.allowPackExpression ? value : StiExpressionPacker.PackExpression(value, report.Designer, true);
            }
        }

        public bool ResDialogResult
        {
            get
            {
                return resDialogResult;
            }
            // Setting the result also closes the window, so the caller reads the outcome after
            // Close.
            set
            {
                resDialogResult = value;
                Close();
            }
        }
        #endregion

        #region Events
        public event EventHandler SwitchToBlockly;
        private void InvokeSwitchToBlockly()
        {
            SwitchToBlockly?.Invoke(this, null);
        }
        #endregion

        public StiCloudTextEditorWindow(StiDesignerControl designerControl, StiReport report, string text, StiCodeEditorMode editorMode, bool allowPackExpression = true, string hint = null, bool showSwitchButton = false)
        {
            InitializeComponent();

            // In the XAML designer only the component tree is built; no designer lock or handlers
            // are set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/report_internals_expressions.htm";
            this.Name = StiWindowHelper.GetName(this);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(600, 400), true);

            this.designerControl = designerControl;
            this.report = report;
            this.text = text;
            this.editorMode = editorMode;
            this.allowPackExpression = allowPackExpression;

            expressionControl.Editor.BorderThickness = new Thickness(0);
            expressionControl.Editor.Margin = new Thickness(0);

            if (!string.IsNullOrEmpty(hint))
            {
                labelSample2.Text = hint;
                labelSample2.Visibility = Visibility.Visible;
            }

            // Locks the designer's panels with the Dictionary panel selected; This_Closed releases
            // this lock.
            windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false, true);
            expressionControl.Report = report;

            buttonSwitch.Visibility = showSwitchButton ? Visibility.Visible : Visibility.Collapsed;

            this.Localize();

            this.Loaded += This_Loaded;
            this.Closed += This_Closed;
        }

        #region IStiLocalization
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormSystemTextEditor", "pageExpression");
            buttonSwitch.Content = string.Format(StiLocalization.Get("Buttons", "SwitchTo"), $"Blockly");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            expressionControl.Localize();
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the text is loaded into the editor only once.
            this.Loaded -= This_Loaded;

            // Goes through the packing setter, so a report expression is shown in its packed form.
            CodeEditorText = this.text;
            TextValue = this.text;

            this.text = null;
            this.expressionControl.OnOpened(this.editorMode);
            this.expressionControl.Editor.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without updating TextValue, the same as Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Runs on every close path, including OK, Cancel, Escape and Switch, so the designer
            // is always unlocked.
            this.expressionControl.OnClosed();
            designerControl.Unlock(windowState);

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(600, 400));
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Marks the designer's report as modified even when the text is unchanged.
            if (designerControl.Report != null) designerControl.Report.IsModified = true;
            this.TextValue = CodeEditorText;
            ResDialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void ButtonSwitch_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window before notifying subscribers, so a Blockly editor opened from the
            // event does not overlap this window.
            this.Close();
            InvokeSwitchToBlockly();
        }
        #endregion
    }
}
