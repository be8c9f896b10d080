/*
 * Colour component with no behaviour of its own; storage, default and setter all come from
 * StiColorComponent.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiBackgroundColorComponent : StiColorComponent
	{
		internal StiBackgroundColorComponent(Color defaultColor) : base(defaultColor)
		{
		}
	}
}
