using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Combo box editor for the ShapeType property. It maps list positions to shape ids and creates
    /// a new shape type instance for every selected object.
    /// </summary>
    public class StiShapeTypeProperty : StiProperty
    {
        #region Fields

        /// <summary>
        /// Holds the shape id now shown. NoneStiShape when several objects are selected, so no list
        /// item is preselected for a mixed selection.
        /// </summary>
        private StiShapeId defaultValue;
        #endregion

        #region Event Process

        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyGridComboBox comboBox = (PropertyGridComboBox)sender;

            // Setting SelectedIndex in code also raises this event; comparing with the stored id
            // avoids writing an unchanged value back to the objects.
            if ((int)defaultValue == comboBox.SelectedIndex + 1) return;

            // The selected position plus one is cast straight to a shape id. Item k in the list
            // must therefore be the enum member with value k + 1. The Tag values are not read
            // here.
            defaultValue = (StiShapeId)(comboBox.SelectedIndex + 1 );

            // Stays null if the computed id matches no case below; SetNewValue then writes null to
            // every object.
            object shapeType = null;

            switch (defaultValue)
            {
                case StiShapeId.StiArrowShape: shapeType = new StiArrowShapeType(); break;
                case StiShapeId.StiBentArrowShape: shapeType = new StiBentArrowShapeType(); break;
                case StiShapeId.StiChevronShape: shapeType = new StiChevronShapeType(); break;
                case StiShapeId.StiComplexArrowShape: shapeType = new StiComplexArrowShapeType(); break;
                case StiShapeId.StiDiagonalDownLineShape: shapeType = new StiDiagonalDownLineShapeType(); break;
                case StiShapeId.StiDiagonalUpLineShape: shapeType = new StiDiagonalUpLineShapeType(); break;
                case StiShapeId.StiDivisionShape: shapeType = new StiDivisionShapeType(); break;
                case StiShapeId.StiEqualShape: shapeType = new StiEqualShapeType(); break;
                case StiShapeId.StiFlowchartCardShape: shapeType = new StiFlowchartCardShapeType(); break;
                case StiShapeId.StiFlowchartCollateShape: shapeType = new StiFlowchartCollateShapeType(); break;
                case StiShapeId.StiFlowchartDecisionShape: shapeType = new StiFlowchartDecisionShapeType(); break;
                case StiShapeId.StiFlowchartManualInputShape: shapeType = new StiFlowchartManualInputShapeType(); break;
                case StiShapeId.StiFlowchartOffPageConnectorShape: shapeType = new StiFlowchartOffPageConnectorShapeType(); break;
                case StiShapeId.StiFlowchartPreparationShape: shapeType = new StiFlowchartPreparationShapeType(); break;
                case StiShapeId.StiFlowchartSortShape: shapeType = new StiFlowchartSortShapeType(); break;
                case StiShapeId.StiFrameShape: shapeType = new StiFrameShapeType(); break;
                case StiShapeId.StiHorizontalLineShape: shapeType = new StiHorizontalLineShapeType(); break;
                case StiShapeId.StiLeftAndRightLineShape: shapeType = new StiLeftAndRightLineShapeType(); break;
                case StiShapeId.StiMinusShape: shapeType = new StiMinusShapeType(); break;
                case StiShapeId.StiMultiplyShape: shapeType = new StiMultiplyShapeType(); break;
                case StiShapeId.StiOvalShape: shapeType = new StiOvalShapeType(); break;
                case StiShapeId.StiParallelogramShape: shapeType = new StiParallelogramShapeType(); break;
                case StiShapeId.StiPlusShape: shapeType = new StiPlusShapeType(); break;
                case StiShapeId.StiRectangleShape: shapeType = new StiRectangleShapeType(); break;
                case StiShapeId.StiRegularPentagonShape: shapeType = new StiRegularPentagonShapeType(); break;
                case StiShapeId.StiRoundedRectangleShape: shapeType = new StiRoundedRectangleShapeType(); break;
                case StiShapeId.StiSnipDiagonalSideCornerRectangleShape: shapeType = new StiSnipDiagonalSideCornerRectangleShapeType(); break;
                case StiShapeId.StiSnipSameSideCornerRectangleShape: shapeType = new StiSnipSameSideCornerRectangleShapeType(); break;
                case StiShapeId.StiTopAndBottomLineShape: shapeType = new StiTopAndBottomLineShapeType(); break;
                case StiShapeId.StiTrapezoidShape: shapeType = new StiTrapezoidShapeType(); break;
                case StiShapeId.StiTriangleShape: shapeType = new StiTriangleShapeType(); break;
                case StiShapeId.StiVerticalLineShape: shapeType = new StiVerticalLineShapeType(); break;
            }

            // One new instance is created per selection change and the same instance is assigned
            // to all selected objects.
            SetNewValue(shapeType);
        }

        /// <summary>
        /// Writes the value through reflection to the property named propertyName on each selected
        /// object, then refreshes the report.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            // Anything that is not a StiShapeTypeService becomes null here instead of throwing.
            var newValue = value as StiShapeTypeService;

            for (int index = 0; index < objs.Length; index++)
            {
                var type = objs[index].GetType();
                // GetProperty returns null if an object's type has no such public property, and
                // the next line then throws.
                var property = type.GetProperty(propertyName);

                property.SetValue(objs[index], newValue, null);
            }

            // The last argument is always false here; the other flags come from the base
            // constructor arguments.
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        /// <summary>
        /// Reads the current shape id only for a single selection. With several objects their
        /// values may differ, so none is shown.
        /// </summary>
        private void CheckDefaultValue()
        {
            if (objs.Length == 1)
            {
                var type = objs[0].GetType();
                var property = type.GetProperty(propertyName);

                // The cast throws if the property returns a value of another type. A null value
                // would fail when ServiceId is read.
                var newValue = (StiShapeTypeService)property.GetValue(objs[0], null);

                defaultValue = newValue.ServiceId;
            }
            else
                defaultValue = StiShapeId.NoneStiShape;
        }

        /// <summary>
        /// Builds the shape list. Its order sets the index-to-id mapping used in both directions,
        /// so items must not be reordered without matching the enum values.
        /// </summary>
        private PropertyGridComboBox CreateEditor()
        {
            var comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            var item = new PropertyGridComboBoxItem();
            // The Tag records the intended id, but selection handling uses only the list position.
            item.Tag = StiShapeId.StiSnipDiagonalSideCornerRectangleShape;
            item.Content = "Snip Diagonal Side Corner Rectangle";
            comboBox.Items.Add(item);

            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiSnipSameSideCornerRectangleShape;
            item.Content = "Snip Same Side Corner Rectangle";
            comboBox.Items.Add(item);

            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTrapezoidShape;
            item.Content = "Trapezoid";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRegularPentagonShape;
            item.Content = "Regular Pentagon";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiPlusShape;
            item.Content = "Plus";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiParallelogramShape;
            item.Content = "Parallelogram";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiMultiplyShape;
            item.Content = "Multiply";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiMinusShape;
            item.Content = "Minus";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFrameShape;
            item.Content = "Frame";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartSortShape;
            item.Content = "Flowchart Sort";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartPreparationShape;
            item.Content = "Flowchart Preparation";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartOffPageConnectorShape;
            item.Content = "Flowchart Off Page Connector";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartManualInputShape;
            item.Content = "Flowchart Manual Input";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartDecisionShape;
            item.Content = "Flowchart Decision";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartCollateShape;
            item.Content = "Flowchart Collate";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartCardShape;
            item.Content = "Flowchart Card";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiEqualShape;
            item.Content = "Equal";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDivisionShape;
            item.Content = "Division";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiChevronShape;
            item.Content = "Chevron";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiBentArrowShape;
            item.Content = "Bent Arrow";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiComplexArrowShape;
            item.Content = "Complex Arrow";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiVerticalLineShape;
            item.Content = "Vertical Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTriangleShape;
            item.Content = "Triangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTopAndBottomLineShape;
            item.Content = "Top and Bottom Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRoundedRectangleShape;
            item.Content = "Rounded Rectangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRectangleShape;
            item.Content = "Rectangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiOvalShape;
            item.Content = "Oval";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiLeftAndRightLineShape;
            item.Content = "Left and Right Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiHorizontalLineShape;
            item.Content = "Horizontal Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDiagonalUpLineShape;
            item.Content = "Diagonal Up Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDiagonalDownLineShape;
            item.Content = "Diagonal Down Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiArrowShape;
            item.Content = "Arrow";

            comboBox.Items.Add(item);

            // The current value must be read before SelectedIndex is set, because that index is
            // derived from it.
            CheckDefaultValue();
            // NoneStiShape gives index (value - 1); for a mixed selection this is expected to
            // leave no item selected.
            comboBox.SelectedIndex = (int)defaultValue - 1;
            // The handler is attached after the initial selection, so setting up the control does
            // not write a value back.
            comboBox.SelectionChanged += comboBox_SelectionChanged;

            return comboBox;
        }

        private void Initialize()
        {
            var mainGrid = CreateGrid(22);

            var comboBox = CreateEditor();

            mainGrid.Children.Add(comboBox);
        }

        #endregion

        public StiShapeTypeProperty(Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ShapeType", false, true, false)
        {
            Initialize();
        }
    }
}
