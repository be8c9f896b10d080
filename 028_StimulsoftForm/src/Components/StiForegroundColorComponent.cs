/*
 * Inherits all colour storage and setter logic from StiColorComponent; the type itself adds
 * nothing.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiForegroundColorComponent : StiColorComponent
	{
		internal StiForegroundColorComponent(Color defaultColor) : base(defaultColor)
		{
		}
	}
}
