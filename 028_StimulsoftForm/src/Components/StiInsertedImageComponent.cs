/*
 * Image component that carries, besides the inherited image bytes, two boolean flags, a vertical
 * and a horizontal alignment, and a float width and height. Each setting starts at its constructor
 * argument, with a readonly copy of that default kept beside it. The booleans and floats are
 * assigned through SetEquatableValue, and the two alignments through SetEnumValue.
 */
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiInsertedImageComponent : StiImageComponentBase
	{
		private bool preserveAspectRatio;
		private readonly bool defaultPreserveAspectRatio;

		private bool stretch;
		private readonly bool defaultStretch;

		private StiVerticalAlignment verticalAlignment;
		private readonly StiVerticalAlignment defaultVerticalAlignment;

		private StiHorizontalAlignment horizontalAlignment;
		private readonly StiHorizontalAlignment defaultHorizontalAlignment;

		/// <summary>
		/// Width and height are floats, unlike the decimal sizes of StiSizeComponent, and neither
		/// setter applies a lower bound.
		/// </summary>
		private float width;
		private readonly float defaultWidth;

		private float height;
		private readonly float defaultHeight;

		internal bool PreserveAspectRatio
		{
			get => preserveAspectRatio;
			set => SetEquatableValue(ref preserveAspectRatio, value);
		}

		internal bool Stretch
		{
			get => stretch;
			set => SetEquatableValue(ref stretch, value);
		}

		internal StiVerticalAlignment VerticalAlignment
		{
			get => verticalAlignment;
			set => SetEnumValue(ref verticalAlignment, value);
		}

		internal StiHorizontalAlignment HorizontalAlignment
		{
			get => horizontalAlignment;
			set => SetEnumValue(ref horizontalAlignment, value);
		}

		internal float Width
		{
			get => width;
			set => SetEquatableValue(ref this.width, value);
		}

		internal float Height
		{
			get => height;
			set => SetEquatableValue(ref this.height, value);
		}

		/// <summary>
		/// The image bytes go to the base constructor first, and the remaining six defaults are
		/// then copied pairwise into their readonly and live fields. The arguments map onto the
		/// pairs in declaration order.
		/// </summary>
		public StiInsertedImageComponent(
			byte[] defaultImageBytes,
			bool defaultPreserveAspectRatio,
			bool defaultStretch,
			StiVerticalAlignment defaultVerticalAlignment,
			StiHorizontalAlignment defaultHorizontalAlignment,
			float defaultWidth,
			float defaultHeight
			)
			: base(defaultImageBytes)
		{
			this.defaultPreserveAspectRatio = defaultPreserveAspectRatio;
			this.preserveAspectRatio = defaultPreserveAspectRatio;

			this.defaultStretch = defaultStretch;
			this.stretch = defaultStretch;

			this.defaultVerticalAlignment = defaultVerticalAlignment;
			this.verticalAlignment = defaultVerticalAlignment;
			this.defaultHorizontalAlignment = defaultHorizontalAlignment;
			this.horizontalAlignment = defaultHorizontalAlignment;

			this.defaultWidth = defaultWidth;
			this.width = defaultWidth;

			this.defaultHeight = defaultHeight;
			this.height = defaultHeight;
		}
	}
}
