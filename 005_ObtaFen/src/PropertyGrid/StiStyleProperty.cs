using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using ObtaFen.Helpers;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// The row of a line's style (a pen style: a border's or line's Style, an underline's lines): a list of the
    /// styles; the chosen one is written to every selected object, then the report is updated with the row's flags.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiStyleProperty : StiProperty
    {
        #region Fields
        private StiComboBox comboBox;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (var obj in this.Objs)
            {
                var property = obj.GetType().GetProperty(this.PropertyName);
                if (property == null) continue;

                oldValue = property.GetValue(obj);
                property.SetValue(obj, value);
            }

            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);
            this.InvokeValueChanged(oldValue, value);
        }

        private void Initialize()
        {
            var grid = this.CreateGrid();

            // The style all selected objects share, or none selected when they differ.
            var values = this.Objs.Select(obj => obj.GetType().GetProperty(this.PropertyName)?.GetValue(obj)).Distinct().ToList();
            var enumType = values.FirstOrDefault(v => v != null)?.GetType();

            this.comboBox = new StiComboBox();
            this.comboBox.SetValue(Grid.ColumnProperty, 1);
            if (enumType != null)
                StiEnumHelper.FillValues(this.comboBox, enumType, values.Count == 1 ? values[0] : null, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.comboBox.SelectionChanged += this.OnSelectionChanged;

            grid.Children.Add(this.comboBox);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBox.SelectedItem is StiComboBoxItem item && item.Tag != null)
                this.SetNewValue(item.Tag);
        }
        #endregion

        public StiStyleProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Initialize();
        }
    }
}
