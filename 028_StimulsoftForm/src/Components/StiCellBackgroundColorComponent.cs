/*
 * Colour component that inherits its value, default and change path from StiColorComponent and
 * adds nothing.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiCellBackgroundColorComponent : StiColorComponent
	{
		internal StiCellBackgroundColorComponent(Color defaultColor) : base(defaultColor)
		{
		}
	}
}
