/*
 * A WPF user control that holds extra options for a variable editor window: a date and time format
 * list and an input mask text box, each in its own panel. At construction, its labels and list
 * items are filled from localized strings and the first format is selected. Clicking one of the
 * preset labels writes a fixed mask pattern into the mask box. Changing the format selection calls
 * back to the owning editor's CheckStates. The editor reads the inner controls and panels through
 * the internal properties.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox = Stimulsoft.Report.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiVariableMoreOptionsControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Null whenever Editor has not been assigned.
        /// </summary>
        internal StiReport Report => Editor?.Report;
        internal StiVariableV2EditWindow Editor { get; set; }
        StiWpfDataBuilder dataBuilder = new StiWpfDataBuilder();
        /// <summary>
        /// Builds a new bracketed string from the localized text on every read.
        /// </summary>
        private string NoColumn => "[" + Loc.Get("Report", "No") + "]";
        internal StiComboBox ComboBoxDateTimeFormat => comboBoxDateTimeFormat;
        internal StiTextBox TextBoxMask => textBoxMask;
        internal System.Windows.Controls.Grid PanelDialogInfoDateTime => panelDialogInfoDateTime;
        internal System.Windows.Controls.Grid PanelDialogInfoMask => panelDialogInfoMask;
        #endregion

        public StiVariableMoreOptionsControl()
        {
            InitializeComponent();
            Localize();
            DoScaling();

            // Picks the first entry, date and time, once Localize has filled the list; any
            // selection change raised here reaches CheckStates, which does nothing while Editor is
            // still null.
            this.comboBoxDateTimeFormat.SelectedIndex = 0;
        }

        private void Localize()
        {
            this.labelDateTimeFormat.Text = Loc.GetCleaned("FormFormatEditor", "DateTimeFormat");
            this.labelMask.Text = Loc.GetCleaned("FormFormatEditor", "FormatMask");

            this.comboBoxDateTimeFormat.BeginInit();
            // Clearing first keeps a repeated call from duplicating entries; the add order fixes
            // the indexes as 0 date and time, 1 date, 2 time.
            this.comboBoxDateTimeFormat.Items.Clear();
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeDateAndTime"));
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeDate"));
            this.comboBoxDateTimeFormat.Items.Add(Loc.GetEnum("StiDateTimeTypeTime"));
            this.comboBoxDateTimeFormat.EndInit();

            this.labelMaskNumeric.Text = Loc.GetEnum("StiFilterDataTypeNumeric");
            this.labelMaskZipCode.Text = Loc.Get("Components", "StiZipCode");
            this.labelMaskSSN.Text = "SSN";
            this.labelMaskCurrency.Text = Loc.Get("FormFormatEditor", "Currency");
        }

        private void DoScaling()
        {
        }

        #region Methods
        internal bool CalculateHeight()
        {
            // True only after layout has given the control a nonzero height; the height itself is
            // not returned.
            return ActualHeight > 0;
        }

        internal bool IsAnyPanelVisible()
        {
            return panelDialogInfoDateTime.Visibility == System.Windows.Visibility.Visible ||
                   panelDialogInfoMask.Visibility == System.Windows.Visibility.Visible;
        }

        private void CheckStates()
        {
            Editor?.CheckStates();
        }
        #endregion
        #region Handlers
        private void ComboBoxDateTimeFormat_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        private void LabelMask_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each preset label replaces any existing mask text with its pattern; any other sender
            // leaves the text unchanged.
            if (sender == this.labelMaskNumeric)
            {
                this.textBoxMask.Text = "00000";
            }
            if (sender == this.labelMaskZipCode)
            {
                this.textBoxMask.Text = "00000-9999";
            }
            if (sender == this.labelMaskSSN)
            {
                this.textBoxMask.Text = "000-00-0000";
            }
            if (sender == this.labelMaskCurrency)
            {
                this.textBoxMask.Text = "$999,999.00";
            }
        }
        #endregion
    }
}
