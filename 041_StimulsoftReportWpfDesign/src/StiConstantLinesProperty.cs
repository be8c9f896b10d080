using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart;
using System.Windows;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls;
using Stimulsoft.Report.WpfDesign.Chart.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Provides a way to display and edit the value of properties, on which view - series's ConstantLines available.
    /// </summary>
    public class StiConstantLinesProperty : StiProperty
    {
        #region Properties
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiConstantLinesProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets a string value witch shows the count of series's ConstantLines.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private Stimulsoft.Report.Wpf.PropertyGridButton button;
        /// <summary>
        /// Gets a button to call editor of series's constant lines.
        /// </summary>
        public Stimulsoft.Report.Wpf.PropertyGridButton Button
        {
            get
            {
                return button;
            }
            set
            {
                button = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The text is fixed and shows no count. Without an OnValueChanged override it never
        /// changes after construction.
        /// </summary>
        private void UpdateText()
        {
            this.Text = "(" + StiLocalization.Get("PropertyMain", "ConstantLines") + ")";            
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Creates a new object of the type StiConstantLinesProperty.
        /// </summary>
        /// <param name="values">Instances of object.</param>
        /// <param name="properties">Array of property descriptors for this Property.</param>
        public StiConstantLinesProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            button = new PropertyGridButton();
            button.Click += (param0, param1) =>
            {
                // The click does nothing unless values[0] is a chart.
                var chart = values[0] as StiChart;
                if (chart == null) return;
                StiConstantLinesEditorWindow window = new StiConstantLinesEditorWindow(chart);
                // The undo point is saved before the dialog opens, so the editing done in the
                // window can be undone from there. Value is never reassigned because the window
                // works on the chart itself.
                chart.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "ConstantLines"), true);
                window.Owner = StiWindowHelper.FindWindow(button);
                window.ShowDialog();
            };

            button.Margin = new Thickness(1);
            button.Width = 18;
            button.HorizontalAlignment = HorizontalAlignment.Right;
            button.HorizontalContentAlignment = HorizontalAlignment.Center;
            button.IsTabStop = false;
            button.Content = "...";

            this.UpdateText();
        }
        #endregion
    }
}
