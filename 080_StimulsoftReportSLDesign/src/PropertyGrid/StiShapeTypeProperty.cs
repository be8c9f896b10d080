/*
 * Edits the shape of the selected objects through a drop-down of shape kinds. CreateEditor fills
 * the combo, reads the current shape into defaultValue and selects the matching item. Picking
 * another item turns its position back into a StiShapeId, builds a new shape-type object for it
 * and writes that object to every selected object by reflection, then asks the report to refresh.
 * Item position and enum value are tied: the item at index i stands for the StiShapeId whose
 * numeric value is i + 1, so the list order and the enum must stay in step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiShapeTypeProperty : StiProperty
    {
        #region Fields

        /// <summary>
        /// Id of the shape currently shown. It is set from the object when the editor is built,
        /// replaced by each new selection, and used to skip reselecting the same item. With several
        /// objects selected it starts as StiShapeTypeService.
        /// </summary>
        private StiShapeId defaultValue;
        #endregion

        #region Event Process

        /// <summary>
        /// Runs on each selection change after the editor is built. The initial SelectedIndex
        /// assignment happens before this handler is attached, so it never writes to the objects.
        /// </summary>
        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyGridComboBox comboBox = (PropertyGridComboBox)sender;

            // Index and id differ by one. Example: with defaultValue at value 5, choosing index 4
            // gives 4 + 1 = 5 and returns without writing; choosing index 6 moves on with value 7.
            if ((int)defaultValue == comboBox.SelectedIndex + 1) return;

            // defaultValue is updated before the write, so a later reselection of this same item
            // is ignored.
            defaultValue = (StiShapeId)(comboBox.SelectedIndex + 1 );

            // Stays null when the id has no case below, and null is then what SetNewValue writes.
            object shapeType = null;

            // One case per combo item: each StiShapeId maps to a fresh instance of the shape-type
            // class of the same name.
            switch (defaultValue)
            {
                case StiShapeId.StiArrowShapeType: shapeType = new StiArrowShapeType(); break;
                case StiShapeId.StiBentArrowShapeType: shapeType = new StiBentArrowShapeType(); break;
                case StiShapeId.StiChevronShapeType: shapeType = new StiChevronShapeType(); break;
                case StiShapeId.StiComplexArrowShapeType: shapeType = new StiComplexArrowShapeType(); break;
                case StiShapeId.StiDiagonalDownLineShapeType: shapeType = new StiDiagonalDownLineShapeType(); break;
                case StiShapeId.StiDiagonalUpLineShapeType: shapeType = new StiDiagonalUpLineShapeType(); break;
                case StiShapeId.StiDivisionShapeType: shapeType = new StiDivisionShapeType(); break;
                case StiShapeId.StiEqualShapeType: shapeType = new StiEqualShapeType(); break;
                case StiShapeId.StiFlowchartCardShapeType: shapeType = new StiFlowchartCardShapeType(); break;
                case StiShapeId.StiFlowchartCollateShapeType: shapeType = new StiFlowchartCollateShapeType(); break;
                case StiShapeId.StiFlowchartDecisionShapeType: shapeType = new StiFlowchartDecisionShapeType(); break;
                case StiShapeId.StiFlowchartManualInputShapeType: shapeType = new StiFlowchartManualInputShapeType(); break;
                case StiShapeId.StiFlowchartOffPageConnectorShapeType: shapeType = new StiFlowchartOffPageConnectorShapeType(); break;
                case StiShapeId.StiFlowchartPreparationShapeType: shapeType = new StiFlowchartPreparationShapeType(); break;
                case StiShapeId.StiFlowchartSortShapeType: shapeType = new StiFlowchartSortShapeType(); break;
                case StiShapeId.StiFrameShapeType: shapeType = new StiFrameShapeType(); break;
                case StiShapeId.StiHorizontalLineShapeType: shapeType = new StiHorizontalLineShapeType(); break;
                case StiShapeId.StiLeftAndRightLineShapeType: shapeType = new StiLeftAndRightLineShapeType(); break;
                case StiShapeId.StiMinusShapeType: shapeType = new StiMinusShapeType(); break;
                case StiShapeId.StiMultiplyShapeType: shapeType = new StiMultiplyShapeType(); break;
                case StiShapeId.StiOvalShapeType: shapeType = new StiOvalShapeType(); break;
                case StiShapeId.StiParallelogramShapeType: shapeType = new StiParallelogramShapeType(); break;
                case StiShapeId.StiPlusShapeType: shapeType = new StiPlusShapeType(); break;
                case StiShapeId.StiRectangleShapeType: shapeType = new StiRectangleShapeType(); break;
                case StiShapeId.StiRegularPentagonShapeType: shapeType = new StiRegularPentagonShapeType(); break;
                case StiShapeId.StiRoundedRectangleShapeType: shapeType = new StiRoundedRectangleShapeType(); break;
                case StiShapeId.StiSnipDiagonalSideCornerRectangleShapeType: shapeType = new StiSnipDiagonalSideCornerRectangleShapeType(); break;
                case StiShapeId.StiSnipSameSideCornerRectangleShapeType: shapeType = new StiSnipSameSideCornerRectangleShapeType(); break;
                case StiShapeId.StiTopAndBottomLineShapeType: shapeType = new StiTopAndBottomLineShapeType(); break;
                case StiShapeId.StiTrapezoidShapeType: shapeType = new StiTrapezoidShapeType(); break;
                case StiShapeId.StiTriangleShapeType: shapeType = new StiTriangleShapeType(); break;
                case StiShapeId.StiVerticalLineShapeType: shapeType = new StiVerticalLineShapeType(); break;
            }

            // The new instance goes through the overridden SetNewValue, which also triggers the
            // report refresh.
            SetNewValue(shapeType);
        }

        /// <summary>
        /// Writes the value to the property named propertyName on every selected object, then
        /// refreshes the report once. The property is looked up on each object's own runtime type,
        /// so in a mixed selection each type must expose a public property with that name.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            // A value that is not a StiShapeTypeService becomes null here, and null is written.
            var newValue = value as StiShapeTypeService;

            for (int index = 0; index < objs.Length; index++)
            {
                var type = objs[index].GetType();
                var property = type.GetProperty(propertyName);

                // The same newValue reference is passed to every object's setter.
                property.SetValue(objs[index], newValue, null);
            }

            // updatePage, updateOnlyComponents and updatePropertyGrid are base-class fields; the
            // last argument is always false from here.
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        /// <summary>
        /// Reads the id to show. With exactly one object it is the ServiceId of that object's
        /// current shape-type service; with zero or several objects the StiShapeTypeService id is
        /// used instead.
        /// </summary>
        private void CheckDefaultValue()
        {
            if (objs.Length == 1)
            {
                var type = objs[0].GetType();
                var property = type.GetProperty(propertyName);

                // The property value is cast to StiShapeTypeService, so this path expects the
                // property to hold such a service.
                var newValue = (StiShapeTypeService)property.GetValue(objs[0], null);

                defaultValue = newValue.ServiceId;
            }
            else
                defaultValue = StiShapeId.StiShapeTypeService;
        }

        /// <summary>
        /// Builds the combo in grid column 1 with one item per shape, each tagged with its
        /// StiShapeId and labelled with a fixed English caption. It then selects the current shape
        /// and only afterwards hooks up the selection handler.
        /// </summary>
        private PropertyGridComboBox CreateEditor()
        {
            var comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            // Order matters: the first item added sits at index 0 and is read as id value 1, the
            // next as 2, and so on. Inserting, removing or reordering items shifts every mapping
            // after that point.
            var item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiSnipDiagonalSideCornerRectangleShapeType;
            item.Content = "Snip Diagonal Side Corner Rectangle";
            comboBox.Items.Add(item);

            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiSnipSameSideCornerRectangleShapeType;
            item.Content = "Snip Same Side Corner Rectangle";
            comboBox.Items.Add(item);

            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTrapezoidShapeType;
            item.Content = "Trapezoid";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRegularPentagonShapeType;
            item.Content = "Regular Pentagon";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiPlusShapeType;
            item.Content = "Plus";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiParallelogramShapeType;
            item.Content = "Parallelogram";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiMultiplyShapeType;
            item.Content = "Multiply";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiMinusShapeType;
            item.Content = "Minus";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFrameShapeType;
            item.Content = "Frame";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartSortShapeType;
            item.Content = "Flowchart Sort";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartPreparationShapeType;
            item.Content = "Flowchart Preparation";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartOffPageConnectorShapeType;
            item.Content = "Flowchart Off Page Connector";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartManualInputShapeType;
            item.Content = "Flowchart Manual Input";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartDecisionShapeType;
            item.Content = "Flowchart Decision";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartCollateShapeType;
            item.Content = "Flowchart Collate";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiFlowchartCardShapeType;
            item.Content = "Flowchart Card";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiEqualShapeType;
            item.Content = "Equal";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDivisionShapeType;
            item.Content = "Division";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiChevronShapeType;
            item.Content = "Chevron";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiBentArrowShapeType;
            item.Content = "Bent Arrow";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiComplexArrowShapeType;
            item.Content = "Complex Arrow";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiVerticalLineShapeType;
            item.Content = "Vertical Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTriangleShapeType;
            item.Content = "Triangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiTopAndBottomLineShapeType;
            item.Content = "Top and Bottom Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRoundedRectangleShapeType;
            item.Content = "Rounded Rectangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiRectangleShapeType;
            item.Content = "Rectangle";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiOvalShapeType;
            item.Content = "Oval";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiLeftAndRightLineShapeType;
            item.Content = "Left and Right Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiHorizontalLineShapeType;
            item.Content = "Horizontal Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDiagonalUpLineShapeType;
            item.Content = "Diagonal Up Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiDiagonalDownLineShapeType;
            item.Content = "Diagonal Down Line";

            comboBox.Items.Add(item);
            item = new PropertyGridComboBoxItem();
            item.Tag = StiShapeId.StiArrowShapeType;
            item.Content = "Arrow";

            comboBox.Items.Add(item);

            // Must run before SelectedIndex is set, because it fills defaultValue.
            CheckDefaultValue();
            // Turns the id back into a position. Example: an id with value 3 selects index 2, the
            // third item added.
            comboBox.SelectedIndex = (int)defaultValue - 1;
            // Attached last so the programmatic selection above does not fire a write.
            comboBox.SelectionChanged += comboBox_SelectionChanged;

            return comboBox;
        }

        /// <summary>
        /// Builds the grid row through the base's CreateGrid and places the combo in it.
        /// </summary>
        private void Initialize()
        {
            var mainGrid = CreateGrid(22);

            var comboBox = CreateEditor();

            mainGrid.Children.Add(comboBox);
        }

        #endregion

        /// <summary>
        /// Initialize runs after the base constructor has taken propertyGrid, objs, the name
        /// ShapeType and three flags, because the editor reads objs and propertyName.
        /// </summary>
        public StiShapeTypeProperty(Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ShapeType", false, true, false)
        {
            Initialize();
        }
    }
}
