/*
 * Image component with one extra flag, PreserveAspectRatio. The flag starts at its constructor
 * default and is assigned through SetEquatableValue. The image bytes and cloning come from
 * StiImageComponentBase.
 */
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiImageBoxComponent : StiImageComponentBase
	{
		private bool preserveAspectRatio;
		private readonly bool defaultPreserveAspectRatio;

		internal bool PreserveAspectRatio
		{
			get => preserveAspectRatio;
			set => SetEquatableValue(ref preserveAspectRatio, value);
		}

		public StiImageBoxComponent(byte[] defaultImageBytes, bool defaultPreserveAspectRatio) : base(defaultImageBytes)
		{
			this.defaultPreserveAspectRatio = defaultPreserveAspectRatio;
			this.preserveAspectRatio = defaultPreserveAspectRatio;
		}
	}
}
