/*
 * Edits a System.Drawing.Color property through a color button. The constructor reads the first
 * object's color, converts it to a WPF color and shows it as the button's brush. Each pick is
 * converted back to a drawing color and written to every selected object by reflection.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region using
	using System.Windows;
	using System.Windows.Controls;
    using Stimulsoft.Report.SL;
    using Stimulsoft.Report.SL.PropertyGrid;
    using System.Reflection;
    using System.Windows.Media;
    using static Stimulsoft.Controls.Wpf.Extensions;
    #endregion

    public class StiColorProperty : StiProperty
	{
		#region Methods
		/// <summary>
		/// Writes to all objects, refreshes the report with the flags given to the constructor,
		/// then notifies the property grid that a value changed.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			for (int i = 0; i < this.objs.Length; i++)
			{
                var type = this.objs[i].GetType();
                var prInfo = type.GetProperty(this.propertyName);
                prInfo.SetValue(this.objs[i], value, null);
			}
            base.UpdateReport(this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);

            base.propertyGrid.OnChangeValue();
		}
        #endregion
        
		/// <summary>
		/// Creates a new instance of StiColorProperty.
		/// </summary>
        public StiColorProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
		{
            var grid = this.CreateGrid(22);

            PropertyGridColorButton colorBox = new PropertyGridColorButton() { Margin = new System.Windows.Thickness(3, 0, 2, 0) };
            colorBox.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);
            var type = this.objs[0].GetType();
            var prInfo = type.GetProperty(this.propertyName);
            // Unboxing cast: the property must be of type System.Drawing.Color, or this throws.
            // Only objs[0] sets the initial color, even with several objects selected.
            var selecetColor = ((System.Drawing.Color)prInfo.GetValue(this.objs[0], null)).ToWpfColor();
            colorBox.SelectedBrush = new System.Windows.Media.SolidColorBrush(selecetColor);
            // The event gives a WPF color; ToGdiColor converts it back to the type the property
            // stores.
            colorBox.SelectedColorChanged += (sender, e) => this.SetNewValue(e.Color.ToGdiColor());
            grid.Children.Add(colorBox); 
		}
    }
}
