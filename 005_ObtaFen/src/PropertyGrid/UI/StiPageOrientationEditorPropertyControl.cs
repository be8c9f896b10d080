/*
 * Switches the first selected page between portrait and landscape through a two-item combo box.
 * The constructor adds the localized entries, selects the page's current orientation and only then
 * attaches the selection handler. A selection sets the orientation, updates visuals and the
 * report, and raises a change notice. It also blocks further clicks on the combo until a one-shot
 * timer re-enables it.
 */
using ObtaFen.Helpers;
using ObtaFen.Visuals;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ObtaFen;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiPageOrientationEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region Methods
        private void ApplyNewValue(StiPageOrientation newValue)
        {
            StiPage page = (StiPage)this.objs[0];

            // Hit testing stays off until the timer ticks, so a second orientation change cannot
            // start while the first is still settling.
            this.comboBox.IsHitTestVisible = false;
            var oldValue = page.Orientation;
            page.Orientation = newValue;

            StiVisualUpdater.Update(this.propertyState.Shell.designerControl, true);
            this.propertyState.Shell.UpdateReport(false, false, true, true, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue, null);

            // Each change creates a new timer, which stops itself on its first tick about 1.05
            // seconds later.
            var timerUpdatePage = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1.05)
            };

            timerUpdatePage.Tick += TimerUpdatePage_Tick;
            timerUpdatePage.Start();
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 maps to Portrait and any other index to Landscape, matching the order in
            // which the constructor adds the items.
            if (this.comboBox.SelectedIndex == 0)
                this.ApplyNewValue(StiPageOrientation.Portrait);
            else
                this.ApplyNewValue(StiPageOrientation.Landscape);
        }

        private void TimerUpdatePage_Tick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop();

            // Runs after the delay, then restores hit testing on the combo.
            StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining(this.propertyState.Shell.designerControl, true);
            this.comboBox.IsHitTestVisible = true;
        }
        #endregion

        public StiPageOrientationEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            StiPage page = (StiPage)objs[0];
            this.comboBox.Items.Add(StiEnumHelper.GetPropertyGridComboBoxItem(Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationPortrait")));
            this.comboBox.Items.Add(StiEnumHelper.GetPropertyGridComboBoxItem(Stimulsoft.Base.Localization.StiLocalization.Get("FormPageSetup", "PageOrientationLandscape")));

            // Any orientation other than Portrait selects the landscape entry.
            this.comboBox.SelectedIndex = page.Orientation == StiPageOrientation.Portrait ? 0 : 1;
            this.comboBox.SelectionChanged += new SelectionChangedEventHandler(this.ComboBox_SelectionChanged);

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
    }
}
