/*
 * Edits a data parameter's Type through a combo box that lists the values of the enum its SQL
 * source returns for parameter types. The combo box is built after load and preselects the item
 * whose integer value equals the parameter's current type. Any new selection is written back by
 * reflection to the property named Type.
 */
namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataParameterTypeProperty : ObtaFen.PropertyGrid.StiProperty
    {
        #region override
        /// <summary>
        /// Same reflective write as the other properties: every object that has the property gets
        /// the value, and oldValue is the last one read.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in Objs)
            {
                var property = obj.GetType().GetProperty(PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, value, null);
                }
            }

            this.InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            var grid = this.CreateGrid(null, 32);

            var comboBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox();
            comboBox.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);

            object val = -1;
            if (this.Objs.Length == 1)
            {
                var property = this.Objs[0].GetType().GetProperty(this.PropertyName);
                val = property.GetValue(this.Objs[0], null);
            }

            // The casts require the first object to be a data parameter whose data source is a SQL
            // source.
            var dp = (Stimulsoft.Report.Dictionary.StiDataParameter)this.Objs[0];

            var enumType = ((Stimulsoft.Report.Dictionary.StiSqlSource)dp.DataSource).GetParameterTypesEnum();
            var enums = System.Enum.GetValues(enumType);
            object[] enumsArray = new object[enums.Length];
            enums.CopyTo(enumsArray, 0);
            foreach (var obj in enumsArray)
            {
                comboBox.Items.Add(obj);
            }

            // Compares each item's integer value with dp.Type. For example, a Type of 3 selects
            // the item whose enum value is 3. If no item matches, nothing is selected.
            var i = 0;
            foreach (var item in comboBox.Items)
            {
                if ((int)item == dp.Type)
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
                i++;
            }
            
            // Subscribed after the preselection, so setting SelectedIndex above does not write the
            // value back.
            comboBox.SelectionChanged += OnComboBoxSelectionChanged;
            grid.Children.Add(comboBox);
        }

        private void OnComboBoxSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var comboBox = (Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)sender;
            // Writes the selected enum value itself, not its integer.
            this.SetNewValue(comboBox.SelectedItem);
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.Initialize();
        }
        #endregion

        /// <summary>
        /// The edited property name is fixed to "Type".
        /// </summary>
        public StiDataParameterTypeProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Type")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
