/*
 * Abstract base for components holding one colour. The colour starts at the constructor default,
 * and every assignment goes through SetColorValue.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal abstract class StiColorComponent : StiChangeReportingComponent
	{
		private Color color;
		private readonly Color defaultColor;

		public Color Color
		{
			get => color;
			set => SetColorValue(ref color, value);
		}

		/// <summary>
		/// This constructor is private protected, so only subclasses in this assembly build it,
		/// each passing its own default.
		/// </summary>
		private protected StiColorComponent(Color defaultColor)
		{
			this.defaultColor = defaultColor;
			this.color = defaultColor;
		}
	}
}
