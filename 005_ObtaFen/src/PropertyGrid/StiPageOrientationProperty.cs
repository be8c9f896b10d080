/*
 * Offers page orientation as a two-item combo box. When the selection changes, the chosen
 * orientation is written to the selected objects. After the write, the designer visuals and the
 * report are refreshed. A one-shot timer then performs a second refresh of the selected items
 * about a second later.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiPageOrientationProperty : StiProperty
    {
        #region Fields
        private StiComboBox comboBox = null;
        #endregion

        #region Methods
        /// <summary>
        /// Writes value to each selected object that has the property and refreshes the designer
        /// visuals. It then raises the change event with the old value of the last such object and
        /// updates the report.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in Objs)
            {
                PropertyInfo pinfo = obj.GetType().GetProperty(PropertyName);
                if (pinfo != null)
                {
                    oldValue = pinfo.GetValue(obj);
                    pinfo.SetValue(obj, value);
                }
            }

            Visuals.StiVisualUpdater.Update(Shell.designerControl, true);

            InvokeValueChanged(oldValue, value);
            UpdateReport(false, false, true, true);

            // Each call creates its own timer, so two quick changes schedule two delayed
            // refreshes.
            var timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1.05)
            };

            timer.Tick += TimerUpdatePage_Tick;
            timer.Start();
        }

        private void Initialize()
        {
            var grid = CreateGrid();

            this.comboBox = new StiComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);

            #region Populate items
            // Items are added only for exactly one selected object; with a multi-selection the
            // combo box stays empty. The object is assumed to be a StiPage.
            if (Objs.Length == 1)
            {
                var page = Objs[0] as StiPage;

                var currentOrientation = page.Orientation;

                var itemPortrait = StiEnumHelper.GetPropertyGridComboBoxItem();
                itemPortrait.Tag = StiPageOrientation.Portrait;
                itemPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");

                var itemLandscape = StiEnumHelper.GetPropertyGridComboBoxItem();
                itemLandscape.Tag = StiPageOrientation.Landscape;
                itemLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");

                comboBox.Items.Add(itemPortrait);
                comboBox.Items.Add(itemLandscape);

                // Any orientation other than Portrait selects index 1, Landscape.
                comboBox.SelectedIndex = currentOrientation == StiPageOrientation.Portrait ? 0 : 1;
            }
            #endregion

            // The handler is subscribed after SelectedIndex is set, so the initial selection does
            // not write a value back to the page.
            comboBox.SelectionChanged += ComboBox_SelectionChanged;

            grid.Children.Add(this.comboBox);
        }

        private void TimerUpdatePage_Tick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            // Stopping the timer first makes the tick run only once.
            timer.Stop();

            Visuals.StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining(Shell.designerControl, true);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 maps to Portrait; every other index, including -1 when nothing is selected,
            // maps to Landscape.
            this.SetNewValue(comboBox.SelectedIndex == 0 ? StiPageOrientation.Portrait : StiPageOrientation.Landscape);
        }
        #endregion

        public StiPageOrientationProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName, true, false, false)
        {
            Initialize();
        }
    }
}
