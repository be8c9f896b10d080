/*
 * Dialog that edits one expression string in an expression control and hands the result back
 * through TextValue. When a report is given and packing is allowed, the text is packed through the
 * report's designer for display and unpacked again when it is read back. The text is loaded on the
 * first Loaded event; drag handling is attached then and detached on Closed. Window size is
 * restored at construction and saved on close, with 600 by 400 as the default.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiSwitchButton = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;

#endregion


namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Represents the general code editor window.
    /// </summary>
    public sealed partial class StiTextEditorWindow : StiWindow
    {
		#region Properties
		/// <summary>
		/// Holds the caller's original text until OK replaces it, so Cancel, Escape or switching to
		/// Blockly return the original value.
		/// </summary>
		public string TextValue
		{
			get;
			private set;
		} = string.Empty;

        /// <summary>
        /// Packing and unpacking happen only when a report exists and packing is allowed; otherwise
        /// the editor text passes through unchanged.
        /// </summary>
        private string CodeEditorText
        {
            set
            {
                expressionControl.Editor.Text = report != null && allowPackExpression
                    ? StiExpressionPacker.PackExpression(value, report.Designer, true)
                    : value;
            }
            get
            {
                if (report == null || !allowPackExpression)
                    return expressionControl.Editor.Text;

                return StiExpressionPacker.UnPackExpression(expressionControl.Editor.Text, report, true);
            }
        }
        #endregion

        #region Fields
        private StiReport report = null;
        private bool allowPackExpression;
        /// <summary>
        /// Initial text, kept until Loaded copies it into the editor and clears it.
        /// </summary>
        private string text;
        #endregion

		#region Methods
		public StiTextEditorWindow(StiReport report, string text, bool allowPackExpression = true, string hint = null, bool showSwitchButton = false)
		{
			InitializeComponent();

			// In the XAML designer only the components are initialized and all report and
			// window-state setup is skipped.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.HelpUrl = StiHelpProvider.Report.Expressions;

			this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(600, 400), true);

            this.report = report;
            this.text = text;
            this.allowPackExpression = allowPackExpression;

            if (!string.IsNullOrEmpty(hint))
            {
                labelSample2.Text = hint;
                labelSample2.Visibility = Visibility.Visible;
            }

            expressionControl.Report = report;
            buttonSwitch.Visibility = showSwitchButton ? Visibility.Visible : Visibility.Collapsed;

            Localize();

            this.Loaded += This_Loaded;
			this.Closed += This_Closed;
		}

        public event EventHandler SwitchToBlockly;
        private void InvokeSwitchToBlockly()
        {
            // Raised with null event args.
            this.SwitchToBlockly?.Invoke(this, null);
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormSystemTextEditor", "pageExpression");
            this.buttonSwitch.Content = string.Format(StiLocalization.Get("Buttons", "SwitchTo"), "Blockly");
			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            expressionControl.Localize();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this setup run only once, even if Loaded fires again.
            this.Loaded -= this.This_Loaded;

            // The editor receives the packed form, while TextValue keeps the raw text.
            this.CodeEditorText = this.text;
            this.TextValue = this.text;
            this.text = null;

            this.expressionControl.OnOpened();
            this.expressionControl.Editor.Focus();
        }

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
        }

        private void This_Closed(object sender, EventArgs e)
        {
            this.expressionControl.OnClosed();
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(600, 400));
        }

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
            // Reading CodeEditorText unpacks the editor text before it is stored. Setting
            // DialogResult also closes the dialog.
            TextValue = CodeEditorText;
			this.DialogResult = true;
        }

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close();
		}

        private void ButtonSwitch_Click(object sender, RoutedEventArgs e)
        {
            // The window is closed before the event is raised, so the Closed handler has already
            // detached drag handling and saved the window state.
            this.Close();

            this.InvokeSwitchToBlockly();
        }
        #endregion
    }
}
