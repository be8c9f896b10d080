/*
 * Decimal width and height with per-axis minimums. The type implements IStiComponent directly
 * rather than the change-reporting base, and Clone is a memberwise copy.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiSilentSizeComponent : IStiComponent
	{
		private decimal width;
		private readonly decimal defaultWidth;
		private decimal height;
		private readonly decimal defaultHeight;
		private readonly decimal minWidth;
		private readonly decimal minHeight;

		#region IStiCloneable
		public object Clone() => this.MemberwiseClone();
		#endregion IStiCloneable

		#region IValueComponent
		internal decimal Width 
		{
			get => width; 
			// A value below MinWidth is raised to it: with MinWidth 10, setting 4 stores 10, while
			// setting 12 stores 12. The constructor's defaults bypass this clamp.
			set => width = value.CompareTo(MinWidth) < 0 ? MinWidth : value;            // No change reporting
		}
		internal decimal Height 
		{
			get => height; 
			set => height = value.CompareTo(MinHeight) < 0 ? MinHeight : value;         // No change reporting
		}
		#endregion IValueComponent

		internal decimal MinWidth => minWidth;
		internal decimal MinHeight => minHeight;

		public StiSilentSizeComponent(decimal defaultWidth, decimal defaultHeight, decimal minWidth, decimal minHeight)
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
