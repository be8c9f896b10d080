/*
 * Adds nothing to StiColorComponent; the separate type only keeps this colour apart from the other
 * colour components.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiBorderColorComponent : StiColorComponent
	{
		internal StiBorderColorComponent(Color defaultColor) : base(defaultColor)
		{
		}
	}
}
