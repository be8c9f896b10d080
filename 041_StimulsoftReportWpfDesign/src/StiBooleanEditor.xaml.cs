/*
 * Edits a boolean text format held in a StiBooleanFormatService through four combo boxes: the
 * display text and the stored value for false and for true. The constructor fills the item lists,
 * then copies the service's four strings into the boxes while the locked flag is set, so nothing
 * is written back during loading. After that, InvokeUpdateSample first pushes all four box values
 * into the service with SaveSettings and only then raises UpdateSample, so listeners see the
 * service already updated.
 */
using System.ComponentModel;
using System;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiBooleanEditor : UserControl, IStiFormatEditor
    {
        #region Fields
        /// <summary>
        /// Receives every value SaveSettings writes; it is assigned only outside design mode, so it
        /// stays null when the control is shown in a visual designer.
        /// </summary>
        private StiBooleanFormatService service;
        /// <summary>
        /// While true, SaveSettings does nothing; the constructor sets it around loading the boxes
        /// so a handler fired midway cannot copy half-loaded box texts into the service.
        /// </summary>
        private bool locked = false;
        #endregion

        #region Events
        public event EventHandler UpdateSample;
        /// <summary>
        /// Saving comes before raising the event, so a sample rebuilt by a subscriber already
        /// reflects the current box values.
        /// </summary>
        public void InvokeUpdateSample()
        {
            this.SaveSettings();
            if (UpdateSample != null)
                UpdateSample(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each of the four properties takes the box's selected item when there is one, otherwise
        /// its typed Text, so a value not in the list is still saved.
        /// </summary>
        public void SaveSettings()
        {
            if (!this.locked)
            {
                service.FalseDisplay = cbFalseDisplay.SelectedValue != null ?
                    cbFalseDisplay.SelectedValue as string : cbFalseDisplay.Text;
                service.TrueDisplay = cbTrueDisplay.SelectedValue != null ?
                    cbTrueDisplay.SelectedValue as string : cbTrueDisplay.Text;
                service.FalseValue = cbFalseValue.SelectedValue != null ?
                    cbFalseValue.SelectedValue as string : cbFalseValue.Text;
                service.TrueValue = cbTrueValue.SelectedValue != null ?
                    cbTrueValue.SelectedValue as string : cbTrueValue.Text;
            }
        }

        /// <summary>
        /// Sets the group headers and labels, and fills both display lists with localized words;
        /// the value lists are filled by the constructor with fixed English words instead.
        /// </summary>
        private void Localize()
        {
            glFalse.Header = StiLocalization.Get("FormFormatEditor", "nameFalse");
            lbFalseDisplay.Text = StiLocalization.Get("FormFormatEditor", "BooleanDisplay");
            lbFalseValue.Text = StiLocalization.Get("FormFormatEditor", "BooleanValue");

            glTrue.Header = StiLocalization.Get("FormFormatEditor", "nameTrue");
            lbTrueDisplay.Text = StiLocalization.Get("FormFormatEditor", "BooleanDisplay");
            lbTrueValue.Text = StiLocalization.Get("FormFormatEditor", "BooleanValue");

            // The same six localized choices go into both display boxes, in the order false, true,
            // no, yes, off, on.
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            cbFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));

            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            cbTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Any selection change routed here saves all four boxes and refreshes the sample.
        /// </summary>
        private void cbFalseValueSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InvokeUpdateSample();
        }
        #endregion

        #region Constructors
        public StiBooleanEditor(StiBooleanFormatService service)
        {
            this.InitializeComponent();
            // In a visual designer the constructor stops after InitializeComponent, leaving
            // service null and the lists empty.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.service = service;
            this.Localize();

            // Locked before any item or text is set, so SaveSettings cannot run until loading is
            // done.
            locked = true;
            this.cbFalseValue.Items.Add("False");
            this.cbFalseValue.Items.Add("True");
            this.cbFalseValue.Items.Add("No");
            this.cbFalseValue.Items.Add("Yes");
            this.cbFalseValue.Items.Add("Off");
            this.cbFalseValue.Items.Add("On");

            this.cbTrueValue.Items.Add("False");
            this.cbTrueValue.Items.Add("True");
            this.cbTrueValue.Items.Add("No");
            this.cbTrueValue.Items.Add("Yes");
            this.cbTrueValue.Items.Add("Off");
            this.cbTrueValue.Items.Add("On");

            // Text is assigned rather than a selection, so a service value that matches no list
            // item still appears in the box.
            this.cbFalseDisplay.Text = service.FalseDisplay;
            this.cbTrueDisplay.Text = service.TrueDisplay;
            this.cbFalseValue.Text = service.FalseValue;
            this.cbTrueValue.Text = service.TrueValue;
            // From here on, edits reach the service through SaveSettings.
            locked = false;
        }
        #endregion
    }
}
