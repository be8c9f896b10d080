/*
 * Edits an enum property with a combo box that is filled lazily. When built, the box holds only
 * the current value, and only if a single object is selected. The full list of members loads the
 * first time the drop-down opens. Choosing an item writes that item's Tag to every selected object
 * by reflection and refreshes the report.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Report.SLDesign.Helpers;
using System.Windows;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiEnumProperty
    /// <summary>
    /// Represents a property of element with the Enum type.
    /// </summary>
    public class StiEnumProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Set while the list is being filled, so the selection changes caused by filling are not
        /// written back as user choices.
        /// </summary>
        private bool Lock = false;      
        #endregion
        
        #region Handlers
        /// <summary>
        /// Ignored while Lock is set; otherwise the selected item's Tag becomes the new value.
        /// </summary>
        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock) return;
            PropertyGridComboBox cb = (PropertyGridComboBox)sender;
            SetNewValue(((PropertyGridComboBoxItem)cb.SelectedItem).Tag);
        }

        /// <summary>
        /// Detaches itself, so the list is filled only once. The enum type comes from the first
        /// object's current value. With several objects selected, -1 is passed instead of that
        /// value.
        /// </summary>
        private void ComboBoxDropDownOpened(object sender, EventArgs e)
        {
            ComboBox parent = (ComboBox)sender;
            parent.DropDownOpened -= new EventHandler(ComboBoxDropDownOpened);
            PropertyInfo pi = objs[0].GetType().GetProperty(propertyName);
            object value = pi.GetValue(objs[0], null);
            Type type = value.GetType();
            if (objs.Length > 1) value = -1;
            Lock = true;
            StiEnumHelper.FillValues(parent, type, value, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));
            Lock = false;
        }
        #endregion

        #region Methods.Override
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], value, null);
            }
            // The fourth UpdateReport argument is false here.
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            PropertyGridComboBox cb = new PropertyGridComboBox();
            cb.SetValue(Grid.ColumnProperty, 1);

            // With several objects selected, the box starts empty until the drop-down opens.
            if (objs.Length == 1)
            {
                PropertyInfo pi = objs[0].GetType().GetProperty(propertyName);
                object value = pi.GetValue(objs[0], null);
                StiEnumHelper.FillOnlyCurrentValue(cb, value, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));
            }

            cb.DropDownOpened += new EventHandler(ComboBoxDropDownOpened);
            cb.SelectionChanged += new SelectionChangedEventHandler(ComboBoxSelectionChanged);
            grdRoot.Children.Add(cb);
        }
        #endregion
       
        #region Constructors
        public StiEnumProperty(
            SL.PropertyGrid.IStiPropertyGrid propertyGrid,
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
