/*
 * Groups four number settings: a negative-allowed flag, a StiNumberType, a StiThousandSeparator
 * and an integer digit count. Each is initialised from a constructor argument and paired with a
 * readonly default. The boolean and the integer are assigned through SetEquatableValue, and the
 * two enums through SetEnumValue.
 */
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiNumberBoxSettingsComponent : StiChangeReportingComponent
	{
		private bool allowNegative;
		private readonly bool defaultAllowNegative;

		private StiNumberType numberType;
		private readonly StiNumberType defaultNumberType;

		private StiThousandSeparator thousandSeparator;
		private readonly StiThousandSeparator defaultThousandSeparator;

		private int decimalDigits;
		private readonly int defaultDecimalDigits;

		internal bool AllowNegative
		{
			get => allowNegative;
			set => SetEquatableValue(ref this.allowNegative, value);
		}

		internal StiNumberType NumberType
		{
			get => numberType;
			set => SetEnumValue(ref this.numberType, value);
		}

		internal StiThousandSeparator ThousandSeparator
		{
			get => thousandSeparator;
			set => SetEnumValue(ref this.thousandSeparator, value);
		}

		/// <summary>
		/// This setter has no range check, so any int, including a negative value, reaches
		/// SetEquatableValue unchanged.
		/// </summary>
		internal int DecimalDigits
		{
			get => decimalDigits;
			set => SetEquatableValue(ref this.decimalDigits, value);
		}

		/// <summary>
		/// The arguments map one to one onto the four default/current pairs, in declaration order.
		/// </summary>
		internal StiNumberBoxSettingsComponent(
			bool defaultAllowNegative,
			StiNumberType defaultNumberType,
			StiThousandSeparator defaultThousandSeparator,
			int defaultDecimalDigits)
		{
			this.defaultAllowNegative = defaultAllowNegative;
			this.allowNegative = defaultAllowNegative;

			this.defaultNumberType = defaultNumberType;
			this.numberType = defaultNumberType;

			this.defaultThousandSeparator = defaultThousandSeparator;
			this.thousandSeparator = defaultThousandSeparator;

			this.defaultDecimalDigits = defaultDecimalDigits;
			this.decimalDigits = defaultDecimalDigits;
		}
	}
}
