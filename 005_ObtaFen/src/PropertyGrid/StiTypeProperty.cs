/*
 * Edits a Type-valued property through a combo box listing StiTypeWrapper.SimpleTypes, with each
 * entry labelled by StiTypeConverter. The UI is built on the first Loaded event: the current type
 * is read from the first selected object into defaultValue, and its entry is preselected. A new
 * selection stores the chosen type in defaultValue, and SetNewValue then assigns that field to
 * every selected object that has the property.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    #region StiTypeProperty
    [DesignTimeVisible(false)]
    public sealed class StiTypeProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// The value argument is ignored; the type to assign comes from defaultValue, which
        /// OnSelectionChanged sets just before the call. No change notification is raised here.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            foreach (var obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(this.PropertyName);
                if (prop != null)
                {
                    prop.GetValue(obj);
                    prop.SetValue(obj, this.defaultValue, null);
                }
            }
        }

        /// <summary>
        /// Reads the type only from the first object, so with several selected the preselection
        /// reflects that one object. This needs at least one object and the property present on it.
        /// </summary>
        private void GetDefaultValue()
        {
            var prop = Objs[0].GetType().GetProperty(this.PropertyName);
            this.defaultValue = (Type)prop.GetValue(Objs[0], null);
        }
        #endregion

        #region Handlers
        private void Initialize()
        {
            var panel = CreateGrid(null, 32);

            var comboBox = new StiComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            GetDefaultValue();
            foreach (var type in StiTypeWrapper.SimpleTypes)
            {
                var comboBoxItem = new StiComboBoxItem
                {
                    Content = StiTypeConverter.ToString(type),
                    Tag = type
                };
                // The item is selected before the SelectionChanged handler is attached, so the
                // initial selection does not write a value back. If the current type is not among
                // the simple types, no entry starts selected.
                if (type == this.defaultValue) comboBoxItem.IsSelected = true;
                comboBox.Items.Add(comboBoxItem);
            }

            comboBox.SelectionChanged += OnSelectionChanged;
            panel.Children.Add(comboBox);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (StiComboBox)sender;
            // Tag holds the Type stored when the item was built; the "as Type" cast yields null
            // for any other tag.
            this.defaultValue = ((StiComboBoxItem)comboBox.SelectedItem).Tag as Type; 
            SetNewValue(null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches first, so the combo box is built only once.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Fields
        private Type defaultValue;
        #endregion

        #region Constructors
        public StiTypeProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Type")
		{
            this.Loaded += This_Loaded;
		}
        #endregion
    }
    #endregion
}
