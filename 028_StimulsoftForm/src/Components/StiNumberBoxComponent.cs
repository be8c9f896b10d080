/*
 * Holds one decimal number that starts at the constructor default. The default is kept in a
 * readonly field, and changes go through SetEquatableValue.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiNumberBoxComponent : StiChangeReportingComponent
	{
		private decimal number;
		private readonly decimal defaultNumber;

		internal decimal Number
		{
			get => number;
			set => this.SetEquatableValue(ref this.number, value);
		}

		internal StiNumberBoxComponent(decimal defaultNumber)
		{
			this.defaultNumber = defaultNumber;
			this.number = defaultNumber;
		}
	}
}
