/*
 * How a property grid button is drawn: as an arrow or as dots.
 */
namespace Stimulsoft.Report.Design.PropertyGrid
{
	internal enum PropertyGridButtonPaintStyle
	{
		Arrow,
		Dots
	}
}
