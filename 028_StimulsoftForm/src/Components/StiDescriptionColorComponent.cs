/*
 * Colour component that only forwards its default colour to StiColorComponent and adds no
 * behaviour.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiDescriptionColorComponent : StiColorComponent
	{
		public StiDescriptionColorComponent(Color defaultColor) : base(defaultColor)
		{
		}
	}
}
