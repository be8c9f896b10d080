/*
 * Edits a brush property of the selected objects inside a collapsible expander in the property
 * grid. The expander is created at construction, but the brush editor is built only when the
 * expander is opened. At that point the handler detaches itself, marks the expander as built and
 * fills it with an editor initialized from the current value. Each brush change from the editor is
 * written by reflection to every selected object, after which the report is updated and the grid
 * is notified.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBrushProperty : StiProperty
    {
        #region PropertyGridBrushControl.Events
        private void BrushControlBrushChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridBrushControl control = (PropertyGridBrushControl)sender;
            SetNewValue(control.Brush);
        }
        #endregion

        #region PropertyGridExpander.Events
        private void ExpanderExpandedChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            expander.ExpandedChanged -= new RoutedEventHandler(ExpanderExpandedChanged);

            // Nothing is built while the expander is collapsed, and IsBuild stops the editor from
            // being created a second time.
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            var viewer = new PropertyGridBrushControl(propertyGrid)
            {
                Margin = new Thickness(0, 2, 2, 2),
                Brush = CheckValue()
            };
            viewer.BrushChanged += new RoutedEventHandler(BrushControlBrushChanged);
            expander.Content = viewer;
        }
        #endregion

        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                System.Reflection.PropertyInfo info = type.GetProperty(propertyName);
                info.SetValue(objs[index], value, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
            propertyGrid.OnChangeValue();
        }

        private StiBrush CheckValue()
        {
            // With more than one object selected, an empty brush is shown instead of one object's
            // value.
            if (objs.Length > 1)
                return new StiEmptyBrush();
            Type type = objs[0].GetType();
            System.Reflection.PropertyInfo info = type.GetProperty(propertyName);
            // With a single object, its value is read by reflection and cast to StiBrush, so a
            // property of another type throws here.
            StiBrush brush = (StiBrush)info.GetValue(objs[0], null);
            return brush;
        }

        #region Methods
        private void Initialize()
        {
            #region PropertyGridExpander
            PropertyGridExpander expander = new PropertyGridExpander
            {
                Margin = new Thickness(0, 1, 2, 1),
                Header = StiPropertyGridHelper.GetLocalizeProperty(propertyName)
            };
            expander.ExpandedChanged += new RoutedEventHandler(ExpanderExpandedChanged);
            this.Content = expander;
            // Stretch lets the expander span the full width of the property row.
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            #endregion
        }
        #endregion

        public StiBrushProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
    }
}
