/*
 * Image component that adds no members to StiImageComponentBase; its byte storage, change-skipping
 * setter and deep cloning are inherited unchanged.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;
using System.Runtime;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiImageBackgroundComponent : StiImageComponentBase
	{
		public StiImageBackgroundComponent(byte[] defaultImageBytes) : base(defaultImageBytes)
		{
		}
	}
}
