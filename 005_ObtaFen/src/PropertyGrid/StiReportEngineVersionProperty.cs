/*
 * Shows the report's EngineVersion enum value as a combo box in a property grid row. Initialize
 * reads the current value, lists every enum member except None, and preselects the current one.
 * Only then does it subscribe to SelectionChanged, so later user choices are written to the first
 * selected object through reflection.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

using EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiReportEngineVersionProperty : StiProperty
    {
        #region Methods.Protect
        /// <summary>
        /// Only Objs[0] is updated; any other selected objects are left unchanged.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var property = Objs[0].GetType().GetProperty(PropertyName);
            property.SetValue(Objs[0], value, null);
        }
        #endregion

        #region Methods.Private
        private void Initialize()
        {
            var panel = CreateGrid(null, 32);

            this.comboBox = new StiComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);

            var property = Objs[0].GetType().GetProperty(PropertyName);
            var value = (EngineVersion)property.GetValue(Objs[0], null);

            this.comboBox.BeginInit();
            var engineVersionValues = Enum.GetValues(typeof(EngineVersion));
            int i = 0;
            int selectedIndex = 0;
            foreach (EngineVersion engineVersion in engineVersionValues)
            {
                // None is left out of the list, so the user can't choose it.
                if (engineVersion == EngineVersion.None)
                    continue;

                this.comboBox.Items.Add(engineVersion);
                // i counts only the items actually added, which keeps selectedIndex matching the
                // combo position. If the value is None or isn't found, index 0 stays selected.
                if (engineVersion == value)
                    selectedIndex = i;
                i++;
            }
            this.comboBox.SelectedIndex = selectedIndex;
            this.comboBox.EndInit();

            // The handler is attached after the initial selection, so loading the current value
            // writes nothing back.
            this.comboBox.SelectionChanged += OnSelectionChanged;

            panel.Children.Add(this.comboBox);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetNewValue((EngineVersion)this.comboBox.SelectedItem);
        }
        #endregion

        #region Constructor
        public StiReportEngineVersionProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "EngineVersion")
        {
            Initialize();
        }
        #endregion

        #region Fields
        private StiComboBox comboBox;
        #endregion
    }
}
