/*
 * Shows a chart's title settings as a collapsible group in the property grid, filled on first
 * expansion. Initialize takes the title object of the first selected chart and sets an empty
 * expander as content. The ExpandedChanged handler builds a stack of editors: enum combo boxes,
 * check boxes, brush, font, integer and string rows.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using
	using System.Windows;
	using System.Windows.Controls;
	using Stimulsoft.Report.SL;
	using Stimulsoft.Report.Chart;
	using System.Drawing;
    using Stimulsoft.Report.SL.PropertyGrid;
	#endregion


    public class StiChartTitleProperty : StiProperty
    {
        /// <summary>
        /// Title object of the first selected chart; all rows created in CreateEditor read from and
        /// bind to it.
        /// </summary>
        private IStiChartTitle defaultValue = null;

		#region Event handling methods
		/// <summary>
		/// Removes itself before anything else, so this handler builds the rows at most once;
		/// IsBuild gives the same guarantee if the expander is reached another way.
		/// </summary>
		private void expander_ExpandedChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			var expander = (PropertyGridExpander)sender;
			expander.ExpandedChanged -= new System.Windows.RoutedEventHandler(this.expander_ExpandedChanged);

			if (!expander.IsExpanded || expander.IsBuild) return;
			expander.IsBuild = true;
			var conteiner = new StackPanel();
			this.CreateEditor(conteiner);
			expander.Content = conteiner;
		}
        #endregion
        
		#region Methods
        /// <summary>
        /// The enum rows receive the enum type (StringAlignment, StiChartTitleDock) so the combo
        /// box can list that type's values. Every row pairs a property name string with that
        /// property's current value, so both must change together if a property is renamed.
        /// </summary>
        private void CreateEditor(StackPanel expanderContent)
        {
            //Common
            base.AddComboBoxEnum(ref expanderContent, this.defaultValue, "Alignment", typeof(StringAlignment), this.defaultValue.Alignment);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "AllowApplyStyle", this.defaultValue.AllowApplyStyle);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "Antialiasing", this.defaultValue.Antialiasing);
            base.AddBrushControl(ref expanderContent, this.defaultValue, "Brush", this.defaultValue.Brush);
            base.AddComboBoxEnum(ref expanderContent, this.defaultValue, "Dock", typeof(StiChartTitleDock), this.defaultValue.Dock);
            base.AddFontControl(ref expanderContent, this.defaultValue, "Font", this.defaultValue.Font);
            base.AddTextBoxInt(ref expanderContent, this.defaultValue, "Spacing", this.defaultValue.Spacing);
            base.AddTextBoxString(ref expanderContent, this.defaultValue, "Text", this.defaultValue.Text);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "Visible", this.defaultValue.Visible);
        }

		private void Initialize()
		{
            // Only the first selected object is used; a non-chart first object makes the as cast
            // null and the Title read throw.
            this.defaultValue = (this.objs[0] as StiChart).Title;
            var expander = new PropertyGridExpander();
			expander.Margin = new System.Windows.Thickness(0, 2, 2, 2);
			expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
			expander.ExpandedChanged += new System.Windows.RoutedEventHandler(this.expander_ExpandedChanged);
			this.Content = expander;
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
		}
		#endregion

		/// <summary>
		/// Creates a new instance of StiChartTitleProperty.
		/// </summary>
        public StiChartTitleProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Title", false, true, false)
		{
			this.Initialize();
		}
	}
}
