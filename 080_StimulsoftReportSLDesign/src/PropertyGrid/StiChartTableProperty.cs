/*
 * Shows a chart's table settings as a collapsible group in the property grid and builds the editor
 * rows only when the group is first expanded. Initialize takes the table object of the first
 * selected chart and places an empty expander as this property's content. The ExpandedChanged
 * handler then fills the expander with a stack of editors, one row per table setting.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using
	using System.Windows;
	using System.Windows.Controls;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.SL.PropertyGrid;
    #endregion


    public class StiChartTableProperty : StiProperty
    {
        /// <summary>
        /// Table object of the first selected chart; CreateEditor binds every row to this one
        /// instance.
        /// </summary>
        private IStiChartTable defaultValue = null;

		#region Event handling methods
		/// <summary>
		/// Builds the rows lazily, so a collapsed group costs nothing. The handler detaches itself
		/// on its first call, and IsBuild guards against a second build from any other path.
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
        /// Each row gets the table object, the property name as a string and that property's
        /// current value. If a property is renamed, the string and the accessor must be changed
        /// together.
        /// </summary>
        private void CreateEditor(StackPanel expanderContent)
        {
            //Common
            base.AddCheckBox(ref expanderContent, this.defaultValue, "AllowApplyStyle", this.defaultValue.AllowApplyStyle);
            base.AddFontControl(ref expanderContent, this.defaultValue, "Font", this.defaultValue.Font);
            base.AddColorButton(
                ref expanderContent,
                this.defaultValue, "GridLineColor",
                this.defaultValue.GridLineColor);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "GridLinesHor", this.defaultValue.GridLinesHor);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "GridLinesVert", this.defaultValue.GridLinesVert);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "GridOutline", this.defaultValue.GridOutline);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "MarkerVisible", this.defaultValue.MarkerVisible);
            base.AddColorButton(
                ref expanderContent,
                this.defaultValue, "TextColor",
                this.defaultValue.TextColor);
            base.AddCheckBox(ref expanderContent, this.defaultValue, "Visible", this.defaultValue.Visible);
        }

		private void Initialize()
		{
            // Only objs[0] is read, so with several charts selected only the first chart's table
            // is edited. If objs[0] is not a StiChart, the as cast yields null and reading Table
            // throws.
            this.defaultValue = (this.objs[0] as StiChart).Table;
            var expander = new PropertyGridExpander();
			expander.Margin = new System.Windows.Thickness(0, 2, 2, 2);
			// Runs after the base constructor has stored propertyName ("Table"), so the header
			// uses the localized text for that name.
			expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
			expander.ExpandedChanged += new System.Windows.RoutedEventHandler(this.expander_ExpandedChanged);
			this.Content = expander;
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
		}
		#endregion

		/// <summary>
		/// Creates a new instance of StiChartTableProperty.
		/// </summary>
        public StiChartTableProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Table", false, true, false)
		{
			this.Initialize();
		}
	}
}
