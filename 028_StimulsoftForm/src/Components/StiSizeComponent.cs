using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// Change-reporting counterpart of StiSilentSizeComponent: a decimal width and height, each
	/// clamped to a readonly minimum before going through SetEquatableValue.
	/// </summary>
	internal sealed class StiSizeComponent : StiChangeReportingComponent
	{
		private decimal width;
		private readonly decimal defaultWidth;
		private decimal height;
		private readonly decimal defaultHeight;
		private readonly decimal minWidth;
		private readonly decimal minHeight;

		internal decimal Width 
		{
			get => width;
			set 
			{
				// The clamped value, not the requested one, reaches SetEquatableValue. With
				// MinWidth 10, setting 3 passes 10, so repeated low values all resolve to the same
				// stored 10; the constructor defaults skip this clamp.
				if (value.CompareTo(MinWidth) < 0)
					this.SetEquatableValue(ref width, MinWidth);
				else
					this.SetEquatableValue(ref width, value);
			}
		}
		internal decimal Height 
		{
			get => height; 
			set
			{
				if (value.CompareTo(MinHeight) < 0)
					this.SetEquatableValue(ref height, MinHeight);
				else
					this.SetEquatableValue(ref height, value);
			}
		}

		internal decimal MinWidth => minWidth;
		internal decimal MinHeight => minHeight;

		public StiSizeComponent(decimal defaultWidth, decimal defaultHeight, decimal minWidth, decimal minHeight)
		{
			this.defaultWidth = defaultWidth;
			width = defaultWidth;
			this.defaultHeight = defaultHeight;
			height = defaultHeight;
			this.minWidth = minWidth;
			this.minHeight = minHeight;
		}
	}
}
