using System.Reflection;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A design component style property object for the Stimulsoft Property Grid: a list of the report's styles
    /// (the first item is no style) whose chosen name is written into the selected components.
    /// </summary>
    public class StiComponentStyleProperty : StiProperty
    {
        #region Fields
        private bool Lock;
        #endregion

        #region Handlers
        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock) return;
            var item = ((PropertyGridComboBox)sender).SelectedItem as PropertyGridComboBoxItem;
            if (item != null)
                SetNewValue(item.Tag as string ?? string.Empty);
        }
        #endregion

        #region Methods.Override
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                PropertyInfo pi = objs[index].GetType().GetProperty(propertyName);
                pi.SetValue(objs[index], value, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            var cb = new PropertyGridComboBox();
            cb.SetValue(Grid.ColumnProperty, 1);

            // With several objects selected no item is chosen.
            var current = objs.Length == 1 ? objs[0].GetType().GetProperty(propertyName).GetValue(objs[0], null) as string : null;

            Lock = true;
            cb.Items.Add(new PropertyGridComboBoxItem { Content = StiLocalization.Get("FormStyleDesigner", "NotSpecified") });
            var report = (objs[0] as StiComponent)?.Report;
            if (report != null)
            {
                foreach (StiBaseStyle style in report.Styles)
                {
                    var item = new PropertyGridComboBoxItem { Content = style.Name, Tag = style.Name };
                    cb.Items.Add(item);
                    if (style.Name == current) cb.SelectedItem = item;
                }
            }
            if (objs.Length == 1 && string.IsNullOrEmpty(current)) cb.SelectedIndex = 0;
            Lock = false;

            cb.SelectionChanged += ComboBoxSelectionChanged;
            grdRoot.Children.Add(cb);
        }
        #endregion

        public StiComponentStyleProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName, true, true, false)
        {
            Initialize();
        }
    }
}
